// Stands in for the Unity engine (UnityEngine): the player loop (Host, which the start drives), Time, Application and
// scene loading, message calls by reflection, and the serializer's field defaults and Instantiate copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>What the start drives in place of the engine: scenes, frames, quit, keys.</summary>
public static class Host {
	public static float FrameTime = 1f / 30f;
	public static bool QuitRequested;
	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
	internal class Inv { public MonoBehaviour owner; public string method; public float at, rate; }
	internal static readonly List<Inv> invokes = new List<Inv>();
	static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
	static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
	static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
	internal static int defer, frame;
	internal static long tick;
	static bool inFrame;
	static AsyncOperation loading;
	internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

	public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }
	public static void PressKey(KeyCode key) { keys.Add(key); }
	public static void Quit() { foreach (var b in behaviours.ToArray()) if (b.awoken && !b.dead) Msg.Call(b, "OnApplicationQuit"); }
	public static void Reset() {
		foreach (var b in behaviours.ToArray()) if (b.awoken && !b.dead) Msg.Call(b, "OnDestroy");
		foreach (var g in objects) { g.dead = true; foreach (var c in g.comps) c.dead = true; }
		GameObject.hver++;
		objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); scenes.Clear(); pending.Clear(); keys.Clear();
		defer = frame = 0; tick = 0; inFrame = false; loading = null; QuitRequested = false;
		Time.Reset(); Physics2D.Reset(); Animator.all.Clear(); Application.loadedLevel = -1; Application.loadedLevelName = "";
	}
	public static void Advance(float seconds) { for (int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4); n > 0; n--) Step(); }

	public static void Step() {
		inFrame = true;
		frame++; Time.frameCount = frame;
		Time.unscaledDeltaTime = FrameTime; Time.realtimeSinceStartup += FrameTime; Time.unscaledTime += FrameTime;
		Time.dt = FrameTime * Time.timeScale; Time.time += Time.dt;
		foreach (var b in behaviours.ToArray()) if (!b.started && Live(b)) Begin(b);
		while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f) {
			Time.fixedTime += Time.fixedDeltaTime; Time.inFixed = true;
			CallAll("FixedUpdate");
			Physics2D.Step(Time.fixedDeltaTime);
			Time.inFixed = false;
			Resume(c => c.wait is WaitForFixedUpdate);
		}
		CallAll("Update");
		foreach (var i in invokes.ToArray()) {
			if (!invokes.Contains(i) || i.owner.dead || Time.time + 1e-5f < i.at) continue;
			if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
			if (i.owner.gameObject.activeInHierarchy) Msg.Call(i.owner, i.method);
		}
		Resume(c => c.wait is WaitForSeconds ? c.yframe < frame && Time.time + 1e-5f >= c.until
			: c.wait is WWW w ? w.isDone : c.wait is AsyncOperation a ? a.isDone : c.wait is Coroutine n ? n.done
			: !(c.wait is WaitForFixedUpdate || c.wait is WaitForEndOfFrame) && c.yframe < frame);
		Animator.Tick();
		CallAll("LateUpdate");
		CallAll("OnGUI");
		Resume(c => c.wait is WaitForEndOfFrame);
		var due = doomed.Where(d => Time.time + 1e-5f >= d.at).ToList();
		doomed.RemoveAll(d => Time.time + 1e-5f >= d.at);
		foreach (var d in due) DestroyNow(d.o);
		keys.Clear();
		inFrame = false;
		if (loading != null && loading.allowSceneActivation) { var l = loading; loading = null; Load(l.scene); l.isDone = true; l.p = 1f; }
		else if (loading != null) loading.p = 0.9f;
	}
	static bool Live(MonoBehaviour b) { return !b.dead && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }
	static void Begin(MonoBehaviour b) { if (!b.started) { b.started = true; Msg.Call(b, "Start"); } }
	static readonly string[] loop = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
	static void CallAll(string m) {
		int bit = 1 << Array.IndexOf(loop, m);
		foreach (var b in behaviours.ToArray()) {
			if (b.has == 0) b.has = 1 << 8 | loop.Select((n, i) => Msg.Has(b, n) ? 1 << i : 0).Sum();
			if ((b.has & bit) == 0 || !Live(b)) continue;
			Begin(b);
			if (Live(b)) Msg.Call(b, m);
		}
	}
	static void Resume(Func<Coroutine, bool> due) {
		tick++;
		foreach (var c in coroutines.ToArray()) if (!c.done && c.ytick < tick && due(c)) Run(c);
		coroutines.RemoveAll(c => c.done);
	}
	static void Run(Coroutine c) {
		try { if (!c.e.MoveNext()) { Done(c); return; } }
		catch (Exception e) { Debug.LogException(e); Done(c); return; }
		c.wait = c.e.Current; c.yframe = frame; c.ytick = tick;
		if (c.wait is WaitForSeconds w) c.until = Time.time + w.s;
	}
	static void Done(Coroutine c) { c.done = true; foreach (var w in coroutines.ToArray()) if (!w.done && w.wait == c && w.ytick != long.MaxValue) Run(w); }
	internal static Coroutine StartCo(MonoBehaviour owner, IEnumerator e) {
		if (e == null) return null;
		if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
		var c = new Coroutine { owner = owner, e = e, ytick = long.MaxValue };
		coroutines.Add(c); Run(c);
		if (c.ytick == long.MaxValue) c.ytick = tick;
		return c;
	}
	internal static void StopCo(Func<Coroutine, bool> which) { foreach (var c in coroutines) if (which(c)) c.done = true; }
	internal static void AddInvoke(MonoBehaviour b, string m, float t, float rate) { invokes.Add(new Inv { owner = b, method = m, at = Time.time + t, rate = rate }); }

	// lifecycle
	internal static void Added(MonoBehaviour m) { behaviours.Add(m); if (defer > 0) { m.deferred = true; pending.Add(m); } }
	internal static void Wake(MonoBehaviour m) {
		if (m.deferred || m.dead) return;
		if (!m.awoken) { m.awoken = true; Msg.Call(m, "Awake"); }
		if (m.enabled && !m.dead && m.gameObject.activeInHierarchy) Msg.Call(m, "OnEnable");
	}
	internal static void EnabledChanged(MonoBehaviour m) {
		if (!m.awoken || !m.gameObject.activeInHierarchy) return;
		Msg.Call(m, m.enabled ? "OnEnable" : "OnDisable");
	}
	internal static void ActiveChanged(GameObject g, bool on) {
		if (on) foreach (var a in g.comps.OfType<Animator>()) a.Restart();
		foreach (var c in g.comps.OfType<MonoBehaviour>().ToArray()) {
			if (on) Wake(c);
			else if (c.awoken && !c.deferred) { StopCo(x => x.owner == c); if (c.enabled) Msg.Call(c, "OnDisable"); }
		}
		foreach (var k in g.transform.kids.ToArray()) if (k.gameObject.activeSelf) ActiveChanged(k.gameObject, on);
	}
	internal static void BeginDefer() { defer++; }
	internal static void EndDefer() {
		if (--defer > 0) return;
		var l = pending.ToArray(); pending.Clear();
		foreach (var m in l) m.deferred = false;
		foreach (var m in l) if (!m.dead && !m.awoken && m.gameObject.activeInHierarchy) Wake(m);
	}
	internal static void QueueDestroy(Object o, float t) { doomed.Add((o, Time.time + t)); }
	internal static void DestroyNow(Object o) {
		if (o.dead) return;
		if (o is GameObject g) {
			bool act = g.activeInHierarchy;
			foreach (var k in g.transform.kids.ToArray()) DestroyNow(k.gameObject);
			foreach (var c in g.comps.ToArray()) Kill(c, act);
			objects.RemoveAll(x => ReferenceEquals(x, g)); g.dead = true; GameObject.hver++;
			g.transform.par?.kids.RemoveAll(x => ReferenceEquals(x, g.transform));
		} else if (o is Component c) { if (c is Transform) DestroyNow(c.gameObject); else { Kill(c, c.gameObject.activeInHierarchy); c.gameObject.comps.RemoveAll(x => ReferenceEquals(x, c)); } }
		else o.dead = true;
	}
	static void Kill(Component c, bool act) {
		if (c is MonoBehaviour m) {
			StopCo(x => x.owner == m); invokes.RemoveAll(i => i.owner == m);
			if (m.awoken && act && m.enabled) Msg.Call(m, "OnDisable");
			if (m.awoken) Msg.Call(m, "OnDestroy");
			behaviours.RemoveAll(x => ReferenceEquals(x, m));
		}
		c.dead = true;
	}
	internal static Object[] Find(Type t, bool inactive) {
		var src = objects.Where(g => !g.dead && (inactive || g.activeInHierarchy));
		var l = (t.IsAssignableFrom(typeof(GameObject)) ? src.Cast<Object>() : src.SelectMany(g => g.comps.Where(c => !c.dead && t.IsInstanceOfType(c)))).Where(t.IsInstanceOfType).ToList();
		var a = Array.CreateInstance(t, l.Count);
		for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
		return (Object[])a;
	}

	// scenes
	internal static AsyncOperation LoadLevel(string name, bool async) {
		int i = scenes.FindIndex(s => s.name == name);
		if (i < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return null; }
		var op = new AsyncOperation { scene = i };
		if (async) loading = op;
		else if (inFrame) { loading = op; op.allowSceneActivation = true; }
		else { Load(i); op.isDone = true; op.p = 1f; }
		return op;
	}
	static void Load(int i) {
		foreach (var g in objects.ToArray()) if (!g.dead && g.transform.parent == null && !g.keep) DestroyNow(g);
		doomed.RemoveAll(d => d.o.dead);
		Application.loadedLevel = i; Application.loadedLevelName = scenes[i].name;
		BeginDefer();
		try { scenes[i].build(); } finally { EndDefer(); }
		foreach (var b in behaviours.ToArray()) if (b.awoken && !b.dead && b.gameObject.activeInHierarchy) Msg.Call(b, "OnLevelWasLoaded", i, true);
	}
}

public static class Time {
	internal static float dt;
	internal static bool inFixed;
	/// <summary>
	/// These are plain public fields that any code may write, unlike Unity's read-only properties.
	/// unscaledTime and realtimeSinceStartup grow by Host.FrameTime on each Host.Step instead of
	/// following the wall clock as Unity's realtimeSinceStartup does.
	/// </summary>
	public static float time, fixedTime, unscaledTime, realtimeSinceStartup, unscaledDeltaTime;
	public static float timeScale = 1f, fixedDeltaTime = 0.02f;
	public static int frameCount;
	public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
	internal static void Reset() { dt = time = fixedTime = unscaledTime = realtimeSinceStartup = unscaledDeltaTime = 0; timeScale = 1; frameCount = 0; inFixed = false; }
}

public class AsyncOperation : YieldInstruction {
	internal int scene; internal float p;
	public bool isDone { get; internal set; }
	public float progress { get { return p; } }
	public bool allowSceneActivation { get; set; } = true;
}

public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

public static class Application {
	static string data;
	/// <summary>The save folder; the start sets it from its first argument.</summary>
	public static string persistentDataPath {
		// With nothing assigned, the first read picks a folder under the system temp path and
		// creates it, and later reads reuse it.
		get { if (data == null) { data = Path.Combine(Path.GetTempPath(), "game-data"); Directory.CreateDirectory(data); } return data; }
		// Unity's persistentDataPath has no setter. Here, assigning a path replaces the save
		// folder and creates that folder if it is not null.
		set { data = value; if (value != null) Directory.CreateDirectory(value); }
	}
	/// <summary>
	/// This is a fixed field that nothing here updates, unlike Unity, where internetReachability is
	/// a read-only property that reports the device's current network state.
	/// </summary>
	public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	public static int loadedLevel { get; internal set; } = -1;
	public static string loadedLevelName { get; internal set; } = "";
	public static void LoadLevel(string name) { Host.LoadLevel(name, false); }
	public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadLevel(name, true); }
	/// <summary>
	/// This only sets Host.QuitRequested and returns, unlike Unity, where Quit shuts down the
	/// running player.
	/// </summary>
	public static void Quit() { Host.QuitRequested = true; }
}

/// <summary>Calls script messages by name, as the engine does.</summary>
static class Msg {
	sealed class M { public MethodInfo[] ms; public Func<object, object> f0; }
	static readonly Dictionary<(Type, string), M> cache = new Dictionary<(Type, string), M>();
	static M Find(Type t, string m) {
		if (cache.TryGetValue((t, m), out var r)) return r;
		var l = new List<MethodInfo>();
		for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
			l.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == m && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition));
		r = new M { ms = l.ToArray() };
		var z = l.FirstOrDefault(x => x.GetParameters().Length == 0);
		if (z != null) {
			var p = System.Linq.Expressions.Expression.Parameter(typeof(object));
			System.Linq.Expressions.Expression c = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Convert(p, z.DeclaringType), z);
			c = z.ReturnType == typeof(void) ? System.Linq.Expressions.Expression.Block(c, System.Linq.Expressions.Expression.Constant(null)) : System.Linq.Expressions.Expression.Convert(c, typeof(object));
			r.f0 = System.Linq.Expressions.Expression.Lambda<Func<object, object>>(c, p).Compile();
		}
		return cache[(t, m)] = r;
	}
	internal static bool Has(MonoBehaviour b, string m) { return Find(b.GetType(), m).ms.Length > 0; }
	/// <summary>Calls m on b (with arg when not null); returns false when b has no such method.</summary>
	internal static bool Send(MonoBehaviour b, string m, object arg) {
		var e = Find(b.GetType(), m);
		if (e.ms.Length == 0) return false;
		Invoke(b, e, arg, arg != null);
		return true;
	}
	internal static object Call(MonoBehaviour b, string m, object arg = null, bool has = false) { return Invoke(b, Find(b.GetType(), m), arg, has); }
	static object Invoke(MonoBehaviour b, M e, object arg, bool has) {
		bool Fits(MethodInfo x) { var p = x.GetParameters(); return p.Length == 0 || (has ? arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg) : p[0].HasDefaultValue); }
		var ms = e.ms;
		var mi = has || e.f0 == null ? ms.FirstOrDefault(x => has && x.GetParameters().Length == 1 && Fits(x)) ?? ms.FirstOrDefault(Fits) : null;
		if (mi == null && (has || e.f0 == null)) { if (ms.Length > 0) Debug.LogError("Failed to call function " + ms[0].Name + " of class " + b.GetType().Name); return null; }
		object r;
		try {
			if (mi == null) r = e.f0(b);
			else { var p = mi.GetParameters(); r = mi.Invoke(b, p.Length == 0 ? null : new[] { has ? arg : p[0].DefaultValue }); }
		} catch (Exception x) { Debug.LogException(x is TargetInvocationException && x.InnerException != null ? x.InnerException : x); return null; }
		if (r is IEnumerator e2) Host.StartCo(b, e2);
		return r;
	}
}

/// <summary>The serializer's part: field defaults of a new component and the copies Instantiate makes.</summary>
static class Serial {
	const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
	static FieldInfo[] Fields(Type t) {
		if (fields.TryGetValue(t, out var r)) return r;
		var l = new List<FieldInfo>();
		for (var b = t; b != null && b != typeof(Object) && b != typeof(object); b = b.BaseType)
			l.AddRange(b.GetFields(F).Where(f => !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
				&& (typeof(Delegate).IsAssignableFrom(f.FieldType) ? f.IsDefined(typeof(SerializeField), false) : Ok(f.FieldType))));
		return fields[t] = l.ToArray();
	}
	static bool Plain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && (t.Namespace == "UnityEngine" || t.IsSerializable) || typeof(Delegate).IsAssignableFrom(t); }
	static bool Cls(Type t) { return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsArray && !t.IsGenericType && t != typeof(string) && !typeof(Object).IsAssignableFrom(t); }
	static Type Elem(Type t) { return t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null; }
	static bool Ok(Type t) { var e = Elem(t); return Plain(t) || typeof(Object).IsAssignableFrom(t) || Cls(t) || e != null && Elem(e) == null && Ok(e); }
	static object New(Type t) { return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }

	/// <summary>Serialized fields are never null: strings "", lists and arrays empty, [Serializable] classes constructed.</summary>
	internal static void Defaults(object o, int depth) {
		if (depth > 7) return;
		foreach (var f in Fields(o.GetType())) {
			var t = f.FieldType; var v = f.GetValue(o);
			if (v == null) {
				if (t == typeof(string)) f.SetValue(o, "");
				else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (Elem(t) != null) f.SetValue(o, Activator.CreateInstance(t));
				else if (Cls(t)) f.SetValue(o, v = New(t));
			}
			if (v != null && Cls(t) && depth < 7) Defaults(v, depth + 1);
		}
	}

	internal static Object Clone(Object original) {
		var g = original as GameObject ?? (original as Component)?.gameObject;
		if (g == null) { var o = original.Copy(); o.name = original.name + "(Clone)"; return o; }
		var map = new Dictionary<Object, Object>(); var pairs = new List<(Component, Component)>();
		Host.BeginDefer();
		try {
			var c = Tree(g, null, map, pairs);
			c.name = g.name + "(Clone)";
			foreach (var (s, d) in pairs) Copy(s, d, map, 0);
			return map[original];
		} finally { Host.EndDefer(); }
	}
	static GameObject Tree(GameObject g, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
		var c = new GameObject(g.name) { self = g.self, tag = g.tag, layer = g.layer };
		if (parent != null) { c.transform.par = parent; parent.kids.Add(c.transform); }
		GameObject.hver++;
		map[g] = c; map[g.transform] = c.transform; pairs.Add((g.transform, c.transform));
		foreach (var s in g.comps.Skip(1)) {
			if (s.dead) continue;
			var d = (Component)Activator.CreateInstance(s.GetType(), true);
			c.Attach(d); map[s] = d; pairs.Add((s, d));
		}
		foreach (var k in g.transform.kids.ToArray()) Tree(k.gameObject, c.transform, map, pairs);
		return c;
	}
	static void Copy(object s, object d, Dictionary<Object, Object> map, int depth) {
		(s as ISerializationCallbackReceiver)?.OnBeforeSerialize();
		foreach (var f in Fields(s.GetType())) f.SetValue(d, Value(f.GetValue(s), map, depth));
		(d as ISerializationCallbackReceiver)?.OnAfterDeserialize();
	}
	static object Value(object v, Dictionary<Object, Object> map, int depth) {
		if (v == null) return null;
		if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
		var t = v.GetType();
		if (Plain(t)) return v;
		if (v is Array a) {
			var n = Array.CreateInstance(t.GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map, depth), i);
			return n;
		}
		if (v is IList l && Elem(t) != null) { var n = (IList)Activator.CreateInstance(t); foreach (var x in l) n.Add(Value(x, map, depth)); return n; }
		if (Cls(t) && depth < 7) { var n = New(t); Copy(v, n, map, depth + 1); return n; }
		return null;
	}
}
}
