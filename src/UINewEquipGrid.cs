/*
 * Fills one equipment list row from a BaseItem: names the row object by the item's unlock level,
 * shows the item's icon or its first logo, masks items whose id is not in the player's unlocked
 * list, and broadcasts press and release through Messenger.
 */
using UnityEngine;

public class UINewEquipGrid : MonoBehaviour
{
	public UISprite icon;
	public UILabel name;
	public BaseItem currentItem;
	PlayerDatabase playerDB;
	bool isInit;	//call start or not

	//called once
	public void Init ()
	{
		if (isInit) {
			return;
		}
		isInit = true;
		playerDB = PlayerDatabase.GetInstance();
	}

	public void SetLayout (BaseItem item)
	{
		Init();
		currentItem = item;

		// Pads to three digits: unlock level 7 gives "007", 42 gives "042"; four or more digits
		// stay as they are.
		string name_i = item.unlockLevel+"";
		if(name_i.Length ==1)
			name_i = "00"+name_i;
		else if(name_i.Length == 2)
			name_i = "0"+name_i;
		gameObject.name = name_i;

		icon.atlas = item.iconAtlas;
		icon.spriteName = item.iconName;
		// A logo item replaces the icon, sized from its style dimensions times its scale.
		if (item.logoItems != null && item.logoItems.Count > 0) {
			icon.atlas = item.logoItems[0].atlas;
			icon.spriteName = item.logoItems[0].logoName;
			icon.width = Mathf.RoundToInt(item.logoItems[0].style_item_x * item.logoItems[0].scale);
			icon.height = Mathf.RoundToInt(item.logoItems[0].style_item_y * item.logoItems[0].scale);
		}
		if(!playerDB.data.unlockItemID.Contains(item.id)){
			icon.spriteName = "unknown";
		}
		name.text = item.name;
	}

	void OnPress(bool isPressed){
		if(isPressed){
			Messenger.Broadcast("Pressed");
		}else if(!isPressed){
			Messenger.Broadcast("pressRelease");
		}
	}
}
