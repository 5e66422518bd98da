/*
 * Drives a step-by-step tutorial overlay built on NGUI. For each step it blocks input on every
 * registered button, then re-enables only the buttons that step expects the player to press. It
 * also moves a pointing hand and its spots marker, swaps the background art and the dialogue
 * label, and writes the step into the player's saved data. When the scene starts, it reads the
 * saved step and, if the tutorial is still running, resumes at that step or at an earlier one.
 * Other scripts reach it through the static instance and call TutorialStageState with the next
 * step; inside this class, only OnClick and Step21ToStep22 advance the step themselves. Step22
 * ends the tutorial, restores every button and hides the panel.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {
    /// <summary>
    /// Atlases for the background sprite: Step4, Step12 and Step16 switch it to tutorial1, and
    /// Step7 and Step21 switch it to tutorial2.
    /// </summary>
    public UIAtlas tutorial1;
    public UIAtlas tutorial2;

    /// <summary>
    /// Assigned in Awake with no check for an existing value, so GetInstance returns the
    /// TutorialManager that woke last, and null before any Awake has run.
    /// </summary>
    public static TutorialManager instance;
    /// <summary>
    /// Root of the overlay: TutorialStageState activates it on every call, and only Step22
    /// deactivates it.
    /// </summary>
    public GameObject Tutorial_Panel;
    public GameObject tutorialBackground;
    public GameObject characterSprite;
    public GameObject characterTextSprite;
    public GameObject textSprite;
    public GameObject handSprite;
    /// <summary>
    /// The fifth flag of tutorialPanelGameObject_setActivity shows or hides handGroup, while
    /// handSprite and spots are repositioned per step and are toggled directly only by Stage3.
    /// </summary>
    public GameObject handGroup;
    public GameObject spots;
    public GameObject TutorialComic;

    public UILabel characterText;
    public UILabel textLabel;

    /// <summary>
    /// The step being shown. It is assigned at the top of TutorialStageState before allCollider
    /// reads it, and copied into the saved data at the end of that method.
    /// </summary>
    public TutorialStep tutorialStep;

    /// <summary>
    /// Label switchers for the character bubble and the plain text bubble; a step sets labelID and
    /// calls UpdateLabel on the one it uses.
    /// </summary>
    public UIButtonLabelChange Charactertext = null;
    public UIButtonLabelChange Text = null;

    /// <summary>
    /// allCollider turns these buttons' colliders on or off, and allButtonSetColor resets them. A
    /// step unlocks a button by passing it to colliderEnable, which expects both a Collider and a
    /// UIButton on the object.
    /// </summary>
    public GameObject menu_Button;
    public GameObject cash_Sprite;
    public GameObject PotSprite;
    public GameObject UpGradePanelDirectButton;
    public GameObject chestNutOKBtn;
    public GameObject chestNutChangeBtn;
    public GameObject Graden_Upgrade_Close_Button;
    public GameObject upgrade_Item_Close_Button;
    public GameObject upgrade_Details_Close_Button;
    public GameObject upgradeItemMaintainButton;
    public GameObject ListViewButton;
    public GameObject HandbookListButton;
    
    public GameObject tapBtn;

    /// <summary>
    /// Besides having their colliders toggled, allCollider switches most of these buttons' sprite
    /// atlas between main and mainGrey depending on the current step, so blocked buttons also look
    /// grey.
    /// </summary>
    public GameObject UpGrade_Button;
    public GameObject Graden_Button;
    public GameObject Style_Button;
    public GameObject EquipItem_Button;
    public GameObject Scene_Button;
    public GameObject Achievement_Button;
    public GameObject Shop_Button;
    public GameObject Social_Button;
    public GameObject Setting_Button;
    public GameObject MenuClose_Button;

    public GameObject upgradeLevelButton;
    public GameObject upgradeCapacityButton;
    public GameObject detailsMaintainButton;

    /// <summary>
    /// Used only at Step22, where its UIPanel depth is set to 25.
    /// </summary>
    public GameObject activityadButton;
    public GameObject confirmButton;
    public GameObject acceptBtn;
    public GameObject addCashCloseButton;
    public GameObject buyCash;
    public GameObject buyEvent;
    public GameObject cashConfirmButton;
    public GameObject eventConfirmButton;
    public GameObject eventYesButton;
    public GameObject eventNoButton;
    public GameObject activityPanel;

    /// <summary>
    /// When this object is active on entering Step6_2, Step7, Step12 or Step14_1, the hand is
    /// hidden for five seconds through Stage3 instead of being placed at that step's target.
    /// </summary>
    public GameObject unlockMessageObject;

    /// <summary>
    /// Fetched only when Step15 is entered.
    /// </summary>
    CrowdManager crowdManager;

    PlayerDatabase playerDB;

    /// <summary>
    /// Atlas pair used to show a button as blocked (mainGrey) or usable (main).
    /// </summary>
    public UIAtlas mainGrey;
    public UIAtlas main;

    void Awake()
    {
        // Set in Awake so that other scripts' Start methods, which Unity runs after all Awake
        // calls in the scene, can already use GetInstance.
        instance = this;
        // Cached here so Start and every TutorialStageState call can read and write the saved
        // tutorial data.
        playerDB = PlayerDatabase.GetInstance();
    }

    public static TutorialManager GetInstance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        // Picks a step to resume at from the saved one, and the step entered is saved again. For
        // example, a save at Step5 enters Step4, and the stored step drops back to Step4. A saved
        // Step22 matches no branch, but Step22 clears isTutorial before saving, so this block is
        // normally skipped after the tutorial ends.
        if (playerDB.data.isTutorial)
        {
            // These twelve steps are entered exactly as saved.
            if (playerDB.data.tutorialStep == TutorialStep.Step0 || playerDB.data.tutorialStep == TutorialStep.Step1 || playerDB.data.tutorialStep == TutorialStep.Step2 || playerDB.data.tutorialStep == TutorialStep.Step3_1 ||
                playerDB.data.tutorialStep == TutorialStep.Step4 || playerDB.data.tutorialStep == TutorialStep.Step6_1 || playerDB.data.tutorialStep == TutorialStep.Step7 || playerDB.data.tutorialStep == TutorialStep.Step11_1 ||
                playerDB.data.tutorialStep == TutorialStep.Step12 || playerDB.data.tutorialStep == TutorialStep.Step15 || playerDB.data.tutorialStep == TutorialStep.Step16 || playerDB.data.tutorialStep == TutorialStep.Step21)
            {
                TutorialStageState(playerDB.data.tutorialStep);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step3)
            {
                // A save at Step3 resumes at Step3_1, which repositions the hand at once and
                // unlocks PotSprite, instead of replaying Step3's five-second Stage3 wait with no
                // button unlocked.
                TutorialStageState(TutorialStep.Step3_1);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step4_1 || playerDB.data.tutorialStep == TutorialStep.Step5)
            {
                // Saves at Step4_1 or Step5 fall back to Step4, which unlocks menu_Button again.
                TutorialStageState(TutorialStep.Step4);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step6)
            {
                // A save at Step6 resumes at Step6_1, which unlocks the seven-button set around
                // PotSprite.
                TutorialStageState(TutorialStep.Step6_1);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step6_2 || playerDB.data.tutorialStep == TutorialStep.Step8 || playerDB.data.tutorialStep == TutorialStep.Step9 || playerDB.data.tutorialStep == TutorialStep.Step10)
            {
                // Saves at Step6_2, Step8, Step9 or Step10 all resume at Step7.
                TutorialStageState(TutorialStep.Step7);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step11)
            {
                // A save at Step11 resumes at Step11_1, which unlocks the same buttons but shows
                // no character bubble.
                TutorialStageState(TutorialStep.Step11_1);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step11_2 || playerDB.data.tutorialStep == TutorialStep.Step12_1)
            {
                // Saves at Step11_2 or Step12_1 fall back to Step12, which unlocks
                // UpGradePanelDirectButton.
                TutorialStageState(TutorialStep.Step12);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step13)
            {
                // Saves at Step13 and Step14 both resume at Step14.
                TutorialStageState(TutorialStep.Step14);
            }   
            else if (playerDB.data.tutorialStep == TutorialStep.Step14)
            {
                TutorialStageState(TutorialStep.Step14);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step14_1)
            {
                // Saves at Step14_1 and at Step17 to Step19 all resume at Step16, which unlocks
                // cash_Sprite.
                TutorialStageState(TutorialStep.Step16);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step17 ||
                playerDB.data.tutorialStep == TutorialStep.Step18 || playerDB.data.tutorialStep == TutorialStep.Step19)
            {
                TutorialStageState(TutorialStep.Step16);
            }
            else if (playerDB.data.tutorialStep == TutorialStep.Step20)
            {
                // A save at Step20 resumes at Step21.
                TutorialStageState(TutorialStep.Step21);
            }
        }
    }

    /// <summary>
    /// Hides the hand and spots and parks them at a fixed point, with spots 100 units above the
    /// hand as in every placement here. After five seconds it shows them again. Steps that start it
    /// leave the hand where this method put it.
    /// </summary>
    IEnumerator Stage3()
    {
        handSprite.SetActive(false);
        spots.SetActive(false);
        handSprite.transform.localPosition = new Vector3(0.0f, -375.0f, 0.0f);
        spots.transform.localPosition = new Vector3(0.0f, -275.0f, 0.0f);
        // The pointer returns to view only after this delay.
        yield return new WaitForSeconds(5.0f);
        handSprite.SetActive(true);
        spots.SetActive(true);
    }
    
    /// <summary>
    /// allCollider(false) turns off the background collider on entering Step21, and this coroutine
    /// turns it back on after two seconds, so touches on the background are ignored for that time.
    /// </summary>
    IEnumerator Step21()
    {
        yield return new WaitForSeconds(2.0f);
        tutorialBackground.GetComponent<Collider>().enabled = true;
    }
    
    /// <summary>
    /// Calls made at any other step, including repeat calls once Step22 has been entered, do
    /// nothing.
    /// </summary>
    public void Step21ToStep22()
    {
        if (tutorialStep == TutorialStep.Step21)
        {
            TutorialStageState(TutorialStep.Step22);
        }
    }

    /// <summary>
    /// Enters a step. It shows the panel, records the step, blocks every registered button, and
    /// stops the hand tweens. The step's branch then unlocks its buttons, places the pointer, sets
    /// the art and text, and chooses the visible overlay parts. Finally the step is saved.
    /// </summary>
    public void TutorialStageState(TutorialStep step)
    {
        Tutorial_Panel.SetActive(true);
        tutorialStep = step;
        // Must follow the assignment above, because allCollider greys or restores buttons based on
        // tutorialStep. For example, on entering Step4 from Step3_1, menu_Button's atlas switches
        // from mainGrey to main.
        allCollider(false);
        // Stops any hand or spots tween before the branch sets a new local position, so the
        // pointer stays where the step places it.
        handInit();
        switch (tutorialStep)
        {
            case TutorialStep.Step0:
                // Step22 broadcasts the same message with true.
                Messenger.Broadcast<bool>("EnableRestorePurchase", false);
                // The comic is created under the panel. Assigning transform.parent keeps the world
                // transform, so local position and scale are then reset to place the comic at the
                // panel's origin at unit scale.
                GameObject Comic = Instantiate(TutorialComic) as GameObject;
                Comic.transform.parent = Tutorial_Panel.transform;
                Comic.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                Comic.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // ComicOrder gets this GameObject. No branch here leaves Step0 and every collider
                // stays off, so the next step is requested from outside this method.
                Comic.GetComponent<ComicOrder>().tutorialManager = gameObject;
                // All overlay parts are hidden, leaving only the comic visible.
                tutorialPanelGameObject_setActivity(false, false, false, false, false);
                break;
            case TutorialStep.Step1:
                // Only the background collider is on, and OnClick advances from Step1 to Step2.
                colliderEnable(tutorialBackground);
                tutorialPanelGameObject_setActivity(true, true, true, false, false);
                Charactertext.labelID = 1;
                Text.labelID = 0;
                Charactertext.UpdateLabel();
                break;
            case TutorialStep.Step2:
                colliderEnable(PotSprite);
                tutorialPanelGameObject_setActivity(false, false, false, true, true);
                Charactertext.labelID = 0;
                Text.labelID = 2;
                Text.UpdateLabel();
                // Every placement keeps spots 100 units above the hand on the same x. Here the
                // hand is at (100, -405) and spots at (100, -305), next to PotSprite, the only
                // button unlocked.
                handSprite.transform.localPosition = new Vector3(100.0f, -405.0f, 0.0f);
                spots.transform.localPosition = new Vector3(100.0f, -305.0f, 0.0f);
                break;
            case TutorialStep.Step3:
                tutorialPanelGameObject_setActivity(false, false, false, true, true);
                // No collider is re-enabled at this step, so the player cannot press anything
                // while Stage3 holds the hand hidden for five seconds.
                StartCoroutine(Stage3());
                Charactertext.labelID = 0;
                Text.labelID = 3;
                Text.UpdateLabel();
                break;
            case TutorialStep.Step3_1:
                handSprite.transform.localPosition = new Vector3(100.0f, -405.0f, 0.0f);
                spots.transform.localPosition = new Vector3(100.0f, -305.0f, 0.0f);
                colliderEnable(PotSprite);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                break;
            case TutorialStep.Step4:
                // Turning off UIFollowTarget lets the fixed localPosition below stick; from this
                // step on, the hand is placed only by explicit coordinates.
                handSprite.GetComponent<UIFollowTarget>().enabled = false;
                handSprite.transform.localPosition = new Vector3(430.0f, 830.0f, 0.0f);
                spots.transform.localPosition = new Vector3(430.0f, 930.0f, 0.0f);
                // Switches the character art and moves the background to the tutorial1 atlas;
                // later steps change these again.
                characterSprite.GetComponent<UISprite>().spriteName = "02";
                tutorialBackground.GetComponent<UISprite>().atlas = tutorial1;
                tutorialBackground.GetComponent<UISprite>().spriteName = "06";
                // Only Charactertext gets a new id here, so the Text label keeps the value Step3
                // set.
                tutorialPanelGameObject_setActivity(true, true, true, false, true);
                colliderEnable(menu_Button);

                Charactertext.labelID = 4;
                Charactertext.UpdateLabel();
                break;
            case TutorialStep.Step4_1:
                handSprite.transform.localPosition = new Vector3(-285.0f, 170.0f, 0.0f);
                spots.transform.localPosition = new Vector3(-285.0f, 270.0f, 0.0f);
                // The hand group alone is visible, pointing at UpGrade_Button, the only button
                // unlocked.
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(UpGrade_Button);
                break;
            case TutorialStep.Step5:
                handSprite.transform.localPosition = new Vector3(230.0f, 210.0f, 0.0f);
                spots.transform.localPosition = new Vector3(230.0f, 310.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                // tapBtn is the only button unlocked at this step.
                colliderEnable(tapBtn);
                break;
            case TutorialStep.Step6:
                handSprite.transform.localPosition = new Vector3(440.0f, 830.0f, 0.0f);
                spots.transform.localPosition = new Vector3(440.0f, 930.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(menu_Button);
                break;
            case TutorialStep.Step6_1:
                // Unlocks seven buttons at once: the three close buttons, UpGrade_Button, tapBtn,
                // menu_Button and PotSprite; Step11 and Step11_1 unlock the same set.
                colliderEnable(upgrade_Item_Close_Button);
                colliderEnable(MenuClose_Button);
                colliderEnable(upgrade_Details_Close_Button);
                colliderEnable(UpGrade_Button);
                colliderEnable(tapBtn);
                colliderEnable(menu_Button);
                colliderEnable(PotSprite);
                handSprite.transform.localPosition = new Vector3(100.0f, -405.0f, 0.0f);
                spots.transform.localPosition = new Vector3(100.0f, -305.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                break;
            case TutorialStep.Step6_2:
                // When the unlock message is showing, Stage3 hides the hand for five seconds and
                // parks it at its own point. Otherwise the hand points at menu_Button straight
                // away. menu_Button is unlocked in both cases.
                if (unlockMessageObject.activeSelf)
                {
                    tutorialPanelGameObject_setActivity(false, false, false, false, true);
                    StartCoroutine(Stage3());
                    //wait for 5 sec
                }
                else
                {
                    handSprite.transform.localPosition = new Vector3(440.0f, 830.0f, 0.0f);
                    spots.transform.localPosition = new Vector3(440.0f, 930.0f, 0.0f);
                    tutorialPanelGameObject_setActivity(false, false, false, false, true);
                }
                colliderEnable(menu_Button);
                break;
            case TutorialStep.Step7:
                // The background art and Text label are set before the branch, so they change
                // whether or not the unlock message is showing.
                tutorialBackground.GetComponent<UISprite>().atlas = tutorial2;
                tutorialBackground.GetComponent<UISprite>().spriteName = "10";
                Text.labelID = 7;
                Charactertext.labelID = 0;
                Text.UpdateLabel();

                // The two notification broadcasts and the background image are only issued when no
                // unlock message is showing. Otherwise only the hand group is shown, after the
                // Stage3 delay.
                if (unlockMessageObject.activeSelf)
                {
                    tutorialPanelGameObject_setActivity(false, false, false, false, true);
                    StartCoroutine(Stage3());
                }
                else
                {
                    handSprite.transform.localPosition = new Vector3(-450.0f, 600.0f, 0.0f);
                    spots.transform.localPosition = new Vector3(-450.0f, 700.0f, 0.0f);
                    Messenger.Broadcast("BusinessAgendaNotification");
                    Messenger.Broadcast("Lottery_Tree_Notification_Sound");
                    // Background, text bubble and hand are shown, and the character and its bubble
                    // are hidden.
                    tutorialPanelGameObject_setActivity(true, false, false, true, true);
                }
                break;
            case TutorialStep.Step8:
                handSprite.transform.localPosition = new Vector3(430.0f, -280.0f, 0.0f);
                spots.transform.localPosition = new Vector3(430.0f, -180.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                break;
            case TutorialStep.Step9:
                // Nothing is shown and no collider is re-enabled, so every registered button stays
                // blocked until another step is entered.
                tutorialPanelGameObject_setActivity(false, false, false, false, false);
                break;
            case TutorialStep.Step10:
                handSprite.transform.localPosition = new Vector3(-180.0f, -255.0f, 0.0f);
                spots.transform.localPosition = new Vector3(-180.0f, -155.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                // confirmButton is the only button unlocked here.
                colliderEnable(confirmButton);
                break;
            // The character bubble reappears with its own label, and Text is set to id 0 for this
            // step.
            case TutorialStep.Step11:
                Charactertext.labelID = 11; 
                Text.labelID = 0;
                Charactertext.UpdateLabel();
                handSprite.transform.localPosition = new Vector3(100.0f, -405.0f, 0.0f);
                spots.transform.localPosition = new Vector3(100.0f, -305.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, true, true, false, true);
                colliderEnable(upgrade_Item_Close_Button);
                colliderEnable(MenuClose_Button);
                colliderEnable(upgrade_Details_Close_Button);
                colliderEnable(UpGrade_Button);
                colliderEnable(tapBtn);
                colliderEnable(menu_Button);
                colliderEnable(PotSprite);
                break;
            case TutorialStep.Step11_1:
                handSprite.transform.localPosition = new Vector3(100.0f, -405.0f, 0.0f);
                spots.transform.localPosition = new Vector3(100.0f, -305.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(upgrade_Item_Close_Button);
                colliderEnable(MenuClose_Button);
                colliderEnable(upgrade_Details_Close_Button);
                colliderEnable(UpGrade_Button);
                colliderEnable(tapBtn);
                colliderEnable(menu_Button);
                colliderEnable(PotSprite);
                break;
            case TutorialStep.Step11_2:
                handSprite.transform.localPosition = new Vector3(440.0f, 830.0f, 0.0f);
                spots.transform.localPosition = new Vector3(440.0f, 930.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(menu_Button);
                break;
            case TutorialStep.Step12:
                if (unlockMessageObject.activeSelf)
                {
                    tutorialPanelGameObject_setActivity(false, false, false, false, true);
                    StartCoroutine(Stage3());
                }
                else
                {
                    handSprite.transform.localPosition = new Vector3(65.0f, 825.0f, 0.0f);
                    spots.transform.localPosition = new Vector3(65.0f, 925.0f, 0.0f);
                    tutorialPanelGameObject_setActivity(true, false, false, true, true);
                }
                tutorialBackground.GetComponent<UISprite>().atlas = tutorial1;
                characterSprite.GetComponent<UISprite>().spriteName = "04";
                tutorialBackground.GetComponent<UISprite>().spriteName = "09";
                Text.labelID = 12;
                Charactertext.labelID = 0;
                Text.UpdateLabel();
                // UpGradePanelDirectButton is unlocked in both branches; only the pointer
                // placement depends on the unlock message.
                colliderEnable(UpGradePanelDirectButton);
                break;
            case TutorialStep.Step12_1:
                handSprite.transform.localPosition = new Vector3(280.0f, -130.0f, 0.0f);
                spots.transform.localPosition = new Vector3(280.0f, -30.0f, 0.0f);
                // No collider is re-enabled here, so the hand points at a spot while all
                // registered buttons stay blocked.
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                break;
            case TutorialStep.Step13:
                handSprite.transform.localPosition = new Vector3(440.0f, 830.0f, 0.0f);
                spots.transform.localPosition = new Vector3(440.0f, 930.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(menu_Button);
                break;
            // Step14 is one of the four steps where allCollider shows the Graden, Style,
            // EquipItem, Scene, Achievement and Setting buttons in the normal atlas. This branch
            // unlocks most of them plus the list buttons and close buttons. Graden_Button is
            // restored visually but its collider is not re-enabled.
            case TutorialStep.Step14:
                handSprite.transform.localPosition = new Vector3(100.0f, -405.0f, 0.0f);
                spots.transform.localPosition = new Vector3(100.0f, -305.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(upgrade_Item_Close_Button);
                colliderEnable(MenuClose_Button);
                colliderEnable(upgrade_Details_Close_Button);
                colliderEnable(UpGrade_Button);
                colliderEnable(tapBtn);
                colliderEnable(menu_Button);
                colliderEnable(UpGrade_Button);
                colliderEnable(Graden_Upgrade_Close_Button);
                colliderEnable(ListViewButton);
                colliderEnable(HandbookListButton);
                colliderEnable(Style_Button);
                colliderEnable(EquipItem_Button);
                colliderEnable(Scene_Button);
                colliderEnable(Achievement_Button);
                colliderEnable(Setting_Button);
                colliderEnable(PotSprite);
                break;
            case TutorialStep.Step14_1:
                if (unlockMessageObject.activeSelf)
                {
                    tutorialPanelGameObject_setActivity(false, false, false, false, true);
                    StartCoroutine(Stage3());
                }
                else
                {
                    handSprite.transform.localPosition = new Vector3(440.0f, 830.0f, 0.0f);
                    spots.transform.localPosition = new Vector3(440.0f, 930.0f, 0.0f);
                    tutorialPanelGameObject_setActivity(false, false, false, false, true);
                }
                colliderEnable(menu_Button);
                break;
            case TutorialStep.Step15:
                // Fetches CrowdManager and asks it to create an object with the Steal action. No
                // collider is re-enabled and the hand is hidden, so only the character bubble
                // shows.
                crowdManager = CrowdManager.GetInstance();
                crowdManager.CreateObject(BaseUnit.BuyAction.Steal);
                tutorialPanelGameObject_setActivity(false, true, true, false, false);
                Text.labelID = 0;
                Charactertext.labelID = 15;
                Charactertext.UpdateLabel();
                break;
            case TutorialStep.Step16:
                handSprite.transform.localPosition = new Vector3(-220.0f, 830.0f, 0.0f);
                spots.transform.localPosition = new Vector3(-220.0f, 930.0f, 0.0f);
                tutorialBackground.GetComponent<UISprite>().atlas = tutorial1;
                tutorialBackground.GetComponent<UISprite>().spriteName = "08";
                // cash_Sprite is the only button unlocked at this step.
                colliderEnable(cash_Sprite);
                Text.labelID = 16;
                Charactertext.labelID = 0;
                Text.UpdateLabel();
                tutorialPanelGameObject_setActivity(true, false, false, true, true);
                break;
            case TutorialStep.Step17:
                handSprite.transform.localPosition = new Vector3(-190.0f, 420.0f, 0.0f);
                spots.transform.localPosition = new Vector3(-190.0f, 520.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                // buyEvent is the only button unlocked at this step.
                colliderEnable(buyEvent);
                break;
            case TutorialStep.Step18:
                handSprite.transform.localPosition = new Vector3(0.0f, -560.0f, 0.0f);
                spots.transform.localPosition = new Vector3(0.0f, -460.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(eventConfirmButton);
                // Only the buyCash sprite's tint changes; its collider stays off from allCollider.
                buyCash.GetComponent<UISprite>().color = Color.white;
                break;
            case TutorialStep.Step19:
                handSprite.transform.localPosition = new Vector3(0.0f, -200.0f, 0.0f);
                spots.transform.localPosition = new Vector3(0.0f, -100.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                // eventYesButton is the only button unlocked at this step.
                colliderEnable(eventYesButton);
                break;
            // Step20 is also one of the steps where allCollider restores the six menu buttons'
            // normal atlas. This branch unlocks the same button set as Step14.
            case TutorialStep.Step20:
                handSprite.transform.localPosition = new Vector3(100.0f, -405.0f, 0.0f);
                spots.transform.localPosition = new Vector3(100.0f, -305.0f, 0.0f);
                tutorialPanelGameObject_setActivity(false, false, false, false, true);
                colliderEnable(upgrade_Item_Close_Button);
                colliderEnable(MenuClose_Button);
                colliderEnable(upgrade_Details_Close_Button);
                colliderEnable(UpGrade_Button);
                colliderEnable(tapBtn);
                colliderEnable(menu_Button);
                colliderEnable(UpGrade_Button);
                colliderEnable(Style_Button);
                colliderEnable(Graden_Upgrade_Close_Button);
                colliderEnable(ListViewButton);
                colliderEnable(HandbookListButton);
                colliderEnable(EquipItem_Button);
                colliderEnable(Scene_Button);
                colliderEnable(Achievement_Button);
                colliderEnable(Setting_Button);
                colliderEnable(PotSprite);
                break;
            // Like Step1, the character bubble is shown over the background, but the background
            // collider is turned back on only after the two-second Step21 coroutine. The step then
            // ends through Step21ToStep22.
            case TutorialStep.Step21:
                tutorialBackground.GetComponent<UISprite>().atlas = tutorial2;
                tutorialBackground.GetComponent<UISprite>().spriteName = "10";
                Text.labelID = 0;
                Charactertext.labelID = 21;
                Charactertext.UpdateLabel();
                tutorialPanelGameObject_setActivity(true, true, true, false, false);
                StartCoroutine(Step21());
                break;
            case TutorialStep.Step22:
                // Ends the tutorial. It re-enables restore purchase, shows a message box with the
                // label text from set (20, 39), and clears isTutorial so Start skips the resume
                // logic from then on.
                Messenger.Broadcast<bool>("EnableRestorePurchase", true);
                Messenger.Broadcast<string>("ShowMessageBox", LanguageDatabase.GetInstance().getLabelTextSet(20, 39));
                
                playerDB.data.isTutorial = false;
                tutorialPanelGameObject_setActivity(false, false, false, false, false);
                // allCollider(true) runs with tutorialStep already Step22. It turns on every
                // registered collider and shows the six menu buttons, Shop and Social in the
                // normal atlas.
                allCollider(true);
                // Runs after the colliders are back on, and puts every button into the Normal
                // state.
                allButtonSetColor();
                Tutorial_Panel.SetActive(false);
                Messenger.Broadcast("scrollViewEnable");
                Messenger.Broadcast<int>("ShowNews", 1);
                // Sets the activity panel's UIPanel depth to 25.
                activityPanel.GetComponent<UIPanel>().depth = 25;
                break;
        }

        // Runs after every branch, so each Save stores the step just entered along with anything
        // the branch changed, such as the cleared isTutorial flag at Step22.
        PlayerDatabase.GetInstance().data.tutorialStep = tutorialStep;
        playerDB.Save();
    }
    
    /// <summary>
    /// Puts each listed button's UIButton into the Normal state; only Step22 calls it. buyEvent is
    /// not in this list.
    /// </summary>
    void allButtonSetColor()
    {
        tutorialBackground.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        menu_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        cash_Sprite.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        PotSprite.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        UpGradePanelDirectButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        upgradeItemMaintainButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        ListViewButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        HandbookListButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

        tapBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

        UpGrade_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        Graden_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        Style_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        EquipItem_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        Scene_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        Achievement_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        Shop_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        Social_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        Setting_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        MenuClose_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

        Graden_Upgrade_Close_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        upgrade_Item_Close_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        upgrade_Details_Close_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        upgradeLevelButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        upgradeCapacityButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        detailsMaintainButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

        activityadButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        confirmButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        acceptBtn.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        addCashCloseButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        cashConfirmButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        eventConfirmButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        eventYesButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        eventNoButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
        buyCash.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
    }
    
    /// <summary>
    /// Sets the enabled flag on the listed colliders. In between, it sets the look of the menu
    /// buttons from tutorialStep and the look of Shop and Social from the flag. colliderEnable can
    /// later turn a collider back on, but it never changes the atlas.
    /// </summary>
    void allCollider(bool inEnable)
    {
        tutorialBackground.GetComponent<Collider>().enabled = inEnable;
        menu_Button.GetComponent<Collider>().enabled = inEnable;
        cash_Sprite.GetComponent<Collider>().enabled = inEnable;
        PotSprite.GetComponent<Collider>().enabled = inEnable;
        UpGradePanelDirectButton.GetComponent<Collider>().enabled = inEnable;
        upgradeItemMaintainButton.GetComponent<Collider>().enabled = inEnable;
        ListViewButton.GetComponent<Collider>().enabled = inEnable;
        HandbookListButton.GetComponent<Collider>().enabled = inEnable;
        tapBtn.GetComponent<Collider>().enabled = inEnable;
        UpGrade_Button.GetComponent<Collider>().enabled = inEnable;
        Graden_Button.GetComponent<Collider>().enabled = inEnable;
        Style_Button.GetComponent<Collider>().enabled = inEnable;
        EquipItem_Button.GetComponent<Collider>().enabled = inEnable;
        Scene_Button.GetComponent<Collider>().enabled = inEnable;
        Achievement_Button.GetComponent<Collider>().enabled = inEnable;
        Shop_Button.GetComponent<Collider>().enabled = inEnable;
        Social_Button.GetComponent<Collider>().enabled = inEnable;
        Setting_Button.GetComponent<Collider>().enabled = inEnable;
        MenuClose_Button.GetComponent<Collider>().enabled = inEnable;

        // Regardless of inEnable, menu_Button is shown disabled and grey for Step0 to Step3_1 and
        // normal for every later step. Its collider is handled separately above.
        if (tutorialStep == TutorialStep.Step0 || tutorialStep == TutorialStep.Step1 || tutorialStep == TutorialStep.Step2 || tutorialStep == TutorialStep.Step3 || tutorialStep == TutorialStep.Step3_1)
        {
            menu_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            menu_Button.GetComponent<UISprite>().atlas = mainGrey;
        }
        else
        {
            menu_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            menu_Button.GetComponent<UISprite>().atlas = main;
        }

        // Only these four steps show the six menu buttons as usable. At every other step they are
        // disabled and grey, even if colliderEnable later re-enables a collider.
        if (tutorialStep == TutorialStep.Step22 || tutorialStep == TutorialStep.Step20 || tutorialStep == TutorialStep.Step14 || tutorialStep == TutorialStep.Step14_1)
        {
            Graden_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            Graden_Button.GetComponent<UISprite>().atlas = main;
            Style_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            Style_Button.GetComponent<UISprite>().atlas = main;
            EquipItem_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            EquipItem_Button.GetComponent<UISprite>().atlas = main;
            Scene_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            Scene_Button.GetComponent<UISprite>().atlas = main;
            Achievement_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            Achievement_Button.GetComponent<UISprite>().atlas = main;
            Setting_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            Setting_Button.GetComponent<UISprite>().atlas = main;
        }
        else
        {
            Graden_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            Graden_Button.GetComponent<UISprite>().atlas = mainGrey;
            Style_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            Style_Button.GetComponent<UISprite>().atlas = mainGrey;
            EquipItem_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            EquipItem_Button.GetComponent<UISprite>().atlas = mainGrey;
            Scene_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            Scene_Button.GetComponent<UISprite>().atlas = mainGrey;
            Achievement_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            Achievement_Button.GetComponent<UISprite>().atlas = mainGrey;
            Setting_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            Setting_Button.GetComponent<UISprite>().atlas = mainGrey;
        }

        // Shop and Social have no step rule and simply follow inEnable, so they look usable only
        // after allCollider(true) at Step22.
        if (!inEnable)
        {
            Shop_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            Shop_Button.GetComponent<UISprite>().atlas = mainGrey;
            Social_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            Social_Button.GetComponent<UISprite>().atlas = mainGrey;
        }
        else if(inEnable)
        {
            Shop_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            Shop_Button.GetComponent<UISprite>().atlas = main;
            Social_Button.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            Social_Button.GetComponent<UISprite>().atlas = main;
        }

        // The rest of the buttons only have their colliders set; their look is left alone.
        Graden_Upgrade_Close_Button.GetComponent<Collider>().enabled = inEnable;
        upgrade_Item_Close_Button.GetComponent<Collider>().enabled = inEnable;
        upgrade_Details_Close_Button.GetComponent<Collider>().enabled = inEnable;
        upgradeLevelButton.GetComponent<Collider>().enabled = inEnable;
        upgradeCapacityButton.GetComponent<Collider>().enabled = inEnable;
        detailsMaintainButton.GetComponent<Collider>().enabled = inEnable;

        activityadButton.GetComponent<Collider>().enabled = inEnable;
        confirmButton.GetComponent<Collider>().enabled = inEnable;
        acceptBtn.GetComponent<Collider>().enabled = inEnable;
        addCashCloseButton.GetComponent<Collider>().enabled = inEnable;
        cashConfirmButton.GetComponent<Collider>().enabled = inEnable;
        eventConfirmButton.GetComponent<Collider>().enabled = inEnable;
        eventYesButton.GetComponent<Collider>().enabled = inEnable;
        eventNoButton.GetComponent<Collider>().enabled = inEnable;
        buyCash.GetComponent<Collider>().enabled = inEnable;
        buyEvent.GetComponent<Collider>().enabled = inEnable;
    }

    /// <summary>
    /// Unlocks one button: it turns on the collider and sets the UIButton to Normal. Unity's
    /// GetComponent returns null when a component is missing, so an object without either component
    /// throws here.
    /// </summary>
    void colliderEnable(GameObject inObject)
    {
        inObject.GetComponent<Collider>().enabled = true;
        inObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
    }

    /// <summary>
    /// Shows or hides the five overlay parts. Before a bubble is shown, its alpha and scale tweens
    /// are reset and enabled, so the pop-in animation replays on every step that shows it, even if
    /// it was already visible. The last flag drives handGroup rather than handSprite.
    /// </summary>
    public void tutorialPanelGameObject_setActivity(bool tutorialBackgroundBool, bool characterSpriteBool, bool characterTextSpriteBool, bool textSpriteBool, bool handSpriteBool)
    {
        tutorialBackground.SetActive(tutorialBackgroundBool);
        characterSprite.SetActive(characterSpriteBool);
        if (characterTextSpriteBool)
        {
            // Rewinds the tweens before activation, so the animation starts from its first frame
            // rather than from where a previous step left it.
            characterTextSprite.GetComponent<TweenAlpha>().ResetToBeginning();
            characterTextSprite.GetComponent<TweenScale>().ResetToBeginning();
            characterTextSprite.GetComponent<TweenAlpha>().enabled = true;
            characterTextSprite.GetComponent<TweenScale>().enabled = true;
        }
        characterTextSprite.SetActive(characterTextSpriteBool);
        if (textSpriteBool)
        {
            textSprite.GetComponent<TweenAlpha>().ResetToBeginning();
            textSprite.GetComponent<TweenScale>().ResetToBeginning();
            textSprite.GetComponent<TweenAlpha>().enabled = true;
            textSprite.GetComponent<TweenScale>().enabled = true;
        }
        textSprite.SetActive(textSpriteBool);
        handGroup.SetActive(handSpriteBool);
    }

    /// <summary>
    /// Stops the hand and spots position tweens. It zeroes their delay, sets from and to to the
    /// origin, makes them play once over 0.5 seconds, and disables them. No TweenPosition is
    /// re-enabled anywhere in this class.
    /// </summary>
    void handInit()
    {
        handSprite.GetComponent<TweenPosition>().delay = 0.0f;
        spots.GetComponent<TweenPosition>().delay = 0.0f;
        handSprite.GetComponent<TweenPosition>().from = new Vector3(0.0f, 0.0f, 0.0f);
        handSprite.GetComponent<TweenPosition>().to = new Vector3(0.0f, 0.0f, 0.0f);
        handSprite.GetComponent<TweenPosition>().style = UITweener.Style.Once;
        handSprite.GetComponent<TweenPosition>().duration = 0.5f;
        handSprite.GetComponent<TweenPosition>().enabled = false;
        spots.GetComponent<TweenPosition>().from = new Vector3(0.0f, 0.0f, 0.0f);
        spots.GetComponent<TweenPosition>().to = new Vector3(0.0f, 0.0f, 0.0f);
        spots.GetComponent<TweenPosition>().style = UITweener.Style.Once;
        spots.GetComponent<TweenPosition>().duration = 0.5f;
        spots.GetComponent<TweenPosition>().enabled = false;
    }

    /// <summary>
    /// Reacts only while the saved tutorial flag is set and the current step is Step1, where it
    /// moves to Step2; clicks at any other step are ignored here.
    /// </summary>
    public void OnClick()
    {
        if(playerDB.data.isTutorial)
        {
            switch(tutorialStep)
            {
                case TutorialStep.Step1:
                    TutorialStageState(TutorialStep.Step2);
                    break;
            }
        }
    }
}
