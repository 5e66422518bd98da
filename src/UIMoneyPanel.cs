/*
 * Keeps a HUD panel's gold, cash, taps counter, experience bar and gold-per-second label moving
 * toward the player's stored values. Messenger events registered in Init refresh realGold,
 * realCash and realTaps from PlayerDatabase. Each Update then steps the matching show values
 * toward those real values, and gold is formatted with a thousands suffix. Gold-per-second adds a
 * rolling one-second sum of click gains, kept in a timestamped list, to an auto-gold rate rebuilt
 * from owned upgrade slots. Init must succeed before handlers read playerDatabase, so Start,
 * OnValueChange and Show each call it, and it returns early once done.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIMoneyPanel : MonoBehaviour {
    public UILabel cash;
    public UILabel gold;
    public UILabel goldPreSecond;
    public UILabel hotnessLabel;
    public List<GoldPreSecondValues> goldPreSecondListForClick;
    public List<GoldPreSecondValues> goldPreSecondListForAutoGold;

    /// <summary>
    /// Fraction of the remaining cash gap that UpdateCash closes each frame when the gap is large;
    /// with 0.1, a gap of 500 closes by 50.
    /// </summary>
    public float factor = 0.1f;
    /// <summary>
    /// GoldSpeed, TapsSpeed and CashSpeed scale Time.deltaTime into the manage*Speed accumulators,
    /// and a step fires once an accumulator passes its threshold. With GoldSpeed 10 and a 0.1
    /// threshold, a 60 fps frame adds about 0.167, so the step fires every frame; a 0.5 threshold
    /// needs about three frames.
    /// </summary>
    public float GoldSpeed = 10;
    public float TapsSpeed = 10;
    public float CashSpeed = 10;
    /// <summary>
    /// UpdateExp overwrites this with 10 or 5 every frame, so the inspector value does not last
    /// past the first frame.
    /// </summary>
    public float expSpeed = 0.2f;

    /// <summary>
    /// Set only once a PlayerDatabase instance exists, so Init keeps retrying until then.
    /// </summary>
    bool isInit = false;

    PlayerDatabase playerDatabase;
    GamePlayManager gamePlayManager;
    UpgradeItemDatabase upgradeItemDB;
    UIPanel panel;
    UIUpgradePanel upgradePanelScript;

    /// <summary>
    /// show* values are what the labels display; real* values are the latest read from
    /// PlayerDatabase, and the update methods move show toward real.
    /// </summary>
    public decimal showCash = 0;
    public decimal realCash;
    public decimal showGold = 0;
    public decimal realGold;
    public decimal showTaps = 0;
    public decimal realTaps;
    /// <summary>
    /// topTap is the highest gold-per-second currently on the label; downTime counts seconds since
    /// the live rate fell below it, so a drop is shown only after a full second.
    /// </summary>
    decimal topTap = 0;
    float downTime = 0f;
    float manageGoldSpeed = 0f;
    float manageTapsSpeed = 0f;
    float manageCashSpeed = 0f;
    /// <summary>
    /// Per-second totals: the click part summed from the timestamped list, the auto part from
    /// upgrades, and their sum, which Update shows.
    /// </summary>
    sLong curTotalGoldPreSecondForClick = (sLong)0;
    sLong curTotalGoldPreSecondForAutoGold = (sLong)0;
    sLong curTotalGoldPreSecond = (sLong)0;

    /// <summary>
    /// compareStr holds the last text formatGold wrote to the gold label; trimmedStr holds the
    /// zero-trimmed text of the current call.
    /// </summary>
    string compareStr = string.Empty;
    string trimmedStr = string.Empty;

    public UISprite expBar;
    public float expBarWidth = 0;
    /// <summary>
    /// Starts at 0, so the first UpdateExp recomputes eachExpWidth whenever the player's level is
    /// not 0.
    /// </summary>
    int curLevel = 0;

    /// <summary>
    /// Fill fraction per tap, 1 / targetTapsPrePack; with a target of 200, each tap adds 0.005.
    /// </summary>
    public decimal eachExpWidth = (decimal)0;

    public GameObject upgradeSpriteObject;

    bool isFCheck = false;

    void Init() {
        // Returns without setting isInit when the database is missing, so a later call can finish
        // the setup.
        if (this.isInit || PlayerDatabase.GetInstance() == null) {
            return;
        }
        this.isInit = true;
        this.upgradeItemDB = UpgradeItemDatabase.GetInstance();
        this.playerDatabase = PlayerDatabase.GetInstance();
        this.gamePlayManager = GamePlayManager.GetInstance();
        this.panel = this.GetComponent<UIPanel>();
        Messenger.AddListener<decimal>("CountGoldPreSecondForClick", countGoldPreSecondForClick);
        Messenger.AddListener("CountGoldPreSecondForAutoGold", countGoldPreSecondForAutoGold);

        Messenger.AddListener("OnGoldChange", this.OnValueChange);
        Messenger.AddListener("OnCashChange", this.OnValueChange);
        Messenger.AddListener("OnTapsChange", this.OnTapsChange);

        Messenger.AddListener("ShowMoneyPanel", this.Show);
        Messenger.AddListener("HideMoneyPanel", this.Hide);

        // Primes realGold and realCash so Start can copy them into the show values.
        this.OnValueChange();
    }

    void Start() {
        goldPreSecondListForClick = new List<GoldPreSecondValues>();
        goldPreSecondListForAutoGold = new List<GoldPreSecondValues>();
        this.Init();
        // Show values start equal to the real values so the labels do not count up on first
        // display; the panel then hides until ShowMoneyPanel.
        showGold = realGold;
        showCash = realCash;
        formatGold(this.showGold,true);
        this.cash.text = this.showCash.ToString();
        this.gameObject.SetActive(false);
    }

    void OnEnable() {
        if (!this.isInit)
            return;
        // OnEnable re-reads every value and snaps the show values to them, so changes made while
        // the panel was hidden appear at once and are not animated; the rate label resets to 0.
        this.realGold = this.playerDatabase.GetGold();
        this.realCash = this.playerDatabase.GetCash();
        this.realTaps = this.playerDatabase.GetTaps();

        string secondLabelString = LanguageDatabase.GetInstance().getLabelTextSet(20, 31);
        goldPreSecond.text = 0 + secondLabelString;

        this.showGold = this.realGold;
        this.showCash = this.realCash;
        this.showTaps = this.realTaps;
        formatGold(this.showGold,true);
        this.cash.text = this.showCash.ToString();

        Messenger.Broadcast("FontChange");
    }

    void OnValueChange() {
        Init();

        // Tutorial gating: at Step3_1, 10 gold advances to Step4; at Step11 or Step11_1, 20 gold
        // advances to Step11_2 if an object tagged FindMenuPanel exists, otherwise to Step12.
        if (PlayerDatabase.GetInstance().data.isTutorial) {
            if(TutorialManager.GetInstance().tutorialStep == TutorialStep.Step3_1){
                if (PlayerDatabase.GetInstance().data.gold >= 10) {
                    TutorialManager.GetInstance().tutorialStep = TutorialStep.Step4;
                    TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step4);
                }
            } else if (TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11
                   || TutorialManager.GetInstance().tutorialStep == TutorialStep.Step11_1) {
                if (PlayerDatabase.GetInstance().data.gold >= 20) {
                    if (GameObject.FindGameObjectWithTag("FindMenuPanel") != null) {
                        TutorialManager.GetInstance().tutorialStep = TutorialStep.Step11_2;
                        TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step11_2);
                    } else {
                        TutorialManager.GetInstance().tutorialStep = TutorialStep.Step12;
                        TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step12);
                    }
                }
            }
        }

        this.realGold = this.playerDatabase.GetGold();
        this.realCash = this.playerDatabase.GetCash();
        // Broadcast only after the real values are refreshed, so listeners see current amounts.
        Messenger.Broadcast("goldChange");
    }

    void OnTapsChange() {
        this.realTaps = this.playerDatabase.GetTaps();
    }

    void Show() {
        this.Init();
        gameObject.SetActive(true);
    }

    void Hide() {
        gameObject.SetActive(false);
    }

    void Update() {
        UpdateGold();
        UpdateCash();
        UpdateExp();

        // A rate at or above the shown peak updates the label immediately and resets the drop
        // timer.
        if (topTap <= curTotalGoldPreSecond) {
            topTap = curTotalGoldPreSecond;
            downTime = 0;
            string secondLabelString = LanguageDatabase.GetInstance().getLabelTextSet(20, 31);
            goldPreSecond.text = gamePlayManager.formatGold((decimal)curTotalGoldPreSecond) + secondLabelString;
        }
        else if(topTap > curTotalGoldPreSecond){
            downTime += Time.deltaTime;
         }

        // After a second below the peak, the label falls to the live rate; on the next frame
        // topTap equals the rate, so the first branch resets downTime.
        if (downTime >= 1.0f) {
            topTap = curTotalGoldPreSecond;
            string secondLabelString = LanguageDatabase.GetInstance().getLabelTextSet(20, 31);
            goldPreSecond.text = gamePlayManager.formatGold((decimal)curTotalGoldPreSecond) + secondLabelString;
        }

        // Expires click gains older than one second, subtracting each from the click total and
        // clamping it at 0. Entries are appended in time order, so the oldest is at index 0, and
        // the loop runs over a copy, so removing items does not disturb it.
        if (goldPreSecondListForClick.Count() > 0) {
            foreach (GoldPreSecondValues goldPreSecondValue in goldPreSecondListForClick.ToList()) {
                if (Time.time - goldPreSecondValue.time >= 1.0f) {
                    curTotalGoldPreSecondForClick = (sLong)(curTotalGoldPreSecondForClick - goldPreSecondValue.gold);
                    if(curTotalGoldPreSecondForClick <= 0)
                    {
                        curTotalGoldPreSecondForClick = (sLong)0;
                    }
                    goldPreSecondListForClick.RemoveAt(0);
                    curTotalGoldPreSecond = curTotalGoldPreSecondForClick + curTotalGoldPreSecondForAutoGold;
                }
            }
        }

    }

    void UpdateExp() {
        // On a level change, recompute the per-tap width from that level's target and empty the
        // bar.
        if (curLevel != PlayerDatabase.GetInstance().data.level) {
            curLevel = PlayerDatabase.GetInstance().data.level;
            eachExpWidth = (decimal)1 / TapsDatabase.GetInstance().FindTapsLevelByLevel(curLevel).targetTapsPrePack;
            expBar.fillAmount = 0f;
        }

        // Target fill is realTaps * eachExpWidth; 50 taps toward a target of 200 gives 0.25.
        if (!Mathf.Approximately((float)(realTaps * eachExpWidth), expBarWidth)) {
            expBarWidth = (float)(realTaps * eachExpWidth);
        }

        // The bar shrinks at speed 10 and grows at 5.
        if(expBarWidth - expBar.fillAmount < 0)
        {
            expSpeed = 10f;
        }
        else
        {
            expSpeed = 5f;
        }

        // When the gap is under 10, one tap is added per 0.5 of accumulator, capped at realTaps.
        // Otherwise a tenth of the gap is added per 0.1; decimal Math.Round rounds halves to even,
        // so a gap of 250 adds 25 and a gap of 25 adds 2.
        if (realTaps > showTaps) {
            if ((realTaps - showTaps) / (decimal)10 < 1) {
                manageTapsSpeed += Time.deltaTime * TapsSpeed;
                if (manageTapsSpeed >= 0.5) {
                    manageTapsSpeed = 0;
                    showTaps = showTaps + 1 <= realTaps ? showTaps + 1 : realTaps;
                }
            }
            else if (realTaps >= showTaps + (realTaps - showTaps) / (decimal)10) {
                manageTapsSpeed += Time.deltaTime * TapsSpeed;
                if (manageTapsSpeed >= 0.1) {
                    manageTapsSpeed = 0;
                    showTaps += System.Math.Round((realTaps - showTaps) / (decimal)10);
                }

            }
        }
        // If real taps fall below the shown count, the counter restarts from 0 and counts up
        // again.
        if (realTaps < showTaps) {
            showTaps = 0;
        }
        // Shows "shown / target" for the current level's target.
        hotnessLabel.text = gamePlayManager.formatGold(showTaps) + " / " + gamePlayManager.formatGold((decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(curLevel).targetTapsPrePack);

        if(expBarWidth - expBar.fillAmount != 0)
        {
            // Eases the bar: each frame closes deltaTime * expSpeed of the remaining gap, so it
            // slows as it nears the target.
            expBar.fillAmount += (expBarWidth - expBar.fillAmount) * Time.deltaTime * expSpeed;
        }
        // An exactly full bar wraps back to empty.
        if (expBar.fillAmount == 1) {
            expBar.fillAmount = 0;
        }
    }

    void UpdateGold() {
        // At rest, formatGold gets stopGoldChange true, so the rounded, zero-trimmed text is
        // shown.
        if (showGold == realGold) {
            formatGold(showGold, true);
            return;
        }
        if (realGold > showGold) {
            // Gap under 10: one unit per 0.5 of accumulator. Otherwise a rounded tenth of the gap
            // per 0.1, so going from 0 to 1000 steps +100, then +90, then +81, and so on.
            if ((realGold - showGold) / (decimal)10 < 1) {
                manageGoldSpeed += Time.deltaTime * GoldSpeed;
                if (manageGoldSpeed >= 0.5) {
                    manageGoldSpeed = 0;
                    showGold = showGold + 1;
                }
            }
            else if (realGold >= showGold + (realGold - showGold) / (decimal)10) {
                manageGoldSpeed += Time.deltaTime * GoldSpeed;
                if (manageGoldSpeed >= 0.1) {
                    manageGoldSpeed = 0;
                    showGold += System.Math.Round((realGold - showGold) / (decimal)10);
                }

            }
        }
        // Mirror of the increase branch for a falling balance.
        if (realGold < showGold) {
            if ((showGold - realGold) / (decimal)10 < 1) {
                manageGoldSpeed += Time.deltaTime * GoldSpeed;
                if (manageGoldSpeed >= 0.5) {
                    manageGoldSpeed = 0;
                    showGold = showGold - 1;
                }
            }
            else if (realGold <= showGold - (showGold - realGold) / (decimal)10) {
                manageGoldSpeed += Time.deltaTime * GoldSpeed;
                if (manageGoldSpeed >= 0.1) {
                    manageGoldSpeed = 0;
                    showGold -= System.Math.Round((showGold - realGold) / (decimal)10);
                }

            }
        }
        // While moving, stopGoldChange is false, so the fixed-width cut text is shown and its
        // width stays steady.
        formatGold(showGold, false);
    }

    /// <summary>
    /// Listener for CountGoldPreSecondForClick. It records the gain with the current time, then
    /// re-sums every entry under one second old into the click total.
    /// </summary>
    public void countGoldPreSecondForClick(decimal goldChange) {
        this.curTotalGoldPreSecondForClick = (sLong)0;
        GoldPreSecondValues goldPreSecondValue = new GoldPreSecondValues();
        goldPreSecondValue.time = Time.time;
        goldPreSecondValue.gold = (sLong)goldChange;
        goldPreSecondListForClick.Add(goldPreSecondValue);
        foreach (GoldPreSecondValues entry in goldPreSecondListForClick.ToList()) {
            if (Time.time - entry.time < 1.0f) {
                curTotalGoldPreSecondForClick = (sLong)(curTotalGoldPreSecondForClick + entry.gold);
            }
        }
        this.curTotalGoldPreSecond = (sLong)(curTotalGoldPreSecondForClick + curTotalGoldPreSecondForAutoGold);
    }

    /// <summary>
    /// Rebuilds the auto rate from scratch. Each slot with capacity and level above 0 adds
    /// itemLevel × constantGold of database entry id - 1 × both GamePlayManager factors; level 3
    /// with constantGold 5 and a factor product of 2 adds 30.
    /// </summary>
    void countGoldPreSecondForAutoGold() {
        this.curTotalGoldPreSecondForAutoGold = (sLong)0;
        goldPreSecondListForAutoGold.Clear();
        foreach (UpgradeItemSlot upgradeItemSlot in playerDatabase.data.upgradeItem) {
            if (upgradeItemSlot.curCapacity > 0 && upgradeItemSlot.itemLevel > 0) {
                this.curTotalGoldPreSecondForAutoGold = (sLong)((decimal)curTotalGoldPreSecondForAutoGold + (decimal)upgradeItemSlot.itemLevel * (decimal)upgradeItemDB.data[upgradeItemSlot.id - 1].constantGold * (decimal)(gamePlayManager.SalseSpeedFactor() * gamePlayManager.AutoCombinedFactor()));
            }
        }
        this.curTotalGoldPreSecond = (sLong)(curTotalGoldPreSecondForClick + curTotalGoldPreSecondForAutoGold);
    }

    void UpdateCash() {
        // A cash gap times factor under 1 (a gap below 10 at 0.1) steps by 1 whenever the
        // accumulator reaches 1. A larger gap moves by factor of the gap every frame, with no
        // timer.
        if (showCash == realCash) { return; }
        if (realCash > showCash) {
            if ((realCash - showCash) * (decimal)factor < 1) {
                manageCashSpeed += Time.deltaTime * CashSpeed;
                if (manageCashSpeed >= 1) {
                    manageCashSpeed = 0;
                    showCash = showCash + 1;
                }
            }
            else if (realCash >= showCash + (realCash - showCash) * (decimal)factor) {
                showCash += (realCash - showCash) * (decimal)factor;
            }
        }
        if (realCash < showCash) {
            if ((showCash - realCash) * (decimal)factor < 1) {
                manageCashSpeed += Time.deltaTime * CashSpeed;
                if (manageCashSpeed >= 1) {
                    manageCashSpeed = 0;
                    showCash = showCash - 1;
                }
            }
            else if (realCash <= showCash - (showCash - realCash) * (decimal)factor) {
                showCash -= (showCash - realCash) * (decimal)factor;
            }
        }
        // Truncates to a whole number, so 0 moving toward 55 shows 5, not 5.5.
        showCash = (int)showCash;
        this.cash.text = this.showCash.ToString();
    }

    /// <summary>
    /// Scales by thousands to K, M, B, T, q or Q. Values under 1000 show as plain integers and
    /// clear compareStr.
    /// </summary>
    void formatGold(decimal curShowGold, bool stopGoldChange) {
        string tag = string.Empty;
        string formatValue = string.Empty;
        float caluGold = 0;
        // length is the number of characters kept. It is 7 for M and above, and 5, 6 or 7 for K by
        // integer digits, so 1234 becomes "1.234".
        int length = 7;
        int digitCount = 0;

        // Each branch divides by its power of a thousand. If the scaled value reaches 1000, the
        // next suffix is used; below the q branch this happens only when the float conversion
        // rounds up, as 999999999 does to 1E+09.
        if (curShowGold >= 1000000000000000m) {
            tag = "q";
            caluGold = ((float)curShowGold) / 1000000000000000;
            if (caluGold >= 1000) {
                tag = "Q";
                caluGold = ((float)curShowGold) / 1E+18F;
            }
        }
        else if (curShowGold >= 1000000000000m) {
            tag = "T";
            caluGold = ((float)curShowGold) / 1000000000000;
            if (caluGold >= 1000) {
                tag = "q";
                caluGold = ((float)curShowGold) / 1000000000000000;
            }
        }
        else if (curShowGold >= 1000000000) {
            tag = "B";
            caluGold = ((float)curShowGold) / 1000000000;
            if (caluGold >= 1000) {
                tag = "T";
                caluGold = ((float)curShowGold) / 1000000000000;
            }
        }
        else if (curShowGold >= 1000000) {
            tag = "M";
            caluGold = ((float)curShowGold) / 1000000;
            if (caluGold >= 1000) {
                tag = "B";
                caluGold = ((float)curShowGold) / 1000000000;
            }
        }
        else if (curShowGold >= 1000) {
            tag = "K";
            caluGold = ((float)curShowGold) / 1000;
            length = 5;
            if (caluGold >= 10)
                length = 6;
            if (caluGold >= 100)
                length = 7;
        }
        else if (curShowGold >= 0) {
            tag = string.Empty;
            gold.text = curShowGold.ToString();
            compareStr = string.Empty;
            return;
        }

        // Requests as many decimals as the unscaled value has digits, which is enough to fill
        // length before the cut; 1234 gives "1.2340".
        digitCount = curShowGold.ToString().Length;

        formatValue = caluGold.ToString("F" + digitCount);

        // Substring cuts rather than rounds, so the moving display never shows a rounded-up digit.
        formatValue = formatValue.Substring(0, length);

        trimmedStr = formatValue;

        // Each pass formats caluGold again with one fewer decimal place, rounding rather than
        // cutting, to drop trailing zeros: "1.200" becomes "1.20", then "1.2". At most five
        // passes, stopping once the point is gone.
        if (trimmedStr.EndsWith("0") && trimmedStr.Contains(".")) {
            trimmedStr = caluGold.ToString("F" + (trimmedStr.Length - trimmedStr.IndexOf(".") - 2));

            if (trimmedStr.EndsWith("0") && trimmedStr.Contains(".")) {
                trimmedStr = caluGold.ToString("F" + (trimmedStr.Length - trimmedStr.IndexOf(".") - 2));

                if (trimmedStr.EndsWith("0") && trimmedStr.Contains(".")) {
                    trimmedStr = caluGold.ToString("F" + (trimmedStr.Length - trimmedStr.IndexOf(".") - 2));

                    if (trimmedStr.EndsWith("0") && trimmedStr.Contains(".")) {
                        trimmedStr = caluGold.ToString("F" + (trimmedStr.Length - trimmedStr.IndexOf(".") - 2));

                        if (trimmedStr.EndsWith("0") && trimmedStr.Contains(".")) {
                            trimmedStr = caluGold.ToString("F" + (trimmedStr.Length - trimmedStr.IndexOf(".") - 2));
                        }
                    }
                }
            }
        }

        // Only the resting display uses the rounded, trimmed text; while animating, the
        // fixed-width cut text stays.
        if (stopGoldChange) {
            formatValue = trimmedStr;
        }

        // The label is rewritten only when compareStr differs from the trimmed text with its suffix.
        if (!compareStr.Equals(trimmedStr + tag)) {
            compareStr = formatValue + tag;
            gold.text = formatValue + tag;
        }
    }
}
