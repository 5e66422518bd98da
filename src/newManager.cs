/*
 * Tracks the menu's news badges: a set of badge objects, a counter label and a NewsData record
 * saved under the persistent data path. Awake subscribes to the ShowNews, goldChange and reset
 * messages. Start loads or creates the record and runs a coroutine that repeats the gold check,
 * and ShowNews and closeSprite keep badges, counter and flags in step.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class newManager : MonoBehaviour {
	
	private UpgradeItemDatabase upgradeItemDatabase;
	private ChestnutDatabase chestnutDatabase;
	private PlayerDatabase playerDB;
	private List<UpgradeItem> items;
	public GameObject[] newsSprite = new GameObject[5];
	public UIUpgradePanel UIUpgradePanelScripts;
	public UINewGardenPanel UINewGardenPanelScripts;
	public UINewEquipPanel UINewEquipPanelScripts;

	public GameObject menuSprite;
	public UILabel menuSpriteLabel;
	public string savePath = "newsManager";
    /// <summary>
    /// Holds the flags as last written, and Save compares data against it to skip unchanged writes.
    /// It starts with every flag false, so the first Save writes whenever any flag in data is true.
    /// </summary>
    public NewsData Tempdata = new NewsData();

	public float checkGoldInterval;
	public WaitForSeconds checkGoldWfs;
	
	private string path;
	public NewsData data;
	public NewsData defaultData;

	private bool notEnoughGoldUpgradeItem;
	private bool notEnoughGoldUpgradeGraden;
	private void Awake () {
		path = Path.Combine(Application.persistentDataPath, savePath);
		Messenger.AddListener<int>("ShowNews", ShowNews);
		Messenger.AddListener("goldChange", goldChange);
		Messenger.AddListener ("reset", reset);
		checkGoldWfs = new WaitForSeconds (checkGoldInterval);
	}

	private void reset(){
		NewsSpriteClose ();
		for (int i = 0; i < newsSprite.Length; i++) {
			newsSprite [i].SetActive (false);
		}
		// Copies the scene's DefaultData news record into data, then replaces that component's
		// record with the one on PlayerDatabase's default object.
		data = GameObject.FindGameObjectWithTag ("DefaultData").GetComponent<DefaultData> ().newsDefaultData;
		GameObject.FindGameObjectWithTag ("DefaultData").GetComponent<DefaultData> ().newsDefaultData = PlayerDatabase.GetInstance ().defaultDateObject.GetComponent<DefaultData> ().newsDefaultData;

	}

	void Start () {
		playerDB = PlayerDatabase.GetInstance();
		chestnutDatabase = ChestnutDatabase.GetInstance ();
		// The coroutine waits checkGoldWfs before its first check, so items is set by then; a
		// goldChange message that arrives earlier skips the item loop while items is null.
		Load ();
		StartCoroutine (checkGold ());
		upgradeItemDatabase = UpgradeItemDatabase.GetInstance ();
		items = upgradeItemDatabase.data;

	}

	private void goldChange(){
		// Badge 0 is raised for the first unlocked item with itemIndex 0 whose cost is affordable,
		// the cost being level times constantUpgradeCost plus basicCost: level 3, step 50 and base
		// 100 give 250. If no such item is checked, the flag keeps its earlier value.
		if (items != null) {
			for (int i = 0; i < items.Count; i++) {
				items [i].IsUnlocked = playerDB.data.upgradeItem [i].IsUnlocked;

				if (items [i].IsUnlocked && items [i].itemIndex == 0) {
					if (playerDB.GetGold () >= (decimal)playerDB.data.upgradeItem [items [i].id - 1].itemLevel * (decimal)items [i].constantUpgradeCost + (decimal)items [i].basicCost) {
						ShowNews (0);
						notEnoughGoldUpgradeItem = false;
						break;
					} else {
						notEnoughGoldUpgradeItem = true;
					}
				}
			}
		}
			

		// A tap upgrade the player can afford also shows badge 0 and clears the flag, so badge 0
		// closes only when neither check finds an affordable upgrade.
		if (playerDB != null && playerDB.data.tapLevel < TapsDatabase.GetInstance ().tapsData.Count && playerDB.GetGold () >= (decimal)TapsDatabase.GetInstance ().tapsData [playerDB.data.tapLevel].upgradeGold) {
			notEnoughGoldUpgradeItem = false;
			ShowNews (0);
		}
			

		if(notEnoughGoldUpgradeItem){
			closeSprite (newsSprite[0]);
		}
	}

	IEnumerator checkGold(){
		while (true) {
			yield return checkGoldWfs;

			goldChange ();
		}
	}

	private void Load () {
		if (ProtobufProxy.CheckFileExist (path)) {
			this.data = ProtobufProxy.Load<NewsData> (path);
			setNewsIcon ();
		} else {
			this.data = defaultData;
			setNewsIcon ();
			this.Save ();
		}
	}

	public void Save () {
        if (Tempdata.clickedAchievement != data.clickedAchievement || Tempdata.clickedEquipItem != data.clickedEquipItem || Tempdata.clickedGraden != data.clickedGraden || Tempdata.clickedStyle != data.clickedStyle ||
            Tempdata.clickedUpgradeItem != data.clickedUpgradeItem || Tempdata.lastCheckEquip != data.lastCheckEquip || Tempdata.lastCheckGarden != data.lastCheckGarden || Tempdata.lastCheckStyle != data.lastCheckStyle) {

            ProtobufProxy.Save (path, data);
            Tempdata.clickedAchievement = data.clickedAchievement;
            Tempdata.clickedEquipItem = data.clickedEquipItem;
            Tempdata.clickedGraden = data.clickedGraden;
            Tempdata.clickedStyle = data.clickedStyle;
            Tempdata.clickedUpgradeItem = data.clickedUpgradeItem;
            Tempdata.lastCheckEquip = data.lastCheckEquip;
            Tempdata.lastCheckGarden = data.lastCheckGarden;
            Tempdata.lastCheckStyle = data.lastCheckStyle;
        }
	}
    
	private void setNewsIcon(){
		int k = 0;
		if(!PlayerDatabase.GetInstance().data.isTutorial){
			if (data.clickedAchievement) {
				newsSprite [2].SetActive (true);
				k++;

			}

			if (data.clickedEquipItem) {
				newsSprite [3].SetActive (true);
				k++;

			}

			if (data.clickedStyle) {
				newsSprite [4].SetActive (true);
				k++;
			}

			// The counter shows how many of badges 2 to 4 were restored; badges 0 and 1 are not
			// restored from saved flags here.
			if (k > 0&&!playerDB.data.isTutorial) {
				menuSpriteLabel.text = k + "";
				menuSprite.SetActive (true);
			}
		}
	}

	public void ShowNews(int newsNum){
		int k = 0;
		if(!PlayerDatabase.GetInstance().data.isTutorial){
		// k counts the requested badge plus every other badge that is already active, so a
		// repeated call for an active badge does not raise the count.
		for (int i = 0; i < newsSprite.Length; i++) {
			if (newsNum == i) {
				k++;
				newsSprite [i].SetActive (true);
			} else if (newsSprite [i].activeSelf) {
				k++;
			}
		}

		if(!playerDB.data.isTutorial) {
			menuSpriteLabel.text = k + "";
			menuSprite.SetActive (true); 
			}
		setNewsData (newsNum, true);
		this.Save ();
		}
	}

	private void setNewsData(int newsNum,bool isActive){
		switch(newsNum){
		case 0:
			data.clickedUpgradeItem = isActive;
			break;
		case 1:
			data.clickedGraden = isActive;
			break;
		case 2:
			data.clickedAchievement = isActive;
			break;
		case 3:
			data.clickedEquipItem = isActive;
			break;
		case 4:
			data.clickedStyle = isActive;
			break;
		}
	}

	private void NewsLabelChange(int newsNum){
		menuSpriteLabel.text = newsNum + "";
	}

	public void NewsSpriteClose(){
		menuSprite.SetActive (false);
	}

	public void  closeSprite(GameObject setSprite){
		int k = 0;
		setSprite.SetActive (false);
		// After one badge is hidden, each flag is rebuilt from whether its badge is still active,
		// and the menu counter is hidden once none remain.
		for (int i = 0; i < newsSprite.Length; i++) {
			if (newsSprite [i].activeSelf) {
				setNewsData (i, true);
				k++;
			} else {
				setNewsData (i, false);
			}
		}

		if (k > 0) {
			NewsLabelChange(k);
		} else {
			NewsSpriteClose ();
		}
		this.Save();
	}


}
