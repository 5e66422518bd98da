// The scene builder's small helpers: make an object at a path, add components, set inspector fields by name,
// wire buttons, and fill components from gamedata.json (the Unity scene and asset data in plain form).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Start
{
    static partial class Scenes
    {
        static readonly Dictionary<string, GameObject> objs = new Dictionary<string, GameObject>();
        static readonly List<GameObject> roots = new List<GameObject>();

        // The object at path ("A/B/C"), made with its missing parents. Roots stay inactive until the scene is complete
        // (Activate); the host then wakes the components in the order they were added, so databases come first.
        static GameObject Go(string path, params Type[] comps)
        {
            GameObject go;
            if (!objs.TryGetValue(path, out go))
            {
                int i = path.LastIndexOf('/');
                go = new GameObject(path.Substring(i + 1));
                if (i < 0) { go.SetActive(false); roots.Add(go); }
                else go.transform.SetParent(Go(path.Substring(0, i)).transform, false);
                objs[path] = go;
            }
            foreach (Type t in comps) if (go.GetComponent(t) == null) go.AddComponent(t);
            return go;
        }

        static T Add<T>(string path, params object[] fields) where T : Component
        {
            T c = Go(path).GetComponent<T>() ?? Go(path).AddComponent<T>();
            Set(c, fields);
            return c;
        }

        static void Hide(params string[] paths) { foreach (string p in paths) Go(p).SetActive(false); }

        static void Tag(string tag, params string[] paths) { foreach (string p in paths) Go(p).tag = tag; }

        // Sets fields by name: a string stands for the object at that path (or the component of the field's type
        // on it), arrays and lists are converted element by element.
        static T Set<T>(T c, params object[] kv)
        {
            for (int i = 0; i < kv.Length; i += 2)
            {
                FieldInfo f = c.GetType().GetField((string)kv[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f == null) throw new ArgumentException(c.GetType().Name + " has no field " + kv[i]);
                f.SetValue(c, Conv(kv[i + 1], f.FieldType));
            }
            return c;
        }

        static object Conv(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (v is string s) v = Go(s);
            if (v is Component k) v = k.gameObject;
            if (v is GameObject g)
            {
                if (t == typeof(GameObject)) return g;
                Component c = g.GetComponent(t);
                if (c == null) throw new ArgumentException(g.name + " has no " + t.Name);
                return c;
            }
            if (t.IsArray && v is IList a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++) r.SetValue(Conv(a[i], t.GetElementType()), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && v is IList l)
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in l) r.Add(Conv(e, t.GetGenericArguments()[0]));
                return r;
            }
            return Convert.ChangeType(v, t);
        }

        // A tappable button: collider, UIButton, sprite and a child label (as NGUI's button prefab).
        static GameObject Btn(string path, string sprite = "anniu", string label = null)
        {
            GameObject go = Go(path, typeof(BoxCollider), typeof(UIButton), typeof(UISprite));
            go.GetComponent<UISprite>().spriteName = sprite;
            Add<UILabel>(path + "/Label").text = label ?? go.name;
            return go;
        }

        static UILabel Lbl(string path, string text = "") { UILabel l = Add<UILabel>(path); l.text = text; return l; }
        static UISprite Spr(string path, string sprite = "") { UISprite s = Add<UISprite>(path); s.spriteName = sprite; return s; }

        // The inspector's ButtonBroadcaster string list.
        static void Cast(string path, params string[] names) => Add<ButtonBroadcaster>(path, "broadcastName", names);

        // A UIButton.onClick entry, as set in the inspector.
        static void OnClick(string path, EventDelegate.Callback call) => EventDelegate.Add(Go(path, typeof(UIButton)).GetComponent<UIButton>().onClick, call);

        // A tween placed in the inspector but not playing until the code starts it.
        static T Tw<T>(string path) where T : UITweener { T t = Add<T>(path); t.enabled = false; return t; }

        // A slide-in panel: UIPanel, scale tween and trigger collider on itself, a move panel whose position tween
        // ends in FinishFade, and a close button.
        static void SlidePanel(string path, EventDelegate.Callback finishFade)
        {
            Go(path, typeof(UIPanel));
            Tw<TweenScale>(path);
            Set(Add<BoxCollider>(path), "isTrigger", true, "size", new Vector3(2, 2000, 100));
            EventDelegate.Add(Tw<TweenPosition>(path + "/Move").onFinished, finishFade);
            Btn(path + "/Close", "close");
        }

        // A scroll list: scroll view, spring panel and clip panel, with child 0 holding the rows.
        static void ScrollList(string path)
        {
            Go(path, typeof(UIPanel), typeof(UIScrollView), typeof(SpringPanel));
            Go(path).GetComponent<SpringPanel>().enabled = false;
            Add<UITable>(path + "/Rows").transform.localPosition = new Vector3(-50, 0, 0);   // the first row's centre on the panel's centre
        }

        static void Activate()
        {
            foreach (GameObject r in roots) if (r.name != "Prefabs" && r.name != "Assets") r.SetActive(true);
            roots.Clear();
            objs.Clear();
        }

        // ---- game data ----

        static JObject gameData;
        static JsonSerializer json;

        static JToken Data(string key)
        {
            if (gameData == null)
            {
                gameData = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gamedata.json")));
                json = JsonSerializer.Create(new JsonSerializerSettings {
                    PreserveReferencesHandling = PreserveReferencesHandling.All,
                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                    Converters = { new SLongConverter(), new AssetConverter() } });
            }
            JToken t = gameData;
            foreach (string k in key.Split('.')) t = t[k];
            return t;
        }

        static T Load<T>(string key) => Data(key).ToObject<T>(json);

        // Fills a database component's fields from its section (named as its class).
        static T Fill<T>(T c) where T : Component
        {
            using (JsonReader r = Data(typeof(T).Name).CreateReader()) json.Populate(r, c);
            return c;
        }

        class SLongConverter : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(sLong);
            public override object ReadJson(JsonReader r, Type t, object old, JsonSerializer s) =>
                r.TokenType == JsonToken.Null ? null : (sLong)Convert.ToDecimal(r.Value, System.Globalization.CultureInfo.InvariantCulture);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => w.WriteValue(((sLong)v)._value);
        }

        // Atlases, fonts and prefabs are named in the data; they are the placeholder objects under "Assets" and
        // "Prefabs".
        class AssetConverter : JsonConverter
        {
            public override bool CanConvert(Type t) => typeof(UnityEngine.Object).IsAssignableFrom(t);
            public override object ReadJson(JsonReader r, Type t, object old, JsonSerializer s)
            {
                if (r.TokenType == JsonToken.Null) return null;
                string n = (string)r.Value;
                GameObject go = objs.TryGetValue("Prefabs/" + n, out go) ? go : Go("Assets/" + n);
                return t == typeof(GameObject) ? go : go.GetComponent(t) ?? go.AddComponent(t);
            }
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => w.WriteValue(((UnityEngine.Object)v).name);
        }
    }
}
