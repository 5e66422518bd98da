/*
 * Pairs an error kind with optional extra text and turns it into a user-facing message;
 * NetworkDriver builds one for each failed request.
 */
using UnityEngine;
using System.Collections.Generic;

public class ErrorMessage {
	public ErrorType errorID;
	public string extraMessage;

	public ErrorMessage(ErrorType id, string msg = null) {
		errorID = id;
		extraMessage = msg;
	}
	
	static Dictionary<ErrorType, string> errorString = new Dictionary<ErrorType, string>(){
		{ErrorType.Unknown, "未知錯誤"},
		{ErrorType.NetworkError, "手機沒有網絡連線"},
		{ErrorType.ConnectionTimeout, "無法連接伺服器"},
		{ErrorType.CustomServerError, "伺服器錯誤 \n錯誤代碼: "},
		{ErrorType.ConnectionError, "網絡錯誤"},
		{ErrorType.FacebookError, "無法登入Facebook"}
	};
	
	/// <summary>
	/// Server errors always append the extra text to their prefix. Kinds without a table entry fall
	/// back to the unknown text plus the extra text, and the other listed kinds ignore it.
	/// </summary>
	public string GetMessage() {
		if (errorID == ErrorType.CustomServerError)
			return errorString[ErrorType.CustomServerError] + extraMessage;
		string res;
		if (!errorString.TryGetValue (errorID, out res))
			return errorString[ErrorType.Unknown] + extraMessage;
		return res;
	}
	
}
