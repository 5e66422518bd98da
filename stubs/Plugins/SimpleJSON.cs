// Stand-in for the SimpleJSON script (namespace SimpleJSON): JSON.Parse and the JSONNode reads the game makes.
// Parsing is handed on to Newtonsoft.Json; a missing key or index answers a node that compares equal to null.
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON {
	public static class JSON {
		public static JSONNode Parse(string aJSON) {
			using (var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
				return new JSONNode(JToken.ReadFrom(reader));
		}
	}

	public class JSONNode {
		readonly JToken token;	// null when the node is missing

		internal JSONNode(JToken token) { this.token = token; }

		public virtual int Count { get { return token is JContainer c ? c.Count : 0; } }

		public virtual JSONNode this[int aIndex] {
			get { return new JSONNode(token is JArray a && aIndex >= 0 && aIndex < a.Count ? a[aIndex] : null); }
		}

		public virtual JSONNode this[string aKey] {
			get { return new JSONNode(token is JObject o ? o[aKey] : null); }
		}

		bool IsNull { get { return token == null || token.Type == JTokenType.Null; } }

		public static implicit operator string(JSONNode d) {
			if (d is null || d.IsNull) return null;
			if (!(d.token is JValue v)) return d.token.ToString(Formatting.None);
			return v.Value is bool b ? (b ? "true" : "false") : System.Convert.ToString(v.Value, CultureInfo.InvariantCulture);
		}

		public static implicit operator JSONNode(string s) { return new JSONNode(s == null ? null : new JValue(s)); }

		public static bool operator ==(JSONNode a, object b) {
			if (b == null) return a is null || a.IsNull;
			return ReferenceEquals(a, b) || (b is string s && (string)a == s);
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		public override bool Equals(object obj) { return this == obj; }

		public override int GetHashCode() { return token == null ? 0 : token.ToString().GetHashCode(); }

		public override string ToString() { return IsNull ? "null" : token.ToString(Formatting.None); }
	}
}
