using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The core of play, on the GameObject named "GamePlayManager".
/// It keeps the game data (modifiers, round state) in its own save, turns pot taps into hotness,
/// packs, gold and chestnuts, and runs the one-second tick: auto income, auto-click, effect and
/// thief countdowns. Awake and Start may run again (NetworkManager.LoadSave sends them).
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    public string savePath = "gameData";
    public GameData currentGame;
    public long lastExitTime;       // the time of the last save, set by PlayerDatabase.Load
    public int tempPreventThief;    // seconds of thief immunity that offline thefts use up first
    public PotManager potManager;
    public GameObject onlineBounsPanel;     // the offline bonus popup (onlineBouns)
    public GameObject CoinAnimation;        // the coin prefab with CoinMovement
    public float diamondRate = 0.1f;        // chance that a hit thief drops a diamond instead of a coin

    private static GamePlayManager instance;
    private string path;
    private PlayerDatabase playerDB;
    private TapsDatabase tapsDB;
    private ChestnutDatabase chestnutDB;
    private List<int> nutList = new List<int>();   // new chestnuts waiting for ShowNewNutWin
    private bool isReturning;
    private int clicks;             // player taps in the current second
    private decimal offlineTaps;

    public static GamePlayManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        path = Path.Combine(Application.persistentDataPath, savePath);
        currentGame = ProtobufProxy.Load<GameData>(path) ?? new GameData();
        if (currentGame.currentModifiers == null) currentGame.currentModifiers = new List<Modifier>();
        if (currentGame.nextModifiers == null) currentGame.nextModifiers = new List<Modifier>();
        UpdateModifiers();
        // With no save, PlayerDatabase.Load never sets it: then nobody was away.
        if (lastExitTime == 0) lastExitTime = getUnbiasedRemaining();
    }

    void Start()
    {
        playerDB = PlayerDatabase.GetInstance();
        tapsDB = TapsDatabase.GetInstance();
        chestnutDB = ChestnutDatabase.GetInstance();
        Records();
        offlineTaps = OfflineTaps(getUnbiasedRemaining() - lastExitTime);
        if (offlineTaps > 0) onlineBounsPanel.SetActive(true);
        CancelInvoke("Tick");
        InvokeRepeating("Tick", 1f, 1f);
    }

    void Update()
    {
        // The Android back key.
        if (Input.GetKeyDown(KeyCode.Escape)) Messenger.Broadcast("showQuitMessage");
    }

    void OnApplicationPause(bool pause)
    {
        if (pause) SaveAll();
    }

    void OnApplicationQuit()
    {
        SaveAll();
    }

    public void Save()
    {
        ProtobufProxy.Save<GameData>(path, currentGame);
    }

    void SaveAll()
    {
        if (PlayerDatabase.GetInstance() != null) PlayerDatabase.GetInstance().Save();
        Save();
    }

    public void gameQuit()
    {
        SaveAll();
        Application.Quit();
    }

    /// <summary>
    /// Now, in Unix seconds. PlayerDatabase saves it as curTime.
    /// </summary>
    public long getUnbiasedRemaining()
    {
        return TimeUtils.GetCurrentUnixTimestampSeconds();
    }

    public GameState GetCurrentGameState()
    {
        return currentGame.state;
    }

    #region Pot
    /// <summary>
    /// The pot button's UIButton.onClick.
    /// </summary>
    public void ClickPot()
    {
        clicks++;
        Tap();
    }

    /// <summary>
    /// One tap, by the player or the auto-click: taps per click times the click effects go into
    /// hotness, over the ClickFryTime ratio (0.8: a pack needs 0.8 of the taps); full packs are sold
    /// the way the offline popup sells them (onlineBouns.preGold), times the SellGoldRatio.
    /// </summary>
    void Tap()
    {
        Player d = playerDB.data;
        TapsLevel tapsLevel = tapsDB.FindTapsLevelByLevel(d.level);
        decimal taps = (decimal)tapsDB.FindTapsNumLevelByLevel(d.tapLevel).tapsPreClick * (decimal)ClickFactor() / (decimal)ModifierRatio(Identifier.ClickFryTime);
        d.tapsNum = (sLong)((decimal)d.tapsNum + taps);
        d.clickedtimes_ach = (sLong)((decimal)d.clickedtimes_ach + 1);
        CheckAchievement(AchievementType.TimesofClick, d.clickedtimes_ach);
        foreach (string e in new[] { "OnFry", "HeavySmoke", "ActivateShovel", "FastFry", "Fry_Sound" }) Messenger.Broadcast(e);
        // The gold this tap is worth, in cents, so the money panel's sums and differences stay exact.
        Messenger.Broadcast<decimal>("CountGoldPreSecondForClick", decimal.Round(taps * tapsLevel.goldsPrePack / tapsLevel.targetTapsPrePack, 2));
        if (!isReturning) potManager.JumpSeed();

        bool jumped = false;
        if ((decimal)d.tapsNum >= (decimal)tapsLevel.targetTapsPrePack && potManager.nutClone.Count > 0)
        {
            potManager.JumpToBucket();
            jumped = potManager.nutClone.Count == 0;
        }
        decimal packs = d.packsNum;
        decimal gold = onlineBounsPanel.GetComponent<onlineBouns>().preGold();
        if (packs != (decimal)d.packsNum)
        {
            for (; packs < (decimal)d.packsNum; packs++) GainChestnut();
            playerDB.AddGold(gold * (decimal)ModifierRatio(Identifier.SellGoldRatio));
            // The pot was empty or busy, so PotManager won't call it after the jump.
            if (!jumped) callNewNut();
        }
        Messenger.Broadcast("OnTapsChange");
    }

    /// <summary>
    /// A sold pack gives a chestnut: from the raw pack in use, else one of the unlocked ones.
    /// A chestnut got for the first time is owned and queued for the new-nut popup.
    /// </summary>
    void GainChestnut()
    {
        Player d = playerDB.data;
        int id = 0;
        BaseItem rawPack = BaseItemDatabase.GetInstance().FindItemByID(currentGame.currentRawPackID);
        if (currentGame.currentRawPackID > 0 && rawPack != null && rawPack.group != null)
        {
            float r = 0;
            foreach (RawChestnutGroup g in rawPack.group) r += g.chestnutProb;
            r = Random.Range(0f, r);
            foreach (RawChestnutGroup g in rawPack.group)
            {
                id = g.chestnutID;
                if ((r -= g.chestnutProb) < 0) break;
            }
            currentGame.currentRawPackID = 0;
            currentGame.state = GameState.Idle;
            Save();
        }
        else if (d.unlockHandbookID.Count > 0)
            id = d.unlockHandbookID[Random.Range(0, d.unlockHandbookID.Count)];
        else if (chestnutDB.FindItemByLevel(d.level) != null)
            id = chestnutDB.FindItemByLevel(d.level).id;
        if (id <= 0 || id > Records().Count) return;
        d.chestRecord[id - 1].amount = (sLong)((decimal)d.chestRecord[id - 1].amount + 1);
        if (d.ownHandbookID.Contains(id)) return;
        d.ownHandbookID.Add(id);
        nutList.Add(id);
        Messenger.Broadcast("UpdateNewGardenList");
        Messenger.Broadcast<int>("ShowNews", 1);
    }

    /// <summary>
    /// One record per chestnut, ordered by id: the garden reads chestRecord[id - 1].
    /// </summary>
    List<ChestnutRecord> Records()
    {
        Player d = playerDB.data;
        if (d.chestRecord == null) d.chestRecord = new List<ChestnutRecord>();
        while (d.chestRecord.Count < chestnutDB.chestnuts.Count)
            d.chestRecord.Add(new ChestnutRecord { chestNutID = d.chestRecord.Count + 1, amount = 0m });
        return d.chestRecord;
    }

    /// <summary>
    /// After a pack leaves the pot (PotManager, 1 s after the jump) or the new-nut popup closes:
    /// refills an empty pot and shows the next new chestnut.
    /// </summary>
    public void callNewNut()
    {
        if (potManager.nutClone.Count == 0) potManager.FastGenerateNut();
        if (nutList.Count == 0) return;
        int id = nutList[0];
        nutList.RemoveAt(0);
        Messenger.Broadcast<int>("ShowNewNutWin", id);
    }

    public int getNutListNum()
    {
        return nutList.Count;
    }

    public void setIsReturning(bool value)
    {
        isReturning = value;
    }

    /// <summary>
    /// A new pack: the nuts in the pot go back to raw and drop in again (their tween's end calls
    /// NutObject.onCollider, which ends the return).
    /// </summary>
    public void nutButtonInit()
    {
        playerDB.data.nutChanged = false;
        foreach (NutObject n in potManager.nutClone)
        {
            n.returnOrigin();
            n.initNut();
            isReturning = true;
        }
    }

    /// <summary>
    /// A third of the pack: the nuts look cooked (startChangeSprite sets nutChanged).
    /// </summary>
    public void nutButtonChange()
    {
        foreach (NutObject n in potManager.nutClone) n.startChangeSprite();
    }

    /// <summary>
    /// Raises the level for each next level whose targetPacks packsNum reaches, and announces
    /// each unlock. In the tutorial the first unlock moves Step2 on to Step3.
    /// </summary>
    public void addLevel(decimal packsNum)
    {
        TapsLevel next;
        while ((next = tapsDB.FindTapsLevelByLevel(playerDB.data.level + 1)) != null && packsNum >= (decimal)next.targetPacks)
        {
            playerDB.upgradeChestnutsLevel();
            Messenger.Broadcast<UnLockType, int>("ShowUnlockMessageBox", UnLockType.chestNut, playerDB.data.level);
            if (playerDB.data.isTutorial && TutorialManager.GetInstance().tutorialStep == TutorialStep.Step2)
            {
                TutorialManager.GetInstance().tutorialStep = TutorialStep.Step3;
                TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step3);
            }
        }
        playerDB.Save();
    }

    /// <summary>
    /// Uses one raw chestnut pack: the next sold pack gives a chestnut drawn from it, and the
    /// modifiers waiting for the next round take effect.
    /// </summary>
    public void UseRawPack(int baseItemID)
    {
        playerDB.ReduceItem(baseItemID, 1);
        currentGame.currentRawPackID = baseItemID;
        currentGame.state = GameState.Start;
        currentGame.currentModifiers.AddRange(currentGame.nextModifiers);
        currentGame.nextModifiers.Clear();
        UpdateModifiers();
        Save();
    }
    #endregion

    #region Tick
    void Tick()
    {
        Player d = playerDB.data;
        d.sixclickpersec_ach = clicks;
        clicks = 0;
        CheckAchievement(AchievementType.SixClicksPerSec, d.sixclickpersec_ach);

        decimal gold = 0;
        foreach (UpgradeItemSlot slot in d.upgradeItem)
        {
            if (slot.itemLevel <= 0 || slot.curCapacity <= 0) continue;
            gold += AutoGold(slot);
            // The rows show the capacity as it falls; an emptied item shows its maintain button.
            slot.curCapacity--;
            Messenger.Broadcast<int>("OnUpgradeItemChange", slot.id);
        }
        if (gold > 0) playerDB.AddGold(gold);
        Messenger.Broadcast("CountGoldPreSecondForAutoGold");
        Messenger.Broadcast<string>("UpdateShowAutoGold", formatGold(gold));

        if (d.autoClickPot.isAutoClickPot) Tap();
        CountDown(1);
        if (d.preventThief.thiefTimeCountDown > 0) d.preventThief.thiefTimeCountDown--;
        if (tempPreventThief > 0) tempPreventThief--;
    }

    decimal AutoGold(UpgradeItemSlot slot)
    {
        return (decimal)slot.itemLevel * (decimal)UpgradeItemDatabase.GetInstance().data[slot.id - 1].constantGold * (decimal)(SalseSpeedFactor() * AutoCombinedFactor());
    }

    /// <summary>
    /// Effects, modifiers, the auto-click and the thief protection run out.
    /// </summary>
    void CountDown(int seconds)
    {
        Player d = playerDB.data;
        if (currentGame.currentModifiers.RemoveAll(m => m.duration >= 0 && (m.duration -= seconds) <= 0) > 0) UpdateModifiers();
        d.clickGoldInEffect.RemoveAll(e => (e.effect_time -= seconds) <= 0);
        d.autoGoldInEffect.RemoveAll(e => (e.effect_time -= seconds) <= 0);
        d.autoGoldSalesSpeedInEffect.RemoveAll(e => (e.effect_time -= seconds) <= 0);
        AutoClick a = d.autoClickPot;
        if (a.isAutoClickPot && !a.isUnlimit && (a.autoClickPotCountTime -= seconds) <= 0)
        {
            a.isAutoClickPot = false;
            a.autoClickPotCountTime = 0;
        }
        PreventThief p = d.preventThief;
        if (p.isPreventThief && (p.preventThiefCountDown -= seconds) <= 0)
        {
            p.isPreventThief = false;
            p.preventThiefCountDown = 0;
        }
    }

    /// <summary>
    /// Taps earned while away: the auto-click's taps, and the upgrade items' income (as long as
    /// their capacity lasts) in taps at the current pack price.
    /// </summary>
    decimal OfflineTaps(long seconds)
    {
        Player d = playerDB.data;
        if (seconds <= 0 || d.isTutorial) return 0;
        decimal gold = 0;
        foreach (UpgradeItemSlot slot in d.upgradeItem)
        {
            if (slot.itemLevel <= 0 || slot.curCapacity <= 0) continue;
            int n = (int)System.Math.Min(seconds, slot.curCapacity);
            gold += AutoGold(slot) * n;
            slot.curCapacity -= n;
        }
        TapsLevel tapsLevel = tapsDB.FindTapsLevelByLevel(d.level);
        decimal taps = gold * tapsLevel.targetTapsPrePack / tapsLevel.goldsPrePack;
        if (d.autoClickPot.isAutoClickPot)
            taps += (d.autoClickPot.isUnlimit ? seconds : System.Math.Min(seconds, d.autoClickPot.autoClickPotCountTime))
                * (decimal)tapsDB.FindTapsNumLevelByLevel(d.tapLevel).tapsPreClick * (decimal)ClickFactor();
        CountDown((int)System.Math.Min(seconds, int.MaxValue));
        return decimal.Floor(taps);
    }

    public decimal getOfflinTap()
    {
        return offlineTaps;
    }
    #endregion

    #region Factors and modifiers
    public float SalseSpeedFactor()
    {
        float f = 1;
        foreach (AutoGoldSalesSpeedInEffect e in playerDB.data.autoGoldSalesSpeedInEffect) f *= e.effect_factor;
        return f;
    }

    public float AutoCombinedFactor()
    {
        float f = 1;
        foreach (AutoGoldInEffect e in playerDB.data.autoGoldInEffect) f *= e.effect_factor;
        return f;
    }

    float ClickFactor()
    {
        float f = 1;
        foreach (ClickGoldInEffect e in playerDB.data.clickGoldInEffect) f *= e.effect_factor;
        return f;
    }

    public void AddCurrentModifier(int baseItemID)
    {
        currentGame.currentModifiers.AddRange(ItemModifiers(baseItemID));
        UpdateModifiers();
        Save();
    }

    public void AddNextModifier(int baseItemID)
    {
        currentGame.nextModifiers.AddRange(ItemModifiers(baseItemID));
        Save();
    }

    /// <summary>
    /// Copies of the item's modifiers; those with a duration end that many seconds from now.
    /// </summary>
    List<Modifier> ItemModifiers(int baseItemID)
    {
        long now = getUnbiasedRemaining();
        return BaseItemDatabase.GetInstance().FindItemByID(baseItemID).modifier.ConvertAll(m => new Modifier
        {
            id = m.id, type = m.type, value = m.value, duration = m.duration,
            endTime = m.duration >= 0 ? now + (long)m.duration : 0
        });
    }

    /// <summary>
    /// The ratio that the current modifiers set for id (1 when none sets it).
    /// </summary>
    float ModifierRatio(Identifier id)
    {
        float v = currentGame.modifiersValue[(int)id];
        return v == 0 ? 1 : v;
    }

    /// <summary>
    /// Drops the ended modifiers and recomputes modifiersValue, indexed by Identifier.
    /// </summary>
    void UpdateModifiers()
    {
        long now = getUnbiasedRemaining();
        currentGame.currentModifiers.RemoveAll(m => m.duration >= 0 && m.endTime <= now);
        float[] v = new float[16];
        foreach (Modifier m in currentGame.currentModifiers)
        {
            int i = (int)m.id;
            if (m.type == ModifierType.Add) v[i] += m.value;
            else if (m.type == ModifierType.Ratio) v[i] = (v[i] == 0 ? 1 : v[i]) * m.value;
            else v[i] = m.value;
        }
        currentGame.modifiersValue = v;
    }
    #endregion

    #region Rewards
    void CheckAchievement(AchievementType type, decimal value)
    {
        foreach (Achievement a in AchievementDatabase.GetInstance().data)
        {
            if (a.achievementType == type && value >= (decimal)a.achievementValue && !playerDB.data.OwnAchievement.Contains(a.id))
            {
                playerDB.data.OwnAchievement.Add(a.id);
                Messenger.Broadcast<int>("ShowNews", 2);
            }
        }
    }

    /// <summary>
    /// A hit thief drops a coin worth one pack, or now and then a diamond (one cash).
    /// </summary>
    public void DropCoinOrDiamond(Vector3 localPosition)
    {
        if (Random.value < diamondRate)
        {
            playerDB.AddCash(1);
            return;
        }
        GameObject coin = Instantiate(CoinAnimation) as GameObject;
        coin.transform.parent = GameObject.Find("Play_UI").transform;
        coin.transform.localScale = Vector3.one;
        coin.transform.localPosition = localPosition;
        coin.GetComponent<CoinMovement>().isAddAch = true;
        coin.GetComponent<CoinMovement>().gold = tapsDB.FindTapsLevelByLevel(playerDB.data.level).goldsPrePack;
    }

    /// <summary>
    /// The reward for 20 Facebook invites: the unlimited auto-click.
    /// </summary>
    public void fbSent()
    {
        AutoClick a = playerDB.data.autoClickPot;
        DiamondEvent diamondAd = DiamondDatabase.GetInstance().FindItemByID(1);
        a.id = diamondAd.id;
        a.isFB = a.isUnlimit = a.isAutoClickPot = true;
        a.autoClickPotCountTime = 9999;
        Messenger.Broadcast<DiamondEvent>("ShowDiamondEventEffect", diamondAd);
        playerDB.Save();
    }
    #endregion

    /// <summary>
    /// Short money text: K, M, B, T, q, Q by thousands, trailing zeros dropped, as the money panel
    /// shows gold. Values under 1000 are plain numbers.
    /// </summary>
    public string formatGold(decimal gold)
    {
        if (gold < 1000) return gold.ToString();
        string[] tags = { "K", "M", "B", "T", "q", "Q" };
        int t = 0;
        float value = (float)gold / 1000;
        while (value >= 1000 && t < tags.Length - 1)
        {
            value /= 1000;
            t++;
        }
        int length = t > 0 || value >= 100 ? 7 : value >= 10 ? 6 : 5;
        string text = value.ToString("F" + gold.ToString().Length).Substring(0, length);
        // As the money panel: at most five passes, each formatting with one decimal fewer.
        for (int i = 0; i < 5 && text.EndsWith("0"); i++) text = value.ToString("F" + (text.Length - text.IndexOf(".") - 2));
        return text + tags[t];
    }
}
