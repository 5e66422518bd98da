/*
 * Shows and drives the detail view of one upgrade item: its level, gold per second, capacity, time
 * left and the upgrade, capacity and maintain buttons. Init runs from Start, wires the buttons and
 * Messenger listeners, then hides the panel, so the listeners exist only after Start has run once.
 * Show(id) copies the player's slot for that item onto the database item, fills the labels, sets
 * each button's state and then activates the panel. The panel closes either at once or through
 * FalseActive's reverse scale tween, which ends in falseActivePanel.
 */
using UnityEngine;
using System;

public class UIDetailsPanel : MonoBehaviour {

    //UI Components
    public UISprite icon;
    public UILabel curItemAutoGold;
    public UILabel capacity;
    public UILabel timeLeft;
    public UIButton maintainButton;

    public UILabel itemName;
    public UILabel itemDesc;

    public UILabel itemLevel;
    public UILabel itemUpgradeCost;
    public UILabel nextLevelAutoGold;
    public UILabel capacityLevel;
    public UILabel capacityLevelCost;
    public UILabel nextLevelCapacity;

    public UIButton upgradeItembutton;
    public UIButton upgradeCapacityButton;

    /// <summary>
    /// True from EnablePanel until a hide; FalseActive acts only while it is set.
    /// </summary>
    public bool isUsing;

    //关闭按钮
    public GameObject closeButton;

    public UISprite upgradeIcon;


    public GameObject upgradePanel;//Panel
    public GameObject movePanel;
    //Controller variables
    private GamePlayManager gamePlayManager;
    private UpgradeItem upgradeItem;        //current upgradeItem
    private PlayerDatabase playerDB;        //player Database
    /// <summary>
    /// Show reads itemIndex + 1 reaching this as max level; e.g. itemIndex 99 shows Lv MAX.
    /// </summary>
    public int upgradeItemMaxLevel = 100;
    public int upgradeItemCapacityMaxLevel = 30;
    private UpgradeItemDatabase upgradeItemDB;
    private bool isInit;
    private decimal totalAutoGold;  //总自动收入
    /// <summary>
    /// Set when Show plays the slide-in; showing another item while open skips the slide-in and the
    /// UpgradeFadeOut broadcast.
    /// </summary>
    private bool isActive;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isUsing = false;
        isInit = true;

        gamePlayManager = GamePlayManager.GetInstance();
        playerDB = PlayerDatabase.GetInstance();
        upgradeItemDB = UpgradeItemDatabase.GetInstance();

        UIEventListener.Get(upgradeItembutton.gameObject).onClick = delegate(GameObject a)
        {
            // During the tutorial each button first advances the tutorial, then does its own work.
            if(PlayerDatabase.GetInstance().data.isTutorial){
                TutorialManager.GetInstance().OnClick();
            }
            checkGold();
        };

        UIEventListener.Get(upgradeCapacityButton.gameObject).onClick = delegate(GameObject a)
        {
            if(PlayerDatabase.GetInstance().data.isTutorial){
                TutorialManager.GetInstance().OnClick();
            }
            // Passes the upgrade panel's isDirectCall flag through to PlayerDatabase.
            playerDB.upgradeCapacity(upgradeItem.id, upgradePanel.GetComponent<UIUpgradePanel>().isDirectCall);
        };

        UIEventListener.Get(maintainButton.gameObject).onClick = delegate(GameObject a)
        {
            playerDB.maintainItem(upgradeItem.id, upgradePanel.GetComponent<UIUpgradePanel>().isDirectCall, true);
        };

        UIEventListener.Get(closeButton.gameObject).onClick = delegate(GameObject a)
        {
            Messenger.Broadcast("UpgradeFadeIn");
            if(PlayerDatabase.GetInstance().data.isTutorial){
                TutorialManager.GetInstance().OnClick();
            }
            DisablePanel();
        };



        // The int listeners receive an item id.
        Messenger.AddListener<int>("OnUpgradeDetailsPanelChange", OnUpgradeDetailsPanelChange);
        Messenger.AddListener<int>("ShowDetailsPanel", Show);
        Messenger.AddListener("falseActive", FalseActive);
        Messenger.AddListener("closePanel", closePanel);

        // Starts hidden; only Show, through EnablePanel, activates it again.
        DisablePanel();
    }

    private void closePanel()
    {
        // Does nothing unless Show has opened the panel, and closes without the scale tween.
        if (isActive)
        {
            Messenger.Broadcast("UpgradeFadeIn");
            DisablePanel();
        }
    }

    private void Show(int id)
    {
        // Cancels a close in progress: it stops the scale tween, removes the first onFinished
        // callback (FalseActive adds falseActivePanel there) and restores full scale.
        GetComponent<TweenScale>().enabled = false;

        if (GetComponent<TweenScale>().onFinished.Count > 0)
        {
            GetComponent<TweenScale>().onFinished.RemoveAt(0);
        }
        transform.localScale = new Vector3(1, 1, 1);
        if (!isActive)
        {
            isActive = true;
            Messenger.Broadcast("UpgradeFadeOut");
            // The first opening slides movePanel in from x = -1000 to 0.
            movePanel.GetComponent<TweenPosition>().from = new Vector3(-1000, 0, 0);
            movePanel.GetComponent<TweenPosition>().to = new Vector3(0, 0, 0);
            movePanel.GetComponent<TweenPosition>().ResetToBeginning();
            movePanel.GetComponent<TweenPosition>().enabled = true;
        }
        // get the upgradeItem
        upgradeItem = UpgradeItemDatabase.GetInstance().FindItemByID(id);

        //更新 itemIndex 用于查看list界面数值更新后相应的details界面数值更新
        upgradeItem.itemIndex = playerDB.data.upgradeItem[id - 1].itemLevel;

        // update the curcapacity for the current upgradeItem
       
        upgradeItem.curcapacity = playerDB.data.upgradeItem[id - 1].curCapacity;

        //初始化技能最大上限
        upgradeItem.maxcapacity = playerDB.data.upgradeItem[id - 1].maxCapacity;


        //初始化等级上限
        upgradeItem.capacityLevel = playerDB.data.upgradeItem[id - 1].capacityLevel;


        // Recomputes totalAutoGold across all slots before the labels are filled.
        showTotalAutoGold();

        //update the items info according to it , including icon , name , desc
        icon.spriteName = upgradeItem.spritename;
        icon.atlas = upgradeItem.atlas;
        capacityLevel.text = "Lv " + upgradeItem.capacityLevel;
        // The values above come from the player's slot at index id - 1, so ids start at 1. The
        // capacity cost table is likewise indexed by capacityLevel - 1, so level 1 reads entry 0.
        capacityLevelCost.text = UpgradeItemDatabase.GetInstance().CapacityUpgradeCost[upgradeItem.capacityLevel - 1] + "";
        nextLevelCapacity.text = "+600 " + LanguageDatabase.GetInstance().getLabelTextSet(20, 29);

        //当前技能自动收入
        curItemAutoGold.text = gamePlayManager.formatGold(playerDB.data.upgradeItem[id - 1].itemLevel * upgradeItem.constantGold) + " G/s";

        capacity.text = upgradeItem.curcapacity + " / " + upgradeItem.maxcapacity;

        // The text TimeUtils returns for now plus curcapacity seconds is parsed as seconds and
        // rounded up; e.g. 90.2 becomes 91 and shows as 00:01:31.
        string secondsLeft = TimeUtils.GetTimeLeftMessage(System.DateTime.UtcNow.AddSeconds(upgradeItem.curcapacity), System.DateTime.UtcNow);

        timeLeft.text = (TimeSpan.FromSeconds(Mathf.CeilToInt((float)double.Parse(secondsLeft)))).ToString();

        itemName.text = upgradeItem.name;
        //去掉了详情描述
        itemDesc.text = string.Empty;

        // At level 0 both buttons end up disabled: here directly, and in the level block below
        // because its gold check needs a non-zero itemIndex.
        if (upgradeItem.itemIndex.Equals(0))
        {
            upgradeItembutton.collider.enabled = false;
            upgradeCapacityButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            upgradeCapacityButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
            upgradeCapacityButton.collider.enabled = false;

        }
        else if (!playerDB.data.isTutorial)
        {
            // Outside the tutorial the capacity button follows cash against the current capacity
            // level's cost. The upgrade button's final state is set in the level block.
            if (playerDB.GetCash() >= UpgradeItemDatabase.GetInstance().CapacityUpgradeCost[upgradeItem.capacityLevel - 1])
            {
                upgradeCapacityButton.collider.enabled = true;
                upgradeCapacityButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                upgradeCapacityButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (1)";
            }
            else
            {
                upgradeCapacityButton.collider.enabled = false;
                upgradeCapacityButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
                upgradeCapacityButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
            }
            upgradeItembutton.collider.enabled = true;
        }
        else
        {
            upgradeCapacityButton.collider.enabled = false;
            upgradeCapacityButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            upgradeCapacityButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
        }

        // The next level costs basicCost + itemIndex * constantUpgradeCost, e.g. 100 + 3 * 50 =
        // 250. The label shows itemIndex + 1 and the gain of one more level.
        if (upgradeItemMaxLevel > upgradeItem.itemIndex + 1)
        {
            itemLevel.text = "Lv " + (upgradeItem.itemIndex + 1);
            nextLevelAutoGold.text = "+ " + gamePlayManager.formatGold(upgradeItem.constantGold) + " G/s";
            upgradeIcon.spriteName = "jinbi";
            upgradeIcon.width = 65;
            upgradeIcon.height = 65;
            itemUpgradeCost.text = gamePlayManager.formatGold((decimal)upgradeItem.basicCost + upgradeItem.itemIndex * upgradeItem.constantUpgradeCost);

            if (playerDB.GetGold() >= (decimal)upgradeItem.itemIndex * upgradeItem.constantUpgradeCost + (decimal)upgradeItem.basicCost &&
                upgradeItemMaxLevel > upgradeItem.itemIndex + 1 && upgradeItem.itemIndex != 0
                )
            {
                // Enough gold enables the button outside the tutorial, but inside it only at
                // Step9.
                if (PlayerDatabase.GetInstance().data.isTutorial == false)
                {
                    upgradeItembutton.collider.enabled = true;
                    upgradeItembutton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                    upgradeItembutton.gameObject.GetComponent<UISprite>().spriteName = "anniu";
                }
                else
                {
                    if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step9)
                    {
                        upgradeItembutton.collider.enabled = true;
                        upgradeItembutton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                        upgradeItembutton.gameObject.GetComponent<UISprite>().spriteName = "anniu";
                    }
                    else
                    {
                        upgradeItembutton.collider.enabled = false;
                        upgradeItembutton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
                        upgradeItembutton.gameObject.GetComponent<UISprite>().spriteName = "anniu";
                    }
                }
            }
            else
            {
                upgradeItembutton.collider.enabled = false;
                upgradeItembutton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
                upgradeItembutton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
            }
        }
        else if (upgradeItemMaxLevel <= upgradeItem.itemIndex + 1)
        {

            itemLevel.text = "Lv MAX";
            itemUpgradeCost.text = "MAX";
            nextLevelAutoGold.text = "MAX";
            upgradeItembutton.collider.enabled = false;
            upgradeItembutton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            upgradeItembutton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
        }
        // At 30 or more the capacity labels read MAX and the button is disabled, whatever the cash
        // check above decided.
        if (upgradeItemCapacityMaxLevel > upgradeItem.capacityLevel)
        {
            capacityLevel.text = "Lv " + upgradeItem.capacityLevel;
            capacityLevelCost.text = UpgradeItemDatabase.GetInstance().CapacityUpgradeCost[playerDB.data.upgradeItem[id - 1].capacityLevel - 1] + "";
            nextLevelCapacity.text = "+600 " + LanguageDatabase.GetInstance().getLabelTextSet(20, 29);

        }
        else if (upgradeItemCapacityMaxLevel <= upgradeItem.capacityLevel)
        {
            capacityLevelCost.text = "MAX";
            capacityLevel.text = "Lv MAX";
            nextLevelCapacity.text = "MAX";
            upgradeCapacityButton.collider.enabled = false;
            upgradeCapacityButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            upgradeCapacityButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
        }
       
        // Maintain is offered only once capacity is at 0 or below.
        if (upgradeItem.curcapacity <= 0)
        {
            maintainButton.collider.enabled = true;
            maintainButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            maintainButton.gameObject.GetComponent<UISprite>().spriteName = "anniu";
        }
        else
        {
            maintainButton.collider.enabled = false;
            maintainButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            maintainButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
        }
        EnablePanel();
    }

    private void checkGold()
    {
        Debug.Log(upgradeItem.basicCost + playerDB.data.upgradeItem[upgradeItem.id - 1].itemLevel * upgradeItem.constantUpgradeCost);
        // The player's stored level, which Show copied into itemIndex, gives the same cost Show
        // displayed; with too little gold the click does nothing.
        if (playerDB.GetGold() >= (decimal)upgradeItem.basicCost + playerDB.data.upgradeItem[upgradeItem.id - 1].itemLevel * upgradeItem.constantUpgradeCost)
        {
            playerDB.upgradeItem(upgradeItem.id, upgradePanel.GetComponent<UIUpgradePanel>().isDirectCall, true);
        }

    }

    private void EnablePanel()
    {
        isUsing = true;
        gameObject.SetActive(true);
    }

    private void OnUpgradeDetailsPanelChange(int returnId)
    {
        // returnId is ignored; it re-shows the item from the last Show, which must have run first.
        Show(upgradeItem.id);
    }

    //11.20 技能详情里面显示总的自动收入
    private void showTotalAutoGold()
    {
        totalAutoGold = 0;
        // Each item's gain goes to index ite.id - 1, so ids must run from 1 to the slot count, and
        // items with capacity at or below 0 add nothing. E.g. levels 2 and 5 with constantGold 3
        // and 1, only the first with capacity, total 6.
        decimal[] sumItemAutoGold = new decimal[playerDB.data.upgradeItem.Length];

        foreach (UpgradeItemSlot ite in playerDB.data.upgradeItem)
        {
            if (ite.curCapacity > 0)
            {
                sumItemAutoGold[ite.id - 1] = ite.itemLevel * upgradeItemDB.data[ite.id - 1].constantGold;
            }
        }
        for (int i = 0; i < sumItemAutoGold.Length; i++)
        {
            totalAutoGold += sumItemAutoGold[i];
        }
    }

    public void FinishFade()
    {
        closeButton.SetActive(true);
    }

    private void DisablePanel()
    {
        // Hides with no tween and clears both flags, so the next Show plays the slide-in again.
        isUsing = false;
        gameObject.SetActive(false);
        isActive = false;
    }


    private void falseActivePanel()
    {
        // Runs when FalseActive's reverse tween finishes, hiding the panel and stopping the tween.
        Messenger.Broadcast("CloseGreyBackground");
        this.gameObject.SetActive(false);
        this.isUsing = false;
        isActive = false;
        GetComponent<TweenScale>().enabled = false;
        Messenger.Broadcast("CloseMenu");
    }

    private void FalseActive()
    {
        // isUsing is cleared first, so a second call before the tween ends does nothing; the scale
        // tween is then played backwards and falseActivePanel is queued on its finish.
        if (isUsing)
        {
            isUsing = false;
            GetComponent<TweenScale>().PlayReverse();
            GetComponent<TweenScale>().ResetToBeginning();
            GetComponent<TweenScale>().enabled = true;
            EventDelegate.Add(GetComponent<TweenScale>().onFinished, falseActivePanel);
        }
    }
}
