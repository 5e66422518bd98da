/*
 * One grid cell showing a raw item and the player's owned amount. SetLayout runs Init lazily,
 * which caches PlayerDatabase and subscribes to "OnItemAmountChange". So SetLayout must run before
 * OnClick or OnItemChange use currentItem. A click broadcasts "ShowHand", uses the raw pack
 * through GamePlayManager, then asks the panel to close.
 */
using UnityEngine;

public class UIRawChestnutGrid : MonoBehaviour
{
    public UILabel itemName;
    public UILabel ownAmount;
    public UISprite itemIcon;

    public BaseItem currentItem;

    PlayerDatabase playerDatabase;

    private bool isInit = false;

    public void Init()
    {
        if (isInit)
            return;

        isInit = true;
        Messenger.AddListener<int>("OnItemAmountChange", OnItemChange);
        playerDatabase = PlayerDatabase.GetInstance();
    }

    public void SetLayout(BaseItem i)
    {
        Init();
        itemName.text = i.name;
        itemIcon.atlas = i.iconAtlas;
        itemIcon.spriteName= i.iconName;
        currentItem = i;

        int ownAmountNum = playerDatabase.GetTotalItemAmount(i.id);
        ownAmount.text = ownAmountNum.ToString();
    }

    public void OnClick()
    {
        Messenger.Broadcast("ShowHand");

        GamePlayManager GPM = GamePlayManager.GetInstance();
        GPM.UseRawPack(currentItem.id);
        Messenger.Broadcast("CloseRawChestnutPanel");
    }

    public void OnItemChange(int id)
    {

        // Every cell gets every change broadcast, and only the cell showing that id refreshes.
        if (id != currentItem.id)
            return;

        int ownAmountNum = playerDatabase.GetTotalItemAmount(id);
        ownAmount.text = ownAmountNum.ToString();
    }
}
