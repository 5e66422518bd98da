/*
 * Shows one inventory item row: its name, icon, owned amount and whether it is equipped. The first
 * SetLayout call caches the player database and registers for amount and equip events, so those
 * listeners exist only after it. The handlers update only rows whose item matches, and OnDestroy
 * removes the listeners.
 */
using UnityEngine;

public class UIInventoryGrid : MonoBehaviour {
	public UILabel itemName;
	public UILabel ownAmount;
	public UISprite itemIcon;
	public BaseItem currentItem;
    public UILabel equip_label;
	private PlayerDatabase playerDatabase;
	private bool isInit;


	public void Init(){
		if (isInit) {
						return;
				}
		isInit = true;

		Messenger.AddListener<int> ("OnItemAmountChange",OnItemChange);
        Messenger.AddListener("isEquip", isEquip);
        Messenger.AddListener<int>("isUnequip", isUnequip);

		playerDatabase = PlayerDatabase.GetInstance ();
	}

	public void SetLayout(BaseItem item)
	{
		Init ();
		itemName.text = item.name;
		itemIcon.atlas = item.iconAtlas;
		itemIcon.spriteName = item.iconName;
		ownAmount.text = "x " + playerDatabase.GetTotalItemAmount (item.id).ToString();
        currentItem = item;

        if (currentItem.maxStackAmount == 1)
        {
            // Items with a max stack of exactly 1 hide the amount label, and nothing here enables
            // it again.
            ownAmount.enabled = false;
        }

        isEquip();
	}
    public void isEquip()
    {

        // The label ends enabled only if some equip slot holds this item. The loop stops at the
        // first match, and each mismatch before it disables the label. Unity's == reports a
        // destroyed component as null, so the checks below return early.
        for(int i = 0; i < playerDatabase.data.equip.Length; i++)
        {
            if (currentItem.id == playerDatabase.data.equip[i])
            {
				if(this == null)
				{
					return;
				}
                equip_label.enabled = true;
                return;
            }
            else{
				if(this == null)
				{
					return;
				}
                equip_label.enabled = false;
            }
        }      
    }

    public void isUnequip(int id)
    {
        if (currentItem.id == id)
        {
			if(this == null)
			{
				return;
			}
            equip_label.enabled = false;
        }

    }
	public void OnClick(){
		Messenger.Broadcast<int> ("ShowUsePanel", currentItem.id);
	}

	void OnDestroy(){
		Messenger.RemoveListener<int> ("OnItemAmountChange",OnItemChange);
		Messenger.RemoveListener("isEquip", isEquip);
		Messenger.RemoveListener<int>("isUnequip", isUnequip);
	}

	public void OnItemChange(int id){
		if (id != currentItem.id) {
						return;
				}
		int itemNumInDB = playerDatabase.GetTotalItemAmount (id);
		ownAmount.text = "x " + itemNumInDB.ToString ();
	}
}
