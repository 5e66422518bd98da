/*
 * Pools Smoke puffs under this transform: every smokerate seconds, and on a HeavySmoke message at
 * most once per 0.5 seconds, it reactivates the first inactive pooled puff and re-runs its init.
 * An empty pool gets one new puff that is activated and initialised, and when the entries checked
 * are all active a new instance is added to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SmokeSpawner : MonoBehaviour
{

    public GameObject smoke;
    public float smokerate = 0.75f;
    public List<GameObject> smokeList;

    private float cooldown;


    void Start()
    {
        StartCoroutine(Repeat());
        Messenger.AddListener("HeavySmoke", HeavySmoke);
    }

    /// <summary>
    /// Spawns once every smokerate seconds for as long as this object runs coroutines.
    /// </summary>
    IEnumerator Repeat()
    {
        while (true)
        {
            // A new wait each pass, so a change to smokerate applies from the next interval.
            yield return new WaitForSeconds(smokerate);
            SpawnSmoke();
        }
    }

    void SpawnSmoke()
    {
        bool allActive = false;

        if (smokeList.Count <= 0)
        {
            // The first puff is activated and initialised straight away.
            GameObject newSmoke = Instantiate(smoke) as GameObject;
            allActive = false;
            newSmoke.transform.parent = gameObject.transform;
            newSmoke.SetActive(true);
            newSmoke.GetComponent<Smoke>().init();

            smokeList.Add(newSmoke);
        }
        else
        {
            for (int i = 0; i < smokeList.Count; i++)
            {
                // allActive reflects the last entry checked; it is reset to false when an inactive entry
                // is found and the loop breaks.
                if (smokeList[i].activeSelf == true)
                {
                    allActive = true;
                }
                else if (smokeList[i].activeSelf == false)
                {
                    allActive = false;
                    // Reparenting keeps a reused puff under this transform before its position is
                    // reset.
                    smokeList[i].transform.parent = gameObject.transform;
                    smokeList[i].SetActive(true);
                    smokeList[i].GetComponent<Smoke>().init();
                    break;
                }
            }
        }

        // The added puff is not activated or initialised here; whether it shows depends on the
        // prefab's active state, and Smoke.Start then runs init.
        if (allActive == true)
        {
            GameObject newSmoke = Instantiate(smoke) as GameObject;

            smokeList.Add(newSmoke);
            newSmoke.transform.parent = gameObject.transform;
           
       }

       
    }

    private void HeavySmoke ()
    {
        // Spawns only once the cooldown has run out, then blocks for 0.5 seconds; a broadcast
        // every frame yields about two extra puffs per second.
        if (cooldown <= 0)
        {
            SpawnSmoke();
            cooldown = 0.5f;
        }
    }

    void Update()
    {
        // Counts down to zero or slightly below; only a positive value blocks HeavySmoke.
        if (cooldown > 0) cooldown -= Time.deltaTime;
    }
}
