/*
 * Drives the equipment panel, in which a snapping horizontal list shows one grid at a time for a
 * chosen item type. Messages open the panel with Show, pick a column with setTableList, and close
 * it with closePanel or FalseActive. MoveToNewEquip jumps the list to the currently equipped item.
 * A trigger collider on the panel detects which grid sits under it. OnTriggerStay makes that
 * grid's item current and updates the buy button, and SnapToEnteredGrid springs the list so the
 * entered grid lands in the first grid's slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewEquipPanel : MonoBehaviour {
	public bool isUsing;
	public	  GameObject  closeButton;
	public	  GameObject[]	equipList = new GameObject[System.Enum.GetNames(typeof(BaseItem.ItemType)).Length];
	public	  GameObject  tableList;
	public	  GameObject  ListGroup;
	
	public	  GameObject  enterGameObject;
	public	  GameObject  exitGameObject;
			  
	public	  UIButton  	buyButton;
	public	  UILabel 	usingLabel;
	public	  UILabel 	confirmLabel;
	public	  UILabel 	lockedLabel;
	public	  UILabel		lockedLvLabel;
	public	  GameObject  MenuPanel;
	public	  GameObject	movePanel;
	/// <summary>
	/// Tracks whether the open-time setup in Show has run since the last close; DisablePanel and
	/// falseActivePanel clear it.
	/// </summary>
	private	  bool		isActive		= false;
	private	  BaseItem	currentItem;
	private  BackgroundItem currentBackgroundItem;
	private	  BaseItemDatabase		itemDB;
	private	  PlayerDatabase			playerDB;
	private	  GamePlayManager			gamePlayManager;
	private bool				isInit;
	private	  bool		isMovingToNEquip;
	
	public	  GameObject stayingObject;
	private	  GameObject tempObject;
	
	void Start () {
		Init();
	}
	
	/// <summary>
	/// Item Panel 初始化
	/// </summary>
	private void Init(){
		// Start can run Init only once per object, and the guard keeps listeners from being
		// registered twice.
		if(isInit){
			return;
		}
		isUsing = false;
		isInit = true;
		//按钮监听
		UIEventListener.Get(closeButton.gameObject).onClick = delegate(GameObject go){
			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
		};
		
		// playerDB is assigned further down in Init, but it is only read when the button is
		// clicked.
		UIEventListener.Get(buyButton.gameObject).onClick = delegate(GameObject go){
			playerDB.UseItem(currentItem.id);
		};
		
		//获取DB数据
		gamePlayManager 		= GamePlayManager.GetInstance();	
		playerDB 				= PlayerDatabase.GetInstance();
		itemDB 					= BaseItemDatabase.GetInstance();
		
		Messenger.AddListener("Pressed",Pressed);
		Messenger.AddListener("pressRelease",pressRelease);
		Messenger.AddListener("falseActive",FalseActive);
		
		// Registered here so that Show can reopen the panel after DisablePanel below has
		// deactivated it.
		Messenger.AddListener("ShowEquipItemPanel",Show);
		
		Messenger.AddListener("MoveToNewEquip",MoveToNewEquip);
		Messenger.AddListener("closePanel",closePanel);
		Messenger.AddListener<int>("sendEquipList",setTableList);
		// The panel starts hidden until a "ShowEquipItemPanel" message arrives.
		DisablePanel();
	}
	
	private void closePanel(){
		if(isActive == true){
			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
		}
	}
	
	void Update(){
		
		// While the user drags, the spring is switched off so it does not pull against the finger.
		if(tableList.GetComponent<UIScrollView>().isDragging == true){
			tableList.GetComponent<SpringPanel>().enabled = false;
		}
	}
	
	private void setTableList(int index){
		// Selects column index as the active list and immediately scrolls it to the equipped item.
		tableList = equipList[index];
		MoveToNewEquip();
	}
	
	private void Pressed(){
		
		if(tableList.GetComponent<UIScrollView>().enabled == false){
			tableList.GetComponent<UIScrollView>().enabled = true;
		}
	}
	
	private void pressRelease(){
		// Momentum checks begin only after the first release, through checkMove.
		tableList.GetComponent<UIScrollView>().onMomentumMove = checkMove;
	}
	
	private void MoveToNewEquip(){
		BaseItem _cBaseItem 	= new BaseItem();
		int 	 _itemTypeValue =0;
		// Columns 1 to 3 map to equip slots 0 to 2. For column 0, _cBaseItem stays a fresh
		// BaseItem and _itemTypeValue stays 0.
		if(tableList == equipList[1]){
			_itemTypeValue 	= 1;
			_cBaseItem 		= BaseItemDatabase.GetInstance().FindItemByID(PlayerDatabase.GetInstance().data.equip[0]);
		}else if(tableList == equipList[2]){
			_itemTypeValue 	= 2;
			_cBaseItem 		= BaseItemDatabase.GetInstance().FindItemByID(PlayerDatabase.GetInstance().data.equip[1]);
		}else if(tableList ==equipList[3]){
			_itemTypeValue 	= 3;
			_cBaseItem 		= BaseItemDatabase.GetInstance().FindItemByID(PlayerDatabase.GetInstance().data.equip[2]);
		}
		
		// Scrolling and the spring are paused so the jump below is not overridden.
		tableList.GetComponent<UIScrollView>().enabled = false;
		isMovingToNEquip = true;
		tableList.GetComponent<SpringPanel>().enabled = false;
		
		float sizeX;
		// Pads the unlock level to three digits to match child names, for example 7 to "007", 25
		// to "025", and 120 unchanged.
		string digits = _cBaseItem.unlockLevel + string.Empty;
		if(digits.Length == 1)		
			digits =  "00" + digits;
		else if(digits.Length == 2)
			digits = "0" + digits;
		
		// The offset that moves the named child onto the x of the column's first grid. For
		// example, a first grid at 0 and a child at 300 give -300.
		sizeX = ListGroup.GetComponent<UINewEquipList>().gridList[_itemTypeValue][0].transform.localPosition.x - tableList.transform.GetChild(0).FindChild(digits).gameObject.transform.localPosition.x;
		
		Vector3 _localPosition = tableList.transform.localPosition;
		_localPosition.x = sizeX;
		tableList.transform.localPosition = _localPosition;
		// The clip offset is set to the negated position, so the clip region stays fixed on screen
		// while the content shifts.
		Vector2 _clipOffset = (Vector2)tableList.transform.localPosition;
		float temp = _clipOffset.x;
		_clipOffset.x = temp*-1;
		tableList.GetComponent<UIPanel>().clipOffset = _clipOffset;
		
		GetComponent<UIPanel>().Invalidate(true);
	}
	
	private
	void	checkMove(){
		Vector3 _vector = tableList.GetComponent<UIScrollView>().currentMomentum;
		// Snaps only when momentum has almost died out but is not zero and no drag is active. For
		// example, 0.05 snaps, while 0 or 0.5 does not.
		if(Mathf.Abs(_vector.x)<=0.1f)
			if(tableList.GetComponent<UIScrollView>().currentMomentum.x!=0&&tableList.GetComponent<UIScrollView>().isDragging!=true){
				SnapToEnteredGrid();
			}
	}
	
	private void DisablePanel(){
		isUsing = false;
		gameObject.SetActive(false);
		isActive = false;
		// Re-enables the slide tween on movePanel as the panel hides.
		movePanel.GetComponent<TweenPosition>().enabled = true;
	}
	
	void OnTriggerEnter(Collider other){
		
		// Only objects tagged "equipTag" count as list grids; other colliders are ignored.
		if(other.gameObject.tag.Equals("equipTag")){
			enterGameObject = other.gameObject;
			
		}
	}
	
	void OnTriggerExit(Collider other){
		
		if(other.gameObject.tag.Equals("equipTag")){
			exitGameObject  = other.gameObject;
		}
	}
	
	/// <summary>
	/// This runs every frame while a grid overlaps the panel collider. The overlapping grid becomes
	/// currentItem, and the button is refreshed each time.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(other.gameObject.tag.Equals("equipTag")){
			stayingObject = other.gameObject;
			currentItem		= other.gameObject.GetComponent<UINewEquipGrid>().currentItem;
			changeButtonValue();
			if(tableList.GetComponent<UIScrollView>().isDragging == false ){
				// A snap starts only when the list is at rest away from the spring target.
				if(tableList.transform.localPosition.x != tableList.GetComponent<SpringPanel>().target.x){
					SnapToEnteredGrid();
				}
			}
		}
	}
	
	private void SnapToEnteredGrid(){
		if(enterGameObject != null){
			if(tempObject !=null ){
				if(!tempObject.Equals(enterGameObject)){
					// The target puts the entered grid where the first grid of the table sits. For
					// example, a first grid at 0 and an entered grid at 400 give a target of -400.
					tableList.GetComponent<SpringPanel>().target.x = tableList.transform.GetChild(0).transform.GetChild(0).transform.localPosition.x - enterGameObject.transform.localPosition.x;
					tempObject = enterGameObject;
					tableList.GetComponent<SpringPanel>().enabled = true;
				}
			}else{
				tableList.GetComponent<SpringPanel>().target.x = tableList.transform.GetChild(0).transform.GetChild(0).transform.localPosition.x - enterGameObject.transform.localPosition.x;
				tableList.GetComponent<SpringPanel>().enabled = true;
			}
		}
	}
	
	private void Show(){
		
		// Undoes any reverse scale left over from FalseActive and drops the close callback it
		// added, so the panel opens at full size.
		GetComponent<TweenScale>().enabled = false;
		transform.localScale = new Vector3(1,1,1);
		if(GetComponent<TweenScale>().onFinished.Count >0){
			GetComponent<TweenScale>().onFinished.RemoveAt(0);
		}
		
		isUsing = true;
		// The collider stays off until FinishFade, so no grid is picked during the slide-in.
		GetComponent<Collider>().enabled = false;
		Messenger.Broadcast("MenuFadeOut");
		if(isActive == false){
			isActive = true;
			
			// movePanel slides in from 1000 units left to its rest position.
			movePanel.GetComponent<TweenPosition>().from = new Vector3(-1000f,0f,0f);
			movePanel.GetComponent<TweenPosition>().to = new Vector3(0f,0f,0f);
			movePanel.GetComponent<TweenPosition>().ResetToBeginning();
			movePanel.GetComponent<TweenPosition>().enabled = true;
			
			closeButton.SetActive(false);
			
		   	// Rebuilds both lists from scratch. Every item whose unlockLevel is at or below
		   	// tapLevel counts as unlocked and owned with amount 1. For example, at tapLevel 12 an
		   	// item needing 5 is added and one needing 20 is not.
		   	PlayerDatabase.GetInstance().data.unlockItemID = new List<int>();
			PlayerDatabase.GetInstance().data.ownItem = new List<ItemSlot>();
			for(int i=0;i<BaseItemDatabase.GetInstance().data.Count;i++){
				if(PlayerDatabase.GetInstance().data.tapLevel>=BaseItemDatabase.GetInstance().data[i].unlockLevel){
					PlayerDatabase.GetInstance().data.unlockItemID.Add(BaseItemDatabase.GetInstance().data[i].id);
					ItemSlot	slot = new ItemSlot();
					slot.amount = 1;
					slot.baseItemID =BaseItemDatabase.GetInstance().data[i].id;
					PlayerDatabase.GetInstance().data.ownItem.Add(slot);
				}
			}
		}
		
		gameObject.SetActive(true);
		MoveToNewEquip();
	}
	
	private	 void	labelControl(bool confirmLabelEnable, bool usingLabelEnable, bool lockedLabelEnabel){
		confirmLabel.enabled 	= confirmLabelEnable;
		usingLabel.enabled 		= usingLabelEnable;
		lockedLabel.enabled 	= lockedLabelEnabel;
		// The level label is shown and hidden together with the locked label.
		lockedLvLabel.enabled	= lockedLabelEnabel;
	}
	
	private  void	changeButtonValue(){
		// Three outcomes: locked shows the required level with a disabled button, owned and
		// equipped shows the using label with a disabled button, and owned but not equipped shows
		// confirm with an enabled button. An unlocked item missing from ownItem leaves the
		// previous state.
		if(playerDB.data.unlockItemID.Contains(currentItem.id)){
			for(int i=0;i<playerDB.data.ownItem.Count;i++){
				if(playerDB.data.ownItem[i].baseItemID==currentItem.id){
					labelControl(true,false,false);
					buyButton.collider.enabled						= true;
					buyButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal,true);
					buyButton.gameObject.GetComponent<UISprite>().spriteName = "anniu";
					// Scans all equip slots, so an item equipped in any slot counts as in use.
					for(int x=0;x<playerDB.data.equip.Length;x++){
						if(currentItem.id==playerDB.data.equip[x]){
							labelControl(false,true,false);
							buyButton.collider.enabled					= false;
							buyButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
							buyButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
							break;
						}
					}
					break;
				}
			}
		}else{
			lockedLvLabel.text	= currentItem.unlockLevel+string.Empty;
			labelControl(false,false,true);
			buyButton.collider.enabled						= false;
			buyButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
			buyButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
		}
	}
	
	void OnEnable(){
		// Each time the panel is activated the button starts disabled, until a grid enters the
		// trigger.
		buyButton.collider.enabled						= false;
		buyButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
		buyButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
	}
	
	/// <summary>
	/// Restores what Show held back during the slide-in: the close button, a panel redraw, and the
	/// trigger collider.
	/// </summary>
	public	void	FinishFade(){
		closeButton.SetActive(true);
		GetComponent<UIPanel>().Invalidate(true);
		GetComponent<Collider>().enabled	= true;
	}
	
	private void falseActivePanel(){
		Messenger.Broadcast("CloseGreyBackground");
		gameObject.SetActive(false);
		isUsing = false;
		isActive = false;
		GetComponent<TweenScale>().enabled = false;
		// Shuts both the grey background and the menu, not only this panel.
		Messenger.Broadcast("CloseMenu");
	}
	
	private	 void	FalseActive(){
		if(isUsing == true){
			// Runs the scale tween backward from its start. falseActivePanel then hides the panel
			// when it finishes.
			GetComponent<TweenScale>().PlayReverse();
			GetComponent<TweenScale>().ResetToBeginning();
			GetComponent<TweenScale>().enabled = true;
			// Added as a persistent callback; Show removes the first entry when the panel reopens.
			EventDelegate.Add(GetComponent<TweenScale>().onFinished,falseActivePanel,false);
		}
	}
}
