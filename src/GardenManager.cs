/*
 * Scatters seed sprites at random points in a box around this object until totalSeed exist, then
 * shows the result screen. Each GenerateSeed call spawns a random number of seeds. Each new seed
 * is stored with its SeedControl endPostition, and all seeds are re-sorted by that value for
 * drawing depth. The draw methods switch the leaf and trunk colliders and both buttons on or off
 * around a round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GardenManager : MonoBehaviour {
  public GameObject resultUI;
  public Vector2 borderSize;
  public Vector2 offset;
  public GameObject seed;
  public int totalSeed;
  public float generateInterval;
  public float generatePercentage;
  public int minDice;
  public int maxDice;
  private int startDepth = 5;
  PlayerDatabase playerDatabase;

  public GameObject goldButton;
  public GameObject cashButton;

  public BoxCollider leafColli;
  public BoxCollider trunkColli;

  private int currNumOfSeed;
  private int diceRandom;
  private float randomNumber;
  private WaitForSeconds wfs;

  private float randomX;
  private float randomY;

  /// <summary>
  /// Seeds still on screen, each keyed by its object and paired with its endPostition. Used for
  /// depth sorting and emptied one entry at a time by DestroySeed.
  /// </summary>
  private Dictionary<GameObject, float> seedClone;
  private GameObject seedTemp;
  void Awake() {
     seedClone = new Dictionary<GameObject, float>();
  }

	// Use this for initialization
	void Start () {
    playerDatabase = PlayerDatabase.GetInstance();
	}

  public void StartGoldDraw() {
    leafColli.enabled = true;
    trunkColli.enabled = true;
    goldButton.SetActive(false);
    cashButton.SetActive(false);
  }

  public void StartCashDraw() {
    leafColli.enabled = true;
    trunkColli.enabled = true;
    goldButton.SetActive(false);
    cashButton.SetActive(false);
  }

  public void EndCollider() {
    leafColli.enabled = false;
    trunkColli.enabled = false;
  }

  public void EndDraw() {
    leafColli.enabled = false;
    trunkColli.enabled = false;
    goldButton.SetActive(true);
    cashButton.SetActive(true);
  }

  public void GenerateSeed() {
    StartCoroutine(GenerateCoroutine());
  }


  /// <summary>
  /// Random.Range with ints excludes the upper bound, so minDice 3 and maxDice 6 give 3 to 5 steps.
  /// With generateInterval 1.5 and a roll of 3, the steps are 0.5 s apart. With generatePercentage
  /// 0.4, a step spawns a seed when its roll from 0 to 1 is at most 0.4.
  /// </summary>
  IEnumerator GenerateCoroutine() {
    diceRandom = Random.Range(minDice, maxDice);
    wfs = new WaitForSeconds(generateInterval/diceRandom);
    for(int i = 0; i < diceRandom; i++) {
      // Reaching the cap ends the round, and ResultCoroutine resets the counter so a later
      // GenerateSeed can spawn again.
      if(currNumOfSeed >= totalSeed) {
        StartCoroutine(ResultCoroutine());
        StopCoroutine(GenerateCoroutine());
        break;
      }
      randomNumber = Random.Range(0f, 1f);
      if(generatePercentage >= randomNumber) {
        CreateSeed();
      }
      yield return wfs;
    }
  }

  IEnumerator ResultCoroutine() {
    yield return new WaitForSeconds(0.3f);
    resultUI.SetActive(true);
    EndCollider();
    currNumOfSeed = 0;
  }

  /// <summary>
  /// Picks x and y in a box centred on this object's position shifted by offset: x 0, borderSize.x
  /// 2 and offset.x 1 give x from -1 to 3. The result is used as the seed's local position under
  /// this object's parent.
  /// </summary>
  Vector3 CalculatePostion() {
    randomX = Random.Range(transform.position.x - borderSize.x + offset.x, transform.position.x + borderSize.x + offset.x);
    randomY = Random.Range(transform.position.y - borderSize.y + offset.y, transform.position.y + borderSize.y + offset.y);
    return new Vector3(randomX, randomY, transform.position.z);
  }

  void CreateSeed() {
    if(currNumOfSeed >= totalSeed) {
      return;
    }
    currNumOfSeed++;

    seedTemp = Instantiate(seed) as GameObject;
    seedTemp.transform.parent = transform.parent;
    seedTemp.transform.localPosition = CalculatePostion();
    seedTemp.transform.localScale = Vector3.one;
    seedTemp.GetComponent<SeedControl>().Init();

    seedClone.Add(seedTemp, seedTemp.GetComponent<SeedControl>().endPostition);
    SortSeedLayer();
  }

  /// <summary>
  /// Larger endPostition values get lower depths, counting up from startDepth. For example, values
  /// 3, 1 and 2 get depths 5, 7 and 6.
  /// </summary>
  void SortSeedLayer() {
    var sortClone = from pair in seedClone
                  orderby pair.Value descending
                  select pair;

    var depthNumber = startDepth;

    foreach(var item in sortClone) {
      item.Key.GetComponent<UISprite>().depth = depthNumber;
      depthNumber++;
    }
  }

  /// <summary>
  /// Removes one seed per call, taken as the first key in the dictionary's enumeration, and does
  /// nothing when none remain.
  /// </summary>
  public void DestroySeed() {
    if(seedClone.Count <= 0) {
      return;
    }
    Destroy(seedClone.Keys.First());
    seedClone.Remove(seedClone.Keys.First());
  }
}
