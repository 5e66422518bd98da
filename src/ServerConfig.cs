/*
 * Holds the base server address, the table of action paths and the request timeout, and builds
 * full URLs from them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerConfig {

	protected string serverUrl;

	public Dictionary<string, string> subUrl = new Dictionary<string, string>();

	public float timeoutLimit = 10f;
	
	/// <summary>
	/// Unknown keys are logged and give an empty string. A base ending in "/" joined with
	/// "/apis/gift/" yields base + "/apis/gift/" with a single slash.
	/// </summary>
	public string GetUrl(string key) {
		string url;
		if (subUrl.TryGetValue (key, out url)) {
			return CombineUrl(url);
		}
		Debug.Log (string.Format ("Cannot Get URL with key {0}", key));
		return string.Empty;
	}
	
	private string CombineUrl(string uri2) {
		string uri1 = serverUrl;
		// remove last "/" in uri1
		uri1 = uri1.TrimEnd(new char[] {'/'});
		// remove first "/" in uri2
		uri2 = uri2.TrimStart(new char[] {'/'});
		
		return string.Format ("{0}/{1}", uri1, uri2);
	}
}
