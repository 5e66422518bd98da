// Stands in for NGUI: UICamera (where the start's taps, drags and typing arrive, delivered as NGUI delivers
// touches: messages to the touched object, only if it is active in hierarchy and its collider is enabled)
// and NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	public class MouseOrTouch {
		public Vector2 delta, totalDelta;
		public GameObject current, pressed;
		public bool touchBegan = true;
		internal int frame;
	}

	public static MouseOrTouch currentTouch;
	static readonly List<MouseOrTouch> mTouches = new List<MouseOrTouch>();

	// A touch stays listed until the end of the frame after the one it came in, so scripts polling the
	// touches in their Update see it begin.
	public static int touchCount { get { Expire(); return mTouches.Count; } }
	public static MouseOrTouch GetTouch(int id) { Expire(); return mTouches[id]; }
	static void Expire() { mTouches.RemoveAll(t => Time.frameCount > t.frame + 1 || Time.frameCount < t.frame); }

	static bool Reachable(GameObject go) {
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		return c != null && c.enabled;
	}

	static MouseOrTouch Begin(GameObject go, Vector2 delta) {
		Expire();
		MouseOrTouch t = new MouseOrTouch { current = go, pressed = go, delta = delta, totalDelta = delta, frame = Time.frameCount };
		mTouches.Add(t);
		currentTouch = t;
		return t;
	}

	static void Notify(GameObject go, string message, object arg) {
		if (go != null && go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	static void Release(MouseOrTouch t, GameObject go) {
		t.pressed = null;
		Notify(go, "OnPress", false);
	}

	public static bool Tap(GameObject go) {
		if (!Reachable(go)) return false;
		MouseOrTouch t = Begin(go, Vector2.zero);
		try {
			Notify(go, "OnPress", true);
			Release(t, go);
			Notify(go, "OnClick", null);
		} finally { currentTouch = null; }
		return true;
	}

	public static bool Drag(GameObject go, Vector2 delta) {
		if (!Reachable(go)) return false;
		MouseOrTouch t = Begin(go, delta);
		try {
			Notify(go, "OnPress", true);
			Notify(go, "OnDrag", delta);
			Release(t, go);
		} finally { currentTouch = null; }
		return true;
	}

	public static bool Type(GameObject go, string text) {
		UIInput input = go != null && go.activeInHierarchy ? go.GetComponent<UIInput>() : null;
		if (input == null) return false;
		input.value = text;
		input.Submit();
		return true;
	}
}

public static class NGUITools {
	// Copies prefab under parent with a local identity transform.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
