/*
 * Opens a popup when "ShowUsePanel" carries an item id, filling in the item's icon, name,
 * description and owned count, and uses the item when confirm is pressed. The confirm label is
 * picked from confirmLabelName by item type and equip state. Init wires the buttons and Messenger
 * listeners once, then hides the panel. Closing leaves the panel at 0.8 scale with TweenScale
 * enabled.
 */
using UnityEngine;

public class UIUsePanel : MonoBehaviour {
    enum Mode {
        Cash,
        Gold
    }
    public UIButton closeButton;
    public UILabel itemName;
    public UILabel ownAmount;
    public UISprite icon;
    public UILabel itemDesc;
    public UIButton confirmButton;
    public UILabel confirmLabel;
    /// <summary>
    /// Index 0 is used for Item, RawChestnut and Styling types, 2 for equipped items and 1
    /// otherwise, so at least three entries are needed.
    /// </summary>
    public string[] confirmLabelName;

    bool isInit = false;
    Mode currentMode;
    float playerGold;
    float playerCash;
    BaseItem currentItem;

    PlayerDatabase playerDatabase;


    void Init() {
        if (isInit) { return; }
        isInit = true;

        playerDatabase = PlayerDatabase.GetInstance();

        UIEventListener.Get(closeButton.gameObject).onClick = delegate(GameObject a) {
            DisablePanel();
        };

        UIEventListener.Get(confirmButton.gameObject).onClick = delegate(GameObject a) {
            Action();
        };

        Messenger.AddListener<int>("ShowUsePanel", Show);
        Messenger.AddListener<int>("OnItemAmountChange", OnValueChange);

        // Init ends hidden, so the panel stays inactive until Show.
        DisablePanel();
    }

    void Start() {
        Init();
    }

    void OnValueChange(int id) {
        // Returns while the panel is hidden, which includes the call Show makes before
        // EnablePanel, and for ids other than the shown item.
        if (!gameObject.activeSelf) {
            return;
        }
        if (id != currentItem.id) {
            return;
        }

        BaseItemDatabase baseItemDatabase = BaseItemDatabase.GetInstance();
        GamePlayManager gamePlayManager = GamePlayManager.GetInstance();
        BaseItem baseItem = baseItemDatabase.FindItemByID(id);
        if (baseItem.itemType.Equals(BaseItem.ItemType.RawChestnut)) {
        }
        else if (baseItem.itemType.Equals(BaseItem.ItemType.Styling)) {
            for (int i = 0; i < baseItem.modifier.Count; i++) {
                switch ((Identifier)baseItem.modifier[i].id) {
                    case Identifier.MinReduceCustomerInterval:
                        break;
                    case Identifier.MaxReduceCustomerInterval:
                        break;
                }
            }
        }
    }

    void Show(int baseItemID) {
        Init();
        currentItem = BaseItemDatabase.GetInstance().FindItemByID(baseItemID);
        icon.atlas = currentItem.iconAtlas;
        itemName.text = currentItem.name;
        itemDesc.text = currentItem.description;
        icon.spriteName = currentItem.iconName;
        // The first logo entry replaces the atlas and sprite, sized as style_item_x and
        // style_item_y times scale, so 100 at scale 0.5 gives 50.
        if (currentItem.logoItems.Count > 0) {
            icon.atlas = currentItem.logoItems[0].atlas;
            itemName.text = currentItem.name;
            itemDesc.text = currentItem.description;
            icon.spriteName = currentItem.logoItems[0].logoName;
            icon.width = Mathf.RoundToInt(currentItem.logoItems[0].style_item_x * currentItem.logoItems[0].scale);
            icon.height = Mathf.RoundToInt(currentItem.logoItems[0].style_item_y * currentItem.logoItems[0].scale);
        }
        ownAmount.text = playerDatabase.GetTotalItemAmount(currentItem.id).ToString();
        OnValueChange(currentItem.id);

        Debug.Log(currentItem.itemType);
        if (currentItem.itemType.Equals(BaseItem.ItemType.Item) || currentItem.itemType.Equals(BaseItem.ItemType.RawChestnut) ||
            currentItem.itemType.Equals(BaseItem.ItemType.Styling)) {
            confirmLabel.text = confirmLabelName[0];
        }
        else {
            if (playerDatabase.IsEquiped(baseItemID)) {
                confirmLabel.text = confirmLabelName[2];
            }
            else {
                confirmLabel.text = confirmLabelName[1];
            }
        }
        EnablePanel();
    }

    void Action() {
        // Uses the shown item through PlayerDatabase, then closes the panel.
        playerDatabase.UseItem(currentItem.id);
        DisablePanel();
    }

    void DisablePanel() {
        gameObject.SetActive(false);
        // Resets the scale to 0.8 and re-enables TweenScale while the panel is inactive.
        gameObject.GetComponent<TweenScale>().enabled = true;
        gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    void EnablePanel() {
        gameObject.SetActive(true);
    }
}
