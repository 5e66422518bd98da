/*
 * A style and background picker. A horizontally scrolling list snaps so that one item sits inside
 * this object's trigger collider, and the buttons show whether that item is in use, can be
 * applied, or is locked. Show rebuilds the player's unlock lists from tapLevel and jumps the list
 * to the item in use. The trigger callbacks record the item under the collider and start a
 * SpringPanel snap toward it. The "sendStyleList" message switches between the style list and the
 * background list. The confirm button applies the current item through PlayerDatabase, according
 * to itemType.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStylePanel : MonoBehaviour {

    /// <summary>
    /// Set true by Show and false on close. FalseActive only runs the shrink animation while this
    /// is true.
    /// </summary>
    public bool isUsing = false;
    
    public GameObject closeButton;
    
    public GameObject MenuPanel;

    public GameObject movePanel;

    /// <summary>
    /// Filled in by the trigger callbacks. SnapToEnteredGrid uses the last entered item as its snap
    /// target.
    /// </summary>
    public GameObject enterGameObject;
    public GameObject exitGameObject;

    public GameObject tableList;
	public GameObject styleList;
	public GameObject backgroundList;
	
    public GameObject ListGroup;

    public UIButton buyButton;
    public GameObject buttonObject;
    public GameObject usingObject;
    public GameObject confirmObject;
	public GameObject lockedObject;

    public UILabel buttonLabel;
	public UILabel lockedLvLabel;

    PlayerDatabase playerDB;
    GamePlayManager gamePlayManager;

    BackgroundItem currentBackgroundItem;
    NewStyleItem currentItem;
	
    bool isInit;

	bool isActive;
	
	/// <summary>
	/// Chooses what the confirm button does. The two change*Value methods set it from the kind of
	/// item last under the trigger.
	/// </summary>
	public enum ItemType
	{
		Style = 0,
		Background = 1
	}
	
	public ItemType itemType;
    bool isMovingToNS;
    /// <summary>
    /// The background in use and its child name, padded to three digits. OnTriggerStay uses them to
    /// spot that item.
    /// </summary>
    BackgroundItem tempBg;
    string tempBGStr;
	public GameObject stayingObject;
	GameObject tempObject;

    // Use this for initialization
    void Start () 
	{
        Init();
    }
	
	/// <summary>
	/// Runs once. The click handlers read playerDB only when clicked, so fetching it after they are
	/// registered is fine.
	/// </summary>
	void Init()
	{
		if(isInit)
			return;

        isUsing = false;
		isInit = true;
		
		Messenger.AddListener ("ShowStylingPanel", Show);
        Messenger.AddListener("pressRelease", pressRelease);
        Messenger.AddListener("Pressed", Pressed);
        Messenger.AddListener("falseActive", FalseActive);
		Messenger.AddListener ("closePanel", closePanel);
        Messenger.AddListener<int>("sendStyleList", setTableList);
        UIEventListener.Get(closeButton.gameObject).onClick = delegate(GameObject go) {
            Messenger.Broadcast("MenuFadeIn");
            DisablePanel();
        };

        UIEventListener.Get(confirmObject).onClick = delegate(GameObject go)
        {
			if(itemType == ItemType.Style)
			{
            	playerDB.ChangeStyle(currentItem.id);
			}
			else if(itemType == ItemType.Background)
			{
				playerDB.UpdateBackgroundView(currentBackgroundItem);
			}
        };

        UIEventListener.Get(buyButton.gameObject).onClick = delegate(GameObject go)
        {
            playerDB.BuyStyle(currentItem.id);          
        };

		gamePlayManager = GamePlayManager.GetInstance ();
        playerDB = PlayerDatabase.GetInstance();
        
		// DisablePanel turns the slide tween on, and the next line turns it off again, so the
		// panel starts hidden and still.
		DisablePanel();
        movePanel.GetComponent<TweenPosition>().enabled = false;
    }
	
	void closePanel()
	{
		if(isActive)
		{
			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
		}
		
	}

    /// <summary>
    /// Turns off the snapping spring while the finger drags, so it doesn't pull against the drag.
    /// </summary>
    void Update()
    {
        if(tableList.GetComponent<UIScrollView>().isDragging)
        {
            tableList.GetComponent<SpringPanel>().enabled = false;
        }
    }

    /// <summary>
    /// Turns the scroll view back on after MoveToNewStyle turned it off.
    /// </summary>
    void Pressed()
    {
        if (!tableList.GetComponent<UIScrollView>().enabled)
        {
            tableList.GetComponent<UIScrollView>().enabled = true;
        }
      
    }

    /// <summary>
    /// From now on, the scroll view's momentum callback is checkMove.
    /// </summary>
    void pressRelease()
    {        
        tableList.GetComponent<UIScrollView>().onMomentumMove = checkMove;
    }

    /// <summary>
    /// Snaps only when momentum has almost died out and the list is not being dragged. For example,
    /// 0.05 snaps, 0.3 waits for more frames, and exactly 0 never snaps here.
    /// </summary>
    void checkMove()
    {   
        if (Mathf.Abs(tableList.GetComponent<UIScrollView>().currentMomentum.x) <= 0.1f) 
        {
            if (tableList.GetComponent<UIScrollView>().currentMomentum.x != 0 && !tableList.GetComponent<UIScrollView>().isDragging)
            {                
				SnapToEnteredGrid();
            }
        }
    }

    /// <summary>
    /// Jumps the list at once, with no spring, so the item in use sits where the first grid item
    /// would be. Scrolling stays off until Pressed or OnTriggerStay turns it back on.
    /// </summary>
    void MoveToNewStyle()
    {
        NewStyleItem tempItem = new NewStyleItem();
		
		//Back Ground = -1
		//NewStyle = 1
		int StyleType = 0;
		
		if(tableList == styleList)//NewStyle
		{
			StyleType = 1;
            tempItem = NewStyleDatabase.GetInstance().FindItemByID(PlayerDatabase.GetInstance().data.StyleInUse);
		}
		else if(tableList == backgroundList)//background
		{
			//Back Ground = -1
			StyleType = -1;
		}
		
        tableList.GetComponent<UIScrollView> ().enabled = false;
        isMovingToNS = true;
        tableList.GetComponent<SpringPanel>().enabled = false;
        
		
		float PosX = 0;
		if(StyleType != -1)
		{
			// Children are named by unlock level padded to three digits. For example, 7 becomes
			// "007", 42 becomes "042", and 120 stays "120".
			string name = tempItem.unlockLevel + "";
			if(name.Length == 1)
			{
				name = "00" + name;
			}
			else if(name.Length == 2)
			{
				name = "0" + name;
			}
			
			// This is the offset between the first grid item and the target child. For example,
			// with the first item at x 0 and the target at 600, the list moves to -600.
			PosX = ListGroup.GetComponent<NewStyleList>().gridObjectList[0].transform.localPosition.x - 
				tableList.transform.GetChild(0).FindChild(name).gameObject.transform.localPosition.x;
		}
		else
		{
			tempBg = PlayerShopDatabase.GetInstance().FindItemByID(PlayerDatabase.GetInstance().data.BackgroundInUse);
			tempBGStr = tempBg.unlockLevel + "";
			
			if(tempBGStr.Length == 1)
			{
				tempBGStr = "00" + tempBGStr;
			}
			else if(tempBGStr.Length == 2)
			{
				tempBGStr = "0" + tempBGStr;
			}
			
			PosX = ListGroup.GetComponent<NewStyleList>().backgroundGridList[0].transform.localPosition.x - 
				tableList.transform.GetChild(0).FindChild(tempBGStr).gameObject.transform.localPosition.x;
		}
		
	    Vector3 TempV = tableList.transform.localPosition;
        TempV.x = PosX;
        tableList.transform.localPosition = TempV;
        
        // The clip offset is set to the negated position, so the visible clip area stays on screen
        // while the panel moves.
        Vector2 tempOffset = tableList.transform.localPosition;
        float tempX = tempOffset.x;
        tempOffset.x = tempX * -1;
        tableList.GetComponent<UIPanel>().clipOffset = tempOffset;
        GetComponent<UIPanel>().Invalidate(true);
    }
	
	void setTableList(int index)
	{
		// An index of 1 picks backgrounds, and any other value picks styles. The list then
		// re-centres on the item in use.
		if(index == 1)
		{
			tableList = backgroundList;
		}
		else
		{
			tableList = styleList;
		}
		MoveToNewStyle();
	}
	
	void Show()
	{
		this.GetComponent<TweenScale>().enabled = false;
		this.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		if(this.GetComponent<TweenScale>().onFinished.Count > 0)
		this.GetComponent<TweenScale>().onFinished.RemoveAt(0);
		
		isUsing = true;
		// The collider stays off until FinishFade, so no trigger or snap runs while the panel
		// slides in.
		collider.enabled = false;
		
		Messenger.Broadcast("MenuFadeOut");
		if(!isActive)
		{
			
			isActive = true;
			
			movePanel.GetComponent<TweenPosition>().from = new Vector3(-1000.0f, 0.0f, 0.0f);
			movePanel.GetComponent<TweenPosition>().to = new Vector3(0.0f,0.0f,0.0f);
			movePanel.GetComponent<TweenPosition>().ResetToBeginning();
			movePanel.GetComponent<TweenPosition>().enabled = true;
						
			closeButton.SetActive(false);
			
			// Unlocks are rebuilt only when opening from the inactive state. A style is unlocked
			// when tapLevel ≥ its unlockLevel.
			PlayerDatabase.GetInstance().data.unlockStyle = new List<int>();
			for(int i=0; i< NewStyleDatabase.GetInstance().data.Count; i++)
	        {
	            if(PlayerDatabase.GetInstance().data.tapLevel >= NewStyleDatabase.GetInstance().data[i].unlockLevel)
	                PlayerDatabase.GetInstance().data.unlockStyle.Add(NewStyleDatabase.GetInstance().data[i].id);
	        }
		
			PlayerDatabase.GetInstance().data.unlockBackground = new List<int>();
			PlayerDatabase.GetInstance().data.ownBackground = new List<int>();
			// Every unlocked background is also listed as owned. For example, with tapLevel 5 and
			// levels 1, 5 and 10, the first two go into both lists.
			for(int i=0; i < PlayerShopDatabase.GetInstance().data.Count; i++)
			{
				if(PlayerDatabase.GetInstance().data.tapLevel >= PlayerShopDatabase.GetInstance().data[i].unlockLevel)
				{
					PlayerDatabase.GetInstance().data.unlockBackground.Add(PlayerShopDatabase.GetInstance().data[i].id);
					PlayerDatabase.GetInstance().data.ownBackground.Add(PlayerShopDatabase.GetInstance().data[i].id);
				}
			}
		}
		// Runs on every show, so the list always opens on the item in use.
		MoveToNewStyle();
		
        gameObject.SetActive(true);
	}
	
	public void FinishFade()
	{
		closeButton.SetActive(true);
		this.GetComponent<UIPanel>().Invalidate(true);
		
		collider.enabled = true;
	}
	
	void DisablePanel()
	{
		isUsing = false;
		gameObject.SetActive(false);
		isActive = false;
		// The slide tween is left enabled while the panel is hidden.
		movePanel.GetComponent<TweenPosition>().enabled = true;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("NewStyleTag")
			|| other.gameObject.tag.Equals("playerShopTag"))
        {
            enterGameObject = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {		
        if (other.gameObject.tag.Equals("NewStyleTag")
			|| other.gameObject.tag.Equals("playerShopTag"))
        {
            exitGameObject = other.gameObject;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // While the background in use sits in the trigger, scrolling is turned back on.
        if (tempBg != null && tableList == backgroundList && other.gameObject.Equals(tableList.transform.GetChild(0).FindChild(tempBGStr).gameObject))
        {
            if (!tableList.GetComponent<UIScrollView>().enabled)
            {
                tableList.GetComponent<UIScrollView>().enabled = true;
            }
        }
		
		
        // Runs every frame an item stays in the trigger. It refreshes the buttons, and when not
        // dragging it snaps again if the list has not reached the spring target.
        if (other.gameObject.tag.Equals("NewStyleTag"))
        {
			stayingObject = other.gameObject;
            currentItem = other.gameObject.GetComponent<UINewStyleGrid>().newStyleItem;
            changeButtonValue();
			
            if (!tableList.GetComponent<UIScrollView>().isDragging)
            {				
				if(tableList.transform.localPosition.x != tableList.GetComponent<SpringPanel>().target.x)
				{
					SnapToEnteredGrid();
				}
            }
        }

        if (other.gameObject.tag.Equals("playerShopTag"))
        {
			stayingObject = other.gameObject;
            currentBackgroundItem = other.gameObject.GetComponent<UIPlayerShopGrid>().currentItem;
            changeBackgoundButtonValue();
			
            if (!tableList.GetComponent<UIScrollView>().isDragging)
            {
				if(tableList.transform.localPosition.x != tableList.GetComponent<SpringPanel>().target.x)
				{
					SnapToEnteredGrid();
				}
            }
        }
    }

    /// <summary>
    /// Each call in this class turns on one of confirm, using or locked and turns off the others,
    /// including buttonObject. "LanguageChange" goes out only when locked is shown and a style item
    /// has already been recorded.
    /// </summary>
    void labelControl(bool buttonLabelEnable, bool confirmLabelEnable, bool usingLabelEnable, bool lockedLabelEnabel)
    {
        confirmObject.SetActive(confirmLabelEnable);
        buttonObject.SetActive(buttonLabelEnable);
        usingObject.SetActive(usingLabelEnable);
		lockedObject.SetActive(lockedLabelEnabel);
        if (currentItem != null)
        {
            if (lockedLabelEnabel)
            {
				Messenger.Broadcast("LanguageChange");
            }
        }
    }

	/// <summary>
	/// By default, an enabled panel shows "in use".
	/// </summary>
	void OnEnable() 
	{
       labelControl(false, false, true, false);
	}

    /// <summary>
    /// A style that is not unlocked shows its unlock level. An unlocked style shows "in use" when
    /// it is the current style, and confirm otherwise.
    /// </summary>
    void changeButtonValue()
    {
		
		itemType = ItemType.Style;
		
        if (playerDB.data.unlockStyle.Contains(currentItem.id))
        {
            if (currentItem.id == playerDB.data.StyleInUse)
            {                    
                labelControl(false, false, true, false);
            }
            else 
            {                    
                labelControl(false, true, false, false);
            }
        }
        else 
        {
            lockedLvLabel.text = currentItem.unlockLevel + "";
            labelControl(false, false, false, true);
        }
    }

    void changeBackgoundButtonValue()
    {
		itemType = ItemType.Background;
		
        if (playerDB.data.unlockBackground.Contains(currentBackgroundItem.id))
        {
            // An owned background shows confirm with an active buy button. The one in use
            // overrides this to "in use" with a disabled button. An unlocked background that is
            // not in ownBackground matches nothing, so the previous state stays.
            for (int i = 0; i < playerDB.data.ownBackground.Count; i++)
            {
                if (currentBackgroundItem.id == playerDB.data.ownBackground[i])
                {
                    labelControl(false, true, false, false);
                    buyButton.collider.enabled = true;
                    buyButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                    buyButton.gameObject.GetComponent<UISprite>().spriteName = "anniu";
                    if (currentBackgroundItem.id == playerDB.data.BackgroundInUse)
                    {
                        labelControl(false, false, true, false);
                        buyButton.collider.enabled = false;
                        buyButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
                        buyButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
                        break;
                    }
                    break;
                }
            }
        }
        else
        {
            lockedLvLabel.text = currentBackgroundItem.unlockLevel + "";
            labelControl(false, false, false, true);
            buyButton.collider.enabled = false;
            buyButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            buyButton.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
        }
    }

    /// <summary>
    /// Uses the same offset as MoveToNewStyle: first child x minus entered item x. Turning the
    /// SpringPanel on animates the list there. Nothing happens until an item has entered the
    /// trigger.
    /// </summary>
    void SnapToEnteredGrid()
    {	
        if (enterGameObject != null)
        {
			if(tempObject != null)
			{
				if(!tempObject.Equals(enterGameObject))
				{
		            tableList.GetComponent<SpringPanel>().target.x = tableList.transform.GetChild(0).transform.GetChild(0).transform.localPosition.x - enterGameObject.transform.localPosition.x;
					tempObject = enterGameObject;
		            tableList.GetComponent<SpringPanel>().enabled = true;
				}
			}
			else
			{
				tableList.GetComponent<SpringPanel>().target.x = tableList.transform.GetChild(0).transform.GetChild(0).transform.localPosition.x - enterGameObject.transform.localPosition.x;
          		tableList.GetComponent<SpringPanel>().enabled = true;
			}
			
        }
    }
	
	void falseActivePanel()
	{
		Messenger.Broadcast("CloseGreyBackground");
		
		gameObject.SetActive(false);
		isUsing = false;
		isActive = false;
		this.GetComponent<TweenScale>().enabled = false;
		Messenger.Broadcast("CloseMenu");
	}
	
	/// <summary>
	/// The hide callback is added without one-shot, and Show removes it when the panel reopens.
	/// </summary>
	void FalseActive()
	{
		if(isUsing)
		{
			this.GetComponent<TweenScale>().PlayReverse();		
			this.GetComponent<TweenScale>().ResetToBeginning();
			this.GetComponent<TweenScale>().enabled = true;
			EventDelegate.Add(this.GetComponent<TweenScale>().onFinished, falseActivePanel, false);
		}
	}
}
