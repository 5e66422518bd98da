// Stands in for the HUD Text add-on for NGUI: HUDText (floating labels) and UIFollowTarget.
using System.Collections.Generic;
using UnityEngine;

// Each Add shows a label under this object; after stayDuration it rises and fades out over a second, then
// it is destroyed.
public class HUDText : MonoBehaviour {
	public UIFont bitmapFont;
	public int fontSize = 20;
	readonly List<UILabel> mLabels = new List<UILabel>();
	readonly List<float> mLeft = new List<float>();

	public UILabel Add(object obj, Color c, float stayDuration) {
		GameObject go = new GameObject("HUDText Label");
		go.layer = gameObject.layer;
		Transform t = go.transform;
		t.parent = transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		UILabel label = go.AddComponent<UILabel>();
		label.bitmapFont = bitmapFont;
		label.fontSize = fontSize;
		label.color = c;
		label.text = obj != null ? obj.ToString() : "";
		mLabels.Add(label);
		mLeft.Add(stayDuration + 1f);
		return label;
	}

	void Update() {
		float dt = Time.unscaledDeltaTime;
		for (int i = mLabels.Count - 1; i >= 0; --i) {
			UILabel label = mLabels[i];
			float left = mLeft[i] -= dt;
			if (label == null || left <= 0f) {
				if (label != null) Destroy(label.gameObject);
				mLabels.RemoveAt(i);
				mLeft.RemoveAt(i);
			} else if (left < 1f) {
				label.transform.localPosition += new Vector3(0f, 40f * dt, 0f);
				label.alpha = left;
			}
		}
	}
}

// Keeps this object on its target.
public class UIFollowTarget : MonoBehaviour {
	public Transform target;

	void Update() { if (target != null) transform.position = target.position; }
}
