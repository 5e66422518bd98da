using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// The add-cash panel: the cash packs of BuyDiamondDatabase, bought through the store, and the diamond
/// events of DiamondDatabase, bought with cash. A row tap chooses its item (the first is chosen at the
/// start); the confirm button asks AddCashConfirmMessageBox, whose yes sends "doPurchaseEvent" or
/// "DiamondEventAction". Rows come from rowPrefab: child 0 is the name label, child 1 the price label.
/// </summary>
public class UIAddCashPanel : MonoBehaviour {

	public GameObject buyCash, buyEvent;
	public UIGrid cashGrid, eventGrid;
	public GameObject cashConfirmButton, eventConfirmButton, closeButton, restoreButton;
	public GameObject rowPrefab;

	private BuyDiamond curPack;
	private DiamondEvent curEvent;

	void Awake () {
		UIEventListener.Get(buyCash).onClick = delegate(GameObject go) {
			ShowTab(false);
		};
		UIEventListener.Get(buyEvent).onClick = delegate(GameObject go) {
			ShowTab(true);
			NextTutorialStep(TutorialStep.Step17, TutorialStep.Step18);
		};
		UIEventListener.Get(cashConfirmButton).onClick = delegate(GameObject go) {
			if(curPack != null) Messenger.Broadcast<addCashType>("ShowConfirmMessageBox", addCashType.buyDiamond);
		};
		UIEventListener.Get(eventConfirmButton).onClick = delegate(GameObject go) {
			if(curEvent == null) return;
			NextTutorialStep(TutorialStep.Step18, TutorialStep.Step19);
			Messenger.Broadcast<addCashType>("ShowConfirmMessageBox", addCashType.buyEvent);
		};
		UIEventListener.Get(closeButton).onClick = delegate(GameObject go) {
			Messenger.Broadcast("ShowMenuPanel");
			FalseActive();
		};

		Messenger.AddListener("ShowAddCashPanel", Show);
		Messenger.AddListener("AddCashPanelFalseActive", FalseActive);
		Messenger.AddListener("falseActive", FalseActive);
		Messenger.AddListener<bool>("EnableRestorePurchase", EnableRestorePurchase);
		Messenger.AddListener("doPurchaseEvent", doPurchaseEvent);
		Messenger.AddListener<DiamondEvent>("DiamondEventAction", DiamondEventAction);
		// Only a paid purchase adds cash; a cancelled or failed one leaves it as it was.
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		gameObject.SetActive(false);
	}

	void OnDestroy () {
		StoreEvents.OnMarketPurchase -= OnMarketPurchase;
	}

	public DiamondEvent getCurEvent () {
		return curEvent;
	}

	void Show () {
		List<BuyDiamond> packs = BuyDiamondDatabase.GetInstance().data;
		List<DiamondEvent> events = DiamondDatabase.GetInstance().diamondShop;
		for(int i = 0; i < packs.Count; i++) {
			BuyDiamond pack = packs[i];
#if UNITY_IOS
			float usd = pack.USDForIOS;
#else
			float usd = pack.USDForAndroid;
#endif
			UIEventListener.Get(SetRow(cashGrid, i, pack.name, "US$" + usd)).onClick = delegate(GameObject go) { curPack = pack; };
		}
		for(int i = 0; i < events.Count; i++) {
			DiamondEvent e = events[i];
			UIEventListener.Get(SetRow(eventGrid, i, e.effect_name, e.spend_diamond.ToString())).onClick = delegate(GameObject go) { curEvent = e; };
		}
		if(curPack == null && packs.Count > 0) curPack = packs[0];
		if(curEvent == null && events.Count > 0) curEvent = events[0];
		ShowTab(false);
		gameObject.SetActive(true);
		NextTutorialStep(TutorialStep.Step16, TutorialStep.Step17);
	}

	GameObject SetRow (UIGrid grid, int i, string name, string price) {
		GameObject row = i < grid.transform.childCount ? grid.transform.GetChild(i).gameObject : NGUITools.AddChild(grid.gameObject, rowPrefab);
		row.transform.GetChild(0).GetComponent<UILabel>().text = name;
		row.transform.GetChild(1).GetComponent<UILabel>().text = price;
		grid.repositionNow = true;
		return row;
	}

	void ShowTab (bool isEvent) {
		cashGrid.gameObject.SetActive(!isEvent);
		cashConfirmButton.SetActive(!isEvent);
		eventGrid.gameObject.SetActive(isEvent);
		eventConfirmButton.SetActive(isEvent);
	}

	void NextTutorialStep (TutorialStep from, TutorialStep to) {
		if(PlayerDatabase.GetInstance().data.isTutorial && TutorialManager.GetInstance().tutorialStep == from) {
			TutorialManager.GetInstance().tutorialStep = to;
			TutorialManager.GetInstance().TutorialStageState(to);
		}
	}

	void FalseActive () {
		gameObject.SetActive(false);
	}

	void EnableRestorePurchase (bool enable) {
		restoreButton.SetActive(enable);
	}

	void doPurchaseEvent () {
		StoreInventory.BuyItem(curPack.itemID);
	}

	void OnMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		BuyDiamond pack = BuyDiamondDatabase.GetInstance().data.Find(p => p.itemID == pvi.ItemId);
		if(pack == null) return;
		PlayerDatabase.GetInstance().data.cash += pack.get_diamond;
		Messenger.Broadcast("OnCashChange");
		PlayerDatabase.GetInstance().Save();
	}

	void DiamondEventAction (DiamondEvent e) {
		Player data = PlayerDatabase.GetInstance().data;
		if(data.cash < e.spend_diamond) {
			Messenger.Broadcast<string>("ShowMessageBox", LanguageDatabase.GetInstance().getLabelTextSet(20, 8));
			return;
		}
		data.cash -= e.spend_diamond;
		if(e.effect_type == DiamondType.AutoClick || e.effect_type == DiamondType.AutoClickAndSpeed) {
			data.autoClickPot.id = e.id;
			data.autoClickPot.isAutoClickPot = true;
			if(!data.autoClickPot.isUnlimit) data.autoClickPot.autoClickPotCountTime = e.effect_time;
		}
		if(e.effect_type == DiamondType.PreventThief) {
			data.preventThief.id = e.id;
			data.preventThief.isPreventThief = true;
			data.preventThief.preventThiefCountDown = e.effect_time;
		}
		if(e.effect_type == DiamondType.SellSpeed || e.effect_type == DiamondType.AutoClickAndSpeed) {
			data.autoGoldSalesSpeedInEffect.Add(new AutoGoldSalesSpeedInEffect { id = e.id, effect_name = e.effect_name, effect_desc = e.effect_desc,
				effect_factor = e.effect_factor, effect_time = e.effect_time, effect_type = EffectType.diamondEvent });
		}
		if(e.effect_type == DiamondType.ClickTimesValue) {
			data.clickGoldInEffect.Add(new ClickGoldInEffect { id = e.id, effect_name = e.effect_name, effect_desc = e.effect_desc,
				effect_factor = e.effect_factor, effect_time = e.effect_time, effect_type = EffectType.diamondEvent });
		}
		Messenger.Broadcast("OnCashChange");
		Messenger.Broadcast<DiamondEvent>("ShowDiamondEventEffect", e);
		PlayerDatabase.GetInstance().Save();
	}
}
