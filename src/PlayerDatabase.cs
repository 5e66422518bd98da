/*
 * Keeps the player's save on one Unity component that other code reaches through GetInstance.
 * Awake loads the save from a protobuf file under the persistent data path, and Save writes it
 * back after most changes. Currency, inventory slots, unlocks, equipment, upgrade levels,
 * backgrounds, achievements and activity effects all live on the one data object. The methods edit
 * it directly, then announce each change through Messenger broadcasts. Awake has to run before
 * Start: Load fills data, then Start caches the other database singletons that most item, upgrade
 * and activity methods depend on. Achievement checks scan the achievement table after a counter
 * grows and append each newly met ID to OwnAchievement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Player database.
/// This object can't be destroied.
/// The single instance in game manager it provides the data of player.
/// including the resources player own ,the items player can use to upgrade or equip
/// the achievement player own,the viewed chestnuts,and so on.
/// </summary>
public class PlayerDatabase : ShowDelegateEditor
{

    #region public variable

    /// <summary>
    /// save and load XML file name 保存和重置時候讀取xml文件名字
    /// </summary>
    public string savePath = "save.xml";
    /// <summary>
    /// Source of fresh default player and upgrade data; reset copies its DefaultData values back
    /// into the tagged DefaultData component after that component's data has been taken over as the
    /// new save.
    /// </summary>
    public GameObject defaultDateObject;
    /// <summary>
    /// Full save file location; Awake overwrites any Inspector value by joining
    /// Application.persistentDataPath with savePath, so only savePath is meant to be set by hand.
    /// </summary>
    public string path;//源数据的xml路径
    /// <summary>
    /// Analytics tracker that the delayed GoogleAnalytics coroutine and OnApplicationQuit write
    /// events through; it must be assigned or both will throw.
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;
    /// <summary>
    /// Used as the whole save when Load finds no file, and as the source of upgradeItem when a
    /// loaded save lacks that array.
    /// </summary>
    public Player defaultData;//源数据
    /// <summary>
    /// The live save that all getters, setters and checks below read and mutate; Save serialises
    /// exactly this object.
    /// </summary>
    public Player data;//数据对象
    /// <summary>
    /// Set in Awake, so GetInstance returns null to any caller that runs before this component has
    /// woken.
    /// </summary>
    private static PlayerDatabase instance;//单例
    /// <summary>
    /// Filled after each Save with GamePlayManager's unbiased remaining value, so it reflects the
    /// moment of the last write, not the time stored in data.curTime.
    /// </summary>
    public long  saveingTime;//存档的时间
    #endregion
    #region private variable
    //local variable------
    private BaseItemDatabase baseItemDatabase;
    /// <summary>
    /// Cached in Start; UseItem adds modifiers through this reference, so it is null until Start
    /// has run.
    /// </summary>
    private GamePlayManager gamePlayManager;
    /// <summary>
    /// Cached in Start and read only by StealingGold, which indexes its chestnuts list by player
    /// level.
    /// </summary>
    private ChestnutDatabase chestnutDatabase;
    /// <summary>
    /// Cached in Start; upgradeCapacity reads its cost table and upgradeItem looks items up through
    /// it.
    /// </summary>
    private UpgradeItemDatabase upgradeItemDatabase;
    /// <summary>
    /// Cached in Start; the activity draw methods pick random entries from its lists.
    /// </summary>
    private ActivityDatabase activityDatabase;
    #endregion

    //------
    #region Add
    /// <summary>
    /// The gold.  临时保存变量不要在Inspector里修改。
    /// </summary>
    [HideInInspector]
    public float gold;
    /// <summary>
    /// The cash.  临时保存变量不要在Inspector里修改。
    /// </summary>
    [HideInInspector]
    public float cash;
    /// <summary>
    /// The unlock tree.  临时保存变量不要在Inspector里修改。
    /// </summary>
    [HideInInspector]
    public List<int> unlockTree;
    /// <summary>
    /// The unlock handbook.  临时保存变量不要在Inspector里修改。
    /// </summary>
    [HideInInspector]
    public List<int> unlockHandbook;
    /// <summary>
    /// The own packs.  临时保存变量不要在Inspector里修改。
    /// </summary>
    [HideInInspector]
    public List<ChestnutPack> ownPacks;
    /// <summary>
    /// The own item.  临时保存变量不要在Inspector里修改。
    /// </summary>
    [HideInInspector]
    public List<ItemSlot> ownItem;
    #endregion



    #region Unity 方法
    /// <summary>
    /// Registers the two Messenger listeners, records the singleton, builds the save path and loads
    /// the save, all before any Start method can read data.
    /// </summary>
    private void Awake()
    {
        // On the first Awake instance is still null, so the listeners are added; an Awake on the
        // object already stored as instance skips them, so each handler stays registered once.
        if (instance != this)   // NetworkManager.LoadSave sends Awake again: listen once
        {
            Messenger.AddListener<int>("getAchievementReward", GetAchievementReward);
            Messenger.AddListener("CheckUpgradeItemLevel", CheckUpgradeItemLevel);
        }
        instance = this;
        // For example, with savePath "save.xml" the file is save.xml inside the platform's
        // persistent data folder.
        path = Path.Combine(Application.persistentDataPath, savePath);
        // Load runs here rather than in Start so that data exists before other components' Start
        // methods ask for gold, level or equipment.
        Load();
    }
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static PlayerDatabase GetInstance()
    {
        // No lazy creation: the value is whatever the last Awake stored.
        return instance;
    }
    /// <summary>
    /// Gets the gold float type.
    /// </summary>
    /// <returns>The gold float type.</returns>
    public decimal GetGold()
    {
        // The stored gold is converted to decimal, so callers can compare and add it in decimal
        // arithmetic as AddGold and the activity code do.
        return (decimal)data.gold;
    }
    /// <summary>
    /// Gets the cash float type.
    /// </summary>
    /// <returns>The cash float type.</returns>
    public decimal GetCash()
    {
        // Same decimal conversion for cash; EnoughBuyResources and EnoughUpgradeResources compare
        // against these stored values.
        return (decimal)data.cash;
    }
    /// <summary>
    /// Gets the gold float type.
    /// </summary>
    /// <returns>The gold float type.</returns>
    public decimal GetTaps()
    {
        // Returns the stored tap count, not gold, as a decimal.
        return (decimal)data.tapsNum;
    }
    /// <summary>
    /// 對玩家存檔的數據進行刷新調整
    /// </summary>
    public void reset()
    {
        // Cash, language and the unlimited auto-click flag are copied out first because data is
        // about to be replaced wholesale by default data; they are written back afterwards.
        decimal tempCash = (decimal)data.cash;
        LanguageType tempLanguagetype = data.languageType;
        bool tempisUnlimit = data.autoClickPot.isUnlimit;
        //銷燬掉落中的金幣
        GameObject[] coinList = GameObject.FindGameObjectsWithTag("CoinsTag");
        // Falling coins are only deactivated, not destroyed, so they stop showing and interacting
        // before the save changes under them.
        foreach (GameObject temp in coinList)
        {
            temp.SetActive(false);
        }
        

        // Throws if no object carries the DefaultData tag or that object lacks a DefaultData
        // component.
        GameObject DefaultDataObject = GameObject.FindGameObjectWithTag("DefaultData");
        DefaultData script = DefaultDataObject.GetComponent<DefaultData>();
        defaultData = script.playerDefaultData;
        // From here on the save is the very object the tagged component held; the reassignment
        // below points that component at defaultDateObject's data so the component no longer holds
        // the live save.
        data = defaultData;
        defaultData = new Player();//不要刪除這行、其作用爲制止一些物體繼續引用defaultData導致初始數據受影響。

        // Repointed so the tagged DefaultData is ready for the next reset with data drawn from
        // defaultDateObject.
        script.playerDefaultData = defaultDateObject.GetComponent<DefaultData>().playerDefaultData;


       

        // Clears crowd state before equipment and background views are redrawn for the new save.
        CrowdManager.GetInstance().clearAll();
        // Copies each default upgrade entry into UpgradeItemDatabase by index; that database's
        // data must have at least as many slots as upgradeItemDefaultData or this throws.
        for (int i = 0; i < script.upgradeItemDefaultData.Count; i++)
        {
            UpgradeItemDatabase.GetInstance().data[i] = script.upgradeItemDefaultData[i];
        }
        // Refills the tagged component's upgrade defaults from defaultDateObject, index for index,
        // which needs defaultDateObject's list to be at least as long.
        for (int i = 0; i < script.upgradeItemDefaultData.Count; i++)
        {
            script.upgradeItemDefaultData[i] = defaultDateObject.GetComponent<DefaultData>().upgradeItemDefaultData[i];
        }   
        // Redraws the scene for every equipment slot of the new save; an ID with no matching item
        // is passed to EquipView, which returns early on null.
        foreach (int temp in data.equip)
        {
            this.EquipView(baseItemDatabase.FindItemByID(temp));
        }

        // Broadcasts the background refresh and clears PreBackgroundInUse, so no earlier preview
        // can be undone into the new save.
        UpdateAllBackgroundView();
        // Puts the carried-over cash back, so a reset never loses cash.
        data.cash = (sLong)tempCash;
        data.languageType = tempLanguagetype;
        data.autoClickPot.isUnlimit = tempisUnlimit;
        // An unlimited auto-click carries over as always active with its countdown set to 9999.
        if (data.autoClickPot.isUnlimit)
        {
            data.autoClickPot.isAutoClickPot = true;
            data.autoClickPot.autoClickPotCountTime = 9999;
        }
        // Marks the save as reset and out of the tutorial; the tutorial flag also decides which
        // business agenda entry BusinessAgenda shows.
        data.isReset = true;
        data.isTutorial = false;
        // These broadcasts let every listener redraw for the new save; the reset one goes out
        // after data is fully rebuilt.
        Messenger.Broadcast("UpdateShowClickGold");
        Messenger.Broadcast("UpdateShowLevel");
        Messenger.Broadcast("reset");
        Messenger.Broadcast("OnCharacterStyle");
        Messenger.Broadcast("DisableAllPopupPanel");
        Messenger.Broadcast("OnGoldChange");
        Messenger.Broadcast("OnCashChange");
        // Persists the rebuilt save right away, so a crash after reset does not reload the old
        // file.
        Save();

    }

    /// <summary>
    /// 讀取玩家存檔
    /// </summary>
    private void Load()
    {
        // With no save file the defaults become the live save as they are; nothing is written
        // until the next Save.
        if (!ProtobufProxy.CheckFileExist(path))//檢測存檔路徑的玩家存檔是否存在。
        {

            data = defaultData;

        }
        else
        {
            // After loading, each list or array that comes back null gets an empty or default
            // value, so later Contains, Add and index calls do not throw.
            data = ProtobufProxy.Load<Player>(path);
            if (data.ownHandbookID == null)
            {
                data.ownHandbookID = new List<int>();
            }
            if (data.ownItem == null)
            {
                data.ownItem = new List<ItemSlot>();
            }
            if (data.rewardQueue == null)
            {
                data.rewardQueue = new List<ItemSlot>();
            }
            if (data.equip == null)
            {
                // One slot per EquipmentType name, because Equip indexes data.equip by
                // (int)equipmentType; each slot starts at 0, which IsEquiped treats as empty.
                data.equip = new int[System.Enum.GetNames(typeof(BaseItem.EquipmentType)).Length];
            }
            if (data.ownStyle == null)
            {
                data.ownStyle = new List<int>();
            }
            if (data.upgradeItem == null)
            {
                // Takes the defaults' array itself, so later upgrades in this save also change
                // defaultData.upgradeItem.
                data.upgradeItem = defaultData.upgradeItem;
            }
            // GameObject.Find is used because the cached gamePlayManager is only set in Start,
            // which runs after this Awake-time load; curTime is what saveCurTime stored on the
            // last Save.
            GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().lastExitTime = (long)((decimal)data.curTime);
        }

    }
    /// <summary>
    /// 保存當前玩家數據。
    /// </summary>
    public void Save()
    {
        // The time is stamped before serialising, so the file carries the moment of this save and
        // the next Load can hand it to GamePlayManager as lastExitTime.
        saveCurTime();
        ProtobufProxy.Save<Player>(path, data);
        // Read after the write, so it can differ slightly from the curTime stored in the file.
        saveingTime = GamePlayManager.GetInstance().getUnbiasedRemaining();
     
    }



    /// <summary>
    /// Runs after every Awake, so the other database singletons exist; their cached references must
    /// be set before any item, upgrade or activity method is called.
    /// </summary>
    private void Start()
    {


        baseItemDatabase = BaseItemDatabase.GetInstance();
        gamePlayManager = GamePlayManager.GetInstance();
        chestnutDatabase = ChestnutDatabase.GetInstance();
        upgradeItemDatabase = UpgradeItemDatabase.GetInstance();
        activityDatabase = ActivityDatabase.GetInstance();

        #region 存档中挑战者现金
        // A save still in its tutorial that carries the unlimited auto-click flag gets the
        // auto-click set up from the diamond event with ID 1, and the effect is shown.
        if (data.isTutorial && data.autoClickPot.isUnlimit)
        {
            DiamondEvent diamondAd = DiamondDatabase.GetInstance().FindItemByID(1);
            data.autoClickPot.id = diamondAd.id;
            data.autoClickPot.isAutoClickPot = true;
            data.autoClickPot.isUnlimit = true;
            data.autoClickPot.autoClickPotCountTime = 9999;
            Messenger.Broadcast<DiamondEvent>("ShowDiamondEventEffect", diamondAd);
        }
        
        #endregion

        // Refreshes the background and character style views once the scene is up, using the
        // loaded save.
        UpdateAllBackgroundView();
        Messenger.Broadcast("OnCharacterStyle");

        // Analytics run on a coroutine so the 10-second wait does not block Start.
        StartCoroutine(GoogleAnalytics());


    }
    /// <summary>
    /// 在遊戲開始的10s後調用
    /// </summary>
    /// <returns></returns>
    IEnumerator GoogleAnalytics()
    {
        // The wait gives the game time to settle before the session starts and the snapshot events
        // are sent.
        yield return new WaitForSeconds(10);
        googleAnalytics.StartSession();
        
        // Each event labels the value with the current level; gold, cash and the record counters
        // are truncated to long for the event value, e.g. 1234.9 gold logs as 1234.
        googleAnalytics.LogEvent("Gold", "You have", "In Level" + data.level.ToString(), (long)GetInstance().GetGold());
        googleAnalytics.LogEvent("Cash", "You have", "In Level" + data.level.ToString(), (long)GetInstance().GetCash());
        googleAnalytics.LogEvent("Achievement", "You own", "In Level" + data.level.ToString(), data.OwnAchievement.Count);
        googleAnalytics.LogEvent("Highest Gold", "You have", "In Level" + data.level.ToString(), (long)GetInstance().data.goldrecord_ach);
        googleAnalytics.LogEvent("Click Times", "You have", "In Level" + data.level.ToString(), (long)GetInstance().data.clickedtimes_ach);
        googleAnalytics.LogEvent("No. of Chestnut", "You have", "In Level" + data.level.ToString(), (long)data.ownHandbookID.Count);

    }
    /// <summary>
    /// Logs seconds since startup, truncated to long, as the total session time when the app quits.
    /// </summary>
    private void OnApplicationQuit()
    {
        googleAnalytics.LogEvent("User In-App time", "total", "In level" + data.level.ToString(), (long)Time.realtimeSinceStartup);
    }
    #endregion
   

    #region 货币添加减少

    /// <summary>
    /// Casting f to long drops any fraction, towards zero: 12.9 becomes 12 and -3.7 becomes -3.
    /// Unlike AddGold, this touches neither the gold record nor its achievements.
    /// </summary>
    public void SetGold(float f, bool notify = true)
    {
        data.gold = (sLong)(decimal)(long)f;
        if (notify)
        {
            Messenger.Broadcast("OnGoldChange");
        }
    }
    /// <summary>
    /// 增加货币数量。
    /// </summary>
    /// <param name="f">增加的货币数量。</param>
    /// <param name="notify"></param>
    public void AddGold(decimal f, bool notify = true)
    {
        // A negative f spends gold; no floor is applied here, so gold can go below zero.
        data.gold += f;
        // Only income counts towards the lifetime record: earning 200 with a record of 900 makes
        // 1100, and spending 50 leaves it unchanged.
        if (f > 0)
        {
            data.goldrecord_ach += f;
        }
        // The record check runs on every call, spending included, but can only find new
        // achievements once goldrecord_ach has grown.
        CheckGoldRecord();
        if (notify)
        {
            Messenger.Broadcast("OnGoldChange");
        }

    }
    /// <summary>
    /// Checks the gold record.
    /// </summary>
    public void CheckGoldRecord()
    {

        // Scans all achievements. Each GoldRecord one whose threshold the lifetime record has
        // reached, and which is not yet owned, is added once with one news broadcast; e.g. a
        // record of 1100 unlocks thresholds 500 and 1000 but not 2000.
        for (int i = 0; i < AchievementDatabase.GetInstance().data.Count; i++)
        {

            if (AchievementDatabase.GetInstance().data[i].achievementType == AchievementType.GoldRecord && (decimal)data.goldrecord_ach >= (decimal)AchievementDatabase.GetInstance().data[i].achievementValue && !data.OwnAchievement.Contains(AchievementDatabase.GetInstance().data[i].id))
            {
                data.OwnAchievement.Add(AchievementDatabase.GetInstance().data[i].id);
                Messenger.Broadcast<int>("ShowNews", 2);
            }
        }

    }

    /// <summary>
    /// Replaces the cash total outright; no achievement check and, unlike AddCash, no save.
    /// </summary>
    public void SetCash(decimal f, bool notify = true)
    {
        data.cash = (sLong)f;
        if (notify)
        {
            Messenger.Broadcast("OnCashChange");
        }

    }

    /// <summary>
    /// Adds f to cash, or subtracts it when negative, with no floor.
    /// </summary>
    public void AddCash(decimal f, bool notify = true)
    {
        data.cash += f;
        if (notify)
        {
            Messenger.Broadcast("OnCashChange");
        }
        // Cash changes always persist, even when notify is false; so AddSellResources,
        // ReduceUpgradeResources and ReduceBuyResource each save through here.
        this.Save();

    }

    #endregion
    /// <summary>
    /// 解鎖板栗
    /// </summary>
    /// <param name="id">板栗ID</param>
    public void UnlockHandbook(int id)
    {
        // Already-unlocked IDs are ignored, so the list holds each chestnut once and
        // OnHandbookChange fires only for new ones; nothing is saved here.
        if(data.unlockHandbookID.Count > 0 && data.unlockHandbookID.Contains(id)) {  return;  } 
        data.unlockHandbookID.Add(id);
        Messenger.Broadcast<int>("OnHandbookChange", id);
    }
    /// <summary>
    /// 判斷板栗ID是否已解鎖
    /// </summary>
    /// <param name="chestnutID">板栗ID</param>
    /// <returns>已解鎖爲true、否則爲false</returns>
    public bool IsChestnutUnlock(int chestnutID)
    {
        return data.unlockHandbookID.Contains(chestnutID);
    }


    #region item
    /// <summary>
    /// 返回商店是否可知購買
    /// </summary>
    /// <param name="itemID">道具ID</param>
    /// <returns>可購買爲true、否則爲false</returns>
    public bool IsCanBuy(int itemID)
    {
        // Throws if the item ID is not in BaseItemDatabase.
        return BaseItemDatabase.GetInstance().FindItemByID(itemID).canBuy;
    }
    /// <summary>
    /// 判斷道具是否該解鎖
    /// </summary>
    /// <param name="itemID">道具ID</param>
    /// <returns>該解鎖爲true、否則爲false</returns>
    public bool IsItemUnlocked(int itemID)
    {
        return data.unlockItemID.Contains(itemID);
    }
    /// <summary>
    /// 解鎖道具
    /// </summary>
    /// <param name="itemID">道具ID</param>
    public void AddUnlockItem(int itemID)
    {
        // The early return makes repeat unlocks harmless: no second message box, free copy or
        // news.
        if (IsItemUnlocked(itemID)) { return; }
        data.unlockItemID.Add(itemID);
        // Pot, shovel and car items each show their own unlock box; other item types unlock
        // silently apart from the news broadcast.
        if (baseItemDatabase.FindItemByID(itemID).itemType == BaseItem.ItemType.Pot)
        {
            Messenger.Broadcast<UnLockType, int>("ShowUnlockMessageBox", UnLockType.wok, itemID);
        }
        if (baseItemDatabase.FindItemByID(itemID).itemType == BaseItem.ItemType.Shovel)
        {
            Messenger.Broadcast<UnLockType, int>("ShowUnlockMessageBox", UnLockType.shovel, itemID);
        }
        if (baseItemDatabase.FindItemByID(itemID).itemType == BaseItem.ItemType.Car)
        {
            Messenger.Broadcast<UnLockType, int>("ShowUnlockMessageBox", UnLockType.car, itemID);
        }
        // BuyItem only adds one copy to the inventory and deducts no currency, so an unlock comes
        // with a free copy, capped by the item's stack limit.
        BuyItem(itemID, true);
        Messenger.Broadcast<int>("ShowNews", 3);
        Messenger.Broadcast("OnUpdateList");
        // Saves again after the UI broadcasts; BuyItem with notify true has already saved once.
        Save();


    }
    /// <summary>
    /// 判斷場景是否該解鎖
    /// </summary>
    /// <param name="backgroundID">道具ID</param>
    /// <returns>該解鎖爲true、否則爲false</returns>
    public bool IsBackgroundUnlocked(int backgroundID)
    {
        return data.unlockBackground.Contains(backgroundID);
    }
    /// <summary>
    /// 解鎖場景
    /// </summary>
    /// <param name="itemID">道具ID</param>
    public void AddUnlockBackground(int backgroundID)
    {
        // Duplicate unlocks return before any message box or ownership change.
        if (IsBackgroundUnlocked(backgroundID)) { return; }
        data.unlockBackground.Add(backgroundID);
        // Unlocking also grants ownership, so the background can be used without buying it.
        BuyBackground(PlayerShopDatabase.GetInstance().FindItemByID(backgroundID));
        Messenger.Broadcast<UnLockType, int>("ShowUnlockMessageBox", UnLockType.background, backgroundID);
        Messenger.Broadcast<int>("ShowNews", 3);
        Messenger.Broadcast("OnUpdateList");
        Save();

    }

    /// <summary>
    /// 判斷角色狀態風格是否該解鎖
    /// </summary>
    /// <param name="StyleID">角色狀態風格ID</param>
    /// <returns>該解鎖爲true、否則爲false</returns>
    public bool IsStyleUnlocked(int StyleID)
    {
        return data.unlockStyle.Contains(StyleID);
    }
    /// <summary>
    /// Adds the unlock character style.
    /// </summary>
    /// <param name="itemID">Item I.</param>
    public void AddUnlockCharacterStyle(int StyleID)
    {
        // Only adds the style to the unlocked list; owning it is tracked separately through
        // BuyStyle.
        if (IsStyleUnlocked(StyleID)) { return; }
        data.unlockStyle.Add(StyleID);
        Messenger.Broadcast<UnLockType, int>("ShowUnlockMessageBox", UnLockType.style, StyleID);
        Messenger.Broadcast<int>("ShowNews", 4);
        Save();
    }

    /// <summary>
    /// 批量解鎖道具
    /// </summary>
    /// <param name="items">ID數組</param>
    public void AddUnlockItem(List<int> items)
    {
        // A null list is ignored; every ID in it goes through the single unlock, which saves and
        // broadcasts per item.
        if (items == null) { return; }
        foreach (int item in items)
        {
            AddUnlockItem(item);
        }
    }
    /// <summary>
    /// 查找玩家持有的指定道具類型的道具
    /// </summary>
    /// <param name="type">道具類型</param>
    /// <returns>道具列表 BaseItem</returns>
    public List<BaseItem> FindOwnItemsByType(BaseItem.ItemType type)
    {
        // Gathers distinct item IDs first, since one ID can span several slots (see
        // ReceiveAllRewards), then looks them up once and keeps those of the given type.
        List<int> itemIDList = new List<int>();
        //id料表--
        foreach (ItemSlot slot in data.ownItem)
        {
            if (!itemIDList.Contains(slot.baseItemID))
            {
                itemIDList.Add(slot.baseItemID);
            }
        }
        //返回的只有type類型的道具
        List<BaseItem> itemList = baseItemDatabase.FindItemsByID(itemIDList);
        // FindAll returns a new list, so callers can change the result without touching the
        // database's items.
        itemList = itemList.FindAll(i =>
        {
            return i.itemType == type;
        });
        return itemList;
    }
    /// <summary>
    /// 獲取指定道具的數量
    /// </summary>
    /// <param name="baseItemID"></param>
    /// <returns></returns>
    public int GetTotalItemAmount(int baseItemID)
    {
        // Sums over every slot with this ID rather than the first, because slots appended by
        // ReceiveAllRewards can share an ID; e.g. slots of 3 and 2 give 5.
        int amount = 0;
        List<ItemSlot> templist = data.ownItem.FindAll(i => { return i.baseItemID == baseItemID; });
        foreach (ItemSlot slot in templist)
        {
            amount += slot.amount;
        }
        return amount;
    }
    /// <summary>
    /// 在列表刪除欄位
    /// </summary>
    /// <param name="index">欄位索引</param>
    public void RemoveSlot(int index)
    {
        // Throws ArgumentOutOfRangeException for an index outside ownItem.
        data.ownItem.RemoveAt(index);
        Messenger.Broadcast("OnSlotChange");
        Save();
    }
    #region 道具數量操作
    /// <summary>
    /// 增加道具數量
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="amount">增加R的數量</param>
    public void AddItems(int baseItemID, int amount)
    {
        // Adds one at a time, so each step applies AddItem's stack cap; with a cap of 5 and 4
        // held, adding 3 ends at 5. One broadcast and one save follow the loop.
        for (int i = 0; i < amount; i++)
        {
            AddItem(baseItemID, false);
        }
        Messenger.Broadcast<int>("OnItemAmountChange", baseItemID);
        Save();
    }
    /// <summary>
    /// 增加道具數量
    /// 如果玩家沒有道具則創建一個新的slot並增加1個
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="notify">是否調用廣播OnItemAmountChange</param>
    public void AddItem(int baseItemID, bool notify = true)
    {
        // Only the first slot with this ID is considered.
        ItemSlot slot = data.ownItem.Find(s =>
        {
            return s.baseItemID == baseItemID;
        });
        // A missing slot is created and gets one item; this first unit is not checked against
        // maxStackAmount.
        if (slot == null)
        {
            slot = new ItemSlot();
            slot.baseItemID = baseItemID;
            data.ownItem.Add(slot);
            slot.amount++;
        }
        else
        {
            BaseItem item = baseItemDatabase.FindItemByID(slot.baseItemID);
            //如果存量超過限制了則放棄合併
            if (slot.amount >= item.maxStackAmount)
            {
                return;
            }
            slot.amount++;
        }
        // With notify false the caller is left to broadcast and save, as AddItems and BuyItem do
        // after their loops.
        if (notify)
        {
            Messenger.Broadcast<int>("OnItemAmountChange", baseItemID);
            Save();
        }
    }
    /// <summary>
    /// 刪減指定ID的道具數量
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="amount">扣減數量（可以用負數代替）</param>
    public void ReduceItem(int baseItemID, int amount)
    {
        // A zero or negative amount runs no iterations but still broadcasts and saves.
        for (int i = 0; i < amount; i++)
        {
            // Passing false picks the bool overload below, so each step skips its own broadcast
            // and save.
            ReduceItem(baseItemID, false);
        }
        Messenger.Broadcast<int>("OnItemAmountChange", baseItemID);
        Save();

    }
    /// <summary>
    /// 刪減指定ID的道具數量
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="notify">是否通知廣播OnItemAmountChange</param>
    public void ReduceItem(int baseItemID, bool notify = true)
    {
        // Acts on the first slot with this ID, which may not be the slot a caller indexed.
        ItemSlot slot = data.ownItem.Find(s => {
            return s.baseItemID == baseItemID;
        });
        // A missing or empty slot makes this a no-op, so over-reducing stops at zero rather than
        // going negative.
        if (slot == null || slot.amount <= 0)
        {
            return;
        }
        slot.amount--;
        // An emptied slot leaves the list at once, so later Find calls move on to any other slot
        // with the same ID, and slot-index users hear OnSlotChange.
        if (slot.amount == 0)
        {
            data.ownItem.Remove(slot);
            Messenger.Broadcast("OnSlotChange");
        }
        if (notify)
        {
            Messenger.Broadcast<int>("OnItemAmountChange", baseItemID);
            Save();
        }
    }
    /// <summary>
    /// 調用ChestnutDatabase的更新遊戲背景
    /// </summary>
    public void UpdateAllBackgroundView()
    {
        // Clearing PreBackgroundInUse commits whatever background is in use, so UndoBackground has
        // nothing left to revert to.
        Messenger.Broadcast("BackgroundUpdated");
        data.PreBackgroundInUse = 0;
        Save();
    }
    /// <summary>
    /// 調用EquipView更新動畫效果和圖片顯示
    /// </summary>
    /// <param name="item">需要更新的道具</param>
    public void EquipView(BaseItem item)
    {
        // Items without scene data have no view to change, so they leave the scene as it is.
        if (item == null || item.sceneItems == null) { return; }
        UpdateSceneView(item.sceneItems);
    }
    /// <summary>
    /// 調用SceneItems下的每個Item的updateVeiw方法
    /// </summary>
    /// <param name="sceneItems">SceneItems數組</param>
    public void UpdateSceneView(List<SceneItem> sceneItems)
    {

        // Each scene item names the GameObject it restyles; names not found in the scene are
        // skipped.
        foreach (SceneItem item in sceneItems)
        {
            // GameObject.Find returns only active objects, so inactive targets are skipped as
            // missing.
            GameObject game = GameObject.Find(item.gameObjectName);

            if (game == null)
            {
                continue;
            }
            // Objects under an instantiated SceneItem(Clone) parent are left alone, so only the
            // scene's own object with that name is restyled; the parent access assumes the found
            // object has a parent.
            if (game.transform.parent.name.Equals("SceneItem(Clone)"))
            {
                continue;
            }
            UISprite sprite = game.GetComponent<UISprite>();
            if (sprite == null)
            {
                continue;
            }
            // Atlas and sprite name are set for every target; the branches below add per-object
            // layout.
            sprite.atlas = item.atlas;
            sprite.spriteName = item.iconName;
            if (item.gameObjectName.Equals("Shovel_SceneItem"))
            {
                // For the shovel, the item's offset values are used directly as the sprite's width
                // and height.
                sprite.width = item.offset_x;
                sprite.height = item.offset_y;
            }
            else if (item.gameObjectName.Equals("CarStreet_SceneItem"))
            {
                Vector3 tempPosition = new Vector3();
                GameObject handCenterGame = GameObject.FindGameObjectWithTag("handCentre");
                // The car's parent is first moved to the hand-centre object's world position, then
                // the car sprite is placed relative to that parent from the item's values.
                tempPosition = handCenterGame.transform.position;
                sprite.gameObject.transform.parent.transform.position = tempPosition;
                tempPosition = sprite.gameObject.transform.localPosition;
                tempPosition.x = item.showPosX;
                tempPosition.y = item.showPosY;
                sprite.gameObject.transform.localPosition = tempPosition;
                GameObject shadow = GameObject.FindGameObjectWithTag("Shadow");
                tempPosition = shadow.transform.localPosition;
                tempPosition.x = item.shadowPosX;
                tempPosition.y = item.shadowPosY;
                shadow.transform.localPosition = tempPosition;
                shadow.GetComponent<UISprite>().width = item.shadowWidth;
                shadow.GetComponent<UISprite>().height = item.shadowHeight;
                GameObject buyAreaObject = GameObject.FindGameObjectWithTag("BuyArea");
                tempPosition = buyAreaObject.transform.localPosition;
                // The buy area's y works out as 20 plus cusMaxPosY: with cusMaxPosY 300, 460 -
                // (440 - 300) gives 320.
                tempPosition.y = 460 - (440 - item.cusMaxPosY);
                buyAreaObject.transform.localPosition = tempPosition;

                // Tells listeners the new customer limit so the crowd can match the car layout.
                Messenger.Broadcast<float>("customerChange", item.cusMaxPosY);


            }
            else if (item.gameObjectName.Equals("Pot_SceneItem"))
            {
                // Pot scale and local position come from the item; z scale stays 1.
                Vector3 scaleVector = new Vector3(item.XshowScale, item.YshowScale, 1f);
                sprite.gameObject.transform.localScale = scaleVector;
                Vector3 position = sprite.gameObject.transform.localPosition;
                position.x = item.showPosX;
                position.y = item.showPosY;
                sprite.gameObject.transform.localPosition = position;
                GameObject sand = GameObject.FindGameObjectWithTag("sand");
                position = sand.transform.localPosition;
                // The sand is reset to base offsets (20, -25) before the item's offsets are added,
                // so equipping pots one after another does not pile up offsets; e.g. offsets (5,
                // -10) put it at (25, -35).
                position.x = 20;
                position.y = -25;
                position.x += item.offset_x;
                position.y += item.offset_y;
                sand.transform.localPosition = position;
                scaleVector = new Vector3(item.sandScaleX, item.sandScaleY, 1f);
                sand.transform.localScale = scaleVector;
                // Pots with an extra part show and lay out the tagged extendPart sprite; every
                // other pot hides it, so no part from an earlier pot stays on screen.
                if (item.extendPart == true)
                {
                    GameObject extendPart = GameObject.FindGameObjectWithTag("extendPart");
                    extendPart.GetComponent<UISprite>().enabled = true;
                    Vector3 tempPosition = extendPart.transform.localPosition;
                    extendPart.GetComponent<UISprite>().atlas = item.extendPartAtlas;
                    extendPart.GetComponent<UISprite>().spriteName = item.extendPartIconName;
                    tempPosition.x = item.extendPartX;
                    tempPosition.y = item.extendPartY;
                    extendPart.transform.localPosition = tempPosition;
                    extendPart.GetComponent<UISprite>().width = item.extendPartWidth;
                    extendPart.GetComponent<UISprite>().height = item.extendPartHeight;

                }
                else
                {
                    GameObject extendPart = GameObject.FindGameObjectWithTag("extendPart");
                    extendPart.GetComponent<UISprite>().enabled = false;
                }
            }



        }
    }
    #endregion
    #endregion
    #region equip
    /// <summary>
    /// 装备装备，并调用View的EquipView方法
    /// </summary>
    /// <param name="baseItemID"></param>
    public void Equip(int baseItemID)
    {
        // The equipment type's enum value is the slot index into data.equip, which Load sizes to
        // the number of EquipmentType names.
        BaseItem item = baseItemDatabase.FindItemByID(baseItemID);
        int i = (int)item.equipmentType;
        // Equipping what is already in the slot returns before any broadcast or save.
        if (data.equip[i] == baseItemID)
        {
            return;
        }
        // Announces the ID being replaced, which is 0 when the slot was empty.
        Messenger.Broadcast<int>("isUnequip", data.equip[i]);
        data.equip[i] = baseItemID;
        Messenger.Broadcast("isEquip");
        // Redraws the scene for the new item only; the replaced item's view is simply overwritten
        // by it.
        EquipView(item);
        Save();
    }
    /// <summary>
    /// 判断道具是否已装备
    /// </summary>
    /// <param name="baseItemID">道具id</param>
    /// <returns></returns>
    public bool IsEquiped(int baseItemID)
    {
        // Zero marks an empty equipment slot, so IDs of 0 or below never count as equipped.
        if (baseItemID <= 0)
        {
            return false;
        }
        foreach (int i in data.equip)
        {
            if (i == baseItemID)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #region useItems
    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="baseItemID"></param>
    public void UseItem(int baseItemID)
    {
        // Uses the first slot with this ID; an item the player does not hold returns without
        // effect.
        ItemSlot slot = data.ownItem.Find(i => {
            return i.baseItemID == baseItemID;
        });
        if (slot == null)
        {
            return;
        }
        BaseItem item = baseItemDatabase.FindItemByID(slot.baseItemID);
        // Any type other than Item, Box or Styling is treated as equipment: it is equipped, not
        // consumed, and the amount check below is skipped.
        if (item.itemType != BaseItem.ItemType.Item && item.itemType != BaseItem.ItemType.Box && item.itemType != BaseItem.ItemType.Styling)
        {
            Equip(baseItemID);
            return;//消耗性道具是不会被装备上去的，剩余的都是装备类型。
        }

        // An empty stack cannot be consumed.
        if (slot.amount <= 0)
        {
            return;
        }
        // One unit is consumed before the modifier is applied; affectCurrent decides whether it
        // works now or is queued for the next round.
        ReduceItem(baseItemID, false);
        if (item.affectCurrent)
        {
            gamePlayManager.AddCurrentModifier(baseItemID);//道具生效
        }
        else
        {
            gamePlayManager.AddNextModifier(baseItemID);
        }
        Save();
        Messenger.Broadcast<int>("OnItemAmountChange", baseItemID);
    }
    #endregion

    /// <summary>
    /// Changes the style Change the character applied style 
    /// </summary>
    /// <param name="styleID">Style I.</param>
    public void ChangeStyle(int styleID)
    {
        // The style is applied and persisted before OnCharacterStyle fires, so listeners read the
        // new StyleInUse.
        data.StyleInUse = styleID;
        Save();
        Messenger.Broadcast("OnCharacterStyle");
    }

    public void saveCurTime()
    {
        // Stores GamePlayManager's unbiased remaining value as the save time; Load reads this back
        // into lastExitTime.
        data.curTime = (sLong)((decimal)GamePlayManager.GetInstance().getUnbiasedRemaining());
    }
    #region Upgrade 
    /// <summary>
    /// 裝備維護
    /// </summary>
    /// <param name="upgradeItemID"></param>
    /// <param name="isDirectCall"></param>
    public void maintainItem(int upgradeItemID, bool isDirectCall, bool isDetailsPanelCall)
    {
        // Upgrade item IDs are 1-based, so ID 1 is array index 0; maintenance refills current
        // capacity to the maximum and charges nothing here.
        data.upgradeItem[upgradeItemID - 1].curCapacity = data.upgradeItem[upgradeItemID - 1].maxCapacity;
        Messenger.Broadcast("OnGoldChange");
        Messenger.Broadcast<int>("OnUpgradeItemChange", upgradeItemID);
        if (isDetailsPanelCall)
        {
            Messenger.Broadcast<int>("OnUpgradeDetailsPanelChange", upgradeItemID);
        }
        if (isDirectCall)
        {
            Messenger.Broadcast("ShowUpGradePanelDirect");
        }
        else
        {
            Messenger.Broadcast("ShowUpGradePanel");
        }

        Save();

    }
    /// <summary>
    /// 容量升級
    /// </summary>
    /// <param name="upgradeItemID"></param>
    /// <param name="isDirectCall"></param>


    public void upgradeCapacity(int upgradeItemID, bool isDirectCall)
    {
        // The cost table is indexed by capacityLevel - 1: at capacity level 1 the cost is
        // CapacityUpgradeCost[0]. The same amount is added to the consumed-cash counter.
        data.cash -= upgradeItemDatabase.CapacityUpgradeCost[data.upgradeItem[upgradeItemID - 1].capacityLevel - 1];
        data.consumecash_ach += upgradeItemDatabase.CapacityUpgradeCost[data.upgradeItem[upgradeItemID - 1].capacityLevel - 1];
        // After the level rises the current capacity is emptied and the maximum becomes 600 times
        // the new level; going from level 1 to 2 gives a maximum of 1200.
        data.upgradeItem[upgradeItemID - 1].capacityLevel++;
        data.upgradeItem[upgradeItemID - 1].curCapacity = 0;
        data.upgradeItem[upgradeItemID - 1].maxCapacity = 600 * data.upgradeItem[upgradeItemID - 1].capacityLevel;
        // The consumed-cash counter has just grown, so ConsumeCash achievements are checked before
        // the UI broadcasts.
        CheckConsumeCash();
        Messenger.Broadcast("OnCashChange");
        Messenger.Broadcast<int>("OnUpgradeItemChange", upgradeItemID);
        // The details panel is refreshed every time here, unlike maintainItem and upgradeItem,
        // which only do so when asked.
        Messenger.Broadcast<int>("OnUpgradeDetailsPanelChange", upgradeItemID);
        //if the upgrade item detail panel is open now,auto update it. 
        if (isDirectCall)
        {
            Messenger.Broadcast("ShowUpGradePanelDirect");
        }
        else
        {
            Messenger.Broadcast("ShowUpGradePanel");
        }
        Save();
    }
    /// <summary>
    /// 裝備升級
    /// </summary>
    /// <param name="upgradeItemID">要升级的装备的id</param>
    /// <param name="isDirectCall">是否是直接点击</param>
    public void upgradeItem(int upgradeItemID, bool isDirectCall, bool isDestailsPanelCall)
    {
        // Logs to the Unity console on every item upgrade.
        Debug.Log("upgradeitem");
        UpgradeItem upgradeItem = upgradeItemDatabase.FindItemByID(upgradeItemID);
        // The first upgrade costs basicCost; later ones cost itemLevel times constantUpgradeCost
        // plus basicCost, e.g. basic 100, constant 50 at level 3 costs 250.
        if (data.upgradeItem[upgradeItemID - 1].itemLevel.Equals(0))
        {
            // The cost is spent through AddGold with a negated amount, so spending is left out of
            // the gold record while the record check still runs.
            AddGold((decimal)upgradeItem.basicCost * -1);
        }
        else
        {

            AddGold(
                ((decimal)data.upgradeItem[upgradeItemID - 1].itemLevel * (decimal)upgradeItem.constantUpgradeCost + (decimal)upgradeItem.basicCost) * -1
                );
        }

        // The level rises after the cost is taken, so the price was worked out from the old level.
        data.upgradeItem[upgradeItemID - 1].itemLevel++;
        Messenger.Broadcast<int>("OnUpgradeItemChange", upgradeItemID);
        if (isDestailsPanelCall)
        {
            Messenger.Broadcast<int>("OnUpgradeDetailsPanelChange", upgradeItemID);
        }
        //if the upgrade item detail panel is open now,auto update it. 
        if (isDirectCall)
        {

            Messenger.Broadcast("ShowUpGradePanelDirect");
        }
        else
        {
            Messenger.Broadcast("ShowUpGradePanel");
        }
        // Handled by this component's own CheckUpgradeItemLevel listener from Awake, which checks
        // all-equipment-level achievements against the new levels.
        Messenger.Broadcast("CheckUpgradeItemLevel");
        Save();
    }
    #endregion
    #region Capacity Pannel
    /// <summary>
    /// 提升等级，并按等级随机解锁一个板栗
    /// </summary>
    public void upgradeChestnutsLevel()
    {

        // The level rises before the rarity is picked, so the draw uses the new level.
        data.level++;
        List<int> unlockChestnuts = new List<int>();
        int i;
        // A copy of the unlocked IDs, used to remove already-owned chestnuts from the draw pool.
        for (i = 0; i < data.unlockHandbookID.Count; i++)
        {
            unlockChestnuts.Add(data.unlockHandbookID[i]);
        }
        List<int> randomChestnuts = new List<int>();
        int rarityType = 1;
        // Random.value lies between 0 and 1, and the bands below use values above 0.2 for the
        // lower rarity of each band, so about 80% of draws get the lower rarity and 20% the
        // higher.
        float rarityProbability = UnityEngine.Random.value;
        //往解鎖板栗池裏面增加板栗
        if (data.level >= 1 && data.level <= 11)
        {
            if (rarityProbability > 0.2f)
            {
                rarityType = 1;
            }
            else
            {
                rarityType = 2;
            }
        }
        else if (data.level >= 12 && data.level <= 32)
        {
            if (rarityProbability > 0.2f)
            {
                rarityType = 2;
            }
            else
            {
                rarityType = 3;
            }
        }
        else if (data.level >= 33 && data.level <= 68)
        {
            if (rarityProbability > 0.2f)
            {
                rarityType = 3;
            }
            else
            {
                rarityType = 4;
            }
        }
        else if (data.level >= 69 && data.level <= 88)
        {
            if (rarityProbability > 0.2f)
            {
                rarityType = 4;
            }
            else
            {
                rarityType = 5;
            }
        }

        else if (data.level >= 89 && data.level <= 100)
        {

            rarityType = 5;

        }
        //往可解鎖板栗池裏面增加板栗
        for (int j = 0; j < ChestnutDatabase.GetInstance().chestnuts.Count; j++)
        {
            if (ChestnutDatabase.GetInstance().chestnuts[j].rarity <= rarityType)
            {
                randomChestnuts.Add(ChestnutDatabase.GetInstance().chestnuts[j].id);

            }
        }
        //可解鎖板栗池減去已解鎖板栗
        for (int k = 0; k < unlockChestnuts.Count; k++)
        {
            randomChestnuts.Remove(unlockChestnuts[k]);
        }
        //在剩餘可解鎖的板栗中隨機一個並解鎖
        if (randomChestnuts.Count > 0)
        {
            int tempChesnut = randomChestnuts[UnityEngine.Random.Range(0, randomChestnuts.Count)];
            UnlockHandbook(tempChesnut);
        }
    }



    /// <summary>
    /// 花费金币提高等级，并解锁该等级的道具、场景和风格
    /// </summary>
    public void upgradeLevel()
    {
        // The price comes from the tap level before the increase: at tapLevel 3 the player pays
        // tapsData[3].upgradeGold and moves to level 4. No floor is applied, so gold can go below
        // zero.
        data.gold -= TapsDatabase.GetInstance().tapsData[data.tapLevel].upgradeGold;
        data.tapLevel++;
        Messenger.Broadcast("UpdateShowLevel");
        Messenger.Broadcast("OnGoldChange");
        // Garden level achievements are checked against the new tap level.
        CheckGardenLevel();
        Messenger.Broadcast("UpdateShowClickGold");



        // Only content whose unlockLevel equals the new tap level exactly is unlocked; each unlock
        // saves and shows its own message box.
        foreach (BaseItem tempItem in baseItemDatabase.data)
        {
            if (tempItem.unlockLevel == data.tapLevel)
            {
                AddUnlockItem(tempItem.id);
            }
        }

        // Backgrounds at this level are unlocked and owned through AddUnlockBackground.
        foreach (BackgroundItem tempItem in PlayerShopDatabase.GetInstance().data)
        {
            if (tempItem.unlockLevel == data.tapLevel)
            {
                AddUnlockBackground(tempItem.id);
            }
        }

        // The style list is refreshed once for each style unlocked.
        foreach (NewStyleItem tempItem in NewStyleDatabase.GetInstance().data)
        {
            if (tempItem.unlockLevel == data.tapLevel)
            {
                AddUnlockCharacterStyle(tempItem.id);
                Messenger.Broadcast("UpdateStyleList");
            }
        }
        Save();

    }
    public void preventthief()
    {
        // Each prevented theft adds one to the counter, then PreventThief achievements are checked
        // against the new count.
        data.preventthief_ach++;
        checkPreventtiefAch();
    }
    public void CheckGardenLevel()
    {
        // Same scan as the gold record check, against the tap level: each unowned GardenLevel
        // achievement whose threshold has been reached is granted once.
        for (int i = 0; i < AchievementDatabase.GetInstance().data.Count; i++)
        {

            if (AchievementDatabase.GetInstance().data[i].achievementType == AchievementType.GardenLevel && (decimal)data.tapLevel >= (decimal)AchievementDatabase.GetInstance().data[i].achievementValue && !data.OwnAchievement.Contains(AchievementDatabase.GetInstance().data[i].id))
            {
                data.OwnAchievement.Add(AchievementDatabase.GetInstance().data[i].id);
                Messenger.Broadcast<int>("ShowNews", 2);
            }
        }
    }
    /// <summary>
    /// 領取成就獎勵
    /// </summary>
    private void GetAchievementReward(int id)
    {
        // Called by Messenger with an achievement ID. It records the reward as claimed and adds
        // its RewardCash, and AddCash saves.
        data.RewardedAchievement.Add(id);
        AddCash((decimal)AchievementDatabase.GetInstance().FindItemByID(id).RewardCash);
    }
    /// <summary>
    /// 檢查所有升級道具等級的成就
    /// </summary>
    private void CheckUpgradeItemLevel()
    {
        // An AllEquipmentLevel achievement needs every upgrade item at or above its value; levels
        // [3, 5, 4] against a threshold of 4 fail because of the 3.
        foreach (Achievement a in AchievementDatabase.GetInstance().data)
        {
            if (a.achievementType == AchievementType.AllEquipmentLevel && System.Array.TrueForAll(data.upgradeItem, s => s.itemLevel >= (decimal)a.achievementValue) && !data.OwnAchievement.Contains(a.id))
            {
                data.OwnAchievement.Add(a.id);
                Messenger.Broadcast<int>("ShowNews", 2);
            }
        }
    }
    private void checkPreventtiefAch()
    {
        // Grants each unowned PreventThief achievement whose threshold the prevented-theft counter
        // has reached, with one news broadcast each.
        for (int i = 0; i < AchievementDatabase.GetInstance().data.Count; i++)
        {

            if (AchievementDatabase.GetInstance().data[i].achievementType == AchievementType.PreventThief && (decimal)data.preventthief_ach >= (decimal)AchievementDatabase.GetInstance().data[i].achievementValue && !data.OwnAchievement.Contains(AchievementDatabase.GetInstance().data[i].id))
            {
                data.OwnAchievement.Add(AchievementDatabase.GetInstance().data[i].id);
                Messenger.Broadcast<int>("ShowNews", 2);
            }
        }
    }
    #endregion
    #region 購買操作
    /// <summary>
    /// Buys the style.
    /// </summary>
    /// <param name="styleID">Style I.</param>
    public void BuyStyle(int styleID)
    {
        NewStyleItem item = NewStyleDatabase.GetInstance().FindItemByID(styleID);
        // Special styles are paid in cash and the rest in gold; this method does not check the
        // balance.
        if (item.specialStyle)
        {
            data.cash -= (decimal)item.cash;
        }
        else
        {
            data.gold -= item.gold;
        }
        // Adds the style to the owned list without a duplicate check.
        data.ownStyle.Add(styleID);
        Messenger.Broadcast("OnGoldChange");
        Messenger.Broadcast("OnCashChange");
        Save();
    }
    /// <summary>
    /// 購買單個道具
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="notify">是否調用廣播消息</param>
    public void BuyItem(int baseItemID, bool notify = true)
    {
        // Only the inventory changes here; currency is taken separately through ReduceBuyResource.
        BaseItem item = baseItemDatabase.FindItemByID(baseItemID);
        // AddItem is told not to notify; when notify is true this method sends the currency
        // broadcasts and saves itself.
        AddItem(baseItemID, false);
        if (notify)
        {
            Messenger.Broadcast("OnGoldChange");
            Messenger.Broadcast("OnCashChange");
            Save();
        }
    }
    /// <summary>
    /// 購買多個道具
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="amount">數量</param>
    public void BuyItems(int baseItemID, int amount)
    {
        // Each unit goes through AddItem's stack cap, so a full stack takes no more units; one set
        // of broadcasts and one save follow the loop.
        for (int i = 0; i < amount; i++)
        {
            BuyItem(baseItemID, false);
        }
        Messenger.Broadcast<int>("OnItemAmountChange", baseItemID);
        Messenger.Broadcast("OnGoldChange");
        Messenger.Broadcast("OnCashChange");
        Save();
    }
    /// <summary>
    /// 出售道具，根據索引
    /// </summary>
    /// <param name="slotIndex">欄位索引</param>
    public void SellItem(int slotIndex, bool notify = true)
    {
        // Throws for an index outside ownItem; the slot's amount must be positive to sell.
        ItemSlot slot = data.ownItem[slotIndex];
        if (slot.amount <= 0)
        {
            return;
        }
        BaseItem item = baseItemDatabase.FindItemByID(slot.baseItemID);
        // Missing items and items marked not for sale are refused before any currency changes.
        if (item == null || !item.canSell)
        {
            return;
        }
        // The refund adds the item's upgradeCash and upgradeGold amounts; the cash part saves
        // through AddCash even though notify is false.
        AddSellResources(item, false);
        // The reduction goes by item ID, so it takes from the first slot with that ID, which may
        // not be the slot at slotIndex.
        ReduceItem(item.id, false);
        if (notify)
        {
            Messenger.Broadcast<int>("OnItemAmountChange", slot.baseItemID);
            Save();
        }

    }

    public void SellItems(int slotIndex, int amount)
    {
        // The slot is kept as a local: once its amount reaches 0 and ReduceItem removes it from
        // the list, the check below stops further sales, so selling more than is held stops at the
        // held amount.
        ItemSlot slot = data.ownItem[slotIndex];
        for (int i = 0; i < amount; i++)
        {
            if (slot.amount > 0)
            {
                SellItem(slotIndex, false);
            }
        }
        Save();
    }
    #endregion
    #region 判断相关（资源，道具）
    /// <summary>
    /// 判断是否持有装备型道具
    /// </summary>
    /// <param name="i">道具</param>
    /// <returns>返回</returns>
    public bool IsOwnEquipment(BaseItem i)
    {
        // Consumable items and boxes never count as equipment; any other type counts once one unit
        // is held.
        if (i.itemType == BaseItem.ItemType.Item || i.itemType == BaseItem.ItemType.Box)
        {
            return false;
        }
        ItemSlot slot = data.ownItem.Find(s =>
        {
            return s.baseItemID == i.id;
        });
        if (slot == null)
        {
            return false;
        }
        else
        {
            return slot.amount > 0;
        }
    }
    /// <summary>
    /// 添加出售返還的資源
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="notify">通知</param>
    public void AddSellResources(int baseItemID, bool notify = true)
    {
        // Looks up the item and forwards to the BaseItem overload.
        AddSellResources(baseItemDatabase.FindItemByID(baseItemID), notify);
    }
    /// <summary>
    /// 添加出售返還的資源
    /// </summary>
    /// <param name="baseItem">BaseItem有upgradeGold，upgradeCash兩個變量</param>
    /// <param name="notify">通知</param>
    public void AddSellResources(BaseItem baseItem, bool notify = true)
    {
        // Selling refunds the item's upgrade costs; cash goes first and saves even when notify is
        // false.
        AddCash((decimal)baseItem.upgradeCash, notify);
        AddGold((decimal)baseItem.upgradeGold, notify);
    }
    /// <summary>
    /// 減少升級資源
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    /// <param name="notify">是否通知</param>
    public void ReduceUpgradeResources(int baseItemID, bool notify = true)
    {
        // Looks up the item and forwards to the BaseItem overload.
        ReduceUpgradeResources(baseItemDatabase.FindItemByID(baseItemID), notify);
    }
    /// <summary>
    /// 減少升級資源
    /// </summary>
    /// <param name="baseItem">指定一道具</param>
    /// <param name="notify">是否通知</param>
    public void ReduceUpgradeResources(BaseItem baseItem, bool notify = true)
    {
        // Negated amounts spend cash and gold; the gold part stays out of the lifetime gold
        // record.
        AddCash((decimal)(baseItem.upgradeCash * -1), notify);
        AddGold((decimal)(baseItem.upgradeGold * -1), notify);
    }

    /// <summary>
    /// 通過道具的BaseItem數據減少購買的道具金幣和銀幣。
    /// </summary>
    /// <param name="baseItemID"></param>
    /// <param name="notify"></param>
    public void ReduceBuyResource(int baseItemID, bool notify = true)
    {
        // Looks up the item and forwards to the BaseItem overload.
        ReduceBuyResource(baseItemDatabase.FindItemByID(baseItemID), notify);
    }
    /// <summary>
    /// Spends the item's buy price in cash and gold; pairs with BuyItem, which only adds the item.
    /// </summary>
    public void ReduceBuyResource(BaseItem baseItem, bool notify = true)
    {
        AddCash((decimal)(baseItem.buyCash * -1), notify);
        AddGold((decimal)(baseItem.buyGold * -1), notify);
    }
    /// <summary>
    /// 通過道具的BaseItem數據判斷是否有足夠金幣和銀幣升級。返回false、true。
    /// </summary>
    /// <param name="baseItemID"></param>
    /// <returns></returns>
    public bool EnoughUpgradeResources(int baseItemID)
    {
        // Looks up the item and forwards to the BaseItem overload.
        return EnoughUpgradeResources(baseItemDatabase.FindItemByID(baseItemID));
    }
    /// <summary>
    /// Both gold and cash must each cover their part; having exactly the cost counts as enough.
    /// </summary>
    public bool EnoughUpgradeResources(BaseItem baseItem)
    {
        // An unknown item is treated as not affordable.
        if (baseItem == null)
        {
            return false;
        }
        if ((decimal)data.gold < (decimal)baseItem.upgradeGold || (decimal)data.cash < (decimal)baseItem.upgradeCash)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 通過道具的BaseItem數據判斷是否有足夠金幣和銀幣購買。返回false、true。
    /// </summary>
    /// <param name="baseItemID"></param>
    /// <returns></returns>
    public bool EnoughBuyResources(int baseItemID)
    {
        // Looks up the item and forwards to the BaseItem overload.
        return EnoughBuyResources(baseItemDatabase.FindItemByID(baseItemID));
    }
    /// <summary>
    /// Same two-currency check against the buy price; a null item returns false.
    /// </summary>
    public bool EnoughBuyResources(BaseItem baseItem)
    {
        if (baseItem == null)
        {
            return false;
        }
        if ((decimal)data.gold < (decimal)baseItem.buyGold || (decimal)data.cash < (decimal)baseItem.buyCash)
        {
            return false;
        }
        return true;
    }
    #endregion
    #region 獲得獎勵相關
    /// <summary>
    /// 添加獎勵到獎勵列表裏
    /// </summary>
    /// <param name="baseItemID">道具ID</param>
    private void AddItemIDToRewardQueue(int baseItemID)
    {
        // Older saves may lack the queue, so it is created on demand before the one-unit slot is
        // queued.
        if (data.rewardQueue == null)
        {
            data.rewardQueue = new List<ItemSlot>();
        }
        ItemSlot slot = new ItemSlot();
        slot.amount++;
        slot.baseItemID = baseItemID;
        data.rewardQueue.Add(slot);
        this.Save();
    }
    /// <summary>
    /// 收取一個獎勵
    /// </summary>
    /// <returns>獎勵slot</returns>
    public ItemSlot ReceiveReward()
    {
        // Returns null when nothing is queued; otherwise hands out the oldest reward first.
        if (data.rewardQueue.Count <= 0)
        {
            return null;
        }
        ItemSlot slot = data.rewardQueue[0];
        // Goes through AddItems, so the reward merges into an existing stack and obeys its cap;
        // units over the cap are lost.
        AddItems(slot.baseItemID, slot.amount);
        data.rewardQueue.RemoveAt(0);
        this.Save();
        return slot;
    }
    /// <summary>
    /// 收取所有的奖励
    /// </summary>
    public void ReceiveAllRewards()
    {
        // The queued slots are moved into the inventory as they are, not merged, so one ID can end
        // up in several slots and stack caps are not applied.
        foreach (ItemSlot slot in data.rewardQueue)
        {
            data.ownItem.Add(slot);
        }
        // Clears the queue after the move.
        data.rewardQueue.RemoveAll(s =>
        {
            return true;
        });
        this.Save();
    }
    #endregion
    /// <summary>
    /// 玩家被偷
    /// </summary>
    /// <returns></returns>

    public bool StealingGold()
    {
        // The amount stolen comes from the chestnut entry at data.level - 1, so level 1 uses entry
        // 0; it is spent through AddGold, which sets no floor, and the method returns true every
        // time.
        decimal f = chestnutDatabase.chestnuts[data.level - 1].stealGold * new decimal(-1);
        AddGold(f);
        return true;
    }
    #region style 狀態風格系統部分
    /// <summary>
    /// is Own Background.If owned then return ture,or not return false.
    /// </summary>
    /// <returns><c>true</c>, if own background was ured, <c>false</c> otherwise.</returns>
    /// <param name="item">Item.</param>
    public bool IsOwnBackground(BackgroundItem item)
    {
        // Ownership is tracked by background ID in data.ownBackground.
        return data.ownBackground.Contains(item.id);
    }

    /// <summary>
    /// 判斷是否已擁有背景
    /// </summary>
    /// <returns></returns>
    public bool IsOwnBackground(int id)
    {
        return data.ownBackground.Contains(id);
    }
    /// <summary>
    /// Pres the update style.
    /// </summary>
    /// <param name="item">Item.</param>
    public void PreEquipBackground(BackgroundItem item)
    {



        // Only the first preview records the background to return to: with 3 in use, previewing 5
        // stores 3, and previewing 7 afterwards keeps 3.
        if (data.PreBackgroundInUse == 0)
        {
            data.PreBackgroundInUse = data.BackgroundInUse;
        }
        data.BackgroundInUse = item.id;
        // The preview is drawn and saved straight away through UpdateBackgroundView.
        UpdateBackgroundView(item);
    }
    /// <summary>
    /// 對玩家背景進行更新。
    /// </summary>
    /// <param name="backgroundItem"></param>
    public void UpdateBackgroundView(BackgroundItem backgroundItem)
    {
        // The background sprite takes its look from sceneItems[1], so every BackgroundItem needs
        // at least two scene items.
        UISprite sprite = GameObject.Find("Background_SceneItem").GetComponent<UISprite>();
        sprite.atlas = backgroundItem.sceneItems[1].atlas;
        sprite.spriteName = backgroundItem.sceneItems[1].iconName;
        data.BackgroundInUse = backgroundItem.id;
        // Props from the previous background are destroyed; Unity performs Destroy at the end of
        // the frame, so the old children linger until then.
        foreach (Transform childTransform in sprite.gameObject.transform)
        {
            Destroy(childTransform.gameObject);
        }

        // A background without a props prefab just keeps the bare sprite.
        if (backgroundItem.props != null)
        {
            GameObject gameobjectIns = Instantiate(backgroundItem.props) as GameObject;
            // The new props are parented to the background sprite, then placed at propsPos and
            // reset to unit scale in that parent's space.
            gameobjectIns.transform.parent = sprite.gameObject.transform;
            gameobjectIns.transform.localPosition = backgroundItem.propsPos;
            gameobjectIns.transform.localScale = new Vector3(1, 1, 1);

        }


        // Every background change is saved, previews included.
        Save();
    }

    public void UndoBackground()
    {
        // Only runs while a preview is pending; it redraws the stored background and clears the
        // marker, so a second undo does nothing.
        if (data.PreBackgroundInUse != 0)
        {
            data.BackgroundInUse = data.PreBackgroundInUse;
            UpdateBackgroundView(PlayerShopDatabase.GetInstance().FindItemByID(data.BackgroundInUse));
            data.PreBackgroundInUse = 0;
        }

    }

    /// <summary>
    /// Buys the background.
    /// </summary>
    /// <param name="item">Item.</param>
    public void BuyBackground(BackgroundItem item)
    {
        // Repeat purchases change nothing and skip the save; this method takes no currency.
        if (!IsOwnBackground(item))
        {
            data.ownBackground.Add(item.id);
            Save();

        }
    }


    #endregion


    private void CheckConsumeCash()
    {
        // Grants each unowned ConsumeCash achievement whose threshold the consumed-cash total has
        // reached; the total only grows in upgradeCapacity.
        for (int i = 0; i < AchievementDatabase.GetInstance().data.Count; i++)
        {

            if (AchievementDatabase.GetInstance().data[i].achievementType == AchievementType.ConsumeCash && (decimal)data.consumecash_ach >= (decimal)AchievementDatabase.GetInstance().data[i].achievementValue && !data.OwnAchievement.Contains(AchievementDatabase.GetInstance().data[i].id))
            {
                data.OwnAchievement.Add(AchievementDatabase.GetInstance().data[i].id);
                Messenger.Broadcast<int>("ShowNews", 2);
            }
        }
    }


    #region activity
    public void Lottery()
    {
        // Picks any lottery activity at random, since the integer Random.Range excludes its upper
        // bound; the trailing 1 tells ShowActivityMessage the kind of activity.
        Activity lotteryActivity = activityDatabase.lotteryActivity[UnityEngine.Random.Range(0, activityDatabase.lotteryActivity.Count)];
        Messenger.Broadcast<Activity, int>("ShowActivityMessage", lotteryActivity, 1);
    }

    public void Invitation()
    {
        // Draws from the invitation list and passes kind 2.
        Activity businessAgendaActivity = activityDatabase.invitationActivity[UnityEngine.Random.Range(0, activityDatabase.invitationActivity.Count)];
        Messenger.Broadcast<Activity, int>("ShowActivityMessage", businessAgendaActivity, 2);
    }

    public void BusinessAgenda()
    {
        // A save still in its tutorial always gets the entry at index 6, so that list needs at
        // least seven entries.
        if (data.isTutorial)
        {
            Activity businessAgendaActivity = activityDatabase.businessAgendaActivity[6];
            Messenger.Broadcast<Activity, int>("ShowActivityMessage", businessAgendaActivity, 0);
        }
        else
        {
            Debug.Log(activityDatabase.businessAgendaActivity.Count - 1);
            // With an upper bound of Count - 1 the draw covers indices 0 to Count - 2: with 8
            // entries it picks from 0 to 6, and the last entry is not drawn here.
            Activity businessAgendaActivity = activityDatabase.businessAgendaActivity[UnityEngine.Random.Range(0, activityDatabase.businessAgendaActivity.Count-1)];
            Messenger.Broadcast<Activity, int>("ShowActivityMessage", businessAgendaActivity, 0);
        }
    }

    /// <summary>
    /// Adfactor doubles the effect. For lasting effects it doubles factors above 1, and when a
    /// factor is below 1 it returns before anything is added or saved. Timed effects are appended
    /// to the save, and ShowActivityEffect fires only when callBroadcast is set.
    /// </summary>
    public void ConfirmActivity(Activity a, bool Adfactor, int index, bool callBroadcast)
    {
        switch (a.effect_type)
        {
            case ActivityEffectType.AutoGold:

                #region AutoGold
                {
                    AutoGoldInEffect temp_autoGoldInEffect = new AutoGoldInEffect();
                    // With the doubling flag a factor of 1.5 becomes 3.
                    if (Adfactor && a.effect_factor > 1)
                    {
                        temp_autoGoldInEffect.effect_factor = a.effect_factor * 2;
                    }

                    else if (Adfactor && a.effect_factor < 1)
                    {
                        return;
                    }
                    // Without the doubling flag the activity's factor is used unchanged.
                    if (!Adfactor)
                    {
                        temp_autoGoldInEffect.effect_factor = a.effect_factor;
                    }
                    temp_autoGoldInEffect.id = a.id;
                    temp_autoGoldInEffect.activityIndex = index;
                    temp_autoGoldInEffect.effect_desc = a.effect_desc;
                    temp_autoGoldInEffect.effect_name = a.effect_name;
                    temp_autoGoldInEffect.effect_time = a.effect_time;
                    temp_autoGoldInEffect.isNegative = a.isNegative;

                    temp_autoGoldInEffect.effect_type = EffectType.activity;

                    // The effect is added to the list even if the same activity is already
                    // running, so copies can stack.
                    data.autoGoldInEffect.Add(temp_autoGoldInEffect);
                    Save();
                    if (callBroadcast)
                    {
                        Messenger.Broadcast<Activity, int, bool>("ShowActivityEffect", a, index, Adfactor);
                    }
                }
                #endregion

                break;
            case ActivityEffectType.ClickGold:

                #region ClickGold
                {
                    ClickGoldInEffect temp_clickGoldInEffect = new ClickGoldInEffect();
                    // Same factor rules as AutoGold, applied to the per-click effect list.
                    if (Adfactor && a.effect_factor > 1)
                    {
                        temp_clickGoldInEffect.effect_factor = a.effect_factor * 2;
                    }

                    else if (Adfactor && a.effect_factor < 1)
                    {
                        return;
                    }
                    if (!Adfactor)
                    {
                        temp_clickGoldInEffect.effect_factor = a.effect_factor;
                    }
                    temp_clickGoldInEffect.id = a.id;
                    temp_clickGoldInEffect.activityIndex = index;
                    temp_clickGoldInEffect.effect_desc = a.effect_desc;
                    temp_clickGoldInEffect.effect_name = a.effect_name;
                    temp_clickGoldInEffect.effect_time = a.effect_time;
                    temp_clickGoldInEffect.isNegative = a.isNegative;
                    temp_clickGoldInEffect.effect_type = EffectType.activity;
                    data.clickGoldInEffect.Add(temp_clickGoldInEffect);
                    Save();
                    if (callBroadcast)
                    {
                        Messenger.Broadcast<Activity, int, bool>("ShowActivityEffect", a, index, Adfactor);
                    }
                }
                #endregion

                break;
            case ActivityEffectType.AutoGoldNClickGold:

                #region AutoGoldClickGold
                {
                    ClickGoldInEffect temp_clickGoldInEffect = new ClickGoldInEffect();
                    AutoGoldInEffect temp_autoGoldInEffect = new AutoGoldInEffect();
                    // This case checks for a factor below 1 first, so nothing is added to either
                    // list in that case.
                    if (Adfactor && a.effect_factor < 1)
                    {
                        return;
                    }
                    // Both effects get the same factor and copied fields, so the click and auto
                    // parts are listed together in their own lists.
                    if (Adfactor && a.effect_factor > 1)
                    {
                        temp_clickGoldInEffect.effect_factor = a.effect_factor * 2;
                        temp_autoGoldInEffect.effect_factor = a.effect_factor * 2;
                    }

                    if (!Adfactor)
                    {
                        temp_autoGoldInEffect.effect_factor = a.effect_factor;
                        temp_clickGoldInEffect.effect_factor = a.effect_factor;
                    }
                    temp_clickGoldInEffect.id = a.id;
                    temp_clickGoldInEffect.activityIndex = index;
                    temp_clickGoldInEffect.effect_desc = a.effect_desc;
                    temp_clickGoldInEffect.effect_name = a.effect_name;
                    temp_clickGoldInEffect.effect_time = a.effect_time;
                    temp_clickGoldInEffect.isNegative = a.isNegative;
                    temp_clickGoldInEffect.effect_type = EffectType.activity;
                    data.clickGoldInEffect.Add(temp_clickGoldInEffect);

                    temp_autoGoldInEffect.id = a.id;
                    temp_autoGoldInEffect.activityIndex = index;
                    temp_autoGoldInEffect.effect_desc = a.effect_desc;
                    temp_autoGoldInEffect.effect_name = a.effect_name;
                    temp_autoGoldInEffect.effect_time = a.effect_time;
                    temp_autoGoldInEffect.isNegative = a.isNegative;
                    temp_autoGoldInEffect.effect_type = EffectType.activity;
                    data.autoGoldInEffect.Add(temp_autoGoldInEffect);
                    Save();
                    if (callBroadcast)
                    {
                        Messenger.Broadcast<Activity, int, bool>("ShowActivityEffect", a, index, Adfactor);
                    }
                }
                #endregion

                break;

            case ActivityEffectType.RewardCash:

                #region RewardCash
                {
                    // Cash rewards are doubled under Adfactor, e.g. 50 becomes 100; AddCash saves,
                    // and no ShowActivityEffect is broadcast for this case.
                    if (Adfactor)
                    {
                        AddCash(new decimal(2) * (decimal)a.effect_value);

                    }
                    else
                    {
                        AddCash((decimal)a.effect_value);

                    }
                    
                }
                #endregion
                break;

            case ActivityEffectType.RewardGold:

                #region RewardGold

                decimal tempGold = new decimal(0);
                
                // Gold rewards scale the level's goldsPrePack, looked up by data.level: with 200
                // per pack and a value of 3, doubling gives 1200.
                if (Adfactor && (decimal)a.effect_value > new decimal(1))
                {
                    tempGold = (decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(GetInstance().data.level).goldsPrePack * (decimal)a.effect_value * new decimal(2);
                     
                    AddGold(tempGold);
                }
                else
                {
                    // Under Adfactor a value below 1 gives no gold change at all.
                    if (Adfactor && (decimal)a.effect_value < new decimal(1))
                    {
                        return;
                    }
                }



                // Without Adfactor a value above 1 adds goldsPrePack times the value, e.g. 200 × 3
                // = 600.
                if (!Adfactor && (decimal)a.effect_value > new decimal(1))
                {
                    tempGold = (decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(GetInstance().data.level).goldsPrePack * (decimal)a.effect_value;
                    AddGold(tempGold);
                }
                // A value below 1 makes a change that is held at zero: with 100 per pack, value -3
                // and 400 gold, 300 is taken; with only 250 gold, all 250 is taken instead,
                // leaving 0.
                if (!Adfactor && (decimal)a.effect_value < new decimal(1))
                {

                    if (GetGold() + (decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(GetInstance().data.level).goldsPrePack * (decimal)a.effect_value >= new decimal(0))
                    {
                        tempGold = (decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(GetInstance().data.level).goldsPrePack * (decimal)a.effect_value;
                        
                        AddGold(tempGold);
                    }
                    else
                    {
                        tempGold = GetGold() * new decimal(-1);
                        AddGold(tempGold);
                    }



                }
                #endregion

                break;

            case ActivityEffectType.AutoSalesSpeed:
                #region AutoSalesSpeed
                {
                    // Sales-speed effects use the same factor doubling for Adfactor, but there is
                    // no early return for factors below 1 here.
                    AutoGoldSalesSpeedInEffect temp = new AutoGoldSalesSpeedInEffect();

                    if (Adfactor && a.effect_factor > 1)
                    {
                        temp.effect_factor = a.effect_factor * 2;

                    }


                    if (!Adfactor)
                    {
                        temp.effect_factor = a.effect_factor;
                    }
                    temp.id = a.id;
                    temp.activityIndex = index;
                    temp.effect_desc = a.effect_desc;
                    temp.effect_name = a.effect_name;
                    temp.effect_time = a.effect_time;
                    temp.isNegative = a.isNegative;
                    temp.effect_type = EffectType.activity;
                    // Added and saved like the other timed effects, then shown only when
                    // callBroadcast is set.
                    data.autoGoldSalesSpeedInEffect.Add(temp);
                    Save();


                    if (callBroadcast)
                    {
                        Messenger.Broadcast<Activity, int, bool>("ShowActivityEffect", a, index, Adfactor);
                    }
                }
                #endregion

                break;
        }
    }
    #endregion
}
