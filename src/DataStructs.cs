using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

[Serializable]
public class SceneItem
{
	public string gameObjectName;	//建立這個UIsprite的名稱
	public string iconName;			//icon貼圖路徑

	public UIAtlas atlas;

	public bool extendPart;
	public UIAtlas extendPartAtlas;
	public string extendPartIconName;
	public int extendPartWidth;
	public int extendPartHeight;
	public float extendPartX;
	public float extendPartY;

	public float sandScaleX;
	public float sandScaleY;
	public int offset_x;		//以iconName的中心點做偏移
	public int offset_y;		//以iconName的中心點做偏移


	public float showPosX;		//以展示用型態iconName的中心點做偏移
	public float showPosY;		//以展示用型態iconName的中心點做偏移
	public float XshowScale;	//以展示用型態iconName的中心點做偏移(column)
	public float YshowScale;	//以展示用型態iconName的中心點做偏移(Line)
    public bool isShowSand = false;
    public float cusMaxPosY = 0;
    public int shadowWidth;
    public int shadowHeight;
    public float shadowPosX=0;
    public float shadowPosY = 0;
}

[Serializable]
public class LogoItem
{
	//場景上使用的物件，包括大型demo的圖片.
	public string logoName;
	public UIAtlas atlas;

	public int style_item_x;
	public int style_item_y;
	public float scale = 1;

}

/// <summary>
/// Data structure for upgrade item.
/// </summary>
[Serializable]
[ProtoContract]
public class UpgradeItem
{
	public int id;
    public string name;
    public UIAtlas atlas;
    public string spritename;
	public sLong constantGold;	    //基本量
    public sLong basicCost;
	public sLong constantUpgradeCost;	//每級遞增開支
	public int itemIndex;
	public bool IsUnlocked;
	public int capacityLevel;
	public int maxcapacity = 600;
	public int curcapacity = 600;


}

[Serializable]
[ProtoContract]
public class BaseItem
{
    public enum ItemType { RawChestnut, Pot, Shovel, Car, Furnace, Item,Styling,Box}   // 物品類別
    public enum EquipmentType { Pot, Shovel, Car, Furnace, Decoration }
    public int id;
    public string name;
    public string description;
	
	public UIAtlas iconAtlas;
	public string iconName = string.Empty;
	public List<SceneItem>sceneItems;
	public List<LogoItem>logoItems;

    public List<int> unlockID = new List<int>();    // 可以解鎖的栗子_或_工具
    public int upgradeID = -1; //若有就是控制結構，n個stackable變成一個match posession或supports換成新東西 欲升級ID
    public int maxStackAmount = 20;     // 最大 stack amount


    public ItemType itemType;   // 物品類別
    public EquipmentType equipmentType;  // 設備物品類別

    public bool canBuy; // This boolean value is used to judge whether in BaseItem can buy or not.
    public float buyGold; // This float value records how many gold it will costs to buy the BaseItem.
    public float buyCash; // This float value records how many cash it will costs to buy the BaseItem.
    public int unlockLevel; // This int value records how much level player hits to unlock the BaseItem.

    public bool canSell;  // This boolean value is used to judge whether in BaseItem can sell or not.
    public float sellGold;  // This float value records how many gold player can get after selling the BaseItem.
    public float sellCash;  // This float value records how many cash player can get after selling the BaseItem.

    public bool canDraw;  // This boolean value is used to judge whether in BaseItem can draw or not.
    public float goldDrawProb;  // This float value records the probability in BaseItem to draw gold.
    public float cashDrawProb;  // This float value records the probability in BaseItem to draw cash.

    public List<RawChestnutGroup> group;    // 若為包的抓到的物品，外部的P參數

    public bool canUpgrade;
    public float upgradeCash;
    public float upgradeGold;
    public bool affectCurrent;  // 是否有修改當前模式
    public List<Modifier> modifier = new List<Modifier>();  // Modifiers that affect the game mode or time

    public int style_item_x;
    public int style_item_y;

}
	
/// <summary>
/// Data structure for raw chestnut.
/// </summary>
[ProtoContract]
[Serializable]
public class RawChestnutGroup
{

    [ProtoMember(1)]
    public int chestnutID;  // 栗子ID
    [ProtoMember(2)]
    public float chestnutProb;  // 栗子機率
}

[Serializable]
[ProtoContract]
public class Chestnut
{

    public int id;  // ID of the Chestnut item
    public string name; // Name of the Chestnut item
    public string description;	// Description of the Chestnut item

    public float gold;	// This float value is gold that Chestnut item give after pressed.
	public float cash;
    public sLong stealGold;
	public int reduceSellTime;
    public sLong clickgold;	// This float value is gold that Chestnut pet item give after pressed.
    public int level;	// This int value is level of Chestnut pet item
    public sLong upgradegold;	// This float value is gold for upgrading Chestnut pet item

    public List<ChestnutType> chestnutType;

	public UIAtlas iconAtlas;
	public int rarity;

	public string iconName = string.Empty;
    
	
}



/// <summary>
/// Data structure for Taps.
/// </summary>
[Serializable]
[ProtoContract]
public class TapsLevel
{
    public int id;
    public int level;
    public sLong targetPacks;
    public sLong targetTapsPrePack;
    public sLong goldsPrePack;
	public sLong stealGold;
}

/// <summary>
/// Data structure for Taps Number.
/// </summary>
[Serializable]
[ProtoContract] 
public class TapsNumLevel
{
    public int level;
    public sLong upgradeGold;
    public sLong tapsPreClick;

}
/// <summary>
/// Data structure for activity 自動增益效果時間.
/// </summary>
[Serializable]
[ProtoContract]
public class tempAutoSalesEffect
{
    public float effect_factor;
    public float effect_time;
}

[Serializable]
[ProtoContract]
public class ChestnutPack
{
    [ProtoMember(1)]
    public int packGroup;
    [ProtoMember(2)]
    public int packitemID;
    [ProtoMember(3)]
    public int packAmount;
    [ProtoMember(4)]
    public List<int> chestnutID;

    public ChestnutPack DeepClone()
    {
        ChestnutPack newPack = new ChestnutPack();
        newPack.packGroup = packGroup;
        newPack.packitemID = packitemID;
        newPack.packAmount = packAmount;
        newPack.chestnutID = new List<int>();
        foreach (int newID in chestnutID)
        {
            newPack.chestnutID.Add(newID);
        }
        return newPack;
    }
}

[Serializable]
[ProtoContract]
public class NewStyleItem
{
    public int id;
    public int unlockLevel;
    public string name;
    public string description;
    public bool specialStyle;
    public sLong gold;
    public float cash;

    public string body_iconName = string.Empty;
	public string hand_iconName = string.Empty;

	public UIAtlas iconAtlas;

	public int bodyWidth;
	public int bodyHeight;
	public int handWidth;
	public int handHeight;
	public float handX;
	public float handY;
	public float scale;
    public float streetHandX;
    public float streetHandY;
    public float streetScale;
    public float streetCharacterX;
    public float streetCharacterY;

}

[Serializable]
[ProtoContract]
public class BackgroundItem
{
	public int id;
	public int unlockLevel;
	public string name;
	public string description;
	public sLong gold;
	public float cash;
	public string iconName = string.Empty;
	public UIAtlas iconAtlas;
	public List<SceneItem>sceneItems;
	public List<SceneItem> equipItems;
	public GameObject props;
	public Vector3 propsPos;
}

/// <summary>
/// Data structure for Achievement.
/// </summary>
[System.Serializable]
[ProtoContract]
public class Achievement
{
    public int id;
    public string name;
    public AchievementType achievementType;
	public sLong achievementValue;
	public UIAtlas atlas;
	public string spritename;
    public string description;
	public sLong RewardCash;
	public sLong RewardGold;
}
/// <summary>
/// Data structure for Activity.
/// </summary>
[System.Serializable]
[ProtoContract]
public class Activity
{
    [ProtoMember(1)]
    public int id;         // ID of the Activity item
    [ProtoMember(2)]
    public string effect_name;   // Name of the Activity item
    [ProtoMember(3)]
    public string effect_desc; // Description of the Activity item
    [ProtoMember(4)]
    public ActivityEffectType effect_type;
    [ProtoMember(5)]
    public sLong effect_value;
    [ProtoMember(6)]
    public float effect_factor;
    [ProtoMember(7)]
    public float effect_time;
    [ProtoMember(8)]
    public float probability;
    [ProtoMember(9)]
    public bool isNegative;
}

[Serializable]
[ProtoContract]
public class PreventThief
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public bool isPreventThief;
    [ProtoMember(3)]
    public int thiefTimeCountDown;
    [ProtoMember(4)]
    public int preventThiefCountDown;
}

[Serializable]
[ProtoContract]
public class AutoClick
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public bool isAutoClickPot;
    [ProtoMember(3)]
    public int autoClickPotCountTime;
    [ProtoMember(4)]
    public bool isUnlimit;
    [ProtoMember(5)]
    public bool isFB;
}

[Serializable]
[ProtoContract]
public class ClickGoldInEffect
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public string effect_name;
    [ProtoMember(3)]
    public string effect_desc;
    [ProtoMember(4)]
    public float effect_factor;
    [ProtoMember(5)]
    public float effect_time;
    [ProtoMember(6)]
    public EffectType effect_type;
    [ProtoMember(7)]
    public int activityIndex;
    [ProtoMember(8)]
    public bool isNegative;
}

[Serializable]
[ProtoContract]
public class AutoGoldInEffect
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public string effect_name;
    [ProtoMember(3)]
    public string effect_desc;
    [ProtoMember(4)]
    public float effect_factor;
    [ProtoMember(5)]
    public float effect_time;
    [ProtoMember(6)]
    public EffectType effect_type;
    [ProtoMember(7)]
    public int activityIndex;
    [ProtoMember(8)]
    public bool isNegative;
}

[Serializable]
[ProtoContract]
public class AutoGoldSalesSpeedInEffect
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public string effect_name;
    [ProtoMember(3)]
    public string effect_desc;
    [ProtoMember(4)]
    public float effect_factor;
    [ProtoMember(5)]
    public float effect_time;
    [ProtoMember(6)]
    public EffectType effect_type;
    [ProtoMember(7)]
    public int activityIndex;
    [ProtoMember(8)]
    public bool isNegative;
}
[Serializable]
[ProtoContract]
public class LanguageData
{
    public LanguageType type;
    public List<LabelSet> labelSet;
    public List<ChestNutLanguage> chestNutLanguage;
    public List<BaseItemLanguage> baseItemLanguage;
    public List<AchievementLanguage> achievementLanguage;
    public ActivityLanguage activityLanguage;
    public List<StyleLanguage> styleLanguage;
    public List<PlayerShopLanguage> playerShopLanguage;
    public List<UpgradeItemLanguage> upgradeItemLanguage;
    public List<BuyDiamondLangauge> buyDiamondLangauge;
    public List<DiamondEventLangauge> diamondEventLangauge;

}

[Serializable]
[ProtoContract]
public class LabelSet
{
    public string gameObjectName;
    public int gameObjectID;
    public List<LabelText> totalLabel;
}

[Serializable]
[ProtoContract]
public class LabelText
{
    public int labelID;
    public string labelName;
    public string labelText;
}

[Serializable]
[ProtoContract]
public class ChestNutLanguage
{
    public string chectnutName;
    public string desc;
    public int id;
}
[Serializable]
[ProtoContract]
public class BaseItemLanguage
{
    public string baseItemName;
    public string Desc;
    public int id;
}
[Serializable]
[ProtoContract]
public class AchievementLanguage
{
    public string achievementName;
    public string desc;
    public int id;
}
[Serializable]
[ProtoContract]
public class ActivityLanguage
{
    public List<ActivityDetails> businessAgendaActivity;
    public List<ActivityDetails> lotteryActivity;
    public List<ActivityDetails> invitationActivity;
}
[Serializable]
[ProtoContract]
public class ActivityDetails
{
    public string activityName;
    public string desc;
    public int id;
}
[Serializable]
[ProtoContract]
public class StyleLanguage
{
    public string styleName;
    public string desc;
    public int id;
}
[Serializable]
[ProtoContract]
public class PlayerShopLanguage
{
    public string backgroundName;
    public string desc;
    public int id;
}
[Serializable]
[ProtoContract]
public class UpgradeItemLanguage
{
    public string ItemName;
   
    public int id;
}


[Serializable]
[ProtoContract]
public class BuyDiamondLangauge
{
    public string ItemName;
    public int id;
}



[Serializable]
[ProtoContract]
public class DiamondEventLangauge
{
    public string ItemName;
    public string desc;
    public int id;
}

[Serializable]
public class BuyDiamond
{

    public int id;
    public string name;
    public UIAtlas atlas;
    public string spritename;
    public int get_diamond;
    public float USDForIOS;
    public float USDForAndroid;
    public string itemID;
    public int spriteWidth;
    public int spriteHeight;

}


[Serializable]
public class DiamondEvent
{
    public int id;
    public UIAtlas atlas;
    public string iconSpritName;
    public string spritename;
    public string effect_name;
    public string effect_desc;
    public DiamondType effect_type;
    public int spend_diamond;
    public int effect_factor;
    public int effect_time;

}
