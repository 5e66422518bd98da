// Stands in for NGUI: UITweener and the tweens the game uses (position, scale, rotation, alpha, colour,
// fill amount, transform). A tween moves its value from `from` to `to` over game time after `delay`.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Update moves a factor between 0 and 1 over duration after delay, in the direction Play set, and
/// passes it to each subclass's OnUpdate, which lerps its value from `from` to `to`; a Once tween
/// clamps at the end, disables itself and runs onFinished with current set to it.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }
	public static UITweener current;

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mTime, mFactor;
	int mDir = 1;

	protected virtual void Update() {
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mTime = 0f; }
		mTime += dt;
		if (mTime < delay) return;
		float step = Mathf.Min(dt, mTime - delay);
		mFactor += (duration > 0f ? 1f / duration : 1000f) * mDir * step;
		if (style == Style.Loop) {
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		} else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) {
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mFactor = Mathf.Clamp01(mFactor);
			mDir = -mDir;
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			UITweener before = current;
			current = this;
			try { EventDelegate.Execute(onFinished); } finally { current = before; }
		} else Sample(mFactor, false);
	}

	/// <summary>
	/// Only clamps the factor, so every tween runs at an even speed in this stub, while NGUI's
	/// UITweener first shapes the factor by its method and animationCurve.
	/// </summary>
	public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }
	protected abstract void OnUpdate(float factor, bool isFinished);

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward) {
		mDir = forward ? 1 : -1;
		enabled = true;
		Update();
	}

	public void ResetToBeginning() {
		mStarted = false;
		mFactor = mDir < 0 ? 1f : 0f;
		Sample(mFactor, false);
	}

	// Adds the tween to the object (or reuses the one there) and starts it forward from the beginning.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDir = 1;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	protected static T Finish<T>(T comp, float duration) where T : UITweener {
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Vector3.Lerp(from, to, f); }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		return Finish(comp, duration);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Vector3.Lerp(from, to, f); }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		return Finish(comp, duration);
	}
}

// from and to are Euler angles.
public class TweenRotation : UITweener {
	public Vector3 from, to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) {
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		return Finish(comp, duration);
	}
}

// Works on the UIRect (widget or panel) of the object, else of its first child that has one.
public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;
	UIRect mRect;
	UIRect rect { get { if (mRect == null) { mRect = GetComponent<UIRect>(); if (mRect == null) mRect = GetComponentInChildren<UIRect>(); } return mRect; } }
	public float value { get { return rect != null ? rect.alpha : 1f; } set { if (rect != null) rect.alpha = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return Finish(comp, duration);
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	/// <summary>
	/// Reads and sets only a UIWidget's colour, and an object without one reads as white and is
	/// left unchanged; NGUI's TweenColor also drives a Light, a renderer's material or a
	/// SpriteRenderer.
	/// </summary>
	public Color value { get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; } set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Color.Lerp(from, to, f); }
}

public class TweenFillAmount : UITweener {
	public float from = 1f, to = 1f;
	public float value { get { UIBasicSprite s = GetComponent<UIBasicSprite>(); return s != null ? s.fillAmount : 1f; } set { UIBasicSprite s = GetComponent<UIBasicSprite>(); if (s != null) s.fillAmount = value; } }
	protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }
}

// Moves (world position, rotation, local scale) from `from`, or from where the object stood when the
// run began if `from` is not set, to `to`.
public class TweenTransform : UITweener {
	public Transform from, to;
	bool mHave;
	Vector3 mPos, mScale;
	Quaternion mRot;
	void OnDisable() { mHave = false; }
	protected override void OnUpdate(float f, bool isFinished) {
		if (to == null) return;
		Transform t = transform;
		if (from != null) { mPos = from.position; mRot = from.rotation; mScale = from.localScale; }
		else if (!mHave) { mHave = true; mPos = t.position; mRot = t.rotation; mScale = t.localScale; }
		t.position = Vector3.Lerp(mPos, to.position, f);
		t.rotation = Quaternion.Slerp(mRot, to.rotation, f);
		t.localScale = Vector3.Lerp(mScale, to.localScale, f);
	}
}
