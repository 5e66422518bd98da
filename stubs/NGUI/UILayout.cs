// Stands in for NGUI: UIGrid, UITable, UIScrollView, UIDragScrollView and SpringPanel. Grids and tables
// place their children; a scroll view moves its content (and its panel's clip offset) when dragged and
// keeps moving on its momentum; a spring panel pulls the content to its target.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer {
	public int maxPerLine = 0;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool sorted = false, hideInactive = false;
	bool mReposition;

	public bool repositionNow { set { if (value) mReposition = true; } }

	void Start() { Reposition(); }
	void Update() { if (mReposition) Reposition(); }

	/// <summary>
	/// This stub only fills rows from left to right, from the object's origin, while NGUI's grid
	/// also offers vertical arrangement, pivots and smooth animation.
	/// </summary>
	public virtual void Reposition() {
		mReposition = false;
		int x = 0, y = 0;
		foreach (Transform t in Children(transform, hideInactive, sorted)) {
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}

	internal static List<Transform> Children(Transform parent, bool activeOnly, bool byName) {
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i) {
			Transform t = parent.GetChild(i);
			if (t != null && (!activeOnly || t.gameObject.activeSelf)) list.Add(t);
		}
		if (byName) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}

// Lays children out in rows of `columns` (0: one row), each cell as large as the widgets under the child.
public class UITable : UIWidgetContainer {
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false, hideInactive = true;
	bool mReposition;

	public bool repositionNow { set { if (value) mReposition = true; } }

	void Start() { Reposition(); }
	void Update() { if (mReposition) Reposition(); }

	public virtual void Reposition() {
		mReposition = false;
		List<Transform> list = UIGrid.Children(transform, hideInactive, sorted);
		int n = list.Count, cols = columns > 0 ? columns : Mathf.Max(n, 1);
		Vector2[] min = new Vector2[n], max = new Vector2[n];
		float[] colW = new float[cols], rowH = new float[(n + cols - 1) / cols + 1];
		for (int i = 0; i < n; ++i) {
			bool any = false;
			Bounds(list[i], Vector3.zero, ref min[i], ref max[i], ref any, true);
			colW[i % cols] = Mathf.Max(colW[i % cols], max[i].x - min[i].x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], max[i].y - min[i].y);
		}
		for (int i = 0; i < n; ++i) {
			float x = padding.x, y = padding.y;
			for (int c = 0; c < i % cols; ++c) x += colW[c] + padding.x * 2f;
			for (int r = 0; r < i / cols; ++r) y += rowH[r] + padding.y * 2f;
			Vector3 p = list[i].localPosition;
			p.x = x - min[i].x;
			p.y = -y - max[i].y;
			list[i].localPosition = p;
		}
	}

	// The rectangle (relative to the child) covered by the active widgets under it.
	static void Bounds(Transform t, Vector3 off, ref Vector2 min, ref Vector2 max, ref bool any, bool root) {
		if (!root && !t.gameObject.activeSelf) return;
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null) {
			// Each widget is taken as centred on its transform and unscaled in this stub, while
			// NGUI's bounds follow each widget's pivot and the scale and rotation of the
			// transforms above it.
			Vector2 lo = new Vector2(off.x - w.width * 0.5f, off.y - w.height * 0.5f), hi = new Vector2(off.x + w.width * 0.5f, off.y + w.height * 0.5f);
			if (!any) { min = lo; max = hi; any = true; } else { min = new Vector2(Mathf.Min(min.x, lo.x), Mathf.Min(min.y, lo.y)); max = new Vector2(Mathf.Max(max.x, hi.x), Mathf.Max(max.y, hi.y)); }
		}
		for (int i = 0; i < t.childCount; ++i) { Transform c = t.GetChild(i); Bounds(c, off + c.localPosition, ref min, ref max, ref any, false); }
	}
}

public class UIScrollView : MonoBehaviour {
	public delegate void OnDragNotification();

	public float momentumAmount = 35f;
	public OnDragNotification onDragStarted, onDragFinished, onMomentumMove, onStoppedMoving;
	public Vector3 currentMomentum = Vector3.zero;
	bool mPressed, mDragStarted;

	public bool isDragging { get { return mPressed && mDragStarted; } }

	public void Press(bool pressed) {
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (pressed) {
			mPressed = true;
			mDragStarted = false;
			currentMomentum = Vector3.zero;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
		} else {
			bool wasDragging = isDragging;
			mPressed = false;
			if (wasDragging && onDragFinished != null) onDragFinished();
		}
	}

	public void Drag(Vector2 delta) {
		if (!enabled || !mPressed || !gameObject.activeInHierarchy) return;
		if (!mDragStarted) { mDragStarted = true; if (onDragStarted != null) onDragStarted(); }
		// Only the horizontal part of a drag moves the content in this stub, while NGUI's scroll
		// view moves along its movement setting and can restrict the content to the panel.
		Vector3 off = new Vector3(delta.x, 0f, 0f);
		MoveRelative(off);
		currentMomentum = off * (momentumAmount * 0.01f);
	}

	public void MoveRelative(Vector3 relative) {
		transform.localPosition += relative;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
	}

	// After release the content glides on: the momentum dies away, and what it loses moves the content.
	void LateUpdate() {
		if (mPressed || currentMomentum == Vector3.zero) return;
		Vector3 left = currentMomentum * Mathf.Pow(0.85f, Time.unscaledDeltaTime * 60f);
		MoveRelative(currentMomentum - left);
		currentMomentum = left;
		if (currentMomentum.magnitude < 0.01f) {
			currentMomentum = Vector3.zero;
			if (onStoppedMoving != null) onStoppedMoving();
		} else if (onMomentumMove != null) onMomentumMove();
	}
}

// Lets a drag on this object move the scroll view it sits in.
public class UIDragScrollView : MonoBehaviour {
	public UIScrollView scrollView;

	UIScrollView view {
		get {
			for (Transform t = transform; scrollView == null && t != null; t = t.parent) scrollView = t.GetComponent<UIScrollView>();
			return scrollView;
		}
	}

	void OnPress(bool pressed) { if (enabled && view != null) view.Press(pressed); }
	void OnDrag(Vector2 delta) { if (enabled && view != null) view.Drag(delta); }
}

// Pulls the object's local position to target while enabled; disables itself when there.
public class SpringPanel : MonoBehaviour {
	public delegate void OnFinished();
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update() {
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		if (done) { enabled = false; if (onFinished != null) onFinished(); }
	}
}
