// Stand-in for the Facebook SDK (FB, FBResult, its delegates, Facebook.HttpMethod, Facebook.MiniJSON).
// No Facebook service is reached: Login signs in a local user from settings (environment variables):
// FB_USER_ID (default "100001"), FB_USER_NAME (default "Local Player"), and FB_INVITE_TO, the comma-separated
// recipient ids an AppRequest is sent to (none: the request answers cancelled).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult {
	public FBResult(string text, string error = null) { Text = text; Error = error; }
	public string Text { get; private set; }
	public string Error { get; private set; }
}

public sealed class FB {
	static int requestCount;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get { return !string.IsNullOrEmpty(AccessToken); } }
	public static string UserId { get; private set; } = "";
	public static string AccessToken { get; private set; } = "";

	static string Setting(string name, string fallback) {
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}

	static void Answer(FacebookDelegate callback, object body, string error = null) {
		if (callback != null) callback(new FBResult(JsonConvert.SerializeObject(body), error));
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null) {
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	/// <summary>
	/// The scope argument is ignored and no login dialog appears; with the SDK, scope lists the
	/// permissions the login asks the user to grant.
	/// </summary>
	public static void Login(string scope = "", FacebookDelegate callback = null) {
		UserId = Setting("FB_USER_ID", "100001");
		AccessToken = "local-fb-token-" + UserId;
		Answer(callback, new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } });
	}

	// Answers "/me" (with an optional ?fields=a,b list) for the signed-in user.
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null) {
		string[] parts = query.Split('?');
		if (!IsLoggedIn || parts[0].TrimEnd('/') != "/me") {
			Answer(callback, new Dictionary<string, object>(), IsLoggedIn ? "unsupported query " + query : "not logged in");
			return;
		}
		string name = Setting("FB_USER_NAME", "Local Player");
		var user = new Dictionary<string, object> { { "id", UserId }, { "name", name }, { "first_name", name.Split(' ')[0] } };
		string fields = parts.Skip(1).SelectMany(p => p.Split('&')).Where(p => p.StartsWith("fields=")).Select(p => p.Substring(7)).FirstOrDefault();
		if (fields != null) user = user.Where(kv => fields.Split(',').Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value);
		Answer(callback, user);
	}

	/// <summary>
	/// Only to and callback are used here, and no request dialog opens; the SDK uses message,
	/// filters, excludeIds, maxRecipients, data and title for its dialog and the request it sends.
	/// </summary>
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null) {
		string[] recipients = to ?? Setting("FB_INVITE_TO", "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
		if (recipients.Length == 0) {
			Answer(callback, new Dictionary<string, object> { { "cancelled", true } });
			return;
		}
		Answer(callback, new Dictionary<string, object> { { "request", (++requestCount).ToString() }, { "to", recipients } });
	}
}

namespace Facebook {
	/// <summary>
	/// Only GET exists here; the SDK's HttpMethod also has POST and DELETE.
	/// </summary>
	public enum HttpMethod { GET }
}

namespace Facebook.MiniJSON {
	public static class Json {
		// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double; not JSON: null.
		public static object Deserialize(string json) {
			if (json == null) return null;
			try {
				using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
					return Plain(JToken.ReadFrom(reader));
			} catch (JsonReaderException) {
				return null;	// not JSON
			}
		}

		static object Plain(JToken t) {
			if (t is JObject o) return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
			if (t is JArray a) return a.Select(Plain).ToList();
			return ((JValue)t).Value;
		}
	}
}
