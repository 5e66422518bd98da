/*
 * Shows a queued popup announcing each unlocked item and lets the player dismiss it or equip the
 * item. Other code sends "ShowUnlockMessageBox" with a type and ID, and ShowUnlockMessageBox
 * appends the request to tempUnlockMessageInfo, whose head entry is the one on screen. Show builds
 * the popup only while isActive is false, so later requests wait in the list. The OK and equip
 * buttons remove the head and call DisablePanel, which plays the Content tween in reverse; its
 * OnCloseFinished callback then shows the next head or hides the box. Tutorial steps decide which
 * requests are shown and where the tutorial hand points afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One pending popup. The meaning of unlockItemID depends on unLockType: for chestNut, Show passes
/// it to ChestnutDatabase.FindItemByLevel; for style it goes to NewStyleDatabase; for background to
/// PlayerShopDatabase; for wok, shovel and car to BaseItemDatabase.
/// </summary>
[System.Serializable]
public class TempUnlockMessageInfo
{
	public UnLockType unLockType;
	public int unlockItemID;
}

public class UIUnlockMessageBox : MonoBehaviour
{
	public UIButton okButton;
	public UIButton equipButton;
	public UISprite sprite;
	/// <summary>
	/// Pending popups in arrival order. Index 0 is the popup currently shown and the one the
	/// buttons act on. Entries are removed only by the two button handlers, so closing through
	/// FalseActive leaves the head in place.
	/// </summary>
	public List<TempUnlockMessageInfo> tempUnlockMessageInfo;
	/// <summary>
	/// Star objects whose scale and position tweens are restarted for every accepted request. They
	/// are separate from the children of StarGroup, which show a chestnut's rarity.
	/// </summary>
	public GameObject[] Stars;
	public GameObject ButtonGroup;
	public GameObject ribbon;
	public GameObject UnlockLabel;
	public GameObject Content;
	public GameObject Title;
	public GameObject StarGroup;
	public GameObject itemSprite;
	public GameObject itemsprite2;
	public GameObject secondObject;
	public GameObject ChestnutLabel;
	/// <summary>
	/// True from the moment Show builds a popup until DisablePanel starts closing it. While true,
	/// Show ignores new requests, which stay queued.
	/// </summary>
	private bool isActive = false;
    private bool tutorHand;
	
	
	/// <summary>
	/// Wires both buttons and the two message listeners, then hides the box. Awake runs only when
	/// the object is first active, so the box must start active for the listeners to exist.
	/// </summary>
	void Awake(){
		// Dequeues the popup without applying anything. It then places the tutorial hand for the
		// current step and starts the close animation.
		UIEventListener.Get(okButton.gameObject).onClick = (delegate(GameObject go) { // When OK is clicked
            //Dismiss
			if(tempUnlockMessageInfo.Count> 0){
				tempUnlockMessageInfo.RemoveAt(0);
				// The reset box is offered only when this was the last queued popup and the
				// player's level equals the number of chestnut entries. For example, with 20
				// entries it fires when the queue empties at level 20.
				if(tempUnlockMessageInfo.Count <= 0 && PlayerDatabase.GetInstance().data.level ==  ChestnutDatabase.GetInstance().chestnuts.Count){
					Messenger.Broadcast("ShowResetMessageBox");
				}
			}
            if (PlayerDatabase.GetInstance().data.isTutorial)
            {
                // Step3 is the only branch that advances the tutorial. The other branches move the
                // hand sprite and set the panel objects, always placing the spots 100 units above
                // the hand (for example hand y 830, spots y 930).
                if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step3)
                {
                    TutorialManager.GetInstance().tutorialStep = TutorialStep.Step3_1;
                    TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step3_1);
                }
                else if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step6_2)
                {
                    TutorialManager.GetInstance().handSprite.transform.localPosition = new Vector3(440, 830, 0f);
                    TutorialManager.GetInstance().spots.transform.localPosition = new Vector3(440, 930, 0f);
                    TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false, false, false, false, true);
                }
                else if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step7)
                {
                    Messenger.Broadcast("BusinessAgendaNotification");
                    Messenger.Broadcast("Lottery_Tree_Notification_Sound");
                    TutorialManager.GetInstance().handSprite.transform.localPosition = new Vector3(-450f, 600f, 0);
                    TutorialManager.GetInstance().spots.transform.localPosition = new Vector3(-450f, 700f, 0);
                    TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(true, false, false, true, true);
                }
                else if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step12)
                {
                    TutorialManager.GetInstance().handSprite.transform.localPosition = new Vector3(65, 825, 0);
                    TutorialManager.GetInstance().spots.transform.localPosition = new Vector3(65, 925, 0);
                    TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(true, false, false, true, true);
                }
                else if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step14_1)
                {
                    TutorialManager.GetInstance().handSprite.transform.localPosition = new Vector3(440, 830, 0f);
                    TutorialManager.GetInstance().spots.transform.localPosition = new Vector3(440, 930, 0f);
                    TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false, false, false, false,true);
                }
                else if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step16)
                {
                    TutorialManager.GetInstance().handSprite.transform.localPosition = new Vector3(-220, 830, 0f);
                    TutorialManager.GetInstance().spots.transform.localPosition = new Vector3(-220, 930, 0f);
                    TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(true, false, false, true, true);
                }
            }

			// The head has already been removed, so OnCloseFinished, which runs after this close
			// animation, shows the next entry if one is queued.
			DisablePanel();
        });

		// Applies the shown item before dequeuing it. Styles go through ChangeStyle and
		// backgrounds through UpdateBackgroundView with the shop item. Every other type except
		// chestNut goes through UseItem, and a chestNut entry is only dequeued.
		UIEventListener.Get(equipButton.gameObject).onClick = (delegate(GameObject go) {
			//Dismiss
			if(tempUnlockMessageInfo.Count> 0){
				
				if(tempUnlockMessageInfo[0].unLockType == UnLockType.style){
					PlayerDatabase.GetInstance().ChangeStyle(tempUnlockMessageInfo[0].unlockItemID);} 
				else if (tempUnlockMessageInfo[0].unLockType != UnLockType.background && 
				         tempUnlockMessageInfo[0].unLockType != UnLockType.chestNut){
		
					PlayerDatabase.GetInstance().UseItem(tempUnlockMessageInfo[0].unlockItemID);
				}
				else if (tempUnlockMessageInfo[0].unLockType == UnLockType.background){
				
					PlayerDatabase.GetInstance().UpdateBackgroundView(PlayerShopDatabase.GetInstance().FindItemByID(tempUnlockMessageInfo[0].unlockItemID));
				}
				
				tempUnlockMessageInfo.RemoveAt(0);
				if(tempUnlockMessageInfo.Count <= 0 && PlayerDatabase.GetInstance().data.level ==  ChestnutDatabase.GetInstance().chestnuts.Count){
					Messenger.Broadcast("ShowResetMessageBox");
				}
			}
			// The save runs whether or not an entry was applied.
			PlayerDatabase.GetInstance().Save();
			DisablePanel();
        });
		// "falseActive" closes the box without dequeuing. If the queue is not empty,
		// OnCloseFinished then shows the same head entry again.
		Messenger.AddListener("falseActive",FalseActive);
		Messenger.AddListener<UnLockType,int>("ShowUnlockMessageBox",ShowUnlockMessageBox);
		
		// Starts hidden and inactive, so the first Show both opens the box and triggers OnEnable.
		isActive = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Entry point for the "ShowUnlockMessageBox" message. It queues the request and calls Show,
	/// which has no effect while another popup is open. In that case the request waits until
	/// OnCloseFinished reaches it, for example: request A shows, request B queues, OK removes A,
	/// and the close callback shows B.
	/// </summary>
	void ShowUnlockMessageBox(UnLockType type,int itemID){
		// A level-up (chestNut) ends the pot-tapping tutorial steps 14 and 20; 14_1, 15 and 21 drop its message.
		if(type == UnLockType.chestNut && PlayerDatabase.GetInstance().data.isTutorial){
			// Which step follows Step14 depends on whether an object tagged "FindMenuPanel" exists
			// when the level-up arrives.
			if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step14){
				TutorialManager.GetInstance().TutorialStageState(GameObject.FindGameObjectWithTag("FindMenuPanel") != null ? TutorialStep.Step14_1 : TutorialStep.Step15);
			}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step20){
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step21);
			}
		}
		// Outside the tutorial, every request is queued and shown.
		if(PlayerDatabase.GetInstance().data.isTutorial == false){
			for(int i = 0;i<Stars.Length;i++){
				Stars[i].GetComponent<TweenScale>().ResetToBeginning();
				Stars[i].GetComponent<TweenScale>().enabled=true;
				Stars[i].GetComponent<TweenPosition>().ResetToBeginning();
				Stars[i].GetComponent<TweenPosition>().enabled=true;
			}
			
			TempUnlockMessageInfo t = new TempUnlockMessageInfo();
			t.unLockType = type;
			t.unlockItemID = itemID;
			tempUnlockMessageInfo.Add(t);
			Show(t);
		}
		else if(PlayerDatabase.GetInstance().data.isTutorial){
			// The tutorial step is read again here, after any change made above, and a request
			// arriving at one of these steps is neither queued nor shown.
			if (TutorialManager.GetInstance().tutorialStep != TutorialStep.Step13 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step15 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step16 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step14_1 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step17 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step18 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step19 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step21 &&
			    TutorialManager.GetInstance().tutorialStep != TutorialStep.Step22)
			{
				
				for(int i = 0;i<Stars.Length;i++){
					Stars[i].GetComponent<TweenScale>().ResetToBeginning();
					Stars[i].GetComponent<TweenScale>().enabled=true;
					Stars[i].GetComponent<TweenPosition>().ResetToBeginning();
					Stars[i].GetComponent<TweenPosition>().enabled=true;
				}
				TempUnlockMessageInfo t = new TempUnlockMessageInfo();
				t.unLockType = type;
				t.unlockItemID = itemID;
				tempUnlockMessageInfo.Add(t);
				Show(t);
				// Step6_2 points the hand at this message's OK button.
				if(type == UnLockType.chestNut && TutorialManager.GetInstance().tutorialStep == TutorialStep.Step6_1){
					TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step6_2);
				}
			}
		}
	}

	/// <summary>
	/// Show adds to the queue before it activates the object, so a count above zero means the box
	/// is opening for a popup. Broadcasting "LanguageChange" lets the labels refresh for it.
	/// </summary>
	void OnEnable(){
		if(tempUnlockMessageInfo.Count > 0){
            Messenger.Broadcast("LanguageChange");
		}
	}
    /// <summary>
    /// The OK flag takes precedence: (true, true) shows only OK. (false, false) leaves both buttons
    /// as they were.
    /// </summary>
    void btnActive(bool okBtn,bool equipBtn)
    {
        if (okBtn)
        {
            okButton.gameObject.SetActive(true);
            equipButton.gameObject.SetActive(false);
        }
        else if (equipBtn)
        {
            okButton.gameObject.SetActive(false);
            equipButton.gameObject.SetActive(true);
        }
    }
	
	/// <summary>
	/// Builds and animates the popup for one entry, but only when none is open. It first hides the
	/// tutorial panel for the steps whose panel DisablePanel restores later. The content scales in
	/// after 2 s. For a chestNut the sound plays at 2.8 s, the item at 3.5 s, the colour at 4 s and
	/// the buttons at 5 s. For the other types the sound plays at 2 s, the item at 3 s and the
	/// buttons at 4 s.
	/// </summary>
	void Show(TempUnlockMessageInfo temp){
        if (!isActive)
        {
			if(PlayerDatabase.GetInstance().data.isTutorial){
				if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step6_1){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,false);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,false);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11_1){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,false);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step14){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,false);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step20){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,false);
				}
			}
			
			
			// Paired with "CloseUnlockGreyBackground" in OnCloseFinished, which is sent only when
			// the queue is empty. The grey background therefore stays up across a chain of queued
			// popups.
			Messenger.Broadcast("UnlockGreyBackground");
			isActive = true;
			gameObject.SetActive(true);
			Content.GetComponent<TweenScale>().delay = 2.0f;

			// Drops the first onFinished entry. After an earlier close, this is the
			// OnCloseFinished callback that DisablePanel added, so removing it keeps the opening
			// tween from running the close logic when it finishes.
			if(Content.GetComponent<TweenScale>().onFinished.Count > 0){
				Content.GetComponent<TweenScale>().onFinished.RemoveAt(0);
			}
			// PlayForward sets the direction, and ResetToBeginning then rewinds the tween so it
			// grows from its start scale after the 2 s delay.
			Content.GetComponent<TweenScale>().PlayForward();
			Content.GetComponent<TweenScale>().ResetToBeginning();
			Content.GetComponent<TweenScale>().enabled = true;
			
			Title.GetComponent<Animator>().Play("TitleBarAnimation");
			Vector3 tempPosition_Y = new Vector3();
			switch(temp.unLockType)
			{
			// For a chestNut, unlockItemID is a level. The entry found for that level supplies the
			// rarity, name and icon.
			case UnLockType.chestNut:
				StarGroup.SetActive(true);
				// Lays out one star per rarity point, 90 units apart and centred on x = 0 at y =
				// 210. For example, rarity 3 places stars at -90, 0 and 90. StarGroup needs at
				// least as many children as the rarity value. Rarities outside 1 to 5 keep their
				// previous positions.
				switch(ChestnutDatabase.GetInstance().FindItemByLevel(temp.unlockItemID).rarity)
				{
				case 1:
					StarGroup.transform.GetChild(0).transform.localPosition = new Vector3(0,210,0);
					break;
				case 2:
					StarGroup.transform.GetChild(0).transform.localPosition = new Vector3(-45,210,0);
					StarGroup.transform.GetChild(1).transform.localPosition = new Vector3(45,210,0);
					break;
				case 3:
					StarGroup.transform.GetChild(0).transform.localPosition = new Vector3(-90,210,0);
					StarGroup.transform.GetChild(1).transform.localPosition = new Vector3(0,210,0);
					StarGroup.transform.GetChild(2).transform.localPosition = new Vector3(90,210,0);
					break;
				case 4:
					StarGroup.transform.GetChild(0).transform.localPosition = new Vector3(-135,210,0);
					StarGroup.transform.GetChild(1).transform.localPosition = new Vector3(-45,210,0);
					StarGroup.transform.GetChild(2).transform.localPosition = new Vector3(45,210,0);
					StarGroup.transform.GetChild(3).transform.localPosition = new Vector3(135,210,0);
					break;
				case 5:
					StarGroup.transform.GetChild(0).transform.localPosition = new Vector3(-180,210,0);
					StarGroup.transform.GetChild(1).transform.localPosition = new Vector3(-90,210,0);
					StarGroup.transform.GetChild(2).transform.localPosition = new Vector3(0,210,0);
					StarGroup.transform.GetChild(3).transform.localPosition = new Vector3(90,210,0);
					StarGroup.transform.GetChild(4).transform.localPosition = new Vector3(180,210,0);
					break;
				}
				// Enables the first rarity children and hides the rest. For example, rarity 2 with
				// 5 children shows children 0 and 1. Each shown star starts at alpha 0 so its
				// alpha tween fades it in.
				for(int i = 0;i < StarGroup.transform.childCount;i++){
					if(ChestnutDatabase.GetInstance().FindItemByLevel(temp.unlockItemID).rarity > i){
						StarGroup.transform.GetChild(i).gameObject.SetActive(true);
						StarGroup.transform.GetChild(i).gameObject.GetComponent<UISprite>().alpha = 0;
						StarGroup.transform.GetChild(i).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
						StarGroup.transform.GetChild(i).gameObject.GetComponent<TweenAlpha>().enabled = true;
					}
					else{
						StarGroup.transform.GetChild(i).gameObject.SetActive(false);
					}
				}
				// Label text 38 is used for chestnuts, and text 39 for every other type.
				UnlockLabel.GetComponent<UIButtonLabelChange>().labelID = 38;
				UnlockLabel.GetComponent<UIButtonLabelChange>().UpdateLabel();
				
				sprite.type = UIBasicSprite.Type.Simple;
				itemsprite2.SetActive(false);
				StartCoroutine(LevelUp());

				itemSprite.GetComponent<TweenPosition>().enabled = true;
				sprite.gameObject.transform.localPosition = new Vector3(0,65,0);
				ButtonGroup.GetComponent<TweenAlpha>().ResetToBeginning();
				ButtonGroup.GetComponent<TweenAlpha>().delay = 5.0f;
				ButtonGroup.GetComponent<TweenAlpha>().enabled = true;
				
				
				ribbon.GetComponent<TweenScale>().ResetToBeginning();
				ribbon.GetComponent<TweenScale>().enabled = true;
				
				ChestnutLabel.GetComponent<UILabel>().text = ChestnutDatabase.GetInstance().FindItemByLevel(temp.unlockItemID).name;
				
				
				// The icon is set to black and later tinted by the TweenColor started below after
				// a 4 s delay.
				sprite.atlas = ChestnutDatabase.GetInstance().FindItemByLevel(temp.unlockItemID).iconAtlas;
				sprite.spriteName = ChestnutDatabase.GetInstance().FindItemByLevel(temp.unlockItemID).iconName;
				sprite.color = new Color(0,0,0);
				itemSprite.GetComponent<TweenPosition>().enabled = true;
				
				
				itemSprite.GetComponent<TweenScale>().ResetToBeginning();
				
				itemSprite.GetComponent<TweenScale>().delay = 3.5f;
				itemSprite.GetComponent<TweenScale>().enabled = true;
				// The last argument adds FinishScale as a one-shot callback, so the name label
				// appears once the icon finishes scaling and the callback does not build up over
				// repeated popups.
				EventDelegate.Add(itemSprite.GetComponent<TweenScale>().onFinished,FinishScale,true);
				
				
				
				sprite.gameObject.GetComponent<TweenColor>().ResetToBeginning();
				sprite.gameObject.GetComponent<TweenColor>().enabled = true;
				sprite.gameObject.GetComponent<TweenColor>().delay = 4.0f;
				
				// Chestnut icons use a fixed 500 by 500 size. The y value of 65 set above is
				// replaced with 30 here.
				sprite.width = 500 ;
				sprite.height = 500;
				tempPosition_Y = sprite.transform.localPosition;
				tempPosition_Y.y = 30;
				sprite.transform.localPosition = tempPosition_Y;
				btnActive(true,false);
				break;
			// Woks, shovels and cars share this layout. They differ only in scale factor and
			// height. The icon comes from sceneItems[0], its size comes from logoItems[0]
			// multiplied by 0.55, 0.85 or 1.55, and the int cast truncates. For example, a
			// 300-wide logo gives 165 for a wok and 465 for a car. Both lists must be non-empty.
			case UnLockType.wok:
				StarGroup.SetActive(false);
				
				UnlockLabel.GetComponent<UIButtonLabelChange>().labelID = 39;
				UnlockLabel.GetComponent<UIButtonLabelChange>().UpdateLabel();
				sprite.type = UIBasicSprite.Type.Simple;
				itemsprite2.SetActive(false);
				StartCoroutine(OtherLevelUp());
				
				itemSprite.GetComponent<TweenPosition>().enabled = false;
				
				sprite.gameObject.transform.localPosition = new Vector3(0,30,0);
				
				ChestnutLabel.GetComponent<UILabel>().text = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).name;
				
				ButtonGroup.GetComponent<TweenAlpha>().ResetToBeginning();
				ButtonGroup.GetComponent<TweenAlpha>().delay = 4.0f;
				ButtonGroup.GetComponent<TweenAlpha>().enabled = true;
				
				itemSprite.GetComponent<TweenScale>().ResetToBeginning();
				// Starts the icon from zero scale so it pops in after the 3 s delay.
				itemSprite.GetComponent<TweenScale>().from = new Vector3(0f,0f,0f);
				itemSprite.GetComponent<TweenScale>().delay = 3f;
				itemSprite.GetComponent<TweenScale>().enabled = true;
				
				sprite.atlas = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).sceneItems[0].atlas;
				sprite.spriteName = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).sceneItems[0].iconName;
				sprite.width = (int)(BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).logoItems[0].style_item_x*0.55f);
				sprite.height =(int) (BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).logoItems[0].style_item_y*0.55f);

				tempPosition_Y = sprite.transform.localPosition;
				tempPosition_Y.y = 30;
				sprite.transform.localPosition = tempPosition_Y;
				btnActive(false,true);
				break;
			case UnLockType.shovel:
				StarGroup.SetActive(false);
				
				UnlockLabel.GetComponent<UIButtonLabelChange>().labelID = 39;
				UnlockLabel.GetComponent<UIButtonLabelChange>().UpdateLabel();
				sprite.type = UIBasicSprite.Type.Simple;
				itemsprite2.SetActive(false);
				StartCoroutine(OtherLevelUp());
				
				itemSprite.GetComponent<TweenPosition>().enabled = false;
				
				sprite.gameObject.transform.localPosition = new Vector3(0,30,0);
				
				ChestnutLabel.GetComponent<UILabel>().text = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).name;
				
				ButtonGroup.GetComponent<TweenAlpha>().ResetToBeginning();
				ButtonGroup.GetComponent<TweenAlpha>().delay = 4.0f;
				ButtonGroup.GetComponent<TweenAlpha>().enabled = true;
				
				itemSprite.GetComponent<TweenScale>().ResetToBeginning();
				itemSprite.GetComponent<TweenScale>().from = new Vector3(0f,0f,0f);
				itemSprite.GetComponent<TweenScale>().delay = 3f;
				itemSprite.GetComponent<TweenScale>().enabled = true;
				
				sprite.atlas = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).sceneItems[0].atlas;
				sprite.spriteName = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).sceneItems[0].iconName;
				sprite.width = (int)(BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).logoItems[0].style_item_x*0.85f);
				sprite.height =(int) (BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).logoItems[0].style_item_y*0.85f);

				tempPosition_Y = sprite.transform.localPosition;
				tempPosition_Y.y = 30;
				sprite.transform.localPosition = tempPosition_Y;
				btnActive(false,true);
				break;
			case UnLockType.car:
				StarGroup.SetActive(false);
				
				UnlockLabel.GetComponent<UIButtonLabelChange>().labelID = 39;
				UnlockLabel.GetComponent<UIButtonLabelChange>().UpdateLabel();
				sprite.type = UIBasicSprite.Type.Simple;
				itemsprite2.SetActive(false);
				StartCoroutine(OtherLevelUp());
				
				itemSprite.GetComponent<TweenPosition>().enabled = false;
				
				sprite.gameObject.transform.localPosition = new Vector3(0,30,0);

				ChestnutLabel.GetComponent<UILabel>().text = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).name;
				
				ButtonGroup.GetComponent<TweenAlpha>().ResetToBeginning();
				ButtonGroup.GetComponent<TweenAlpha>().delay = 4.0f;
				ButtonGroup.GetComponent<TweenAlpha>().enabled = true;
				
				itemSprite.GetComponent<TweenScale>().ResetToBeginning();
				itemSprite.GetComponent<TweenScale>().from = new Vector3(0f,0f,0f);
				itemSprite.GetComponent<TweenScale>().delay = 3f;
				itemSprite.GetComponent<TweenScale>().enabled = true;
				
				sprite.atlas = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).sceneItems[0].atlas;
				sprite.spriteName = BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).sceneItems[0].iconName;
				sprite.width = (int)(BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).logoItems[0].style_item_x*1.55f);
				sprite.height =(int) (BaseItemDatabase.GetInstance().FindItemByID(temp.unlockItemID).logoItems[0].style_item_y*1.55f);

				tempPosition_Y = sprite.transform.localPosition;
				// Cars sit higher than the other types, at y = 113 instead of 30.
				tempPosition_Y.y = 113;
				sprite.transform.localPosition = tempPosition_Y;
				btnActive(false,true);
				break;
			// Backgrounds come from the shop database and use a fixed 460 by 460 icon. Unlike the
			// other branches, this one does not reset the sprite type.
			case UnLockType.background:
				StarGroup.SetActive(false);
				
				UnlockLabel.GetComponent<UIButtonLabelChange>().labelID = 39;
				UnlockLabel.GetComponent<UIButtonLabelChange>().UpdateLabel();
				StartCoroutine(OtherLevelUp());
				itemsprite2.SetActive(false);
				
				itemSprite.GetComponent<TweenPosition>().enabled = false;
				
				sprite.gameObject.transform.localPosition = new Vector3(0,30,0);
				
				ChestnutLabel.GetComponent<UILabel>().text = PlayerShopDatabase.GetInstance().FindItemByID(temp.unlockItemID).name;
				
				ButtonGroup.GetComponent<TweenAlpha>().ResetToBeginning();
				ButtonGroup.GetComponent<TweenAlpha>().delay = 4.0f;
				ButtonGroup.GetComponent<TweenAlpha>().enabled = true;
				
				itemSprite.GetComponent<TweenScale>().ResetToBeginning();
				itemSprite.GetComponent<TweenScale>().from = new Vector3(0f,0f,0f);
				itemSprite.GetComponent<TweenScale>().delay = 3f;
				itemSprite.GetComponent<TweenScale>().enabled = true;
				
				sprite.atlas = PlayerShopDatabase.GetInstance().FindItemByID(temp.unlockItemID).iconAtlas;
				sprite.spriteName = PlayerShopDatabase.GetInstance().FindItemByID(temp.unlockItemID).iconName;
				sprite.width = 460;
				sprite.height = 460;
				tempPosition_Y = sprite.transform.localPosition;
				tempPosition_Y.y = 30;
				sprite.transform.localPosition = tempPosition_Y;
				btnActive(false,true);
				break;
			// A style is drawn as a body sprite with a separate hand sprite. Both are sized by the
			// entry's scale. The hand is offset by handX and handY times scale times 0.8, for
			// example handX 100 at scale 1.5 gives x = 120. This overwrites the position set just
			// above, except for z.
			case UnLockType.style:
				StarGroup.SetActive(false);
				
				UnlockLabel.GetComponent<UIButtonLabelChange>().labelID = 39;
				UnlockLabel.GetComponent<UIButtonLabelChange>().UpdateLabel();
				StartCoroutine(OtherLevelUp());
				sprite.type = UIBasicSprite.Type.Simple;
				itemsprite2.SetActive(true);

				itemSprite.GetComponent<TweenPosition>().enabled = false;
				
				sprite.gameObject.transform.localPosition = new Vector3(0,30,0);
				itemsprite2.gameObject.transform.localPosition = new Vector3(-16,0,0);
				
				ChestnutLabel.GetComponent<UILabel>().text = NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).name;
				
				
				sprite.atlas = NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).iconAtlas;
				sprite.spriteName = NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).body_iconName;
				itemsprite2.GetComponent<UISprite>().atlas = NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).iconAtlas;
				itemsprite2.GetComponent<UISprite>().spriteName = NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).hand_iconName;
				itemsprite2.GetComponent<UISprite>().width = (int)(NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).handWidth*NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).scale);
				itemsprite2.GetComponent<UISprite>().height = (int)(NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).handHeight*NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).scale);
				Vector3 tempPosition = new Vector3();
				tempPosition = itemsprite2.transform.localPosition;
				tempPosition.x = NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).handX * NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).scale*0.8f;
				tempPosition.y = NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).handY * NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).scale*0.8f;
				itemsprite2.transform.localPosition = tempPosition;
				tempPosition = sprite.gameObject.transform.localPosition;
				tempPosition.y = 20;
				sprite.gameObject.transform.localPosition = tempPosition;
				
				
				
				sprite.width = (int)(NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).bodyWidth*NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).scale);
				sprite.height =(int) (NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).bodyHeight*NewStyleDatabase.GetInstance().FindItemByID(temp.unlockItemID).scale);

				
				ButtonGroup.GetComponent<TweenAlpha>().ResetToBeginning();
				ButtonGroup.GetComponent<TweenAlpha>().delay = 4.0f;
				ButtonGroup.GetComponent<TweenAlpha>().enabled = true;
				
				
				// The item and hand scale tweens are switched off, and secondObject is popped in
				// from zero scale after 3.5 s instead.
				itemSprite.GetComponent<TweenScale>().enabled = false;
				itemsprite2.GetComponent<TweenScale>().enabled = false;
	
				secondObject.gameObject.transform.localScale = new Vector3(0f,0f,0f);
				secondObject.GetComponent<TweenScale>().ResetToBeginning();
				secondObject.GetComponent<TweenScale>().from = new Vector3(0f,0f,0f);
				secondObject.GetComponent<TweenScale>().delay = 3.5f;
				
				secondObject.GetComponent<TweenScale>().enabled = true;
				
				btnActive(false,true);
				
				break;
			}
		}
	}
	
	
	
	/// <summary>
	/// Plays the level-up sound 2.8 s after a chestnut popup opens. Unity stops the coroutine if
	/// the object is deactivated first.
	/// </summary>
	IEnumerator LevelUp(){
		yield return new WaitForSeconds(2.8f);
		Debug.Log("called!");
		Messenger.Broadcast("LevelUp_Sound");
	}
	/// <summary>
	/// Same as LevelUp, but with a 2 s delay for all other types.
	/// </summary>
	IEnumerator OtherLevelUp(){
		yield return new WaitForSeconds(2.0f);
		Messenger.Broadcast("LevelUp_Sound");
	}
	/// <summary>
	/// One-shot callback on the item scale tween. It reveals the chestnut name label once the icon
	/// is fully scaled.
	/// </summary>
	public void FinishScale(){
		ChestnutLabel.SetActive(true);
	}
	
	
	/// <summary>
	/// Handler for "falseActive". It closes the current popup but leaves the queue unchanged.
	/// </summary>
	void FalseActive(){
		DisablePanel();
	}
	/// <summary>
	/// Starts closing the current popup. isActive is cleared at once, before the animation ends.
	/// When no "FindMenuPanel" object exists, the tutorial panel is restored for the same steps
	/// that Show hid it for.
	/// </summary>
	public void DisablePanel(){
		
		if(PlayerDatabase.GetInstance().data.isTutorial){
			if (GameObject.FindGameObjectWithTag("FindMenuPanel") == null){
				if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step6_1){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,true);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,true,true,false,true);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11_1){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,true);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step14){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,true);
				}else if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step20){
					TutorialManager.GetInstance().tutorialPanelGameObject_setActivity(false,false,false,false,true);
				}
			}
		}
		
		// Show left a 2 s delay on this tween, so it is cleared here to make the reverse start
		// immediately.
		Content.GetComponent<TweenScale>().delay = 0.0f;
		Content.GetComponent<TweenScale>().PlayReverse();
		isActive = false;
		// Adds the close callback, which the next Show removes again before its opening tween can
		// finish.
		EventDelegate.Add(Content.GetComponent<TweenScale>().onFinished,OnCloseFinished);
		Content.GetComponent<TweenScale>().enabled = true;
	}
	
	
	/// <summary>
	/// Runs when the reverse tween ends. If entries remain, it shows the head, which the buttons
	/// have already advanced. Otherwise it removes the grey background, hides the box and shrinks
	/// Content to 0.2 so the next open starts small.
	/// </summary>
	void OnCloseFinished(){
		if(tempUnlockMessageInfo.Count > 0){
			Content.GetComponent<TweenScale>().enabled = false;
			Show(tempUnlockMessageInfo[0]);
		}
		else{
			Messenger.Broadcast("CloseUnlockGreyBackground");
			gameObject.SetActive(false);
			Content.gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
		}
	}
	
	
}
