using UnityEngine;
using System;

/// <summary>
/// A row of the activity buff bar: shows the effect and counts its time down in seconds. At 0 the
/// row (the prefab root, this object's parent) leaves the table, which closes up.
/// </summary>
public class EffectGrid : MonoBehaviour
{
	public UILabel effectName;
	public UILabel effectFactor;
	public UILabel effectTime;

	private float timeLeft;
	private bool isSet;

	public void SetLayout(Activity a, int index, bool Adfactor)
	{
		effectName.text = a.effect_name;
		// An ad doubles a factor above 1, as PlayerDatabase.ConfirmActivity stores it.
		effectFactor.text = "x" + (Adfactor && a.effect_factor > 1 ? a.effect_factor * 2 : a.effect_factor);
		timeLeft = a.effect_time;
		isSet = true;
		ShowTime();
		Messenger.Broadcast("BuffBarPopup_Sound");
	}

	void Update()
	{
		if (!isSet)
			return;
		timeLeft -= Time.deltaTime;
		ShowTime();
		if (timeLeft > 0)
			return;
		isSet = false;
		Transform row = transform.parent;
		UITable table = row.parent.GetComponent<UITable>();
		row.parent = null;
		Destroy(row.gameObject);
		table.Reposition();
	}

	void ShowTime()
	{
		effectTime.text = TimeSpan.FromSeconds(timeLeft > 0 ? Mathf.CeilToInt(timeLeft) : 0).ToString();
	}
}
