// Stands in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour,
// coroutine yield types and the script attributes. The player loop that drives them is in Loop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	static int ids;
	int id = ++ids;
	string nm = "";
	internal bool dead;
	public virtual string name { get { return nm; } set { nm = value ?? ""; } }
	public int GetInstanceID() { return id; }
	public override string ToString() { return name + " (" + GetType().Name + ")"; }
	static bool Null(Object o) { return o is null || o.dead; }
	public static implicit operator bool(Object o) { return !Null(o); }
	public static bool operator ==(Object a, Object b) { return Null(a) ? Null(b) : !Null(b) && ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o) { return o is Object x ? this == x : o == null && Null(this); }
	public override int GetHashCode() { return id; }
	internal Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++ids; return o; }

	public static void Destroy(Object obj) { Destroy(obj, 0f); }
	public static void Destroy(Object obj, float t) { if (obj) Host.QueueDestroy(obj, t); }
	public static void DontDestroyOnLoad(Object target) {
		var g = target as GameObject ?? (target as Component)?.gameObject;
		if (g) g.transform.root.gameObject.keep = true;
	}
	/// <summary>
	/// Only the one-argument form exists here; Unity also has overloads that take a position and
	/// rotation, and ones that take a parent.
	/// </summary>
	public static T Instantiate<T>(T original) where T : Object { return (T)Serial.Clone(original); }
	public static Object[] FindObjectsOfType(Type type) { return Host.Find(type, false); }
}

public sealed class GameObject : Object {
	internal readonly List<Component> comps = new List<Component>();
	internal bool self = true, keep;
	public string tag = "Untagged";
	public int layer;
	public GameObject(string name) { this.name = name; Host.objects.Add(this); Attach(new Transform()); }
	public Transform transform { get { return (Transform)comps[0]; } }
	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return self; } }
	internal static int hver; // bumped by every change of active state, parent or destruction; activeInHierarchy is cached against it
	int aver = -1; bool aval;
	public bool activeInHierarchy {
		get { if (aver != hver) { aval = self && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); aver = hver; } return aval; }
	}
	public void SetActive(bool value) {
		if (value == self || dead) return;
		bool was = activeInHierarchy; self = value; hver++;
		if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
	}
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

	internal void Attach(Component c) { c.go = this; comps.Add(c); if (c is MonoBehaviour m) Host.Added(m); }
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
		var c = (Component)Activator.CreateInstance(type, true);
		Serial.Defaults(c, 0);
		Attach(c);
		if (c is MonoBehaviour m && activeInHierarchy) Host.Wake(m);
		return c;
	}
	public T GetComponent<T>() { foreach (var c in comps) if (c is T t && !c.dead) return t; return default(T); }
	public Component GetComponent(Type type) { return comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.dead); }
	public T[] GetComponents<T>() { return comps.Where(c => !c.dead).OfType<T>().ToArray(); }
	internal IEnumerable<GameObject> Tree(bool inactive) {
		if (!inactive && !activeInHierarchy) yield break;
		yield return this;
		foreach (var k in transform.kids.ToArray()) foreach (var g in k.gameObject.Tree(inactive)) yield return g;
	}
	public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }

	public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { Deliver(new[] { this }, methodName, value, options); }
	static void Deliver(IEnumerable<GameObject> gos, string m, object v, SendMessageOptions o) {
		bool got = false;
		foreach (var g in gos) if (g.activeInHierarchy) foreach (var c in g.comps.OfType<MonoBehaviour>().ToArray())
			if (!c.dead) got |= Msg.Send(c, m, v);
		if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
	}

	public static GameObject Find(string name) {
		bool abs = name.StartsWith("/");
		var p = name.Trim('/').Split('/');
		foreach (var g in Host.objects.ToArray()) {
			if (g.name != p[p.Length - 1] || !g.activeInHierarchy) continue;
			var t = g.transform.parent; int i = p.Length - 2;
			for (; i >= 0 && t != null && t.name == p[i]; i--) t = t.parent;
			if (i < 0 && (!abs || t == null)) return g;
		}
		return null;
	}
	public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
}

public class Component : Object {
	[NonSerialized] internal GameObject go;
	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }
	public Collider collider { get { return go.collider; } }
	public Collider2D collider2D { get { return go.collider2D; } }
	public Rigidbody rigidbody { get { return go.rigidbody; } }
	public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
	public T GetComponent<T>() { return go.GetComponent<T>(); }
	public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	public void SendMessage(string methodName) { go.SendMessage(methodName); }
}

public class Transform : Component, IEnumerable {
	[SerializeField] Vector3 lp;
	[SerializeField] Quaternion lr = Quaternion.identity;
	[SerializeField] Vector3 ls = Vector3.one;
	internal Transform par;
	internal readonly List<Transform> kids = new List<Transform>();
	public Vector3 localPosition { get { return lp; } set { lp = value; } }
	public Quaternion localRotation { get { return lr; } set { lr = value; } }
	public Vector3 localScale { get { return ls; } set { ls = value; } }
	public Transform parent { get { return par; } set { SetParent(value, true); } }
	public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
	public int childCount { get { return kids.Count; } }
	public Transform GetChild(int index) { return kids[index]; }
	public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
	public void SetParent(Transform p, bool worldPositionStays) {
		if (p == par) return;
		Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
		bool was = go.activeInHierarchy;
		par?.kids.Remove(this);
		par = p; p?.kids.Add(this); GameObject.hver++;
		if (worldPositionStays) {
			position = wp; rotation = wr;
			var s = p == null ? Vector3.one : p.lossyScale;
			ls = new Vector3(Div(ws.x, s.x, ls.x), Div(ws.y, s.y, ls.y), Div(ws.z, s.z, ls.z));
		}
		if (was != go.activeInHierarchy) Host.ActiveChanged(go, !was);
	}
	static float Div(float a, float b, float keep) { return b == 0 ? keep : a / b; }
	public Transform Find(string name) {
		var t = this;
		foreach (var n in name.Split('/')) { t = t.kids.FirstOrDefault(k => k.name == n); if (t == null) return null; }
		return t;
	}
	public Transform FindChild(string name) { return Find(name); }
	public Vector3 lossyScale { get { var s = ls; for (var t = par; t != null; t = t.par) s = Vector3.Scale(t.ls, s); return s; } }
	public Quaternion rotation {
		get { var r = lr; for (var t = par; t != null; t = t.par) if (t.lr.w != 1) r = t.lr * r; return r; }
		set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
	}
	public Vector3 position { get { return par == null ? lp : par.TransformPoint(lp); } set { lp = par == null ? value : par.InverseTransformPoint(value); } }
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 TransformPoint(Vector3 p) {
		for (var t = this; t != null; t = t.par) { p = Vector3.Scale(t.ls, p); if (t.lr.w != 1) p = t.lr * p; p += t.lp; }
		return p;
	}
	public Vector3 InverseTransformPoint(Vector3 p) {
		var d = Quaternion.Inverse(rotation) * (p - position); var s = lossyScale;
		return new Vector3(Div(d.x, s.x, 0), Div(d.y, s.y, 0), Div(d.z, s.z, 0));
	}
	public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
	public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }
}

public class Behaviour : Component {
	[SerializeField] bool m_Enabled = true;
	public bool enabled {
		get { return m_Enabled; }
		set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour m) Host.EnabledChanged(m); }
	}
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal bool awoken, started, deferred;
	[NonSerialized] internal int has;
	public static void print(object message) { Debug.Log(message); }
	public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCo(this, routine); }
	public void StopCoroutine(IEnumerator routine) { Host.StopCo(c => c.owner == this && c.e == routine); }
	public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	public void StopAllCoroutines() { Host.StopCo(c => c.owner == this); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
public sealed class WaitForFixedUpdate : YieldInstruction { }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner; internal IEnumerator e;
	internal bool done; internal object wait; internal float until; internal int yframe; internal long ytick;
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
/// <summary>
/// The range is dropped here; Unity keeps min and max on the attribute and uses them to show the
/// field as a slider in the Inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
/// <summary>
/// The item name is dropped here; Unity adds the method under that name to the component's context
/// menu in the Inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
/// <summary>
/// One required type is held here; Unity's RequireComponent also has constructors taking two or
/// three types, kept in m_Type1 and m_Type2, and AddComponent adds each missing one.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute {
	public Type m_Type0;
	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}
public interface ISerializationCallbackReceiver { void OnBeforeSerialize(); void OnAfterDeserialize(); }
}
