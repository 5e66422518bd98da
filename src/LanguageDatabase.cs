/*
 * Keeps the game's text in the player's chosen language. LanguageChange runs when the
 * "LanguageChange" message arrives, or when a label lookup finds the active LanguageData out of
 * step with PlayerDatabase's languageType. It picks the matching LanguageData, rescales every
 * UILabel's font size, and overwrites names and descriptions in the other databases' items by id.
 * Those databases are reached through their GetInstance singletons, so their Awake must run before
 * the rewrite. Labels are read by id through FindLabelTextByID or by list position through
 * getLabelTextSet.
 */
using UnityEngine;

public class LanguageDatabase : MonoBehaviour 
{
	public LanguageData 			SimplifiedChinese;
	public LanguageData 			TraditionalChinese;
	public LanguageData 			English;
	public LanguageData				Japanese;
	
	private static LanguageDatabase instance;
	
	public GameObject				SimplifiedChinese_Font;
	public GameObject				TraditionalChinese_English_Font;
	
	/// <summary>
	/// Cached in Awake. Each can still be null if that database's Awake has not run yet, so every
	/// rewrite method fetches its database again when it is null.
	/// </summary>
	private PlayerDatabase			playerDB;
	private ChestnutDatabase		chestnutDB;
	private	BaseItemDatabase		baseItemDB;
	private	AchievementDatabase		achievementDB;
	private	ActivityDatabase		activityDB;
	private	NewStyleDatabase		styleDB;
	private PlayerShopDatabase		playerShopDB;
	private UpgradeItemDatabase		upgradeItemDB;
	private BuyDiamondDatabase		buyDiamondDB;
	private DiamondDatabase			diamondEventDB;
	
	/// <summary>
	/// The LanguageData currently applied. It is null until the first LanguageChange, and its type
	/// is compared with the player's languageType to detect a switch.
	/// </summary>
	private LanguageData			language;
	
	/// <summary>
	/// True while labels are scaled down for English or Japanese. It lets the shrink happen once
	/// and be undone on the way back to Chinese.
	/// </summary>
	private bool					sizeChanged;
	
	public static LanguageDatabase GetInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// instance is set only after the listener and caches, and playerDB is fetched only here.
	/// </summary>
	void Awake(){
		Messenger.AddListener("LanguageChange", LanguageChange);
		playerDB = PlayerDatabase.GetInstance();
		chestnutDB = ChestnutDatabase.GetInstance();
		baseItemDB = BaseItemDatabase.GetInstance();
		achievementDB = AchievementDatabase.GetInstance();
		activityDB = ActivityDatabase.GetInstance();
		styleDB = NewStyleDatabase.GetInstance();
		playerShopDB = PlayerShopDatabase.GetInstance();
		upgradeItemDB = UpgradeItemDatabase.GetInstance();
		buyDiamondDB = BuyDiamondDatabase.GetInstance();
		diamondEventDB = DiamondDatabase.GetInstance();
		instance = this;
	}
	
	/// <summary>
	/// Simplified Chinese gets its own font object. Every other type, including one not listed,
	/// shares the other font.
	/// </summary>
	public GameObject Language_Font()
	{
		if (playerDB.data.languageType == LanguageType.Traditional_Chinese) {
			return TraditionalChinese_English_Font;
		}
		else if (playerDB.data.languageType == LanguageType.Simplified_Chinese) {
			return SimplifiedChinese_Font;
		}
		else if (playerDB.data.languageType == LanguageType.English) {
			return TraditionalChinese_English_Font;
		}
		else if (playerDB.data.languageType == LanguageType.Japanese){
			return TraditionalChinese_English_Font;
		}
		else {
			return TraditionalChinese_English_Font;
		}
	}
	
	/// <summary>
	/// Searches the active language's label sets for the matching gameObjectID, then for the
	/// labelID inside it. It returns null if either is missing.
	/// </summary>
	public LabelText FindLabelTextByID(int gameObjectId,int labelID)
	{
		if (language != null && language.type == playerDB.data.languageType) {
			foreach(LabelSet item in language.labelSet){
				if (item.gameObjectID == gameObjectId) {
					foreach(LabelText label in item.totalLabel){
						if (label.labelID == labelID) {
							return label;
						}
					}
				}
			}
		}
		else{
			// Syncs the language and retries only if the sync worked, so the recursion goes at
			// most one level. An unlisted language type falls through to null.
			LanguageChange();
			if (language != null && language.type == playerDB.data.languageType)
				return FindLabelTextByID(gameObjectId, labelID);
		}
		return null;
	}

	public LanguageData FindAll(){
		return language;
	}
	
	/// <summary>
	/// Traced values: Chinese to English gives size 0.88, so a 30 label becomes ceil(26.4) = 27.
	/// Back to Chinese gives 1.1111, so ceil(29.9997) = 30. English to Japanese leaves sizeChanged
	/// true and size at 1, so nothing changes.
	/// </summary>
	private void fontSizeChange(LanguageType tempType)
	{
		float size = 1f;
		
		if (tempType == LanguageType.English) {
			if(!sizeChanged){
				sizeChanged = true;
				size = 0.88f;
			}
		}
		else if (tempType == LanguageType.Simplified_Chinese) {
			if(sizeChanged){
				sizeChanged = false;
				size = 1.1111f;
			}
			else{
				sizeChanged = false;
				size = 1f;
			}
		}
		else if (tempType == LanguageType.Traditional_Chinese) {
			if(sizeChanged){
				sizeChanged = false;
				size = 1.1111f;
			}
			else{
				sizeChanged = false;
				size = 1f;
			}
		}
		else if (tempType == LanguageType.Japanese){
			if(!sizeChanged){
				sizeChanged = true;
				size = 0.88f;
			}
		}
		
		// FindObjectsOfTypeAll also returns inactive labels, so hidden UI is rescaled too.
		UILabel[] labels = Resources.FindObjectsOfTypeAll<UILabel>();
		
		foreach(UILabel label in labels){
			label.fontSize = (int)Mathf.Ceil(label.fontSize * size);
		}
	}
	
	/// <summary>
	/// Does nothing unless the language is unset or differs from the player's. An unlisted type
	/// leaves language as it was, but the rewrites below still run.
	/// </summary>
	void LanguageChange()
	{
		if(language == null || language.type != playerDB.data.languageType){
			if (playerDB.data.languageType == LanguageType.Simplified_Chinese) {
				language = SimplifiedChinese;
				fontSizeChange(playerDB.data.languageType);
			}
			else if (playerDB.data.languageType == LanguageType.Traditional_Chinese) {
				language = TraditionalChinese;
				fontSizeChange(playerDB.data.languageType);
			}
			else if (playerDB.data.languageType == LanguageType.English) {
				language = English;
				fontSizeChange(playerDB.data.languageType);
			}
			else if (playerDB.data.languageType == LanguageType.Japanese){
				language = Japanese;
				fontSizeChange(playerDB.data.languageType);
			}
			
			// These run after language is assigned because each one reads from it.
			changeCestnutLanguage();
			changeItemLanguage();
			changeAchievementLanguage();
			changeActivityLanguage();
			changeStyleLanguage();
			changePlayerShopLanguage();
			changeUpgradeItemLanguage();
			changeBuyDiamondLanguage();
			changeDiamondEventLanguage();
		}
	}
	
	private void changeCestnutLanguage()
	{
		if (chestnutDB == null) {
			chestnutDB = ChestnutDatabase.GetInstance();
		}
		
		// Compares every chestnut with every entry. A later entry with the same id overwrites an
		// earlier one, and a chestnut with no entry keeps its previous text.
		foreach(Chestnut item in chestnutDB.chestnuts){
			for(int i = 0; i < language.chestNutLanguage.Count; i++){
				if (item.id == language.chestNutLanguage[i].id) {
					item.name = language.chestNutLanguage[i].chectnutName;
					item.description = language.chestNutLanguage[i].desc;
				}
			}
		}
	}
	
	private void changeItemLanguage()
	{
		if (baseItemDB == null) {
			baseItemDB = BaseItemDatabase.GetInstance();
		}
		
		// The same id matching as the chestnut rewrite, applied to base items.
		foreach(BaseItem item in baseItemDB.data){
			for(int i = 0; i < language.baseItemLanguage.Count; i++){
				if (item.id == language.baseItemLanguage[i].id) {
					item.name = language.baseItemLanguage[i].baseItemName;
					item.description = language.baseItemLanguage[i].Desc;
				}
			}
		}
	}
	
	private void changeAchievementLanguage()
	{
		if (achievementDB == null) {
			achievementDB = AchievementDatabase.GetInstance();
		}
		
		// Achievements get the same id matching for name and description.
		foreach(Achievement item in achievementDB.data){
			for(int i = 0; i < language.achievementLanguage.Count; i++){
				if (item.id == language.achievementLanguage[i].id) {
					item.name = language.achievementLanguage[i].achievementName;
					item.description = language.achievementLanguage[i].desc;
				}
			}
		}
	}
	
	private void changeActivityLanguage()
	{
		if (activityDB == null) {
			activityDB = ActivityDatabase.GetInstance();
		}
		
		// Each of the three activity lists is matched only against its own list in
		// activityLanguage, so ids may repeat across lists.
		foreach(Activity item in activityDB.businessAgendaActivity){
			for(int i = 0; i < language.activityLanguage.businessAgendaActivity.Count; i++){
				if (item.id == language.activityLanguage.businessAgendaActivity[i].id) {
					item.effect_name = language.activityLanguage.businessAgendaActivity[i].activityName;
					item.effect_desc = language.activityLanguage.businessAgendaActivity[i].desc;
				}
			}
		}
		
		foreach(Activity item in activityDB.invitationActivity){
			for(int i = 0; i < language.activityLanguage.invitationActivity.Count; i++){
				if (item.id == language.activityLanguage.invitationActivity[i].id) {
					item.effect_name = language.activityLanguage.invitationActivity[i].activityName;
					item.effect_desc = language.activityLanguage.invitationActivity[i].desc;
				}
			}
		}
		
		foreach(Activity item in activityDB.lotteryActivity){
			for(int i = 0; i < language.activityLanguage.lotteryActivity.Count; i++){
				if (item.id == language.activityLanguage.lotteryActivity[i].id) {
					item.effect_name = language.activityLanguage.lotteryActivity[i].activityName;
					item.effect_desc = language.activityLanguage.lotteryActivity[i].desc;
				}
			}
		}
	}
	
	private void changeStyleLanguage()
	{
		if (styleDB == null) {
			styleDB = NewStyleDatabase.GetInstance();
		}
		
		// Styles take only a name from the language data.
		foreach(NewStyleItem item in styleDB.data){
			for(int i = 0; i < language.styleLanguage.Count; i++){
				if (item.id == language.styleLanguage[i].id) {
					item.name = language.styleLanguage[i].styleName;
				}
			}
		}
	}
	
	private void changePlayerShopLanguage()
	{
		if (playerShopDB == null) {
			playerShopDB = PlayerShopDatabase.GetInstance();
		}
		
		foreach(BackgroundItem item in playerShopDB.data){
			for(int i = 0; i < language.playerShopLanguage.Count; i++){
				if (item.id == language.playerShopLanguage[i].id) {
					item.name = language.playerShopLanguage[i].backgroundName;
					item.description = language.playerShopLanguage[i].desc;
				}
			}
		}
	}
	
	private void changeUpgradeItemLanguage()
	{
		if (upgradeItemDB == null) {
			upgradeItemDB = UpgradeItemDatabase.GetInstance();
		}
		
		// Upgrade items take only a name.
		foreach(UpgradeItem item in upgradeItemDB.data){
			for(int i = 0; i < language.upgradeItemLanguage.Count; i++){
				if (item.id == language.upgradeItemLanguage[i].id) {
					item.name = language.upgradeItemLanguage[i].ItemName;
				}
			}
		}
		// Fires even when no name matched, after every upgrade item has been rewritten.
		Messenger.Broadcast<int>("OnUpgradeItemChange",0);
	}
	
	private void changeBuyDiamondLanguage()
	{
		if (buyDiamondDB == null) {
			buyDiamondDB = BuyDiamondDatabase.GetInstance();
		}
		
		// Diamond packs take only a name.
		foreach(BuyDiamond item in buyDiamondDB.data){
			for(int i = 0; i < language.buyDiamondLangauge.Count; i++){
				if (item.id == language.buyDiamondLangauge[i].id) {
					item.name = language.buyDiamondLangauge[i].ItemName;
				}
			}
		}
	}
	
	private void changeDiamondEventLanguage()
	{
		if (diamondEventDB == null) {
			diamondEventDB = DiamondDatabase.GetInstance();
		}
		
		// Diamond shop events store their text in effect_name and effect_desc rather than name and
		// description.
		foreach(DiamondEvent item in diamondEventDB.diamondShop){
			for(int i = 0; i < language.diamondEventLangauge.Count; i++){
				if (item.id == language.diamondEventLangauge[i].id) {
					item.effect_name = language.diamondEventLangauge[i].ItemName;
					item.effect_desc = language.diamondEventLangauge[i].desc;
				}
			}
		}
	}
	
	/// <summary>
	/// Reads one of the four LanguageData fields directly, bypassing language, so it works before
	/// any LanguageChange. It indexes by position rather than by id: an index past the end throws,
	/// and an unlisted type returns an empty string.
	/// </summary>
	public string getLabelTextSet(int gameObjectIndex, int labelIndex)
	{
		string labelText = string.Empty;
		if(PlayerDatabase.GetInstance().data.languageType == LanguageType.Simplified_Chinese)
		{
			labelText = LanguageDatabase.GetInstance().SimplifiedChinese.labelSet[gameObjectIndex].totalLabel[labelIndex].labelText;
		}
		else if(PlayerDatabase.GetInstance().data.languageType == LanguageType.Traditional_Chinese)
		{
			labelText = LanguageDatabase.GetInstance().TraditionalChinese.labelSet[gameObjectIndex].totalLabel[labelIndex].labelText;
		}
		else if(PlayerDatabase.GetInstance().data.languageType == LanguageType.English)
		{
			labelText = LanguageDatabase.GetInstance().English.labelSet[gameObjectIndex].totalLabel[labelIndex].labelText;
		}
		else if(PlayerDatabase.GetInstance().data.languageType == LanguageType.Japanese)
		{
			labelText = LanguageDatabase.GetInstance().Japanese.labelSet[gameObjectIndex].totalLabel[labelIndex].labelText;
		}
		return labelText;
	}
}
