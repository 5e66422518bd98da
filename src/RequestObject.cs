using UnityEngine;

/// <summary>
/// NetworkDriver fills run and connection when it posts; with allowRepeat false, a new post cancels
/// an earlier one with the same actionName.
/// </summary>
public class RequestObject {
	public WWWForm form;
	public string actionName;
	public bool lockAllConnection = false;

	public CoroutineHelper.Run run;
	public WWW connection;
	// Server can block multiple request to the same api.
	public bool allowRepeat = true;
}
