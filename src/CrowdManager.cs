/*
 * Tracks every on-screen unit (passers-by, queueing buyers and thieves) in currentObject and
 * re-ranks their depth by height after each change. Passers-by spawn every two or three seconds,
 * and queue members spawn on request. Each spawn goes through CreateEmptyObject, which adds the
 * unit to currentObject and wires its destroy, steal and return-gold callbacks. The caller then
 * places the unit and files it in nonQueueList or Queue_List. On start, Load settles thefts for
 * the time the player was away through LoadThief and calThief, adds them to totalSteal and reports
 * the sum once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
/// <summary>
/// Spawns passers-by, queueing customers and thieves, keeps their draw order and settles thefts made while the player was away.
/// </summary>
public class CrowdManager : MonoBehaviour
{
    #region Reference
    public GameObject CoinAnimation;

    /// <summary>
    /// Units standing in line, in order of arrival; NeedToQueue compares each one with the unit
    /// ahead of it.
    /// </summary>
    public List<GameObject> Queue_List;
    /// <summary>
    /// Passers-by made by CreateObject; RandomCusID reads their ids so none repeats, and
    /// GenerateFakeCoroutine stops spawning once this count equals customList's.
    /// </summary>
    public List<GameObject> nonQueueList;
    /// <summary>
    /// Ids of the prefabs in customList, in the same order, rebuilt alongside it in RandomCusID.
    /// </summary>
    private List<int> customID = new List<int>();

    /// <summary>
    /// Raised for each successful offline theft roll in Load and LoadThief, including rolls that
    /// calThief lets tempPreventThief absorb.
    /// </summary>
    public int offlineThiefCount;

    public int minCustomer;
    public int maxCustomer;
    public float minTimeGenerate;
    public float maxTimeGenerate;
    /// <summary>
    /// Holds every spawned unit, whatever other list it is in; SortLayer replaces it with a sorted
    /// copy, so a reference held across a sort goes stale.
    /// </summary>
    public List<GameObject> currentObject;

    private BaseUnitDatabase baseUnitDatabase;
    private PlayerDatabase playerDatabase;

    public Transform leftSpawnPoint;
    public Transform rightSpawnPoint;

    #endregion

    public static CrowdManager instance;


    public int preventThiefCD;

    public float maxScale = 1f;
    public float minScale = 0.85f;

    /// <summary>
    /// Lower bound of the random spawn height in CreateObject, whose upper bound is fixed at 470.
    /// </summary>
    public float maxY = -150f;
    /// <summary>
    /// customerChange sets minY, buyMinY and buyMaxY to the same height; buyMinY is where
    /// CreateLineUpObject places new queue members.
    /// </summary>
    public float minY = 125f;
    public float buyMaxY = 95f;
    public float buyMinY = 148f;

    private long enterToExitTime;
    /// <summary>
    /// Sum of gold taken by calThief while offline; DelayActive reports it only when above zero.
    /// </summary>
    public decimal totalSteal;
    private long totalDiamond;

    /// <summary>
    /// Prefabs allowed as passers-by for the background in usingBackgroundID; RandomCusID rebuilds
    /// this list when the background changes.
    /// </summary>
    public List<GameObject> customList;
    public int usingBackgroundID;

    #region Singleton

    /// <summary>
    /// Returns the instance set in Awake, so a caller running before that Awake gets null.
    /// </summary>
    public static CrowdManager GetInstance()
    {
        return instance;
    }
    #endregion


    void Awake()
    {
        instance = this;
        Messenger.AddListener<float>("customerChange", customerChange);
    }

    /// <summary>
    /// Sets the new top height for walkers and the queue, pulls each non-thief unit above it down
    /// to it without changing x, and re-sorts because heights changed; thieves keep their place.
    /// </summary>
    void customerChange(float cusMaxPosY)
    {
        minY = cusMaxPosY;
        buyMinY = cusMaxPosY;
        buyMaxY = cusMaxPosY;
        if (currentObject.Count > 0)
        {
            for (int i = 0; i < currentObject.Count; i++)
            {
                if (currentObject[i].GetComponent<BaseUnit>().buyAction != BaseUnit.BuyAction.Steal)
                {
                    if (currentObject[i].transform.localPosition.y > cusMaxPosY)
                    {
                        Vector3 cusPos = currentObject[i].transform.localPosition;
                        cusPos.y = cusMaxPosY;
                        currentObject[i].transform.localPosition = cusPos;
                    }
                }
            }
        }
        SortLayer();
    }
    void Start()
    {
        baseUnitDatabase = BaseUnitDatabase.GetInstance();
        playerDatabase = PlayerDatabase.GetInstance();
        // Load relies on the two cached databases, so they are fetched first.
        Load();
    }

    public void clearAll()
    {
        if (currentObject.Count > 0)
        {
            // i is raised and lowered on every pass, so it stays 0 and the loop destroys the head
            // until currentObject is empty.
            for (int i = 0; i < currentObject.Count; i++, i--)
            {
                Destroy(currentObject[0]);
                currentObject.RemoveAt(0);
            }
        }
        Queue_List.Clear();
        nonQueueList.Clear();
        // With no units left, Save finds no id 27 and clears existThief.
        Save();
    }

    void Load()
    {
        // Offline thefts are skipped during the tutorial, but passers-by still spawn.
        if (!(PlayerDatabase.GetInstance().data.isTutorial) ) 
        {
            // A thief left on screen at exit costs one theft with no time charged, and the flag is
            // cleared so it counts only once.
            if(PlayerDatabase.GetInstance().data.existThief)
            {
                offlineThiefCount += 1;
                calThief(0);
                PlayerDatabase.GetInstance().data.existThief = false;
            }
            LoadThief();
        }
        StartCoroutine(GenerateFakeCoroutine());
    }
    /// <summary>
    /// Replays the time since lastExitTime. It first spends the remaining thief countdown, then
    /// steps of 1800 while time and gold remain, and each step has a generateProbability chance to
    /// call calThief. Whatever time is left becomes the next countdown.
    /// </summary>
    public void LoadThief()
    {
        long currentTime = GamePlayManager.GetInstance().getUnbiasedRemaining();
        long lastExitTime = GamePlayManager.GetInstance().lastExitTime;
        enterToExitTime = currentTime - lastExitTime;
        // Zero or negative elapsed time settles nothing; the countdown then becomes its absolute
        // value.
        if (enterToExitTime <= 0)
        {
            print("Time Error");
        }
        else
        {
            // The countdown ran out while away, so one roll covers it and the rest of the time
            // goes to the loop.
            if (playerDatabase.data.preventThief.thiefTimeCountDown <= enterToExitTime)
            {
                float randomPoint = UnityEngine.Random.value;
                if (randomPoint < CustomerManager.GetInstance().generateProbability)
                {
                    offlineThiefCount += 1;
                    calThief(playerDatabase.data.preventThief.thiefTimeCountDown);
                }
                enterToExitTime -= playerDatabase.data.preventThief.thiefTimeCountDown;
            }
            else
            {
                // The countdown is still running, so it is zeroed and subtracted, leaving a
                // negative balance; for example, countdown 500 with 200 elapsed gives -300, which
                // returns as a countdown of 300.
                long tempTime =0;
                tempTime = playerDatabase.data.preventThief.thiefTimeCountDown;
                playerDatabase.data.preventThief.thiefTimeCountDown -= (int)tempTime;

                enterToExitTime -= tempTime;
            }
            // Example: 3900 left gives rolls at 2100 and 300, then -1500 ends the loop with no
            // roll and becomes a countdown of 1500. The loop also stops once gold reaches 0.
            while (enterToExitTime > 0 && playerDatabase.data.gold > 0)
            {
                float randomPoint = UnityEngine.Random.value;

                int randomGenerateTime = 30*60;
                
                enterToExitTime -= randomGenerateTime;
                if (enterToExitTime > 0 && randomPoint < CustomerManager.GetInstance().generateProbability)
                {
                    offlineThiefCount += 1;
                    calThief(randomGenerateTime);
                }
            }
        }
        playerDatabase.data.preventThief.thiefTimeCountDown = (int) Mathf.Abs(enterToExitTime);
        playerDatabase.Save();
        StartCoroutine(DelayActive());
        // A new theft shield is rolled only after settling, so calThief used the earlier value;
        // integer Random.Range excludes generateMaxTime.
        GamePlayManager.GetInstance().tempPreventThief = UnityEngine.Random.Range(CustomerManager.GetInstance().generateMinTime, CustomerManager.GetInstance().generateMaxTime);
    }

    /// <summary>
    /// Builds the message from two localized labels around the formatted total, yields once, and
    /// shows it only if anything was taken.
    /// </summary>
    IEnumerator DelayActive()
    {
        string tempStrSteal = string.Empty;
        string tempStrSteal2 = string.Empty;
        tempStrSteal = LanguageDatabase.GetInstance().getLabelTextSet(20, 5);
        tempStrSteal2 = LanguageDatabase.GetInstance().getLabelTextSet(20, 34);
        yield return new WaitForSeconds(0);
        if (totalSteal > 0)
        {
            Messenger.Broadcast<string>("ShowMessageBox", tempStrSteal + "$" + GamePlayManager.GetInstance().formatGold(totalSteal) + tempStrSteal2);
        }
    }

    /// <summary>
    /// While tempPreventThief is positive, a theft takes no gold and only reduces the shield by the
    /// given time. Otherwise it takes the level's stealGold, or all remaining gold if that would
    /// leave zero or less; for example, gold 50 with stealGold 80 takes 50.
    /// </summary>
    void calThief(int randomGenerateTime)
    {
        if (GamePlayManager.GetInstance().tempPreventThief > 0)
        {
            GamePlayManager.GetInstance().tempPreventThief -= randomGenerateTime;
        }
        else if (playerDatabase.data.gold - TapsDatabase.GetInstance().FindTapsLevelByLevel(playerDatabase.data.level).stealGold > 0)
        {
            playerDatabase.data.gold = playerDatabase.data.gold - TapsDatabase.GetInstance().FindTapsLevelByLevel(playerDatabase.data.level).stealGold;
            totalSteal += TapsDatabase.GetInstance().FindTapsLevelByLevel(playerDatabase.data.level).stealGold;
        }
        else
        {
            totalSteal += playerDatabase.data.gold;
            playerDatabase.data.gold = 0;
        }
    }

    /// <summary>
    /// Only recomputes existThief from units with id 27; it writes nothing to storage itself.
    /// </summary>
    public void Save()
    {
        PlayerDatabase.GetInstance().data.existThief = false;
        for (int i = 0; i < currentObject.Count; i++)
        {
            BaseUnit tempBase = currentObject[i].GetComponent<BaseUnit>();
            if (tempBase.id == 27)
            {
                PlayerDatabase.GetInstance().data.existThief = true;
            }
        }
    }

    /// <summary>
    /// Integer Random.Range(2, 4) yields 2 or 3. A spawn is skipped only when every id in a
    /// non-empty customList is already walking.
    /// </summary>
    IEnumerator GenerateFakeCoroutine()
    {
        while (true)
        {
            float randomTime = UnityEngine.Random.Range(2, 4);
            yield return new WaitForSeconds(randomTime);
            if (nonQueueList.Count != customList.Count || customList.Count <= 0)
            {
                CreateObject(BaseUnit.BuyAction.None);
            }
        }
    }

    /// <summary>
    /// Spawns the database prefab for the id and registers it in currentObject; the caller must
    /// still position it, call SetAttributes, file it in a list and activate it.
    /// </summary>
    public GameObject CreateEmptyObject(int id)
    {
        GameObject temp = TrashMan.spawn(BaseUnitDatabase.GetInstance().FindItemByID(id));
        temp.transform.parent = leftSpawnPoint.transform.parent;
        temp.transform.localScale = Vector3.one;

        BaseUnit baseUnit = temp.GetComponent<BaseUnit>();
        baseUnit.onDestroy = () =>
        {
            currentObject.Remove(temp);
            SortLayer();
        };

        // stealGold is negative here, the change to apply to gold. If the player holds less than
        // its size, it is cut to minus the current gold so gold ends at 0 and returnGold gives
        // back only what was taken; for example, gold 50 and -80 become -50.
        baseUnit.onSteal = () =>
        {
            if (playerDatabase.GetGold() > (baseUnit.stealGold * -1))
            {
                playerDatabase.data.gold += baseUnit.stealGold;
                Messenger.Broadcast("OnGoldChange"); 
            }
            else
            {
                baseUnit.stealGold = playerDatabase.GetGold() * -1;
                playerDatabase.AddGold(baseUnit.stealGold);
                Messenger.Broadcast("OnGoldChange"); 
            }
        };
        // Spawns a coin animation under Play_UI worth the stolen amount, made positive, at the
        // unit's local position.
        baseUnit.returnGold = () =>
        {
            GameObject stealback = (GameObject)GameObject.Instantiate(CoinAnimation);
            stealback.GetComponent<CoinMovement>().isAddAch = false;
            stealback.GetComponent<CoinMovement>().gold = baseUnit.stealGold * -1;
            stealback.transform.position = gameObject.transform.position;
            stealback.transform.parent = GameObject.Find("Play_UI").transform;
            stealback.transform.localScale = new Vector3(1, 1, 1);
            stealback.transform.localPosition = baseUnit.transform.localPosition;
        };

        currentObject.Add(temp);
        return temp;
    }

    /// <summary>
    /// for regular creation of customer
    /// </summary>
    public void CreateObject(BaseUnit.BuyAction buyAction)
    {
        GameObject temp;

        // In both creation paths, any buy action other than None spawns id 27, which Save treats
        // as setting existThief.
        if (buyAction != BaseUnit.BuyAction.None)
        {
            temp = CreateEmptyObject(27);
        }
        else
        {

            int randomCusID = RandomCusID(PlayerDatabase.GetInstance().data.BackgroundInUse, false);
            // 0 means every candidate id is already walking, so nothing spawns.
            if (randomCusID == 0)
                return;
            temp = CreateEmptyObject(randomCusID);
        }

        // Each side has an even chance; units from the left walk right and units from the right
        // walk left.
        int randomSide = UnityEngine.Random.Range(0, 2);
        BaseUnit.Direction randomDirection;
        float yPos = 0;
        Vector3 xPos = new Vector3();

        temp.transform.parent = leftSpawnPoint.transform.parent;

        if (randomSide == 0)
        {
            xPos = leftSpawnPoint.transform.localPosition;
            randomDirection = BaseUnit.Direction.ToRight;
        }
        else
        {
            xPos = rightSpawnPoint.transform.localPosition;
            randomDirection = BaseUnit.Direction.ToLeft;
        }

        BaseUnit baseUnit = temp.GetComponent<BaseUnit>();

        if (buyAction != BaseUnit.BuyAction.None)
        {
            // Non-None units always start at 615 and skip the overlap check.
            yPos = 615;
        }
        else
        {
            yPos = UnityEngine.Random.Range(maxY, 470f);
            if (currentObject != null)
            {
                for (int i = 0; i < currentObject.Count; i++)
                {
                    // A unit within 120 on both axes that heads the same way flips the new unit's
                    // direction and rerolls its height, while x stays on the chosen side. The scan
                    // runs once, so earlier units are not checked again after a reroll.
                    if (currentObject[i].transform.localPosition.y - 120 < yPos && currentObject[i].transform.localPosition.y + 120 > yPos && currentObject[i].transform.localPosition.x + 120 > xPos.x
                        && currentObject[i].transform.localPosition.x - 120 < xPos.x && currentObject[i].GetComponent<BaseUnit>().direction == randomDirection)
                    {
                        if (randomDirection == BaseUnit.Direction.ToLeft)
                        {
                            randomDirection = BaseUnit.Direction.ToRight;
                        }
                        else if (randomDirection == BaseUnit.Direction.ToRight)
                        {
                            randomDirection = BaseUnit.Direction.ToLeft;
                        }
                        yPos = UnityEngine.Random.Range(maxY, 470f);
                    }
                }
            }
        }


        temp.transform.localPosition = new Vector3(xPos.x, yPos, xPos.z);

        baseUnit.SetAttributes(randomDirection, buyAction);
        nonQueueList.Add(temp);
        SortLayer();
        temp.SetActive(true);
        Save();
    }

    /// <summary>
    /// Returns true when the unit is not first in line and stands less than 250 in x behind the
    /// unit ahead. The unit must be in Queue_List, because IndexOf returns -1 otherwise and the
    /// indexer throws.
    /// </summary>
    public bool NeedToQueue(GameObject baseunit )
    {
        int i = Queue_List.IndexOf(baseunit);
        if (i != 0)
        {
            if (Queue_List[i].gameObject.transform.localPosition.x - Queue_List[i-1].gameObject.transform.localPosition.x < 250)
            {
                return true;
            }
            else { return false; }
        }
        else { return false; }
    }

    /// <summary>
    /// for queue create new customer player buy 開單買的會長排隊
    /// </summary>
    public void CreateLineUpObject(BaseUnit.BuyAction buyAction)
    {
        // Queue members always enter from the right, walk left at height buyMinY with moveSpeed
        // 0.06 and isQueue set, and exclude only ids already in Queue_List.
        GameObject newObject;
        if (buyAction != BaseUnit.BuyAction.None)
        {
            newObject = CreateEmptyObject(27);
        }
        else
        {

            int randomCusID = RandomCusID(PlayerDatabase.GetInstance().data.BackgroundInUse, true);
            if (randomCusID == 0)
                return;
            newObject = CreateEmptyObject(randomCusID);
        }

        float yPos = buyMinY;

        Vector3 xPos = new Vector3();

        newObject.transform.parent = leftSpawnPoint.transform.parent;

        xPos = rightSpawnPoint.transform.localPosition;
        BaseUnit.Direction randomDirection = BaseUnit.Direction.ToLeft;

        newObject.transform.localPosition = new Vector3(xPos.x, yPos, xPos.z);


        Queue_List.Add(newObject);

        BaseUnit baseUnit = newObject.GetComponent<BaseUnit>();

        baseUnit.SetAttributes(randomDirection, buyAction);
        baseUnit.moveSpeed = 0.06f;
        baseUnit.isQueue = true;
        SortLayer();
        newObject.SetActive(true);

        Save();
    }

    /// <summary>
    /// Rebuilds customList and customID only when the background differs from usingBackgroundID,
    /// and any other background leaves them empty. It then picks at random among the ids not used
    /// in the chosen list, returning 0 when none are free.
    /// </summary>
    int RandomCusID(int usingBackground, bool isQueue)
    {
        if (usingBackgroundID != usingBackground)
        {
            customList.Clear();
            customID.Clear();
            usingBackgroundID = usingBackground;
            switch (usingBackground)
            {
                case 1: // 旧街
                    customList.Add(baseUnitDatabase.FindItemByID(17));
                    customList.Add(baseUnitDatabase.FindItemByID(9));
                    customList.Add(baseUnitDatabase.FindItemByID(8));
                    customList.Add(baseUnitDatabase.FindItemByID(1));
                    customList.Add(baseUnitDatabase.FindItemByID(2));
                    customList.Add(baseUnitDatabase.FindItemByID(11));
                    customList.Add(baseUnitDatabase.FindItemByID(5));
                    break;
                case 2: // 海灘
                    customList.Add(baseUnitDatabase.FindItemByID(21));
                    customList.Add(baseUnitDatabase.FindItemByID(10));
                    customList.Add(baseUnitDatabase.FindItemByID(12));
                    customList.Add(baseUnitDatabase.FindItemByID(11));
                    customList.Add(baseUnitDatabase.FindItemByID(13));
                    customList.Add(baseUnitDatabase.FindItemByID(16));
                    customList.Add(baseUnitDatabase.FindItemByID(6));
                    break;
                case 3: // azzurro
                    customList.Add(baseUnitDatabase.FindItemByID(14));
                    customList.Add(baseUnitDatabase.FindItemByID(24));
                    customList.Add(baseUnitDatabase.FindItemByID(7));
                    customList.Add(baseUnitDatabase.FindItemByID(10));
                    customList.Add(baseUnitDatabase.FindItemByID(5));
                    customList.Add(baseUnitDatabase.FindItemByID(15));
                    customList.Add(baseUnitDatabase.FindItemByID(4));
                    break;
                case 4: // japan
                    customList.Add(baseUnitDatabase.FindItemByID(23));
                    customList.Add(baseUnitDatabase.FindItemByID(19));
                    customList.Add(baseUnitDatabase.FindItemByID(18));
                    customList.Add(baseUnitDatabase.FindItemByID(3));
                    customList.Add(baseUnitDatabase.FindItemByID(26));
                    customList.Add(baseUnitDatabase.FindItemByID(6));
                    customList.Add(baseUnitDatabase.FindItemByID(8));
                    break;
                case 5: // 现代
                    customList.Add(baseUnitDatabase.FindItemByID(15));
                    customList.Add(baseUnitDatabase.FindItemByID(6));
                    customList.Add(baseUnitDatabase.FindItemByID(22));
                    customList.Add(baseUnitDatabase.FindItemByID(25));
                    customList.Add(baseUnitDatabase.FindItemByID(20));
                    customList.Add(baseUnitDatabase.FindItemByID(4));
                    break;
            }
            for (int i = 0; i < customList.Count; i++)
            {
                customID.Add(customList[i].GetComponent<BaseUnit>().id);
            }
        }
        List<int> customIDInUse = new List<int>();
        List<int> result = new List<int>();


        if (!isQueue)
        {
            for (int i = 0; i < nonQueueList.Count; i++)
            {
                customIDInUse.Add(nonQueueList[i].GetComponent<BaseUnit>().id);
            }
        }
        else if (isQueue)
        {
            for (int i = 0; i < Queue_List.Count; i++)
            {
                customIDInUse.Add(Queue_List[i].GetComponent<BaseUnit>().id);
            }

        }
        for (int i =0;i < customID.Count; i++)
        {
            if (!customIDInUse.Contains(customID[i]))
            {
                result.Add(customID[i]);
            }
        }
        if (result.Count > 0)
        {
            
            // Integer Random.Range excludes result.Count, so any index it returns is valid.
            return result[UnityEngine.Random.Range(0, result.Count)];
        }
        else
        {
            return 0;
        }
    }
    void Update()
    {


    }

    /// <summary>
    /// Orders units by world y from highest to lowest and assigns depths -180, -360, -540 and so
    /// on; for example, units at y 5, 1 and 3 get -180, -540 and -360.
    /// </summary>
    public void SortLayer()
    {

        if (currentObject != null)
        {
            currentObject = currentObject.OrderByDescending(o => o.transform.position.y).ToList();
            float depth = 0;
            foreach (var i in currentObject)
            {
                depth -= 180;
                i.GetComponent<BaseUnit>().depth = depth;
            }
        }
    }


}
