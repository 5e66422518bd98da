// Stands in for the Unity engine (UnityEngine): WWW and WWWForm over real HTTP (HttpClient). A request is done no
// earlier than the frame after it was made; from then on isDone waits for the answer, so game time never times it out.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

public class WWWForm {
	readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
	public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
}

public class WWW : IDisposable {
	static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
	readonly CancellationTokenSource cts = new CancellationTokenSource();
	readonly Task<(byte[] body, string error)> task;
	readonly int frame;
	bool disposed;
	public WWW(string url) : this(url, (WWWForm)null) { }
	public WWW(string url, WWWForm form) {
		frame = Host.frame;
		string u = url.Contains("://") ? url : "http://" + url;
		var content = form?.Content();
		task = Task.Run(() => Send(u, content, cts.Token));
	}
	static async Task<(byte[], string)> Send(string u, HttpContent form, CancellationToken ct) {
		try {
			using (var r = form == null ? await http.GetAsync(u, ct) : await http.PostAsync(u, form, ct)) {
				var b = await r.Content.ReadAsByteArrayAsync();
				return (b, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
			}
		} catch (Exception e) { return (new byte[0], e is OperationCanceledException ? "Request timeout" : e.Message); }
	}
	bool Ready { get { if (disposed || Host.frame <= frame) return false; task.Wait(); return true; } }
	public bool isDone { get { return Ready; } }
	public string error { get { return Ready ? task.Result.error : null; } }
	public string text { get { return Ready ? Encoding.UTF8.GetString(task.Result.body) : ""; } }
	public void Dispose() { if (!disposed) { disposed = true; cts.Cancel(); } }
}
}
