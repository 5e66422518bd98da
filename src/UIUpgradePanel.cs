/*
 * Controls the upgrade panel, which opens by one of two routes. Show slides the content in from
 * the left, while ShowUpGradePanelDirect scales the whole panel up. isDirectCall records the route
 * and decides how closing works: either the menu fades back in and the panel hides at once, or the
 * scale tween plays in reverse and the panel hides when it ends. The add-cash and upgrade-item
 * colliders are disabled while the panel is open and restored on close. Update refreshes the
 * tap-level upgrade button and labels every frame from the tap table and the player's gold.
 */
using UnityEngine;
using System.Collections;
using Facebook;
public class UIUpgradePanel : MonoBehaviour
{
		
		public Collider addCashCollider;	
		public Collider upgradeItemCollider;
		public GameObject closeButton;
		public GameObject upgradeTapLevel;
		public GameObject MenuPanel;
		public UISprite background;
		private bool isInit;
	
		private PlayerDatabase playerDB;
		private UpgradeItemDatabase upgradeItemDB;
		private GamePlayManager gamePlayManager;
		private bool isActive;
	/// <summary>
	/// Set true by ShowUpGradePanelDirect and false by Show; item rows and maintainAll read it and
	/// pass it to the player database.
	/// </summary>
	public bool isDirectCall;
	public GameObject movePanel;
	/// <summary>
	/// True while the panel is shown; Show uses it to broadcast MenuFadeOut only on the first
	/// opening.
	/// </summary>
	public bool isUsing;
	public GameObject UIUpgragePanel;
	public UILabel levelLabel;
	public UILabel TapsPreClick;
	public UILabel NextLevelValues;
	

		void Start ()
		{
				Init ();
		}

		private void Init ()
		{
				if (isInit)
						return;
				isUsing = false;
				isInit = true;

				// Closing mirrors the opening route. A slide-opened panel fades the menu in and
				// hides at once; a direct-opened one shrinks first.
				UIEventListener.Get (closeButton.gameObject).onClick = delegate(GameObject a) {
			if (!isDirectCall) { 
							Messenger.Broadcast ("MenuFadeIn");
							DisablePanel ();
					} else {
							FalseActive ();
					}
				};


				UIEventListener.Get (upgradeTapLevel.gameObject).onClick = delegate(GameObject a) {
		
			// Upgrading at tutorial Step5 moves the tutorial to Step6 before the level goes up.
			if( PlayerDatabase.GetInstance ().data.isTutorial && TutorialManager.GetInstance().tutorialStep == TutorialStep.Step5)
			{
				TutorialManager.GetInstance().tutorialStep = TutorialStep.Step6;						
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step6);
			}
					PlayerDatabase.GetInstance ().upgradeLevel ();
				
				};


				gamePlayManager = GamePlayManager.GetInstance ();
				upgradeItemDB = UpgradeItemDatabase.GetInstance ();
				playerDB = PlayerDatabase.GetInstance ();
				// Init runs from Start and ends by hiding the panel, so these listeners are how it
				// gets opened again.
				Messenger.AddListener ("UpgradeFadeOut", FadeOut);
				Messenger.AddListener ("UpgradeFadeIn", FadeIn);
		Messenger.AddListener ("ShowUpGradePanel", Show);
		Messenger.AddListener ("falseActive", FalseActive);
		Messenger.AddListener ("closeUpgradePanel", closeUpgradePanel);
				Messenger.AddListener ("ShowUpGradePanelDirect", ShowUpGradePanelDirect);
		
				DisablePanel ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// An entry at index tapLevel means a next level exists. Current stats come from
				// index tapLevel - 1, and next-level stats and cost from index tapLevel, e.g.
				// tapLevel 3 reads entries 2 and 3; tapLevel must be at least 1.
				if (TapsDatabase.GetInstance ().tapsData.Count > PlayerDatabase.GetInstance ().data.tapLevel) {
						// The button is enabled only when gold covers the next level's cost, and
						// in the tutorial only at the listed steps.
						if (PlayerDatabase.GetInstance ().GetGold () >= TapsDatabase.GetInstance ().tapsData [PlayerDatabase.GetInstance ().data.tapLevel].upgradeGold) {
								if (PlayerDatabase.GetInstance ().data.isTutorial) {
										if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step5 || TutorialManager.GetInstance().tutorialStep == TutorialStep.Step6_1
												||TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11 || TutorialManager.GetInstance().tutorialStep ==TutorialStep.Step11_1
												|| TutorialManager.GetInstance().tutorialStep == TutorialStep.Step14 || TutorialManager.GetInstance().tutorialStep == TutorialStep.Step20) {
												upgradeTapLevel.GetComponent<UISprite>().spriteName = "anniu (1)";
												upgradeTapLevel.GetComponent<Collider> ().enabled = true;												
										} else {
												upgradeTapLevel.GetComponent<UISprite>().spriteName = "anniu (4)";												
												upgradeTapLevel.GetComponent<Collider> ().enabled = false;
										}
								} else {
											upgradeTapLevel.GetComponent<UISprite>().spriteName = "anniu (1)";													
										upgradeTapLevel.GetComponent<Collider> ().enabled = true;
								}
						} else {
								upgradeTapLevel.GetComponent<UISprite>().spriteName = "anniu (4)";													
								upgradeTapLevel.GetComponent<Collider> ().enabled = false;
						}
						levelLabel.text = "LV." + TapsDatabase.GetInstance ().tapsData [PlayerDatabase.GetInstance ().data.tapLevel - 1].level;
						TapsPreClick.text = GamePlayManager.GetInstance ().formatGold (TapsDatabase.GetInstance ().tapsData [PlayerDatabase.GetInstance ().data.tapLevel - 1].tapsPreClick) + "/Tap";
						NextLevelValues.text = GamePlayManager.GetInstance ().formatGold ( TapsDatabase.GetInstance ().tapsData [PlayerDatabase.GetInstance ().data.tapLevel].tapsPreClick) + "/Tap";
						upgradeTapLevel.transform.GetChild (0).GetComponent<UILabel> ().text = GamePlayManager.GetInstance ().formatGold (TapsDatabase.GetInstance ().tapsData [PlayerDatabase.GetInstance ().data.tapLevel].upgradeGold);
				} else { 
						upgradeTapLevel.GetComponent<UISprite>().spriteName = "anniu (4)";														
						upgradeTapLevel.GetComponent<Collider> ().enabled = false;
						levelLabel.text = "LV." + TapsDatabase.GetInstance ().tapsData [PlayerDatabase.GetInstance ().data.tapLevel - 1].level;
						TapsPreClick.text = GamePlayManager.GetInstance ().formatGold (TapsDatabase.GetInstance ().tapsData [PlayerDatabase.GetInstance ().data.tapLevel - 1].tapsPreClick) + "/Tap";
						NextLevelValues.text = "Max" ;
						upgradeTapLevel.transform.GetChild (0).GetComponent<UILabel> ().text = "Max";
				}
		}

		private void closeUpgradePanel ()
		{
				// Does nothing unless the panel is open, so a close message while it is hidden is
				// ignored.
				if (isActive) {
						if (!isDirectCall) { 
								Messenger.Broadcast ("MenuFadeIn");
								DisablePanel ();
						} else {
								FalseActive ();
						}
				}
		}
		private void ShowUpGradePanelDirect ()
		{
				// Both colliders stay off until DisablePanel or falseActivePanel restores them.
				addCashCollider.enabled = false;
				upgradeItemCollider.enabled = false;
				closeButton.SetActive (true);
				// The content snaps back to the origin unless the details panel is in use.
				if(!UIUpgragePanel.GetComponent<UIDetailsPanel>().isUsing)
				{
					movePanel.transform.localPosition = new Vector3(0,0,0);
				}
				isDirectCall = true;
				GetComponent<UIPanel>().clipRange = new Vector4(0f,0f,1050,2570);
				Messenger.Broadcast ("setMenuButtonActive");
				// The background is drawn only when the menu panel is inactive; Show follows the
				// same rule.
				if (MenuPanel.activeSelf)
			{
					background.enabled = false;
			}
			else
			{
					background.enabled = true;
			}
			if (!isActive) {
					isActive = true;
					// Removes the first onFinished callback, the one FalseActive adds, so the
					// opening tween does not run falseActivePanel and close the panel again.
					if (GetComponent<TweenScale> ().onFinished.Count > 0) {						
							GetComponent<TweenScale> ().onFinished.RemoveAt (0);
					}
					GetComponent<TweenScale> ().PlayForward ();
					GetComponent<TweenScale> ().ResetToBeginning ();
					GetComponent<TweenScale> ().enabled = true;
			}
			// Sums constantGold times level over slots with capacity left, e.g. constantGold 5 at
			// level 3 adds 15; empty slots add 0. Show computes the same sum.
			decimal total = new decimal (0);

				decimal[] temp = new decimal[playerDB.data.upgradeItem.Length];
				foreach (UpgradeItemSlot slot in playerDB.data.upgradeItem) {
						if (slot.curCapacity > 0)
								temp [slot.id - 1] = (decimal)upgradeItemDB.data [slot.id - 1].constantGold * slot.itemLevel;
				}
				for (int i = 0; i < temp.Length; i++) {
						total += temp [i];
				}
				if (PlayerDatabase.GetInstance ().data.isTutorial && TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step12) {
						TutorialManager.GetInstance ().TutorialStageState (TutorialStep.Step12_1);
				}
								isUsing = true;
				gameObject.SetActive (true);
		}
		private void Show ()
		{	addCashCollider.enabled = false;
			upgradeItemCollider.enabled = false;
			// The slide route does not scale, so the scale tween is stopped and the scale is
			// forced to 1.
			GetComponent<TweenScale> ().enabled = false;
			transform.localScale = new Vector3(1,1,1);
			isDirectCall = false;
			if(!UIUpgragePanel.GetComponent<UIDetailsPanel>().isUsing)
				{
			GetComponent<UIPanel>().clipRange = new Vector4(0f,0f,1015,2570);
			}
		if(!isUsing)
		{
			Messenger.Broadcast ("MenuFadeOut");
		}
			if (MenuPanel.activeSelf)
			{
					background.enabled = false;
			}
			else
			{
					background.enabled = true;
			}
		if (GetComponent<TweenScale> ().onFinished.Count > 0) {						
						GetComponent<TweenScale> ().onFinished.RemoveAt (0);
				}
				if (!isActive) {
						isActive = true;
						// Only the first opening slides the content in from x = -1000 and hides
						// the close button; FinishFade and ShowCloseButton are the paths here that
						// show it again.
						movePanel.GetComponent<TweenPosition>().from = new Vector3(-1000,0,0);
						movePanel.GetComponent<TweenPosition>().to = new Vector3(0,0,0);
				
						movePanel.GetComponent<TweenPosition>().ResetToBeginning (); 
						movePanel.GetComponent<TweenPosition>().enabled = true;
						closeButton.SetActive(false);
				}
				decimal total = new decimal (0);
				
				decimal[] temp = new decimal[playerDB.data.upgradeItem.Length];
				foreach (UpgradeItemSlot slot in playerDB.data.upgradeItem) {
						if (slot.curCapacity > 0)
								temp [slot.id - 1] = (decimal)upgradeItemDB.data [slot.id - 1].constantGold * slot.itemLevel;
				}
				for (int i = 0; i < temp.Length; i++) {
						total += temp [i];
				}


				isUsing = true;
				gameObject.SetActive (true);
		}

		public void FinishFade ()
		{
						closeButton.SetActive (true);

				GetComponent<UIPanel>().Invalidate(true);
		}

		private void FadeOut ()
		{
				// Slides the content off to x = 1000 and hides the close button after 0.1 s;
				// FadeIn reverses both.
				movePanel.GetComponent<TweenPosition>().from = new Vector3(0,0,0);
								movePanel.GetComponent<TweenPosition>().to = new Vector3(1000,0,0);
		
				movePanel.GetComponent<TweenPosition>().ResetToBeginning ();
				movePanel.GetComponent<TweenPosition>().enabled = true;
				StartCoroutine (HideCloseButton ());
			}
	
		private IEnumerator HideCloseButton ()
		{
				yield return new WaitForSeconds (0.1f);
				closeButton.SetActive (false);
		}

		private void FadeIn ()
		{
				movePanel.GetComponent<TweenPosition>().from = new Vector3(1000,0,0);
				movePanel.GetComponent<TweenPosition>().to = new Vector3(0,0,0);
			
				movePanel.GetComponent<TweenPosition>().ResetToBeginning ();
				movePanel.GetComponent<TweenPosition>().enabled= true;
				StartCoroutine (ShowCloseButton ());

		}

		private IEnumerator ShowCloseButton ()
		{
				yield return new WaitForSeconds (0.1f);
				closeButton.SetActive (true);

		}
		private void DisablePanel ()
		{
				// Clearing isActive lets the next Show replay the slide-in.
				gameObject.SetActive (false);
				isUsing = false;
				isActive = false;
				addCashCollider.enabled = true;
				upgradeItemCollider.enabled = true;

		}

		/// <summary>
		/// Runs when the reverse scale tween ends. Outside the tutorial both colliders come back;
		/// at tutorial Step12 only the upgrade-item collider does; at other tutorial steps both
		/// stay off.
		/// </summary>
		private void falseActivePanel ()
		{
				Messenger.Broadcast ("CloseGreyBackground");
				gameObject.SetActive (false);		
				isUsing = false;		
				isActive = false;
				GetComponent<TweenScale> ().enabled = false;
				Messenger.Broadcast ("CloseMenu");
				if (!PlayerDatabase.GetInstance ().data.isTutorial) {
						addCashCollider.enabled = true;
						upgradeItemCollider.enabled = true;
				} else {				
						if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step12) {
								addCashCollider.enabled = false;
								upgradeItemCollider.enabled = true;
						} else {
								addCashCollider.enabled = false;
								upgradeItemCollider.enabled = false;
						}
				}
		}
	private void FalseActive ()
	{
			// Acts only while the panel is open. The onFinished callback is not one-shot, which is
			// why both opening paths remove it before playing forward.
			if (isUsing) {			
						GetComponent<TweenScale> ().PlayReverse ();	
						GetComponent<TweenScale> ().ResetToBeginning ();				
						GetComponent<TweenScale> ().enabled = true;	
						EventDelegate.Add (GetComponent<TweenScale> ().onFinished, falseActivePanel, false);
				}
		}
}
