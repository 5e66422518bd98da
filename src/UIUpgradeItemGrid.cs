/*
 * Renders one upgrade-item row and wires up its three buttons. SetLayout reads the item's saved
 * level and capacity from the player slot at index id - 1. It then fills the labels, icon and fill
 * bar, and decides whether the buy button, the maintain button or the count display is shown. The
 * first SetLayout call runs Init, so the button handlers exist only after a row has been laid out,
 * and they read currentItem and id when clicked. The row redraws itself on the OnUpgradeItemChange
 * message and when it is re-enabled.
 */
using UnityEngine;

public class UIUpgradeItemGrid : MonoBehaviour
{
		public UISprite icon;
		public UILabel name;
		public UILabel level;
		public UILabel AutoGold;
		public UISprite Gold;
		public UILabel goldLabel;
		public UILabel Capacity;
		public UISprite FilledBar;
		public UIButton upgradeItemButton;
		public UIButton maintainButton;
		public UIButton buyButton;
		public GameObject countObject;
	
		private int id;
		/// <summary>
		/// Looked up fresh from UpgradeItemDatabase in SetLayout and null until then, so OnEnable
		/// skips the redraw for a row that was never laid out.
		/// </summary>
		private UpgradeItem currentItem;
		private PlayerDatabase playerDatabase;
		private GamePlayManager gamePlayManager;
	
		void Awake ()
		{
				gamePlayManager = GamePlayManager.GetInstance ();
				playerDatabase = PlayerDatabase.GetInstance ();

		// Every row listens to the same message and redraws from its own cached item, so one
		// broadcast refreshes all rows; OnDestroy removes the listener.
		Messenger.AddListener<int> ("OnUpgradeItemChange", OnUpgradeItemChange);
		}
	void OnEnable()
	{
		if (currentItem != null)
				{
						SetLayout(currentItem);
				}
	}

		void OnDestroy ()
		{
		Messenger.RemoveListener<int> ("OnUpgradeItemChange", OnUpgradeItemChange);
		}

		/// <summary>
		/// Keeps the button delegates from being reassigned, since SetLayout calls Init on every
		/// redraw.
		/// </summary>
		private bool isInit;
	
		public void Init ()
		{
				if (isInit)
						return;
		isInit = true;
				UIEventListener.Get (maintainButton.gameObject).onClick = delegate(GameObject a) {
			// The upgrade panel is found by name on each click to read its isDirectCall flag,
			// which is passed on with the row's id.
			playerDatabase.maintainItem (id,GameObject.Find("Up_Upgrade_Panel").GetComponent<UIUpgradePanel>().isDirectCall, false);					
			
						Messenger.Broadcast ("Recover_Sound");

				};

		

				UIEventListener.Get (buyButton.gameObject).onClick = delegate(GameObject a) {
			// Buying during tutorial Step12_1 moves the tutorial to Step13 before the purchase is
			// recorded.
			if (playerDatabase.data.isTutorial && TutorialManager.GetInstance().tutorialStep == TutorialStep.Step12_1)
			{
				TutorialManager.GetInstance().tutorialStep = TutorialStep.Step13;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step13);
			}
					playerDatabase.upgradeItem (currentItem.id,GameObject.Find("Up_Upgrade_Panel").GetComponent<UIUpgradePanel>().isDirectCall, false);					
			// The item list answers this message by unlocking further rows; the buy button is
			// hidden at once instead of waiting for a redraw.
			Messenger.Broadcast("OnLockUpgradeItem",currentItem.id);
			buyButton.gameObject.SetActive(false);
		};
				
				UIEventListener.Get (upgradeItemButton.gameObject).onClick = delegate(GameObject a) {
						Messenger.Broadcast ("ShowDetailsPanel", currentItem.id);
				};
		}
	
		public void SetLayout (UpgradeItem a)
		{
				currentItem = UpgradeItemDatabase.GetInstance ().FindItemByID (a.id);
				id = a.id;
				Init ();
		// Item ids start at 1 and player slots at 0, so item id 1 reads slot 0; the values are
		// written onto the passed item, which the rest of the method reads.
		a.itemIndex = playerDatabase.data.upgradeItem [a.id - 1].itemLevel;
		a.curcapacity = playerDatabase.data.upgradeItem [a.id - 1].curCapacity;
		a.maxcapacity = playerDatabase.data.upgradeItem [a.id - 1].maxCapacity;
				icon.spriteName = a.spritename;
				icon.atlas = a.atlas;
				name.text = a.name;
		// Level 0 means not bought: the row shows Lv: 1 with level-1 income. Otherwise income
		// scales with level, e.g. constantGold 5 at level 3 shows 15.
		if(a.itemIndex.Equals(0))//default
		{
			level.text = "Lv: 1";
						AutoGold.text = gamePlayManager.formatGold ((decimal)a.constantGold * (a.itemIndex + 1));

		}else{
			level.text = "Lv: " +a.itemIndex;
						AutoGold.text = gamePlayManager.formatGold ((decimal)a.constantGold * (a.itemIndex));
		}

		string timeLable =  TimeUtils.GetTimeLeftMessage(System.DateTime.UtcNow.AddSeconds(a.curcapacity),System.DateTime.UtcNow);
		// Moves the gold sprite left by 18.5 units per character of the income text, e.g. 4
		// characters give x = 275 - 74 = 201.
		this.Gold.transform.localPosition = new Vector3(275 - AutoGold.text.Length*18.5f ,Gold.transform.localPosition.y,0);
				Capacity.text = a.curcapacity  + " / " + a.maxcapacity;
		// A zero fill restarts the fill tween. Otherwise, unless the tween is running, the bar is
		// set to the capacity fraction, e.g. 30 / 120 gives 0.25; the float cast stops integer
		// division.
		if(FilledBar.fillAmount == 0)
		{ 
			FilledBar.GetComponent<TweenFillAmount>().ResetToBeginning();
			FilledBar.GetComponent<TweenFillAmount>().enabled= true;
		}else{
			if (!FilledBar.GetComponent<TweenFillAmount>().enabled)
			{
					FilledBar.fillAmount = (float) a.curcapacity / a.maxcapacity  ;
			}
		}
				// In the tutorial the buy collider is off in both branches, and the details button
				// is off only at the listed steps. The level-0 block below can turn the buy
				// collider back on, so it must come after this.
				if (playerDatabase.data.isTutorial) {
			if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step5 || TutorialManager.GetInstance().tutorialStep == TutorialStep.Step6 
			    || TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11_2 || TutorialManager.GetInstance().tutorialStep ==TutorialStep.Step12_1 || TutorialManager.GetInstance().tutorialStep == TutorialStep.Step13) {
					buyButton.GetComponent<Collider>().enabled = false;
					upgradeItemButton.GetComponent<Collider>().enabled = false;		
			}else{
					buyButton.GetComponent<Collider>().enabled = false;
					upgradeItemButton.GetComponent<Collider>().enabled = true;		
			}
				} else {
			buyButton.GetComponent<Collider>().enabled = true;
					upgradeItemButton.GetComponent<Collider>().enabled = true;		
				}
				// Exactly one state is shown: level 0 shows buy with the base cost, zero capacity
				// shows maintain, and anything else shows the count display.
				if (a.itemIndex == 0) {

						countObject.gameObject.SetActive(false);
			goldLabel.text = gamePlayManager.formatGold(a.basicCost);
			if(playerDatabase.data.isTutorial)
			{
				// In the tutorial only item 1 at Step12_1 with enough gold gets an active buy
				// button; every other tutorial case shows it disabled.
				if(TutorialManager.GetInstance().tutorialStep ==TutorialStep.Step12_1 && PlayerDatabase.GetInstance().GetGold() >=currentItem.basicCost && a.id == 1 )
				{
					buyButton.GetComponent<Collider>().enabled = true;
					buyButton.SetState(UIButtonColor.State.Normal,true);
										buyButton.GetComponent<UISprite>().spriteName = "anniu (1)";
				}else{
					buyButton.GetComponent<Collider>().enabled = false;
					buyButton.SetState(UIButtonColor.State.Disabled,true);
										buyButton.GetComponent<UISprite>().spriteName = "anniu (4)";
				}
					
			}else if(PlayerDatabase.GetInstance().GetGold() >= currentItem.basicCost)
			{
				buyButton.GetComponent<Collider>().enabled = true;
				buyButton.SetState(UIButtonColor.State.Normal,true);
								buyButton.GetComponent<UISprite>().spriteName = "anniu (1)";
			}else if(PlayerDatabase.GetInstance().GetGold() <currentItem.basicCost){
				buyButton.GetComponent<Collider>().enabled = false;
				buyButton.SetState(UIButtonColor.State.Disabled,true);
								buyButton.GetComponent<UISprite>().spriteName = "anniu (4)";
			}

						buyButton.gameObject.SetActive (true);
						maintainButton.gameObject.SetActive (false);
				} else if (a.curcapacity == 0) {
						countObject.gameObject.SetActive (false);
						maintainButton.gameObject.SetActive (true);
						buyButton.gameObject.SetActive (false);
			// Makes the maintain-all button check again whether any slot is empty.
			Messenger.Broadcast("checkButtonActive");
				} else {
						countObject.gameObject.SetActive (true);
						buyButton.gameObject.SetActive (false);
						maintainButton.gameObject.SetActive (false);
				}
			Messenger.Broadcast("LanguageChange");


		}

		void OnUpgradeItemChange (int id)
		{	
				// The broadcast id goes unused; each row redraws from its own cached item id.
				SetLayout (UpgradeItemDatabase.GetInstance ().FindItemByID (currentItem.id));
		}
}
