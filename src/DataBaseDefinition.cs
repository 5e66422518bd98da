/*
 * Enumerates the game's categories: languages, item effects and modifiers, unlockables, diamond
 * boosts, stat identifiers, activity effects, tutorial steps, achievements and cash sources.
 */
using UnityEngine;

public enum LanguageType{
	Simplified_Chinese,
	Traditional_Chinese,
	English,
	Japanese
}

public enum ItemEffectType{
	Always,
	Duration,
	Consumable
}

public enum ModifierType{
	Equal,
	Direct,
	Add,
	Ratio
}

public enum EffectType
{
	activity = 0,
	diamondEvent = 1
}

public enum ChestnutType{
	None,
	Normal,
	Animal,
	Character
}

public enum UnLockType
{
	chestNut,
	wok,
	shovel,
	car,
	background,
	style
}

public enum DiamondType
{
	AutoClick,
	PreventThief, 
	AutoClickAndSpeed, 
	SellSpeed, 
	ClickTimesValue
}

/// <summary>
/// Members number from 0 in declaration order, as the trailing comments record, so inserting one
/// shifts every later value.
/// </summary>
public enum Identifier{
	ClickFryTime,//0
	TotalFryTime,//1
	ClickCharredTime,//2
	TotalCharredTime,//3
	MinNutAmount,//4
	MaxNutAmount,//5
	SellGoldRatio,//6
	SellCashRatio,//7
	FireReduceTimeRatio,//8
	MinReduceCustomerInterval,//9
	MaxReduceCustomerInterval,//10
	SpecialCustomer,//11
	MinNutPackAmount,//12
    MaxNutPackAmount,//13
    ClickGold,//14
    AutoGold//15
}

public enum ActivityEffectType{
    AutoGold,
    ClickGold,
    RewardCash,
    RewardGold,
    AutoGoldNClickGold,
    AutoSalesSpeed
}

/// <summary>
/// Sub-steps take the next default number, so Step3_1 is 4 and Step4 is 5, and adding a step
/// renumbers all that follow.
/// </summary>
public enum TutorialStep{
	Step0,
	Step1,
	Step2,
	Step3,
	Step3_1,
	Step4,
	Step4_1,
	Step5,
	Step6,
	Step6_1,
	Step6_2,
	Step7,
	Step8,
	Step9,
	Step10,
	Step11,
	Step11_1,
	Step11_2,
	Step12,
	Step12_1,
	Step13,
	Step14,
	Step14_1,
	Step15,
	Step16,
	Step17,
	Step18,
	Step19,
	Step20,
	Step21,
	Step22
}

public enum AchievementType
{
	TimesofClick,
	ConsumeCash,
	SixClicksPerSec,
	PreventThief,
	GardenLevel,
	GoldRecord,
	AllEquipmentLevel
}

public enum addCashType{
	buyDiamond,
	buyEvent
}
