// Stands in for NGUI: EventDelegate (the callback lists of buttons, tweens and inputs).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate {
	public delegate void Callback();

	// A call on a MonoBehaviour is kept as target + method name (so a copied object calls its own copy);
	// any other callback is kept as it is.
	public MonoBehaviour target;
	public string methodName;
	public bool oneShot;
	[System.NonSerialized] Callback mCall;

	public EventDelegate(Callback call) {
		mCall = call;
		MonoBehaviour mb = call != null ? call.Target as MonoBehaviour : null;
		if ((object)mb != null) { target = mb; methodName = call.Method.Name; }
	}

	Callback Get() {
		if ((object)target == null) return mCall;
		if (target == null) return null; // destroyed
		if (mCall == null || !ReferenceEquals(mCall.Target, target)) {
			mCall = null;
			for (System.Type t = target.GetType(); t != null && mCall == null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (m != null) mCall = (Callback)System.Delegate.CreateDelegate(typeof(Callback), target, m);
			}
		}
		return mCall;
	}

	public bool Execute() {
		Callback c = Get();
		if (c == null) return false;
		c();
		return true;
	}

	bool Is(Callback c) {
		if (c == null) return false;
		if ((object)target != null) return ReferenceEquals(target, c.Target) && methodName == c.Method.Name;
		return mCall == c;
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		for (int i = 0; i < list.Count; ) {
			EventDelegate d = list[i];
			if (d != null) d.Execute();
			int j = list.IndexOf(d); // a callback may have changed the list
			if (j < 0) continue;
			if (d != null && d.oneShot) { list.RemoveAt(j); i = j; } else i = j + 1;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot) {
		if (list == null || callback == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Is(callback)) return d;
		EventDelegate ed = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(ed);
		return ed;
	}
}
