using UnityEngine;

public class UIHandbookGrid : MonoBehaviour
{
	public UISprite icon;
	public UILabel name;
	private bool isKnown;
	public int id;
	public int value;
	public string title;
	public string description;
	public void SetLayout (Chestnut c)
	{
		icon.spriteName = c.iconName; 
		icon.atlas = c.iconAtlas; 
		// An "unknown" entry changes only the sprite. Its fields and isKnown keep any earlier
		// values.
		if (c.iconName != "unknown")
		{
			name.text = "No." + c.id + " " + c.name;

			id = c.id;
			// Gold is truncated toward zero, so 12.9 becomes 12.
			value = (int)c.gold;
			title = c.name;
			description = c.description;
			isKnown = true;
		}
	}

	public void ShowDescription ()
	{
		if (isKnown)
			Messenger.Broadcast<UIHandbookGrid> ("ShowHandbookDescription", this.gameObject.GetComponent<UIHandbookGrid>());
	}

}
