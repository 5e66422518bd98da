// Stands in for NGUI: UIWidgetContainer, UIButtonColor, UIButton, UIButtonScale, UIEventListener, UIInput
// and UIPlaySound. They answer the OnPress / OnClick / OnDrag messages that UICamera sends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer {
	public enum State { Normal, Disabled }
	public GameObject tweenTarget;
	protected State mState = State.Normal;
	/// <summary>
	/// SetState only records the state in this stub; NGUI's UIButtonColor also tweens tweenTarget's
	/// colour toward the colour set for that state.
	/// </summary>
	public virtual void SetState(State state, bool instant) { mState = state; }
}

// Shows the sprite named for its state on the UISprite of tweenTarget (or of its own object).
public class UIButton : UIButtonColor {
	public static UIButton current;
	public string normalSprite = "", disabledSprite = "";
	public List<EventDelegate> onClick = new List<EventDelegate>();

	UISprite sprite { get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UISprite>(); } }

	public bool isEnabled {
		get {
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set {
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value; else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	void Start() { Init(); }

	void Init() {
		UISprite s = sprite;
		if (string.IsNullOrEmpty(normalSprite) && s != null) normalSprite = s.spriteName;
	}

	public override void SetState(State state, bool instant) {
		base.SetState(state, instant);
		Init();
		UISprite s = sprite;
		if (s == null) return;
		string sp = state == State.Disabled ? disabledSprite : normalSprite;
		if (!string.IsNullOrEmpty(sp)) s.spriteName = sp;
	}

	void OnClick() {
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); } finally { current = null; }
	}
}

// Scales tweenTarget up while pressed and back when released.
public class UIButtonScale : MonoBehaviour {
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
	Transform mTarget;
	Vector3 mScale;

	void OnPress(bool isPressed) {
		if (!enabled) return;
		if (tweenTarget == null) tweenTarget = transform;
		if (mTarget != tweenTarget) { mTarget = tweenTarget; mScale = mTarget.localScale; }
		TweenScale.Begin(mTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale);
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	/// <summary>
	/// Only click, press and drag are forwarded in this stub, while NGUI's listener also offers
	/// hover, select, drop, key and other callbacks.
	/// </summary>
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

	public static UIEventListener Get(GameObject go) {
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null) l = go.AddComponent<UIEventListener>();
		return l;
	}
}

// Typed text arrives through UICamera.Type: it sets value (running onChange when it changes), then submits.
public class UIInput : MonoBehaviour {
	public static UIInput current;
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";

	public string value {
		get { return mValue; }
		set {
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			Run(onChange);
		}
	}

	public void Submit() { Run(onSubmit); }

	void Run(List<EventDelegate> list) {
		UIInput before = current;
		current = this;
		try { EventDelegate.Execute(list); } finally { current = before; }
	}
}

// Plays its clip through an AudioSource on its object, on click or when Play is called.
public class UIPlaySound : MonoBehaviour {
	public AudioClip audioClip;
	public float volume = 1f;

	void OnClick() { if (enabled) Play(); }

	public void Play() {
		if (audioClip == null || volume <= 0.01f) return;
		// This stub plays the clip from an AudioSource on the button's own object, while NGUI
		// plays it through NGUITools.PlaySound on the scene's AudioListener.
		AudioSource source = GetComponent<AudioSource>();
		if (source == null) source = gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(audioClip, volume);
	}
}
