// Stands in for the game's server, which can't be had: serves the apis/ paths of ChestnutServerConfig on
// http://localhost:3000 from memory (nothing is kept after it stops). Forms come POSTed url-encoded; every
// answer is JSON with HTTP 200, a refusal as {"error":{"message":..}}, as NetworkDriver reads them.
// A user is the Facebook token it signed up with; it stands in for the Facebook lookup too, so the
// game name is made from the token's last part ("local-fb-token-100001" -> "Player 100001").
using System.Collections.Specialized;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;

var users = new List<User>();
var random = new Random();
var json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
int giftCount = 0;
long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
object Error(string message) => new { error = new { message } };
object Row(User u) => new { _id = u.Id, game_name = u.Name, last_active_time = u.Active };
object Ok = new { ok = 1 };

object Handle(string path, NameValueCollection f) {
	if (path is "/apis/register/facebook/" or "/apis/login/facebook/") {
		string fb = f["facebook_token"];
		if (string.IsNullOrEmpty(fb)) return Error("missing facebook_token");
		User u = users.Find(x => x.Facebook == fb);
		if (u == null) users.Add(u = new User { Id = "u" + (users.Count + 1), Facebook = fb, Token = Guid.NewGuid().ToString("N"), Name = "Player " + fb.Substring(fb.LastIndexOf('-') + 1) });
		u.Active = Now();
		return new { _id = u.Id, game_name = u.Name, login_token = u.Token, user_save = u.Save };
	}
	User me = users.Find(x => x.Token == f["login_token"]);
	if (me == null) return Error("bad login_token");
	me.Active = Now();
	User t = users.Find(x => x.Id == f["target_user_id"] && x != me);
	if (t == null && path is "/apis/request/new/" or "/apis/request/deny/" or "/apis/response/deny/" or "/apis/friends/visit/" or "/apis/friends/gift/")
		return Error("unknown target_user_id");
	switch (path) {
	case "/apis/save/update/":
		if (f["user_save"] == null) return Error("missing user_save");
		me.Save = f["user_save"];
		return Ok;
	case "/apis/search/":
		string s = f["search_field"];
		return users.Where(u => u != me && (s == null || u.Name.Contains(s, StringComparison.OrdinalIgnoreCase)))
			.OrderBy(u => s == null ? random.Next() : 0).Take(20).Select(Row);
	case "/apis/request/new/":
		if (me.Friends.Contains(t)) return Error("already friends");
		// A request to someone who asked first accepts theirs: the client has no other way to accept.
		if (t.Requests.Remove(me)) { me.Friends.Add(t); t.Friends.Add(me); } else me.Requests.Add(t);
		return Ok;
	case "/apis/request/": return new { _id = me.Id, request = me.Requests.Select(Row) };
	case "/apis/request/deny/": return me.Requests.Remove(t) ? Ok : Error("no request to this user");
	case "/apis/response/": return new { _id = me.Id, response = users.Where(u => u.Requests.Contains(me)).Select(Row) };
	case "/apis/response/deny/": return t.Requests.Remove(me) ? Ok : Error("no request from this user");
	case "/apis/friends/": return new { _id = me.Id, friends = me.Friends.Select(Row) };
	case "/apis/friends/visit/":
		if (!me.Friends.Contains(t)) return Error("not a friend");
		return new { _id = t.Id, game_name = t.Name, last_active_time = t.Active, user_save = t.Save };
	case "/apis/friends/gift/":
		if (!me.Friends.Contains(t)) return Error("not a friend");
		if (!int.TryParse(f["gift_type"], out int type)) return Error("bad gift_type");
		var gift = new Gift("g" + ++giftCount, me.Id, me.Name, type, f["gift_amount"], f["gift_message"], Now());
		t.Gifts.Add(gift);
		return new { _id = gift._id };
	case "/apis/gift/": return new { _id = me.Id, gift = me.Gifts };
	case "/apis/gift/get/":
		Gift g = me.Gifts.Find(x => x._id == f["gift_id"]);
		if (g == null) return Error("unknown gift_id");
		me.Gifts.Remove(g);
		return g;
	}
	return Error("not served: " + path);
}

var listener = new HttpListener();
listener.Prefixes.Add("http://localhost:3000/");
listener.Start();
Console.WriteLine("Game server stand-in on http://localhost:3000/");
while (true) {
	HttpListenerContext c = listener.GetContext();
	NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
	byte[] body = JsonSerializer.SerializeToUtf8Bytes(Handle(c.Request.Url.AbsolutePath, form), json);
	Console.WriteLine(c.Request.Url.AbsolutePath + " " + System.Text.Encoding.UTF8.GetString(body));
	c.Response.ContentType = "application/json; charset=utf-8";
	c.Response.OutputStream.Write(body);
	c.Response.Close();
}

class User {
	public string Id, Facebook, Token, Name, Save;
	public long Active;
	public HashSet<User> Friends = new(), Requests = new();
	public List<Gift> Gifts = new();
}

record Gift(string _id, string from_user_id, string from_game_name, int gift_type, string gift_amount, string gift_message, long send_time);
