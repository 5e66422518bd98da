/*
 * Shows the business agenda notice when BusinessAgendaNotification arrives. It hides the notice on
 * click, on reset, or after 60 seconds outside the tutorial, and each time it broadcasts
 * resetPosition so the icon list is reordered.
 */
using UnityEngine;

public class BusinessAgendaNotification : MonoBehaviour {
	private bool isInit;	// 功能啟動旗標
	public UITable table;	// ui物件自動杯排
	public GameObject activityPanel;

	private bool isActive;
	private float countdown = 60.0f;	// 通知文字存活時間

	void Awake(){
		Messenger.AddListener("BusinessAgendaNotification", Notify);
		Messenger.AddListener("reset",Reset);
		Init();
	}

	/// <summary>
	/// 時間計算後，替換物件
	/// </summary>
	private void Reset(){
		isActive = false;
		gameObject.SetActive(false);
		Messenger.Broadcast("resetPosition");
	}

	/// <summary>
	/// 通知存活時間倒數
	/// </summary>
	void Update () {
		// The countdown is frozen during the tutorial, so there the notice stays until it is
		// clicked.
		if (isActive && !PlayerDatabase.GetInstance().data.isTutorial){
			if(countdown >= 0){
				countdown -= Time.deltaTime;
			} else {
				isActive = false;
				gameObject.SetActive(false);
				Messenger.Broadcast("resetPosition");
			}
		}

	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(){
		if (isInit)
			return;
		isInit = true;
		gameObject.SetActive (false);
	}

	/// <summary>
	/// 通知置顶
	/// </summary>
	private void Notify(){
		Messenger.Broadcast("ActivityPopup_Sound");
		gameObject.SetActive(true);
		// During the tutorial, the panel is raised to depth 2200 and the alpha tween is turned
		// off.
		if (PlayerDatabase.GetInstance ().data.isTutorial) {
			activityPanel.GetComponent<UIPanel> ().depth = 2200;
			gameObject.transform.GetChild(0).GetComponent<TweenAlpha>().enabled = false;
		}else{
			activityPanel.GetComponent<UIPanel> ().depth = 25;
			gameObject.transform.GetChild(0).GetComponent<TweenAlpha>().enabled = true;
		}

		// A notice that is already showing keeps its remaining time; only a fresh one restarts the
		// tween and the 60 second countdown.
		if(!isActive){
			gameObject.transform.GetChild (0).GetComponent<TweenAlpha> ().ResetToBeginning ();
			countdown = 60.0f;
			isActive = true;
		}

		table.Reposition();
	}

	/// <summary>
	/// 通知点击事件
	/// </summary>
	public void OnClick(){
		isActive = false;
		gameObject.SetActive(false);
		Messenger.Broadcast("resetPosition");

		// A click at tutorial Step7 advances to Step8.
		if(PlayerDatabase.GetInstance().data.isTutorial && 
		   TutorialManager.GetInstance().tutorialStep == TutorialStep.Step7){
			TutorialManager.GetInstance().tutorialStep = TutorialStep.Step8;
			TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step8);
		}
	}
}
