/*
 * Sends form posts to server actions as coroutines and loads the login data from a protobuf file
 * in persistent storage when constructed. PostForm tracks each request in a list and starts
 * PostCoroutine. PostCoroutine waits with a timeout, hands the callback either the parsed JSON
 * reply or an ErrorMessage, and removes the request from the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using ProtoBuf;
using SimpleJSON;

public class NetworkDriver
{
	private ServerConfig config;
	public NetworkSave networkSave;

	private List<RequestObject> requestList = new List<RequestObject>();

	public bool isConnectionLocked { get; private set; }

	public NetworkDriver(ServerConfig c) {
		config = c;
		networkSave = ProtobufProxy.Load<NetworkSave>(Path.Combine(Application.persistentDataPath, "lk")) ?? new NetworkSave();
	}
		
	/// <summary>
	/// Returns false without sending when the action name is null or connections are locked. When
	/// allowRepeat is false, a pending request with the same action name is stopped before the new
	/// one is added.
	/// </summary>
	public bool PostForm(RequestObject requestObject, Callback<ResponseObject> callback, bool auth = true) {
		if (requestObject.actionName == null)
			return false;
		
		if (isConnectionLocked)
			return false;
		
		if (auth) {
			requestObject.form.AddField("login_token", networkSave.loginToken);
		}

		if (!requestObject.allowRepeat) {
			RequestObject old = requestList.Find (p => (p.actionName == requestObject.actionName));
			StopConnection (old);
		}

		requestList.Add (requestObject);
		requestObject.run = CoroutineHelper.Run.Coroutine (PostCoroutine (requestObject, callback));
		return true;
	}
	
	IEnumerator PostCoroutine(RequestObject requestObject, Callback<ResponseObject> callback) {
		string url = config.GetUrl(requestObject.actionName);
		WWW w;
		if (requestObject.form == null)
			w = new WWW(url);
		else
			w = new WWW(url, requestObject.form);
		requestObject.connection = w;

		float timer = 0f;
		
		bool failed = false;
		
		// The timer adds up frame time. With timeoutLimit at 10, a request still running after
		// about 10 seconds is disposed and reported as ConnectionTimeout.
		while (!w.isDone) {
			if (timer > config.timeoutLimit) {
				w.Dispose();
				HandleError(ErrorType.ConnectionTimeout, callback);
				requestList.Remove (requestObject);
				yield break;
			}
			timer += Time.deltaTime;
			yield return null;
		}

		if (!string.IsNullOrEmpty(w.error)) {
			HandleError(ErrorType.ConnectionError, callback);
			requestList.Remove (requestObject);
			yield break;
		}
		
		Debug.Log (w.text);
		JSONNode data = JSON.Parse (w.text);
		
		// An "error" object in the reply marks a server-side failure, and its "message" becomes
		// the extra text shown after the server-error prefix.
		if (data ["error"] != null) {
			HandleError (ErrorType.CustomServerError, callback, (string)data ["error"] ["message"]);
			requestList.Remove (requestObject);
			yield break;
		}
		
		ResponseObject res = new ResponseObject ();
		res.returnMessage = data;
		
		callback (res);
		
		requestList.Remove (requestObject);
	}
	
	void HandleError(ErrorType error, Callback<ResponseObject> callback, string extraMessage = null) {
		ErrorMessage err = new ErrorMessage (error, extraMessage);
		
		ResponseObject res = new ResponseObject ();
		res.error = err;
		
		callback (res);
	}
	
	public static bool CheckConnection() {
		return !(Application.internetReachability == NetworkReachability.NotReachable);
	}

	public void StopConnection(RequestObject req) {
		if (req == null)
			return;
		req.run.Abort ();
		req.connection.Dispose ();
		requestList.Remove (req);
	}
}
