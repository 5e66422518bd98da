/*
 * Defines the player's save record as protobuf contracts. Player holds currencies, unlocked and
 * owned ID lists, equipment, upgrade slots, achievement counters, active effects, and tutorial and
 * tap progress, and it nests ItemSlot, UpgradeItemSlot and ChestnutRecord entries. The ProtoMember
 * numbers, not field names or order, identify each field in saved data, so an existing number must
 * keep its meaning and a new field needs an unused number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[Serializable]
[ProtoContract]
public class Player
{
    [ProtoMember(1)]
    public sLong cash;	// only for cash
    [ProtoMember(2)]
    public sLong gold;	// for gold
    [ProtoMember(3)]
    public List<int> unlockHandbookID;
    [ProtoMember(4)]
    public List<int> unlockItemID;
    [ProtoMember(5)]
    public List<int> ownHandbookID;
    /// <summary>
    /// Each ItemSlot pairs an item ID with a count; rewardQueue uses the same shape.
    /// </summary>
    [ProtoMember(6)]
    public List<ItemSlot> ownItem;
    [ProtoMember(7)]
    public List<ItemSlot> rewardQueue;
    [ProtoMember(8)]
    public int[] equip;
    [ProtoMember(9)]
    public int StyleInUse;
    [ProtoMember(10)]
    public List<int> unlockStyle;
    [ProtoMember(11)]
    public List<int> ownStyle;
    [ProtoMember(12)]
    public List<int> unlockBackground;
    [ProtoMember(13)]
    public List<int> ownBackground;
    [ProtoMember(14)]
    public int BackgroundInUse;
    [ProtoMember(15)]
    public int PreBackgroundInUse;
    [ProtoMember(16)]
    public int level;     // This variable is used to record player level
    [ProtoMember(17)]
    public int levelIndex;
    /// <summary>
    /// newManager reads IsUnlocked from this array at the same index as UpgradeItemDatabase's item
    /// list, and reads itemLevel at an item's id minus one, so slot order and item ids must line
    /// up; an item with id 1 takes its level from slot 0.
    /// </summary>
    [ProtoMember(18)]
    public UpgradeItemSlot[] upgradeItem;
    [ProtoMember(19)]
    public sLong curTime;
    /// <summary>
    /// On a new Player only these two lists, the three effect lists and tempActivity start empty;
    /// the other lists and arrays stay null until assigned.
    /// </summary>
    [ProtoMember(20)]
    public List<int> OwnAchievement = new List<int>();
    [ProtoMember(21)]
    public List<int> RewardedAchievement = new List<int>();
    [ProtoMember(22)]
    public sLong clickedtimes_ach;	// the number of player's clicks - Achievement variables
    [ProtoMember(23)]
    public int consumecash_ach;	// the number of player's consuming cash - Achievement variables
    [ProtoMember(24)]
    public int sixclickpersec_ach;	// ensure the player's clicks per second is over 6 - Achievement variables
    [ProtoMember(25)]
    public int preventthief_ach;	// the number of player's creation of chestnut pet defending thief - Achievement variables
    [ProtoMember(26)]
    public sLong goldrecord_ach;	// the player's cumulative revenue
    [ProtoMember(27)]
    public LanguageType languageType;
    [ProtoMember(28)]
    public PreventThief preventThief;
    [ProtoMember(29)]
    public List<ClickGoldInEffect> clickGoldInEffect = new List<ClickGoldInEffect>(); // 點擊增益效果
    [ProtoMember(30)]
    public List<AutoGoldInEffect> autoGoldInEffect = new List<AutoGoldInEffect>();  // 自動販賣增益效果
    [ProtoMember(31)]
    public List<AutoGoldSalesSpeedInEffect> autoGoldSalesSpeedInEffect = new List<AutoGoldSalesSpeedInEffect>(); // 自動販賣時間縮短效果
    [ProtoMember(32)]
    public AutoClick autoClickPot;    // 自動點擊快樂鍋一次 - 按下按鈕啟動功能

    [ProtoMember(33)]
    public sLong TreeAdEnableTime;

    [ProtoMember(34)]
    public List<Activity> tempActivity = new List<Activity>();
    [ProtoMember(35)]
    public int tempActivityIndex;
    /// <summary>
    /// While this is true, newManager shows no news badges and leaves its menu counter untouched.
    /// </summary>
    [ProtoMember(36)]
    public bool isTutorial;
    [ProtoMember(37)]
    public TutorialStep tutorialStep;

    [ProtoMember(38)]
    public bool invited;
    [ProtoMember(39)]
    public bool isReset;
    [ProtoMember(40)]
    public float treeCountDown;

    [ProtoMember(41)]
    public bool existThief;
    [ProtoMember(42)]
    public sLong tapsNum;
    [ProtoMember(43)]
    public sLong packsNum;
    [ProtoMember(44)]
    public List<int> chestNutSpriteName;
    [ProtoMember(45)]
    public bool nutChanged;
    /// <summary>
    /// Index into TapsDatabase's tapsData. newManager treats a value equal to or above the list's
    /// count as no further tap upgrade, and otherwise reads upgradeGold at this index.
    /// </summary>
    [ProtoMember(46)]
    public int tapLevel;
    [ProtoMember(47)]
    public List<ChestnutRecord> chestRecord;


}
[Serializable]
[ProtoContract]
public class ChestnutRecord
{
    [ProtoMember(1)]
    public int chestNutID;
    [ProtoMember(2)]
    public sLong amount;
}


[Serializable]
[ProtoContract]
public class UpgradeItemSlot
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int itemLevel;
    [ProtoMember(3)]
    public int curCapacity;		// 當前烤爐容量
    [ProtoMember(4)]
    public int maxCapacity;		// 最大烤爐容量
    [ProtoMember(5)]
    public sLong itemFinishTime;
    [ProtoMember(6)]
    public bool IsUnlocked;
    [ProtoMember(7)]
    public int capacityLevel;

}
[Serializable]
[ProtoContract]
public class ItemSlot
{
    [ProtoMember(1)]
    public int baseItemID;	// ID of the item installed in the equipment bar
    [ProtoMember(2)]
    public int amount;	// the amount of the item


}
