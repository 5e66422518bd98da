/*
 * Lays out one grid cell for a style item. Body and hand sprites are scaled by the item's scale, a
 * locked placeholder is shown when the player's tapLevel is below the unlock level, and the object
 * gets a zero-padded name; presses are forwarded as Messenger broadcasts.
 */
using UnityEngine;

public class UINewStyleGrid : MonoBehaviour
{

	public UISprite icon;			
	public UISprite hand;
	public UISprite foot;
	public UILabel name;
	public NewStyleItem newStyleItem;
	NewStyleDatabase newStyleDB;
	PlayerDatabase playerDB;
	bool isInit;	//call start or not
	
	
	//called once
	public void Init ()
	{
		if (isInit) {
			return;
		}
		
		isInit = true;
		newStyleDB = NewStyleDatabase.GetInstance();
		playerDB = PlayerDatabase.GetInstance();
	}
	
	
	//called whenever the game object is activated
	void OnEnable ()
	{
		// Re-applies the layout on each activation once an item has been set.
		if (newStyleItem != null) {
			SetLayout (newStyleItem);
		}
	}
	
	
	public void SetLayout (NewStyleItem item)
	{
		Init();
		
		icon.spriteName = item.body_iconName;
		hand.spriteName = item.hand_iconName;
		foot.spriteName = string.Empty;
		
		// Sizes and the hand offset are multiplied by item.scale; bodyWidth 200 at scale 0.5 gives
		// 100.
		icon.width = (int)(item.bodyWidth * item.scale);
		icon.height = (int)(item.bodyHeight * item.scale);
		hand.width = (int)(item.handWidth * item.scale);
		hand.height = (int)(item.handHeight * item.scale);
		Vector3 handPosition = hand.gameObject.transform.localPosition;
		handPosition.x = item.handX *item.scale;
		handPosition.y = item.handY *item.scale;
		hand.gameObject.transform.localPosition = handPosition;
		
		
		// Locked items show the "unknown" sprite at a fixed 229 by 388, with the hand hidden.
		if(item.unlockLevel > playerDB.data.tapLevel){
			
			icon.spriteName = "unknown";
			hand.enabled = false;
			icon.width = 229;
			icon.height = 388;
		}else{			
			icon.color = Color.white;
			hand.color = Color.white;
			hand.enabled = true;
		}
		
		
		// Pads the unlock level to three digits, 7 becoming "007" and 42 "042", so string order of
		// names matches level order up to 999.
		string name_i = item.unlockLevel+"";
		if(name_i.Length ==1)
			name_i = "00"+name_i;
		else if(name_i.Length == 2)
			name_i = "0"+name_i;
		gameObject.name = name_i;
		
		icon.atlas = item.iconAtlas;
		name.text = item.name;
		newStyleItem = NewStyleDatabase.GetInstance().FindItemByID(item.id);
	}	
	
	void OnPress(bool isPressed){
		if(isPressed){
			Messenger.Broadcast("Pressed");
		}else if(!isPressed){
			Messenger.Broadcast("pressRelease");
		}
	}
	
}
