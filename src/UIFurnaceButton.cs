/*
 * Shows the off sprite while the fire is shown and the on sprite while it is hidden, and points
 * the button's scale tween at the visible sprite.
 */
using UnityEngine;

public class UIFurnaceButton : MonoBehaviour {

	public string onSprite;
	public string offSprite;
	public UISprite _onsprite;
	public UISprite _offsprite;

	void Awake () {
		Messenger.AddListener ("ShowFire", OffState);
		Messenger.AddListener ("HideFire", OnState);
	}

	void OnState()
	{
		_onsprite.enabled = true;
		this.GetComponent<UIButtonScale> ().tweenTarget = _onsprite.transform;
		_offsprite.enabled = false;
	}

	void OffState()
	{
		_onsprite.enabled = false;
		this.GetComponent<UIButtonScale> ().tweenTarget = _offsprite.transform;
		_offsprite.enabled = true;
	}
}
