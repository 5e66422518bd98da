/*
 * Confirmation box for an add-cash purchase. ShowConfirmMessageBox records which purchase is
 * pending and scales the box in. Either button closes it with a reverse tween, and the yes button
 * first broadcasts the purchase or the diamond event action.
 */
using UnityEngine;

public class AddCashConfirmMessageBox : MonoBehaviour {

	public UIButton yesButton;
	public UIButton noButton;
	public GameObject UIAddCashPanel;

	/// <summary>
	/// Set by the latest ShowConfirmMessageBox and read when yes is pressed.
	/// </summary>
	private addCashType curType;
	private bool isActive;

	void Awake () {
		UIEventListener.Get(yesButton.gameObject).onClick = delegate(GameObject go) {
			if(curType == addCashType.buyDiamond){
				Messenger.Broadcast("doPurchaseEvent");
			}else if(curType == addCashType.buyEvent){
				Messenger.Broadcast("DiamondEventAction",UIAddCashPanel.GetComponent<UIAddCashPanel>().getCurEvent());
			}

			// During the tutorial, confirming at Step19 moves it to Step20.
			if(PlayerDatabase.GetInstance ().data.isTutorial && TutorialManager.GetInstance().tutorialStep == TutorialStep.Step19){
				TutorialManager.GetInstance().tutorialStep = TutorialStep.Step20;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step20);
			}

			Messenger.Broadcast("ShowMenuPanel");
			Messenger.Broadcast("AddCashPanelFalseActive");
			this.DisablePanel();
		};
		
		UIEventListener.Get(noButton.gameObject).onClick = delegate(GameObject go) {
			Messenger.Broadcast("ShowMenuPanel");
			Messenger.Broadcast("AddCashPanelFalseActive");
			this.DisablePanel();
		};
		
		Messenger.AddListener("falseActive",FalseActive);
		Messenger.AddListener<addCashType>("ShowConfirmMessageBox",ShowConfirmMessageBox);
		isActive = false;
		gameObject.SetActive (false);

	}

	private void FalseActive(){
		DisablePanel();
	}

	public void ShowConfirmMessageBox(addCashType inType){
		curType = inType;
		if(!isActive){
			isActive = true;
			
			// DisablePanel appends OnCloseFinished to onFinished. Removing the first entry keeps
			// the forward tween from hiding the box when it ends. Only one entry is removed.
			if(this.GetComponent<TweenScale>().onFinished.Count>0){
				this.GetComponent<TweenScale>().onFinished.RemoveAt(0);
			}
			
			this.GetComponent<TweenScale>().PlayForward();
			this.GetComponent<TweenScale> ().ResetToBeginning();
			this.GetComponent<TweenScale>().enabled = true;
		}
		this.gameObject.SetActive (true);	
	}

	private void DisablePanel(){
		this.GetComponent<TweenScale>().PlayReverse();
		isActive = false;
		this.GetComponent<TweenScale>().enabled = true;
		EventDelegate.Add(this.GetComponent<TweenScale>().onFinished,OnCloseFinished);
	}
	
	private void OnCloseFinished(){
		this.gameObject.SetActive (false);
		// Leaves the box at 0.2 scale while it is hidden.
		this.gameObject.transform.localScale = new Vector3 (0.2f,0.2f,0.2f);
	}
	
}
