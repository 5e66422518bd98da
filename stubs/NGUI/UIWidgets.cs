// Stands in for NGUI: UIRect, UIWidget, UIBasicSprite, UISprite, UILabel, UIPanel, UIAtlas, UIFont and
// UISpriteAnimation. Nothing is drawn; widgets hold the state the game sets and reads (serialized, so copies
// keep it).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
	/// <summary>
	/// Invalidate does nothing here, as nothing is drawn; in NGUI it marks the rect as changed, and
	/// with includeChildren its children too, so they are updated.
	/// </summary>
	public virtual void Invalidate(bool includeChildren) { }
}

public class UIWidget : UIRect {
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100, mHeight = 100, mDepth;
	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
}

public class UIBasicSprite : UIWidget {
	/// <summary>
	/// Only Simple is defined here; NGUI's sprite type also offers Sliced, Tiled, Filled and
	/// Advanced.
	/// </summary>
	public enum Type { Simple }
	[SerializeField] Type mType = Type.Simple;
	[SerializeField] float mFill = 1f;
	public virtual Type type { get { return mType; } set { mType = value; } }
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite {
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UILabel : UIWidget {
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] UIFont mFont;
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
}

public class UIPanel : UIRect {
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector2 mClipOffset;
	public Vector4 baseClipRegion;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
	// The older form: centre (with the offset) and size of the clipped area.
	public Vector4 clipRange {
		get { return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w); }
		set { baseClipRegion = new Vector4(value.x - mClipOffset.x, value.y - mClipOffset.y, value.z, value.w); }
	}
}

// Art is a placeholder: an atlas only knows the names of its sprites.
public class UIAtlas : MonoBehaviour {
	public List<string> spriteNames = new List<string>();
}

public class UIFont : MonoBehaviour { }

// Steps a sprite through the atlas sprites whose names start with namePrefix.
public class UISpriteAnimation : MonoBehaviour {
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	readonly List<string> mFrames = new List<string>();
	UISprite mSprite;
	int mIndex;
	float mDelta;
	bool mActive = true;

	void Start() { RebuildSpriteList(); }

	void Update() {
		if (!mActive || mFrames.Count < 2 || framesPerSecond <= 0 || mSprite == null) return;
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate) {
			mDelta -= rate;
			if (++mIndex >= mFrames.Count) { mIndex = 0; if (!loop) { mActive = false; return; } }
			mSprite.spriteName = mFrames[mIndex];
		}
	}

	public void RebuildSpriteList() {
		mSprite = GetComponent<UISprite>();
		mFrames.Clear();
		if (mSprite != null && mSprite.atlas != null)
			foreach (string n in mSprite.atlas.spriteNames) if (n.StartsWith(namePrefix)) mFrames.Add(n);
		mFrames.Sort(string.CompareOrdinal);
	}

	public void Play() {
		mActive = true;
		if (mSprite == null) RebuildSpriteList();
	}
}
