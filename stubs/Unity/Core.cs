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
	public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }
	public static void DontDestroyOnLoad(Object target) {
		var g = target as GameObject ?? (target as Component)?.gameObject;
		if (g) g.transform.root.gameObject.keep = true;
	}
	public static Object Instantiate(Object original) { return Serial.Clone(original); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var o = Serial.Clone(original);
		var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
		if (t != null) { t.position = position; t.rotation = rotation; }
		return o;
	}
	public static T Instantiate<T>(T original) where T : Object { return (T)Serial.Clone(original); }
	public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
	public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	public static Object[] FindObjectsOfType(Type type) { return Host.Find(type, false); }
}

public sealed class GameObject : Object {
	internal readonly List<Component> comps = new List<Component>();
	internal bool self = true, keep;
	public string tag = "Untagged";
	public int layer;
	public GameObject() : this("New Game Object") { }
	public GameObject(string name) { this.name = name; Host.objects.Add(this); Attach(new Transform()); }
	public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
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
	public bool CompareTag(string t) { return tag == t; }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

	internal void Attach(Component c) { c.go = this; comps.Add(c); if (c is MonoBehaviour m) Host.Added(m); }
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
				if (t != null && GetComponent(t) == null) AddComponent(t);
		var c = (Component)Activator.CreateInstance(type, true);
		Serial.Defaults(c, 0);
		Attach(c);
		if (c is MonoBehaviour m && activeInHierarchy) Host.Wake(m);
		return c;
	}
	public T GetComponent<T>() { foreach (var c in comps) if (c is T t && !c.dead) return t; return default(T); }
	public Component GetComponent(Type type) { return comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.dead); }
	public Component GetComponent(string type) { return comps.FirstOrDefault(c => c.GetType().Name == type && !c.dead); }
	public T[] GetComponents<T>() { return comps.Where(c => !c.dead).OfType<T>().ToArray(); }
	public Component[] GetComponents(Type type) { return comps.Where(c => type.IsInstanceOfType(c) && !c.dead).ToArray(); }
	internal IEnumerable<GameObject> Tree(bool inactive) {
		if (!inactive && !activeInHierarchy) yield break;
		yield return this;
		foreach (var k in transform.kids.ToArray()) foreach (var g in k.gameObject.Tree(inactive)) yield return g;
	}
	public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
	public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
	public Component GetComponentInChildren(Type type) { return Tree(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null); }
	public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
	public T GetComponentInParent<T>() {
		for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null && t.gameObject.activeInHierarchy) return c; }
		return default(T);
	}

	public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
	public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { Deliver(new[] { this }, methodName, value, options); }
	public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		var l = new List<GameObject>(); for (var t = transform; t != null; t = t.parent) l.Add(t.gameObject);
		Deliver(l, methodName, value, options);
	}
	public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
	public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
	public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
	public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Deliver(Tree(false).ToList(), methodName, parameter, options); }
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
	public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
}

public class Component : Object {
	[NonSerialized] internal GameObject go;
	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }
	public bool CompareTag(string t) { return go.tag == t; }
	public Collider collider { get { return go.collider; } }
	public Collider2D collider2D { get { return go.collider2D; } }
	public Rigidbody rigidbody { get { return go.rigidbody; } }
	public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
	public T GetComponent<T>() { return go.GetComponent<T>(); }
	public Component GetComponent(Type type) { return go.GetComponent(type); }
	public Component GetComponent(string type) { return go.GetComponent(type); }
	public T[] GetComponents<T>() { return go.GetComponents<T>(); }
	public Component[] GetComponents(Type type) { return go.GetComponents(type); }
	public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
	public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
	public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
	public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	public void SendMessage(string methodName) { go.SendMessage(methodName); }
	public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
	public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
	public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
	public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
	public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
	public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
	public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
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
	public void SetParent(Transform p) { SetParent(p, true); }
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
	public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCo(this, routine, null); }
	public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
	public Coroutine StartCoroutine(string methodName, object value) {
		var r = Msg.Call(this, methodName, value, value != null, false) as IEnumerator;
		return r == null ? null : Host.StartCo(this, r, methodName);
	}
	public void StopCoroutine(IEnumerator routine) { Host.StopCo(c => c.owner == this && c.e == routine); }
	public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	public void StopCoroutine(string methodName) { Host.StopCo(c => c.owner == this && c.method == methodName); }
	public void StopAllCoroutines() { Host.StopCo(c => c.owner == this); }
	public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
	public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
	public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	public bool IsInvoking() { return Host.invokes.Any(i => i.owner == this); }
	public bool IsInvoking(string methodName) { return Host.invokes.Any(i => i.owner == this && i.method == methodName); }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
public sealed class WaitForFixedUpdate : YieldInstruction { }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner; internal IEnumerator e; internal string method;
	internal bool done; internal object wait; internal float until; internal int yframe; internal long ytick;
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute {
	public Type m_Type0, m_Type1, m_Type2;
	public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
	public RequireComponent(Type a, Type b, Type c) : this(a, b) { m_Type2 = c; }
}
public interface ISerializationCallbackReceiver { void OnBeforeSerialize(); void OnAfterDeserialize(); }
}
