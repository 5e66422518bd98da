/*
 * Shows a scaling popup for an activity event and applies the player's choice. Awake wires the
 * four buttons and subscribes to messages, then hides the object. A "ShowActivityMessage"
 * broadcast runs ShowActivityMessage, which fills the icon and texts and picks a button layout
 * through btnControl. It also appends the activity to the saved tempActivity list and shows the
 * panel. Every button path, and the "ActivityWithAd" message, removes that entry and saves before
 * DisablePanel plays the closing tween. OnCloseFinished then deactivates the object and shrinks it
 * back to its start scale.
 */
using UnityEngine;

public class UIActivityMessage : MonoBehaviour {

    public UIButton confirm,AD, acceptBtn, skipBtn;
    public UILabel AdLabel, confirmLabel, numOfPayDiamond, skipLabel;
    public UILabel Description, EffectName;
    public UISprite icon, cross;
    public GameObject diamondSprite;
    public Activity tempactivity;
    /// <summary>
    /// Which of the three layouts was shown; confirm paths and ActivityWithAd pass it back to
    /// ConfirmActivity.
    /// </summary>
    private int activityIndex;
    /// <summary>
    /// Assigned in Start, which runs only the first time the panel is activated; the pay path of
    /// the confirm handler reads it.
    /// </summary>
    private PlayerDatabase playerDatabase;
    public int payDiamond = 3;
    private bool isInit;
    /// <summary>
    /// Guards the opening tween so a second show request while the panel is open does not restart
    /// it.
    /// </summary>
    private bool isActive;
    /// <summary>
    /// Set by ShowActivityMessage, but no shown path there sets giveReward or skip, so the confirm
    /// handler normally takes the payDiamond branch.
    /// </summary>
    public ConfirmButtonType confirmButtonType;
    public enum ConfirmButtonType{
        giveReward,
        payDiamond,
        skip
    }
	void Awake () {
        // Accept applies the activity with ConfirmActivity's second argument false. It drops the
        // pending entry, saves, and closes. In tutorial steps 14 and 20 it restores the hand
        // pointer that btnControl hid.
        UIEventListener.Get(acceptBtn.gameObject).onClick = (GameObject a) =>
        {
            Messenger.Broadcast("CloseUnlockGreyBackground");

            if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step14 ||
                TutorialManager.GetInstance().tutorialStep == TutorialStep.Step20)
            {
                TutorialManager.GetInstance().handGroup.SetActive(true);
            }
            PlayerDatabase.GetInstance().ConfirmActivity(tempactivity, false, activityIndex,true);
            PlayerDatabase.GetInstance().data.tempActivity.Remove(tempactivity);
            PlayerDatabase.GetInstance().Save();
            DisablePanel();
            Messenger.Broadcast("CloseMenu");
            Messenger.Broadcast("ShowActivity");
            Messenger.Broadcast("ShowMoneyPanel");
        };
        UIEventListener.Get(confirm.gameObject).onClick = (GameObject a) =>
        {
            Messenger.Broadcast("CloseUnlockGreyBackground");
            if (confirmButtonType == ConfirmButtonType.giveReward)
            {
                PlayerDatabase.GetInstance().ConfirmActivity(tempactivity, false, activityIndex,true);
                PlayerDatabase.GetInstance().data.tempActivity.Remove(tempactivity);
                PlayerDatabase.GetInstance().Save();
                DisablePanel();
                Messenger.Broadcast("CloseMenu");
                Messenger.Broadcast("ShowActivity");
                Messenger.Broadcast("ShowMoneyPanel");
                return;
            }
            else if (confirmButtonType == ConfirmButtonType.payDiamond)
            {
              
                // The price is 2 only during tutorial step 10 and payDiamond otherwise; for
                // example, with cash 2 and payDiamond 3, this passes at step 10 but fails
                // elsewhere and shows the message box.
                if (playerDatabase.data.cash >= (playerDatabase.data.isTutorial && TutorialManager.GetInstance().tutorialStep == TutorialStep.Step10 ? 2 : payDiamond))
                {
                    if (playerDatabase.data.isTutorial)
                    {
                        if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step10)
                        {
                            // The tutorial step advances before the activity is confirmed and 2 is
                            // deducted, so the tutorial already sees Step11 when OnCashChange
                            // fires.
                            TutorialManager.GetInstance().tutorialStep = TutorialStep.Step11;
                            TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step11);
                            PlayerDatabase.GetInstance().ConfirmActivity(tempactivity, true, activityIndex, true);
                            PlayerDatabase.GetInstance().data.cash -= 2;
                            Messenger.Broadcast("OnCashChange");
                        }
                        else
                        {
                            playerDatabase.data.cash -= (decimal)payDiamond;
                            Messenger.Broadcast("OnCashChange");
                            PlayerDatabase.GetInstance().ConfirmActivity(tempactivity, true, activityIndex,true);     
                        }
                    }
                    else
                    {
                        playerDatabase.data.cash -= (decimal)payDiamond;
                        Messenger.Broadcast("OnCashChange");
                        PlayerDatabase.GetInstance().ConfirmActivity(tempactivity, true, activityIndex, true);   
                    }
               
                    // Runs only after a successful payment; when cash is short, the panel and its
                    // pending entry stay in place.
                    PlayerDatabase.GetInstance().data.tempActivity.Remove(tempactivity);
                    PlayerDatabase.GetInstance().Save();
                    DisablePanel();
                    Messenger.Broadcast("CloseMenu");
                    Messenger.Broadcast("ShowActivity");
                    Messenger.Broadcast("ShowMoneyPanel");
                }
                else
                {
                    string msg = string.Empty;
                    msg = LanguageDatabase.GetInstance().getLabelTextSet(20, 8);
                    Messenger.Broadcast("ShowMessageBox", msg);
                }
            }
        };
        // Skip discards the pending activity without calling ConfirmActivity.
        UIEventListener.Get(skipBtn.gameObject).onClick = (GameObject a) =>
        {
            Messenger.Broadcast("CloseUnlockGreyBackground");
            PlayerDatabase.GetInstance().data.tempActivity.Remove(tempactivity);
            PlayerDatabase.GetInstance().Save();
            DisablePanel();
            Messenger.Broadcast("CloseMenu");
            Messenger.Broadcast("ShowActivity");
            Messenger.Broadcast("ShowMoneyPanel");
        };

        UIEventListener.Get(AD.gameObject).onClick = (GameObject a) =>
        {
            // Only requests an ad; the reward is applied later, when the "ActivityWithAd" message
            // arrives.
            Messenger.Broadcast("ShowAd", 0);
        };

        // Registered in Awake because the next line deactivates the object; while inactive it
        // still receives these messages, which is how ShowActivityMessage can reopen it.
        Messenger.AddListener<Activity,int>("ShowActivityMessage", ShowActivityMessage);
        Messenger.AddListener("ActivityWithAd", ActivityWithAd);
        Messenger.AddListener("falseActive", FalseActive);
        isActive = false;
        gameObject.SetActive(false);
	}

    void OnEnable()
    {

        // Skipped on the first enable, when no activity has been shown yet.
        if (tempactivity != null)
        {
            Messenger.Broadcast("LanguageChange");
        }
    }
    void Start()
    {
        playerDatabase = PlayerDatabase.GetInstance();
    }

    /// <summary>
    /// Positions only three layouts: accept alone, AD over skip, or AD and confirm side by side
    /// above accept. Other flag combinations keep the previous positions. The price display and
    /// confirm label are always reset, so callers must hide them after this call. Button visibility
    /// is applied last.
    /// </summary>
    void btnControl(bool adEnable, bool confirmEnable, bool acceptEnable, bool skipEnable)
    {
        if (!adEnable && !confirmEnable && acceptEnable && !skipEnable)
        {
            acceptBtn.transform.localPosition = new Vector3(0, -250, 0);
        }
        else if (adEnable && !confirmEnable && !acceptEnable && skipEnable)
        {
            AD.gameObject.transform.localPosition = new Vector3(0, -200, 0);
            skipBtn.transform.localPosition = new Vector3(0, -320, 0);
        }
        else if (adEnable)
        {
            if (confirmEnable)
            {
                if (acceptEnable && !skipEnable)
                {
                    AD.gameObject.transform.localPosition = new Vector3(180, -200, 0);
                    confirm.transform.localPosition = new Vector3(-180, -200, 0);
                    acceptBtn.transform.localPosition = new Vector3(0, -320, 0);
                    // With payDiamond 3 and cash 2, confirm gets the second sprite and its
                    // collider is off, so it cannot be clicked.
                    if (PlayerDatabase.GetInstance().GetCash() >= payDiamond)
                    {
                        confirm.gameObject.GetComponent<UISprite>().spriteName = "anniu (1)";
                        confirm.collider.enabled = true;
                    }
                    else
                    {
                        confirm.gameObject.GetComponent<UISprite>().spriteName = "anniu (4)";
                        confirm.collider.enabled = false;
                    }
                    
                }
            }
        }
        numOfPayDiamond.text = payDiamond + string.Empty;
        diamondSprite.SetActive(true);
        numOfPayDiamond.gameObject.SetActive(true);
        confirmLabel.gameObject.transform.localPosition = new Vector3(-45, 0, 0);
        confirmLabel.width = 170;
        // During the tutorial, the AD button is never clickable, and accept is clickable only at
        // steps 14 and 20.
        if (PlayerDatabase.GetInstance().data.isTutorial)
        {
            if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step14 ||
                TutorialManager.GetInstance().tutorialStep == TutorialStep.Step20)
            {
                TutorialManager.GetInstance().handGroup.SetActive(false);
                AD.gameObject.GetComponent<Collider>().enabled = false;
                acceptBtn.gameObject.GetComponent<Collider>().enabled = true;
            }
            else
            {
                AD.gameObject.GetComponent<Collider>().enabled = false;
                acceptBtn.gameObject.GetComponent<Collider>().enabled = false;
            }
        }
        else if (!PlayerDatabase.GetInstance().data.isTutorial)
        {
            AD.gameObject.GetComponent<Collider>().enabled = true;
            acceptBtn.gameObject.GetComponent<Collider>().enabled = true;
        }
        AD.gameObject.SetActive(adEnable);
        confirm.gameObject.SetActive(confirmEnable);
        acceptBtn.gameObject.SetActive(acceptEnable);
        skipBtn.gameObject.SetActive(skipEnable);
    }

    void ShowActivityMessage (Activity a,int index)
    {
        Messenger.Broadcast("UnlockGreyBackground");
        if (!isActive)
        {
            isActive = true;
            // Removes the first onFinished callback, which is the OnCloseFinished that
            // DisablePanel added, so the opening tween does not hide the panel when it finishes.
            if (GetComponent<TweenScale>().onFinished.Count > 0)
            {
                GetComponent<TweenScale>().onFinished.RemoveAt(0);
            }
            GetComponent<TweenScale>().PlayForward();
            GetComponent<TweenScale>().ResetToBeginning();
            GetComponent<TweenScale>().enabled = true;
        }
        Messenger.Broadcast("CloseMenu");
        activityIndex = index;
        tempactivity = null;
        tempactivity = a;
        if (a.isNegative)
        {
            cross.enabled = true;
        }
        else{
            cross.enabled = false;
        }
        // Effect types not listed here leave the previous icon sprite in place.
        if (a.effect_type == ActivityEffectType.AutoGold || a.effect_type == ActivityEffectType.AutoGoldNClickGold || a.effect_type == ActivityEffectType.AutoSalesSpeed)
        {
            icon.spriteName = "AutoGold";
        }
        else if (a.effect_type == ActivityEffectType.ClickGold)
        {
            icon.spriteName = "ClickGold";
        }
        else if (a.effect_type == ActivityEffectType.RewardCash)
        {
            icon.spriteName = "001";
        }
        else if (a.effect_type == ActivityEffectType.RewardGold)
        {
            icon.spriteName = "RewardGold";
        }
        // A factor above 1 or a positive value chooses the layout by index. For example, factor
        // 1.5 with index 2 gives AD plus skip. An index outside 0 to 2 leaves the buttons as the
        // last call set them.
        if ((a.effect_factor > 1) || (a.effect_value > 0))
        {
            if (index == 0)
            {
                btnControl(true, true, true, false);

                string msg = string.Empty;
                msg = LanguageDatabase.GetInstance().getLabelTextSet(20, 13);
                AdLabel.text = msg;
                confirmButtonType = ConfirmButtonType.payDiamond;
                confirmLabel.text = msg;
            }
            else if (index == 2)
            {
                btnControl(true, false, false, true);
                string msg = string.Empty;
                string skipMsg = string.Empty;
                msg = LanguageDatabase.GetInstance().getLabelTextSet(20, 14);
                skipMsg = LanguageDatabase.GetInstance().getLabelTextSet(20, 15);
                // These overrides must follow btnControl, which would otherwise re-center the
                // label and show the price again.
                confirmLabel.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                confirmLabel.width = 272;
                diamondSprite.SetActive(false);
                numOfPayDiamond.gameObject.SetActive(false);
                AdLabel.text = msg;
                skipLabel.text = skipMsg;
            }
            else if (index == 1)
            {
                btnControl(false, false, true, false);    
            }
            
        }
        else
        {
            // An activity with no boost always gets the three-button layout and pays through
            // confirm, whatever the index is.
            btnControl(true, true, true, false);
            string msg = string.Empty;
            string confirmMsg = string.Empty;

            msg = LanguageDatabase.GetInstance().getLabelTextSet(20, 9);
            confirmMsg = LanguageDatabase.GetInstance().getLabelTextSet(20, 11);

            AdLabel.text = msg;
            confirmLabel.text = confirmMsg;
            confirmButtonType = ConfirmButtonType.payDiamond;
        }
        
        Description.text = tempactivity.effect_desc;
        EffectName.text = tempactivity.effect_name;

        if (PlayerDatabase.GetInstance().data.isTutorial)
        {
            // Overrides the layout chosen above: it rebuilds the three-button layout and shows and
            // checks the tutorial price of 2 instead of payDiamond.
            if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step10)
            {
                btnControl(true, true, true, false);
                string msg = string.Empty;
             
                msg = LanguageDatabase.GetInstance().getLabelTextSet(20, 13);

                AdLabel.text = msg;
                confirmLabel.text = msg;
                numOfPayDiamond.text = 2 + string.Empty;
                confirm.collider.enabled = PlayerDatabase.GetInstance().GetCash() >= 2;
                confirm.gameObject.GetComponent<UISprite>().spriteName = confirm.collider.enabled ? "anniu (1)" : "anniu (4)";
            }
        }

        // Saving the pending activity and its index lets it survive until a button or the ad
        // result removes it.
        PlayerDatabase.GetInstance().data.tempActivity.Add(tempactivity);
        PlayerDatabase.GetInstance().data.tempActivityIndex = index;
        PlayerDatabase.GetInstance().Save();
        gameObject.SetActive(true);
        // Broadcast after activation, presumably so listeners on this panel's labels can update.
        Messenger.Broadcast("FontChange");
    }

    public void ActivityWithAd()
    {
        Messenger.Broadcast("CloseUnlockGreyBackground");
        Messenger.Broadcast("CloseMenu");
        // An empty pending list means the activity was already resolved, so nothing is applied
        // twice. The panel is still closed.
        if (PlayerDatabase.GetInstance().data.tempActivity.Count > 0)
        {
            // The AD-plus-skip layout confirms with the second argument false, while the other
            // layouts pass true, as the paid confirm does.
            if (activityIndex == 2)
            {
                PlayerDatabase.GetInstance().ConfirmActivity(tempactivity, false, activityIndex,true);
            }
            else
            {
                PlayerDatabase.GetInstance().ConfirmActivity(tempactivity, true, activityIndex,true);
            }
            PlayerDatabase.GetInstance().data.tempActivity.Remove(tempactivity);
        }
        DisablePanel();
        Messenger.Broadcast("ShowActivity");
        Messenger.Broadcast("ShowMoneyPanel");
        PlayerDatabase.GetInstance().Save();
    }

    void FalseActive()
    {
        DisablePanel();
    }

    void DisablePanel()
    {
        GetComponent<TweenScale>().PlayReverse();
        isActive = false;
        // The close callback is added on each close and removed one entry at a time by
        // ShowActivityMessage. The tween is re-enabled because a finished tween disables itself.
        EventDelegate.Add(GetComponent<TweenScale>().onFinished, OnCloseFinished);
        GetComponent<TweenScale>().enabled = true;

    }
    void OnCloseFinished()
    {
        gameObject.SetActive(false);
        // Restores the small scale so the next opening tween starts from the same size.
        gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
    }
}
