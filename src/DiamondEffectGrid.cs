using UnityEngine;
using System;

/// <summary>
/// A row of the diamond-event buff bar, one per DiamondType slot of Activity_Effect and laid out
/// again for each new event. Auto-click and prevent-thief show the player's own countdowns (9999 with
/// isUnlimit never ends); other events count their effect_time down. At 0 the row (the prefab root)
/// goes, and Activity_Effect makes a new one for the next event.
/// </summary>
public class DiamondEffectGrid : MonoBehaviour
{
	public UISprite icon;
	public UILabel effectName;
	public UILabel effectTime;

	private DiamondEvent dEvent;
	private float timeLeft;

	public void SetLayout(DiamondEvent d)
	{
		dEvent = d;
		icon.atlas = d.atlas;
		icon.spriteName = d.iconSpritName;
		effectName.text = d.effect_name;
		timeLeft = d.effect_time;
		Messenger.Broadcast("BuffBarPopup_Sound");
	}

	void Update()
	{
		if (dEvent == null)
			return;
		Player data = PlayerDatabase.GetInstance().data;
		if (dEvent.effect_type == DiamondType.AutoClick) {
			timeLeft = data.autoClickPot.autoClickPotCountTime;
			if (data.autoClickPot.isUnlimit) {
				effectTime.text = "∞";
				return;
			}
		} else if (dEvent.effect_type == DiamondType.PreventThief) {
			timeLeft = data.preventThief.preventThiefCountDown;
		} else {
			timeLeft -= Time.deltaTime;
		}
		effectTime.text = TimeSpan.FromSeconds(timeLeft > 0 ? Mathf.CeilToInt(timeLeft) : 0).ToString();
		if (timeLeft > 0)
			return;
		dEvent = null;
		Transform row = transform.parent;
		UITable table = row.parent.GetComponent<UITable>();
		row.parent = null;
		Destroy(row.gameObject);
		table.Reposition();
	}
}
