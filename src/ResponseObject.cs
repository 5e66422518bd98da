/*
 * NetworkDriver sets either error or returnMessage on each result.
 */
using UnityEngine;

using SimpleJSON;

public class ResponseObject {
	public ErrorMessage error = null;
	public JSONNode returnMessage = null;
}
