/*
 * Shows one background item in the player shop list, revealing its icon only once it is unlocked
 * and forwarding presses as Messenger broadcasts.
 */
using UnityEngine;

public class UIPlayerShopGrid : MonoBehaviour
{
	#region [UnityEditor give]
	public UISprite itemIcon;
	public UILabel itemTitle;
	public UILabel itemDesc;
	public BackgroundItem currentItem;
	public Vector2[] size;
	#endregion

	private PlayerDatabase playerDatabase;

	static readonly string goldIcon = "gold";
	static readonly string cashIcon = "cash_icon";

	bool isInit;		//call start or not
	bool isLock;		//the item is unlock or not

	public void Init ()
	{		
		if (isInit) {
			return;
		}
		isInit = true;
		playerDatabase = PlayerDatabase.GetInstance();
	}
	
	void OnEnable ()
	{
		if (currentItem != null) {
			SetLayout (currentItem);
		}
	}
	
	/// <summary>
	/// Stores the item so OnEnable can redo the layout, and names the object after the unlock level
	/// padded to three digits, so 5 becomes "005".
	/// </summary>
	public void SetLayout (BackgroundItem i)
	{
		Init ();
		currentItem = i;
		string name_i = i.unlockLevel+"";
		if(name_i.Length ==1)
			name_i = "00"+name_i;
		else if(name_i.Length == 2)
			name_i = "0"+name_i;
		gameObject.name = name_i;
		itemIcon.atlas = i.iconAtlas;
		itemTitle.text = i.name;
		itemDesc.text = i.description;
		// Items missing from unlockBackground show the "unknown" sprite instead of their icon.
		if(PlayerDatabase.GetInstance().data.unlockBackground.Contains(i.id)){
			itemIcon.spriteName = i.iconName;
		}else{
			itemIcon.spriteName = "unknown";
		}

	}
	
	void OnPress(bool isPressed){
		if(isPressed){
			Messenger.Broadcast("Pressed");
		}else if(!isPressed){
			Messenger.Broadcast("pressRelease");
		}
	}

	
}
