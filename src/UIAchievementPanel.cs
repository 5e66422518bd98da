/*
 * Runs the achievement panel: it slides in on Show, closes through the close button or broadcasts,
 * and scrolls a horizontal table of rows that springs to a chosen row. The panel's own trigger
 * collider tracks tagged rows. The row entered last becomes the snap target, and the row that
 * stays in the trigger sets currentItem, which drives the reward labels and the reward button.
 * Rows broadcast "Pressed" and "pressRelease" to re-enable scrolling and attach the momentum
 * check, and "MoveToNewAchievement" jumps the table to the first owned, unrewarded row.
 */
using System.Linq;
using UnityEngine;
using System;

public class UIAchievementPanel : MonoBehaviour {

	public GameObject closeButton;
	public GameObject enterGameObject;
	public GameObject exitGameObject;
	private bool isActive = false;
	public GameObject tableList;
	public UIAchievementList uiAchievementList;
	public UIButton rewardButton;
	public UILabel lockLabel;
	public UILabel rewardedLabel;
	public UILabel getRewardLabel;
	public UILabel rewardText;
	private string strReward, strDiamond;
	private Achievement currentItem;
	public GameObject MenuPanel;
	
	private PlayerDatabase playerDB;
	private int countEmpty = 0;
	float staytime = 0;
	public GameObject movePanel;

	private bool isInit = false;
	private bool isMovingToNA = false;
	public GameObject stayingObject;
	private GameObject tempObject;

	void Start () {
		Init();
	}

	/// <summary>
	/// Runs only once. It registers the button handlers and message listeners, then deactivates the
	/// panel until Show reactivates it.
	/// </summary>
	void Init()
	{	
		// INITIALIZATION
		if (isInit==true) return;
		isInit = true;
		
		UIEventListener.Get (closeButton.gameObject).onClick = (GameObject a) => { 
			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
		};
		// currentItem is set in OnTriggerStay, so the id sent is the id of the row currently
		// inside the trigger.
		UIEventListener.Get (rewardButton.gameObject).onClick = (GameObject a) => { 
			Messenger.Broadcast<int>("getAchievementReward",currentItem.id);
		};

		Messenger.AddListener("MoveToNewAchievement", MoveToNewAchievement);
		Messenger.AddListener("Pressed",Pressed);
		Messenger.AddListener("ShowAchievementPanel",Show);
		Messenger.AddListener("ShowAchievementPanelDirect",Show);
		Messenger.AddListener("pressRelease",pressRelease);
		Messenger.AddListener("falseActive",FalseActive);
		Messenger.AddListener("closePanel",closePanel);

		playerDB = PlayerDatabase.GetInstance();
		DisablePanel();
	}

	private void closePanel(){
		if(isActive){
			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
		}
	}

	private void pressRelease(){
		// Each release reassigns the momentum callback, which replaces any earlier delegate.
		tableList.GetComponent<UIScrollView>().onMomentumMove = checkMove;
	}

	private void Pressed(){
		// Turns scrolling back on after MoveToNewAchievement has switched it off.
		if(tableList.GetComponent<UIScrollView>().enabled == false){

			tableList.GetComponent<UIScrollView>().enabled = true;		
		}
	}

	private void checkMove(){
		// Snaps when x momentum is at most 0.1 either way but not exactly zero, and no drag is in
		// progress.
		if(Mathf.Abs(tableList.GetComponent<UIScrollView>().currentMomentum.x) <= 0.1f){
			if(tableList.GetComponent<UIScrollView>().currentMomentum.x != 0){
				if(!tableList.GetComponent<UIScrollView>().isDragging){
					SnapToEnteredGrid();
				}		
			}
		}
	}

	private void MoveToNewAchievement()
	{
		float tempX = 0.0f;
		// The scroll view and the spring are stopped so that neither moves the table during the
		// jump.
		tableList.GetComponent<UIScrollView>().enabled = false;
		isMovingToNA = true;
		tableList.GetComponent<SpringPanel>().enabled = false;
		if(tableList.GetComponent<UIAchievementList>().gridObjectList.Count > 0){
			// Sorting by name orders grids by status digit, then by padded id. Index 0 becomes the
			// lowest name, and SnapToEnteredGrid also measures from it.
			tableList.GetComponent<UIAchievementList>().gridObjectList = tableList.GetComponent<UIAchievementList>().gridObjectList.OrderBy(o => o.name).ToList();
			// Compares the two list references, not their contents.
			if(PlayerDatabase.GetInstance().data.RewardedAchievement != PlayerDatabase.GetInstance().data.OwnAchievement){
				for(int i = 0 ; i< tableList.GetComponent<UIAchievementList> ().gridObjectList.Count; i++){
					// The offset to a row is row 0's x minus that row's x. For example, row 0 at 0
					// and a "2" row at 600 give a table x of -600. If no row starts with "2",
					// tempX stays 0 and the table returns to its start.
					if(tableList.GetComponent<UIAchievementList>().gridObjectList[i].name.StartsWith("2")){
		                tempX = (tableList.GetComponent<UIAchievementList>().gridObjectList[0].transform.localPosition.x) - (tableList.GetComponent<UIAchievementList>().gridObjectList[i].transform.localPosition.x);
		                break;
		            }
				}
			}

			Vector3 temp = tableList.transform.localPosition;
			temp.x = tempX;
			tableList.transform.localPosition = temp;
			
			// The clip offset is the negated table position, so the clip region follows the moved
			// content. A table x of -600 gives a clipOffset.x of 600.
			Vector2 clipOffset = tableList.transform.localPosition;
			clipOffset.x = clipOffset.x * -1;
			
			tableList.GetComponent<UIPanel>().clipOffset = clipOffset;
			
			GetComponent<UIPanel>().Invalidate(true);
		}
	}

	/// <summary>
	/// The reward button starts disabled on every enable until a row stays in the trigger.
	/// </summary>
	private void OnEnable(){
		disableButton();
	}

	/// <summary>
	/// Stops any scale tween, resets the scale to 1 and drops the first onFinished callback, which
	/// is the close callback that FalseActive adds. The collider stays off until FinishFade. The
	/// slide-in from x -1000 to 0 replays only when the panel was inactive.
	/// </summary>
	private void Show(){

		strReward	= LanguageDatabase.GetInstance().getLabelTextSet(20, 21);
		strDiamond = LanguageDatabase.GetInstance().getLabelTextSet(20, 22);

		GetComponent<TweenScale>().enabled = false;
		transform.localScale = new Vector3(1,1,1);
		if(GetComponent<TweenScale>().onFinished.Count > 0){
			GetComponent<TweenScale>().onFinished.RemoveAt(0);
		}
		GetComponent<Collider>().enabled = false;

		Messenger.Broadcast("MenuFadeOut");
			
		if (!isActive){
			isActive = true;

			movePanel.GetComponent<TweenPosition>().from = new Vector3(-1000,0,0);
			movePanel.GetComponent<TweenPosition>().to = new Vector3(0,0,0);
			movePanel.GetComponent<TweenPosition>().ResetToBeginning();
			movePanel.GetComponent<TweenPosition>().enabled = true;

			closeButton.SetActive(false);
		}
		countEmpty = 0;
		gameObject.SetActive(true);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("achievementTag"))
		{		
			countEmpty ++;
			// The grid entered most recently is the snap target used by SnapToEnteredGrid.
			enterGameObject = other.gameObject;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag.Equals("achievementTag"))
		{
			
			stayingObject = other.gameObject;
			currentItem = other.gameObject.GetComponent<UIAchievementGrid>().achievement;
			changeButtonValue();
			if(!tableList.GetComponent<UIScrollView>().isDragging){
				// Snaps only when no drag is in progress and the table is not already at the
				// spring's target.
				if(tableList.transform.localPosition.x != tableList.GetComponent<SpringPanel>().target.x){
					SnapToEnteredGrid();
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.Equals("achievementTag"))
		{		
			countEmpty --;
			
			exitGameObject = other.gameObject;
		}
	}
	
	
	void Update(){
		
		// Keeps the spring from pulling against the drag.
		if(tableList.GetComponent<UIScrollView>().isDragging){
			tableList.GetComponent<SpringPanel>().enabled = false;
		}
	}
	
	void FixedUpdate()
	{
		// Redraws on each fixed step while the slide tween runs.
		if (movePanel.GetComponent<TweenPosition>().enabled)
		{
			GetComponent<UIPanel>().Invalidate(true);
		}
	}

	/// <summary>
	/// The spring target uses the same formula as MoveToNewAchievement: row 0's x minus the entered
	/// row's x. When tempObject already equals the entered row, nothing is retargeted.
	/// </summary>
	private void SnapToEnteredGrid(){
		if(tempObject != null){
			if(!tempObject.Equals(enterGameObject)){
				tableList.GetComponent<SpringPanel>().target.x = tableList.GetComponent<UIAchievementList>().gridObjectList[0].transform.localPosition.x - enterGameObject.transform.localPosition.x;
				tempObject = enterGameObject;
				tableList.GetComponent<SpringPanel>().enabled = true;
			}
		}else{
			tableList.GetComponent<SpringPanel>().target.x = tableList.GetComponent<UIAchievementList>().gridObjectList[0].transform.localPosition.x - enterGameObject.transform.localPosition.x;
			tableList.GetComponent<SpringPanel>().enabled = true;	
		}
	}
	
	private void DisablePanel()
	{
		gameObject.SetActive(false);
		isActive = false;
	}
	
	/// <summary>
	/// Each call from changeButtonValue turns on exactly one of the three labels.
	/// </summary>
	private void controlLabel(bool inLockLabel,bool inRewardedLabel,bool inGetRewardLabel)
	{
		lockLabel.enabled = inLockLabel;
		rewardedLabel.enabled = inRewardedLabel;
		getRewardLabel.enabled = inGetRewardLabel;
	}
	
	/// <summary>
	/// Not owned, or an empty owned list, shows the lock label with a disabled button. Owned and
	/// rewarded shows the rewarded label with a disabled button. Owned but not rewarded, including
	/// an empty rewarded list, shows the get-reward label with an enabled button. Each owned id
	/// before a match resets the state to locked; a match ends the method.
	/// </summary>
	private void changeButtonValue()
	{
		rewardText.text = strReward + AchievementDatabase.GetInstance().FindItemByID(currentItem.id).RewardCash + strDiamond;
		
		if(playerDB.data.OwnAchievement.Count != 0){
			for(int i = 0 ; i < playerDB.data.OwnAchievement.Count ;i ++){
				if(currentItem.id != playerDB.data.OwnAchievement[i]){
					controlLabel(true,false,false);
					disableButton();
					
				}else{
					if(playerDB.data.RewardedAchievement.Count != 0){
						for(int j = 0 ; j < playerDB.data.RewardedAchievement.Count;j++){
							if(currentItem.id == playerDB.data.OwnAchievement[i] && currentItem.id == playerDB.data.RewardedAchievement[j]){
								controlLabel(false,true,false);
								disableButton();
								return;
							}else if(currentItem.id == playerDB.data.OwnAchievement[i] && currentItem.id != playerDB.data.RewardedAchievement[j]){
								controlLabel(false,false,true);
								enableButton();
							}
						}
					}else if(currentItem.id == playerDB.data.OwnAchievement[i]){
						controlLabel(false,false,true);
						enableButton();
					}
					return;
				}
			}
		}else{
			controlLabel(true,false,false);
			disableButton();
		}
		
	}

	/// <summary>
	/// Restores the close button and the collider that Show switched off.
	/// </summary>
	public void FinishFade(){
		closeButton.SetActive(true);
		GetComponent<Collider>().enabled = true;

	}

	void enableButton(){

		// The collider is toggled along with the visual state so that clicks cannot reach a
		// disabled button.
		rewardButton.collider.enabled = true;
		rewardButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal,true);
		rewardButton.gameObject.GetComponent<UISprite>().spriteName = "anniu";

	}

	void disableButton(){
		rewardButton.collider.enabled = false;
		rewardButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled,true);
		rewardButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
	}

	void falseActivePanel()
	{
		Messenger.Broadcast("CloseGreyBackground");
		gameObject.SetActive(false);
		isActive = false;
		GetComponent<TweenScale>().enabled = false;
		Messenger.Broadcast("CloseMenu");
	}

	/// <summary>
	/// Plays the scale tween in reverse from its beginning. falseActivePanel is added as a
	/// non-one-shot onFinished callback, and Show removes it again.
	/// </summary>
	void FalseActive()
	{
		GetComponent<TweenScale>().PlayReverse();
		GetComponent<TweenScale>().ResetToBeginning();
		GetComponent<TweenScale>().enabled = true;
		EventDelegate.Add(GetComponent<TweenScale>().onFinished, falseActivePanel, false);
	}
}
