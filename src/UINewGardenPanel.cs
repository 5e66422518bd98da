/*
 * Drives the garden panel: a horizontally scrolling list of chestnut grids, plus a frame that
 * shows the owned amount and rarity stars of the grid under the panel's trigger collider.
 * Messenger broadcasts open, close and steer it. Show slides it in and jumps the list to a
 * chestnut, while Pressed and pressRelease pass control between the user's drag and the snap
 * logic. The isMovingToCN flag stops snapping while code is moving the list, and only pressRelease
 * clears it. SpringPanel on tableList performs every animated scroll, its target x set so the
 * chosen grid lands where gridObjectList[0] sits at rest.
 */
using System;
using System.Timers;
using UnityEngine;

public class UINewGardenPanel : MonoBehaviour
{
	#region [UnityEditor give]
	/// <summary>
	/// Set true by Show and false on close; FalseActive plays the closing tween only while it is
	/// true.
	/// </summary>
	public bool isUsing = false;
	public GameObject closeButton;
	public GameObject MenuPanel;
	public GameObject[] stars;
	public GameObject Quantity;
	public GameObject frame;
	public UISprite background;
	public GameObject enterGameObject;
	public GameObject exitGameObject;
	public GameObject tableList;
	public GameObject handbookList;
	public GameObject itemList;
	public GameObject listbutton;
	public GameObject handbooklistbutton;
	public GameObject movePanel;
	#endregion

	decimal currentcost;
	private PlayerDatabase playerDB;
	private Chestnut currentItem;
	bool isInit;	//call start or not
	bool isActive = false; //this panel is be open or not
	/// <summary>
	/// True while code is moving the list to a chosen chestnut; checkMove and SnapToEnteredGrid do
	/// nothing while it is set, and only pressRelease clears it.
	/// </summary>
	bool isMovingToCN = false;
	public GameObject stayingObject;
	/// <summary>
	/// Last grid SnapToEnteredGrid aimed at, used to avoid retargeting the spring at the same grid.
	/// </summary>
	GameObject tempObject;
	
	void Start ()
	{
		Init ();
	}

	private void Init ()
	{
		// Keeps the Messenger listeners from being registered twice.
		if (isInit) {
			return;
		}
		playerDB = PlayerDatabase.GetInstance();
		isInit = true;
		isUsing = false;

		UIEventListener.Get (closeButton.gameObject).onClick = delegate(GameObject go) {
			Messenger.Broadcast ("MenuFadeIn");
			DisablePanel ();
		};

		Messenger.AddListener ("pressRelease", pressRelease);
		Messenger.AddListener ("ShowGardenPanel", Show);
		Messenger.AddListener ("falseActive", FalseActive);


		Messenger.AddListener ("GardenHandbook", GardenHandbook);
		Messenger.AddListener ("GardenList", GardenList);
		Messenger.AddListener<Chestnut > ("GardenListAndTarget", GardenListAndTarget);
		Messenger.AddListener<Chestnut > ("MoveToNewChestNut", MoveToNewChestNut);

		Messenger.AddListener ("pressed", Pressed);
		Messenger.AddListener ("closePanel", closePanel);

		// The panel starts hidden, but its listeners stay registered, so a later ShowGardenPanel
		// broadcast can reactivate it.
		DisablePanel ();
		movePanel.GetComponent<TweenPosition> ().enabled = false;

	}

	private void closePanel ()
	{
		if (isActive == true) {
			Messenger.Broadcast ("MenuFadeIn");
			DisablePanel ();
		}
	}
	
	private void Pressed ()
	{
		// MoveToNewChestNut turns the scroll view off; the first press turns dragging back on.
		if (!tableList.GetComponent<UIScrollView> ().enabled) {
			tableList.GetComponent<UIScrollView> ().enabled = true;
		}
	}
	
	private void pressRelease ()
	{
		isMovingToCN = false;
		// Installs checkMove as the momentum callback, so snapping is considered as the user's
		// fling slows.
		tableList.GetComponent<UIScrollView> ().onMomentumMove = checkMove;
	}
	
	private void checkMove ()
	{
		if (!isMovingToCN) {
			Vector3 momentum = tableList.GetComponent<UIScrollView> ().currentMomentum;
			// Snaps only when horizontal momentum has nearly died out (for example 0.05) but is
			// not exactly zero, and the user is no longer dragging.
			if (Mathf.Abs (momentum.x) <= 0.1F) {
				if (tableList.GetComponent<UIScrollView> ().currentMomentum.x != 0 && !tableList.GetComponent<UIScrollView> ().isDragging) {
					SnapToEnteredGrid ();
				}
			}
		}
	}

	private void GardenHandbook ()
	{
		frame.SetActive (false);
		tableList.SetActive (false);
		handbookList.SetActive (true);
		listbutton.SetActive (false);
		handbooklistbutton.SetActive (true);
		GetComponent<Collider> ().enabled = false;//the background collider
	}
	
	private void GardenList ()
	{
		frame.SetActive (true);
		tableList.SetActive (true);
		handbookList.SetActive (false);
		listbutton.SetActive (true);
		handbooklistbutton.SetActive (false);
	}

	void GardenListAndTarget (Chestnut curNut)
	{
		tableList.SetActive (true);
		frame.SetActive (true);

		//initialize the frame value
		String haveText = LanguageDatabase.GetInstance().getLabelTextSet(11,2);
		// The code treats chestnut ids as starting at 1: id - 1 indexes chestRecord here and
		// gridObjectList below.
		Quantity.GetComponent<UILabel>().text = haveText+GamePlayManager.GetInstance().formatGold((decimal)PlayerDatabase.GetInstance().data.chestRecord[curNut.id - 1].amount);

		for (int i = 0; i < stars.Length; i++) {
			if (curNut.rarity > i) {
				stars [i].SetActive (true);
			} else {
				stars [i].SetActive (false);
			}
		}

		//change side panel and button
		handbookList.SetActive (false);	
		listbutton.SetActive (true);
		handbooklistbutton.SetActive (false);
		GetComponent<Collider> ().enabled = false;

		isMovingToCN = true;
		float currentX = tableList.GetComponent<UINewGardenList> ().gridObjectList [0].transform.localPosition.x;
		float targetX = tableList.GetComponent<UINewGardenList> ().gridObjectList [curNut.id - 1].transform.localPosition.x;
		// Offset that brings the chosen grid to the first grid's resting place: first grid at x=0
		// and chosen grid at x=600 give a target of -600.
		tableList.GetComponent<SpringPanel> ().target.x = currentX - targetX;
		tableList.GetComponent<SpringPanel> ().enabled = true;

	}

	void MoveToNewChestNut (Chestnut curNut)
	{
		// Jumps at once instead of springing; the scroll view and spring are switched off so
		// neither pulls the list back before the next press.
		tableList.GetComponent<UIScrollView>().enabled = false;
		isMovingToCN = true;
		tableList.GetComponent<SpringPanel>().enabled =false;
		float currentX = tableList.GetComponent<UINewGardenList>().gridObjectList[0].transform.localPosition.x;
		float targetX = tableList.GetComponent<UINewGardenList>().gridObjectList[curNut.id-1].transform.localPosition.x;
		float target = currentX - targetX;
		Vector3 goTarget = tableList.transform.localPosition;
		goTarget.x = target;
		tableList.transform.localPosition = goTarget;
		Vector2 offset = tableList.transform.localPosition;
		float tempX = offset.x;
		offset.x =tempX*(-1);
		// clipOffset is the negated position, so the clipped view moves opposite to the panel and
		// the chosen grid stays visible; position -600 gives clipOffset x 600.
		tableList.GetComponent<UIPanel>().clipOffset = offset;
		// Forces a rebuild so the jump shows immediately.
		GetComponent<UIPanel>().Invalidate(true);
	}
	
	void Update ()
	{
		// Stops the spring while the user drags, so the two do not fight over the list position.
		if (tableList.GetComponent<UIScrollView> ().isDragging == true) {
			tableList.GetComponent<SpringPanel> ().enabled = false;
		}
	}
	
	void FixedUpdate ()
	{//check the animation is finish or not
		// Re-enables the background collider only once the spring has stopped, list mode is
		// showing and the slide-in tween has ended; GardenHandbook, GardenListAndTarget and Show
		// switch it off.
		if (tableList.GetComponent<SpringPanel> ().enabled == false && listbutton.activeSelf == true &&
			movePanel.GetComponent<TweenPosition>().enabled == false) {
			GetComponent<Collider>().enabled = true;
		}
	}

	private void Show ()
	{
		// Cancels any half-run closing tween and restores full scale, then drops the first
		// onFinished callback, which FalseActive may have queued to hide the panel.
		tableList.GetComponent<UIScrollView>().enabled = false;
		this.GetComponent<TweenScale> ().enabled = false;
		transform.localScale = new Vector3 (1, 1, 1);
		if (GetComponent<TweenScale> ().onFinished.Count > 0) {
			GetComponent<TweenScale> ().onFinished.RemoveAt (0);
		}
		GetComponent<Collider> ().enabled = false;
		Messenger.Broadcast ("MenuFadeOut");
		tableList.SetActive (true);
		GardenList();

		// The slide-in from x=-1000 runs only on the first Show after a close; the close button
		// stays hidden until FinishFade.
		if (isActive == false) {
			isActive = true;
			movePanel.GetComponent<TweenPosition>().from = new Vector3(-1000,0,0);
			movePanel.GetComponent<TweenPosition>().to = new Vector3(0,0,0);
			movePanel.GetComponent<TweenPosition>().ResetToBeginning();
			movePanel.GetComponent<TweenPosition>().enabled = true;

			closeButton.SetActive(false);
			
		}
		
		isUsing = true;

		//center to biggest chestnut which is you can use
		if(playerDB.data.ownHandbookID.Count > 0){
			MoveToNewChestNut(ChestnutDatabase.GetInstance().FindItemByID(playerDB.data.ownHandbookID[playerDB.data.ownHandbookID.Count-1]));
		}else{
			MoveToNewChestNut(ChestnutDatabase.GetInstance().FindItemByID(1));
		}


		this.gameObject.SetActive (true);
	}

	public void FinishFade(){
		closeButton.SetActive(true);

		GetComponent<UIPanel>().Invalidate(true);
		GetComponent<Collider>().enabled = true;
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Grids without the gardenlvTag tag are ignored; locked grids, whose icon is "unknown",
		// are not animated.
		if (other.gameObject.tag.Equals ("gardenlvTag")) {
			enterGameObject = other.gameObject;
			if(other.gameObject.GetComponent<UINewGardenChestnutGrid>().icon.spriteName != "unknown"){
				other.gameObject.GetComponent<UINewGardenChestnutGrid>().Animation();
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag.Equals ("gardenlvTag")) {
			exitGameObject = other.gameObject;
			other.gameObject.GetComponent<UINewGardenChestnutGrid>().StopAnimation();
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag.Equals ("gardenlvTag")) {
			stayingObject = other.gameObject;
			currentItem = other.gameObject.GetComponent<UINewGardenChestnutGrid> ().chestnut;
			// Runs on every physics step the grid stays inside, so the frame follows whichever
			// grid is under the collider.
			ChangeFrameValue ();

			if (!tableList.GetComponent<UIScrollView>().isDragging) {
				// Snaps once the user has let go and the list is not already at the spring target.
				if (tableList.transform.localPosition.x != tableList.GetComponent<SpringPanel> ().target.x) {
					SnapToEnteredGrid ();
				}
			}
		}
	}
	
	private void SnapToEnteredGrid ()
	{
		// Targets the spring so enterGameObject lands at the first grid's resting x. Does nothing
		// while isMovingToCN is set; if tempObject already holds a grid, it retargets only for a
		// different one.
		if (!isMovingToCN) {
			if (tempObject != null) {
				if (!tempObject.Equals (enterGameObject)) {
					tableList.GetComponent<SpringPanel> ().target.x = tableList.GetComponent<UINewGardenList> ().gridObjectList [0].transform.localPosition.x - enterGameObject.transform.localPosition.x;
					tempObject = enterGameObject;
					tableList.GetComponent<SpringPanel> ().enabled = true;
				}
			} else {
				tableList.GetComponent<SpringPanel> ().target.x = tableList.GetComponent<UINewGardenList> ().gridObjectList [0].transform.localPosition.x - enterGameObject.transform.localPosition.x;
				tableList.GetComponent<SpringPanel> ().enabled = true;
			}
			
		}
	}

	private void ChangeFrameValue ()
	{
		String haveText = LanguageDatabase.GetInstance().getLabelTextSet(11,2);
		Quantity.GetComponent<UILabel>().text = haveText+GamePlayManager.GetInstance().formatGold((decimal)PlayerDatabase.GetInstance().data.chestRecord[currentItem.id - 1].amount);
		
		// Rarity N shows the first N stars and hides the rest; with rarity 3 and five stars, stars
		// 0 to 2 show.
		for (int i = 0; i < stars.Length; i++) {
			if (currentItem.rarity > i) {
				stars [i].SetActive (true);
			} else {
				stars [i].SetActive (false);
			}
		}
	}
	
	private void DisablePanel ()
	{
		isUsing = false;
		// Hides at once with no tween; the close button and closePanel broadcast MenuFadeIn before
		// calling it.
		gameObject.SetActive (false);
		isActive = false;
	}
	
	private void falseActivePanel ()
	{		
		// Runs when the reverse scale tween started by FalseActive ends; hides the panel and asks
		// the grey background and menu to close.
		Messenger.Broadcast ("CloseGreyBackground");
		gameObject.SetActive (false);
		isUsing = false;
		isActive = false;
		GetComponent<TweenScale> ().enabled = false;
		Messenger.Broadcast ("CloseMenu");
	}
	
	private void FalseActive ()
	{
		// Only an open panel plays the shrinking tween; falseActivePanel is queued on its finish,
		// and Show removes it if the panel is reopened first.
		if (isUsing) {
			GetComponent<TweenScale> ().PlayReverse ();
			GetComponent<TweenScale> ().ResetToBeginning ();
			GetComponent<TweenScale> ().enabled = true;
			EventDelegate.Add (GetComponent<TweenScale> ().onFinished, this.falseActivePanel);
		}
	}
}
