/*
 * Runs a one-second loop that, outside the tutorial, checks the saved thief countdown. A value
 * above generateMaxTime is re-rolled into range. A value at or below zero has a
 * generateProbability chance to spawn a thief through CrowdManager while gold is above zero, and
 * then gets a fresh countdown and a save. Update copies the countdown into nextCustomerTimeInt
 * each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#region Using Code from other namespace

using Random = UnityEngine.Random;

#endregion

public class CustomerManager : MonoBehaviour
{

    public string savePath;
    string path;

    public int baseCustomerInterval;
    public int customerInterval;

    public int generateMinTime;
    public int generateMaxTime;
    public float generateProbability;

    private static CustomerManager instance;
    /// <summary>
    /// A single WaitForSeconds is reused for every tick.
    /// </summary>
    private WaitForSeconds wfs = new WaitForSeconds(1f);
    private bool isLoad;

    private CrowdManager crowdManager;
    private GamePlayManager gamePlayManager;
    private PlayerDatabase playerDatabase;
    public int nextCustomerTimeInt;
    #region Singleton

    public static CustomerManager GetInstance()
    {
        return instance;
    }
    #endregion

    void Awake()
        
    {
        instance = this;
        // Places the save file name under Unity's persistent data folder.
        path = System.IO.Path.Combine(Application.persistentDataPath, savePath);
    }




    void Start()
    {
        crowdManager = CrowdManager.GetInstance();
        playerDatabase = PlayerDatabase.GetInstance();
        gamePlayManager = GamePlayManager.GetInstance();

        StartCoroutine(CustomerCoroutine());
    }

    void HandleOfflineCustomer()
    {

    }

    IEnumerator CustomerCoroutine()
    {
        yield return wfs;
        while (true)
        {
            if (!(playerDatabase.data.isTutorial))
            {
                playerDatabase = PlayerDatabase.GetInstance();

                if (playerDatabase.data.preventThief.thiefTimeCountDown > generateMaxTime)
                {
                    playerDatabase.data.preventThief.thiefTimeCountDown = Random.Range(generateMinTime,generateMaxTime); 
                }
                if (playerDatabase.data.preventThief.thiefTimeCountDown <= 0)
                {
                    float randomPoint = Random.value;
                    // Integer Random.Range gives a countdown from generateMinTime up to, but not
                    // including, generateMaxTime.
                    int randomGenerateTime = Random.Range(generateMinTime, generateMaxTime);
                    if (randomPoint < generateProbability && playerDatabase.data.gold > 0)
                    {
                        crowdManager.CreateObject(BaseUnit.BuyAction.Steal);
                    }
                    // The countdown resets whether or not a thief appeared.
                    playerDatabase.data.preventThief.thiefTimeCountDown = randomGenerateTime;
                    playerDatabase.Save();
                   
                } 
            }
            yield return wfs;
        } 
    }
    void Update()
    {
        nextCustomerTimeInt = playerDatabase.data.preventThief.thiefTimeCountDown;

    }

    /// <summary>
    /// Re-rolls the countdown in the same range without saving.
    /// </summary>
    public void randomGT()
    {   
        playerDatabase = PlayerDatabase.GetInstance();
        playerDatabase.data.preventThief.thiefTimeCountDown = Random.Range(generateMinTime, generateMaxTime);
    }

}
