/*
 * Runs a menu panel that opens with a TweenScale and closes by playing that tween in reverse,
 * driven by Messenger messages and a close button. Start calls Init, which wires the click
 * handlers and message listeners, sets the two background colliders from the tutorial state and
 * hides the object. Show toggles: it closes when the panel is open or TreeAnimationPanel is
 * showing; otherwise it disables the background colliders, broadcasts GreyBackground and plays the
 * tween forward. DisablePanel queues OnCloseFinished on the tween, and that callback restores the
 * background and hides the panel. isActive is the shared open flag.
 */
using UnityEngine;

public class UIMenuPanel : MonoBehaviour
{
	void Start ()
	{
		Init ();
	}

	public Collider addCashCollider;
	public Collider upgradeItemCollider;
	public GameObject closeButton;
	public GameObject Menu_Content;
	public GameObject upgradeBtn;
	public bool isActive;
	public GameObject addCashPanel, upgradeItemPanel, TreeAnimationPanel;
	
	private bool isInit = false;
	
	void Init ()
	{
		// isInit makes any repeat call return at once, so handlers and listeners are registered
		// only once.
		if (isInit == true) {
			return;
		}
		
		isInit = true;
		
		// Assigning onClick replaces any handler set earlier through UIEventListener on this
		// button. The click only acts during tutorial step Step4_1, which it advances to Step5.
		UIEventListener.Get (upgradeBtn).onClick = (GameObject a) => {
			
			if ((PlayerDatabase.GetInstance ().data.isTutorial == true) 
				&& (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step4_1)) {
				
				TutorialManager.GetInstance ().TutorialStageState (TutorialStep.Step5);
			}
		};
		
		// Turns off the colliders on the first nine children of Menu_Content before the closing
		// tween. Show turns them back on. Menu_Content needs at least nine children, or GetChild
		// throws.
		UIEventListener.Get (closeButton.gameObject).onClick = (GameObject a) => {
			for (int i = 0; i < 9; i++){//UITreeUpgradePanel場景中按鈕的個數
				Menu_Content.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = false;
			}
			DisablePanel ();
		};
		
		// ShowMenuPanel drives the open/close toggle. The other two messages only set isActive,
		// with no tween and no collider change.
		Messenger.AddListener ("ShowMenuPanel", Show);
		Messenger.AddListener ("CloseMenu", CloseMenu);
		Messenger.AddListener ("setMenuButtonActive", setMenuButtonActive);
		
		isActive = false;
		
		// Collider table: outside the tutorial both are on, at Step12 only the upgrade collider is
		// on, at Step16 only the add-cash collider is on, and at any other tutorial step both are
		// off.
		if (PlayerDatabase.GetInstance ().data.isTutorial == false) {
			
			addCashCollider.enabled = true;
			upgradeItemCollider.enabled = true;
		} else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step12) {
			addCashCollider.enabled = false;
			upgradeItemCollider.enabled = true;
			
		} else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step16) {
			addCashCollider.enabled = true;
			upgradeItemCollider.enabled = false;
			
		} else {
			
			addCashCollider.enabled = false;
			upgradeItemCollider.enabled = false;
			
		}
		
		// The listeners stay registered while the object is hidden, so a later ShowMenuPanel
		// message can reopen it.
		this.gameObject.SetActive (false);
		
	}
	
	void Show ()
	{
		// Button colliders are enabled before the toggle checks, so a Show call that ends up
		// closing still turns them on. For example, at Step14 children 0–5 and 8 are enabled, and
		// children 6 and 7 are left as they were.
		if (PlayerDatabase.GetInstance ().data.isTutorial == false) {
			for (int i = 0; i < 9; i++) {
				Menu_Content.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		} else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step6_1
			|| TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step11
			|| TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step11_1
			|| TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step14
			|| TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step14_1
			|| TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step20)
		{
			Menu_Content.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;//看廣告
			if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step14
				|| TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step20)
			{
				Menu_Content.transform.GetChild(1).gameObject.GetComponent<BoxCollider>().enabled = true;//聊天按鈕
				Menu_Content.transform.GetChild(2).gameObject.GetComponent<BoxCollider>().enabled = true;//轉動台子
				Menu_Content.transform.GetChild(3).gameObject.GetComponent<BoxCollider>().enabled = true;//天梯榜
				Menu_Content.transform.GetChild(4).gameObject.GetComponent<BoxCollider>().enabled = true;//公會按鈕
				Menu_Content.transform.GetChild(5).gameObject.GetComponent<BoxCollider>().enabled = true;//煉金術按鈕
				Menu_Content.transform.GetChild(8).gameObject.GetComponent<BoxCollider>().enabled = true;//關閉
			}
		}
		
		// While TreeAnimationPanel is active, a Show message closes the panel even when isActive
		// is false.
		if (TreeAnimationPanel.activeSelf) {
			DisablePanel ();
			return;
		}
		
		if (isActive) {
			
			DisablePanel ();
			return;
		}
		
		// Opening hides every tutorial panel part at these five steps. Step14_1 enables child 0
		// above but is not handled here.
		if (PlayerDatabase.GetInstance().data.isTutorial == true)
		{
			if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step6_1)
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, false);
			} 
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step11)
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, false);
			} 
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step11_1)
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, false);
			} 
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step14)
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, false);
			}
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step20)
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, false);
			}
		}
		// Background colliders stay off while the menu is open, and OnCloseFinished restores them.
		addCashCollider.enabled = false;
		upgradeItemCollider.enabled = false;
		closeButton.SetActive (true);
		
		isActive = true;
		
		Messenger.Broadcast ("GreyBackground");
		
		// Puts Menu_Content back at its local origin each time the menu opens.
		Menu_Content.transform.localPosition = new Vector3 (0, 0, 0);
		
		// DisablePanel adds OnCloseFinished to this list. If it stayed, it would also run when the opening
		// tween finishes.
		if (this.GetComponent<TweenScale> ().onFinished.Count > 0) {
			this.GetComponent<TweenScale> ().onFinished.RemoveAt (0);//不移除会报错，虽然不影响逻辑，但是报错的信息也还是看着不舒服
		}
		
		// Sets the direction to forward, then rewinds the tween to its start, so the opening
		// animation plays from the beginning.
		this.GetComponent<TweenScale> ().PlayForward ();
		this.GetComponent<TweenScale> ().ResetToBeginning ();
		this.GetComponent<TweenScale> ().enabled = true;
		
		this.gameObject.SetActive (true);
	}
	
	/// <summary>
	/// isActive is cleared at once, but the panel stays visible until the reverse tween ends and
	/// OnCloseFinished hides it.
	/// </summary>
	private void DisablePanel ()
	{
		// On close, each listed tutorial step sets the fifth tutorial panel flag back on. Step11
		// also sets the second and third flags.
		if (PlayerDatabase.GetInstance ().data.isTutorial == true) 
		{
			if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step6_1) 
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, true);
			} 
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step11) 
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, true, true, false, true);
			} 
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step11_1) 
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, true);
			} 
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step14) 
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, true);
			} 
			else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step20)
			{
				TutorialManager.GetInstance ().tutorialPanelGameObject_setActivity (false, false, false, false, true);
			}
		}
		
		this.GetComponent<TweenScale> ().PlayReverse ();
		isActive = false;

		// OnCloseFinished runs when the reverse tween reaches its start.
		EventDelegate.Add (this.GetComponent<TweenScale> ().onFinished, OnCloseFinished);
		// The tweener is enabled explicitly so that the reverse tween runs.
		this.GetComponent<TweenScale> ().enabled = true;
	}
	
	void OnCloseFinished ()
	{
		// Undoes the GreyBackground broadcast made in Show.
		Messenger.Broadcast ("CloseGreyBackground");
		
		if (PlayerDatabase.GetInstance ().data.isTutorial == false) {
			
			// Uses the same collider table as Init, so the background buttons return to the state
			// the current tutorial step allows.
			addCashCollider.enabled = true;
			upgradeItemCollider.enabled = true;
		} else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step12) {
			addCashCollider.enabled = false;
			upgradeItemCollider.enabled = true;
			
		} else if (TutorialManager.GetInstance ().tutorialStep == TutorialStep.Step16) {
			addCashCollider.enabled = true;
			upgradeItemCollider.enabled = false;
			
		} else {
			
			addCashCollider.enabled = false;
			upgradeItemCollider.enabled = false;
			
		}
		
		this.gameObject.SetActive (false);
		// Leaves the hidden panel at 0.2 scale whatever the tween's end value.
		this.gameObject.transform.localScale = new Vector3 (0.2f,0.2f,0.2f);
	}
	
	/// <summary>
	/// Clears the flag without tweening or hiding, so the next Show call opens the panel instead of
	/// closing it.
	/// </summary>
	void CloseMenu ()
	{
		isActive = false;
	}
	
	/// <summary>
	/// Sets the flag without opening, so the next Show call closes the panel instead.
	/// </summary>
	void setMenuButtonActive ()
	{
		isActive = true;
	}
}
