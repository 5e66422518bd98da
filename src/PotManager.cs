/*
 * Fills the pot with totalNut nuts at random points around the object tagged center and sends them
 * jumping in, starting from Awake. Each nut's sprite follows the game state when it is created,
 * and each nut gets the pot, bucket and top target it moves between. JumpToBucket sends the
 * current nuts to the bucket, empties the list, plays the bucket tween and asks GamePlayManager
 * for new nuts. The isGenerating and isJumping flags block jumps while a batch is being made or
 * emptied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PotManager : MonoBehaviour {
  public Vector2 borderSize;
  public Vector2 offset;
  public GameObject nutObject;
  public int totalNut;
  public string charredSprite = "6";
  public string cookedSprite = "0";
  public string initSprite = "00";
  public GameObject topTarget;
  public GameObject bucket;
  public GameObject pot;
  public TweenScale bucket_tween;

  private bool isGenerating;
  private float randomX;
  private float randomY;
  private int currNumOfNut;
  private int diceRandom;
  private float randomNumber;
  private WaitForSeconds wfs;
  private bool isJumping;

  public List<NutObject> nutClone = new List<NutObject>();
  private GameObject nutTemp;

  public void Awake() {
    StartCoroutine(GenerateCoroutine());
  }

  /// <summary>
  /// Creation and JumpToPot both happen before the only yield, so isGenerating is cleared again
  /// within the same call.
  /// </summary>
  IEnumerator GenerateCoroutine() {
    if(!isGenerating) {
      isGenerating = true;
      for(int i = 0; i < totalNut; i++) {
        CreateNut();
        
      }
    }
    JumpToPot();
    isGenerating = false;
    yield return null;
  }

  Vector3 CalculatePostion() {
    var center = GameObject.FindGameObjectWithTag("center");
    randomX = Random.Range(center.transform.position.x - borderSize.x + offset.x, center.transform.position.x + borderSize.x + offset.x);
    randomY = Random.Range(center.transform.position.y - borderSize.y + offset.y, center.transform.position.y + borderSize.y + offset.y);
    return new Vector3(randomX, randomY, transform.position.z);
  }

  void CreateNut() {
    // currNumOfNut caps the batch, so extra calls add nothing until JumpToBucketCoroutine resets
    // it to zero.
    if(currNumOfNut >= totalNut) {
      return;
    }
    currNumOfNut++;

    nutTemp = TrashMan.spawn(nutObject); 
    nutTemp.transform.GetChild(0).GetComponent<UISprite>().depth = 5;
    nutTemp.transform.parent = transform;
    nutTemp.transform.position = CalculatePostion();
    nutTemp.transform.localScale = Vector3.one;
    // A z angle from -1000 to 1000 degrees gives each nut a random orientation.
    nutTemp.transform.eulerAngles = new Vector3(0, 0, Random.Range(-1000f, 1000f));

    // Set Nut type
    var state = GamePlayManager.GetInstance().GetCurrentGameState();
    string spriteName = string.Empty;
    switch(state) {
      case GameState.Charred:
      spriteName = charredSprite;
      break;

      case GameState.Cooked:
      spriteName = cookedSprite;
      break;

      default:
      spriteName = initSprite;
      break;
    }
    nutTemp.transform.GetChild(0).GetComponent<UISprite>().spriteName = spriteName;

    var n = nutTemp.GetComponent<NutObject>();
    n.topTarget = topTarget;
    n.bucket = bucket;
    n.pot = pot;
    nutClone.Add(n);
  }

  void JumpToPot() {
    foreach(var n in nutClone) {
      n.JumpToPot();
    }
  }

  void FastJumpToPot() {
    foreach(var n in nutClone) {
      n.FastJumpToPot();
    }
  }

  /// <summary>
  /// Creates nuts up to the cap without the isGenerating guard, then moves every listed nut with
  /// the fast jump.
  /// </summary>
  public void FastGenerateNut() {

    for(int i = 0; i < totalNut; i++) {
      CreateNut();
    }
    FastJumpToPot();
  }

  public void JumpSeed() {
    if(isGenerating || isJumping) {
      return;
    }
    foreach(var n in nutClone) {
      n.Jump();
    }
  }

  public void JumpToBucket() {
    if(nutClone.Count <= 0 || isGenerating || isJumping) {
      return;
    }
    StartCoroutine(JumpToBucketCoroutine());
  }

  IEnumerator JumpToBucketCoroutine() {
    isJumping = true;
    foreach(var n in nutClone) {
      n.JumpToBucket();
    }
    // The nuts are dropped from the list before the wait, so a new batch can start counting from
    // zero.
    currNumOfNut = 0;
    nutClone.Clear();

    yield return new WaitForSeconds(1.0f);
    bucket_tween.gameObject.GetComponent<UISprite>().enabled = true;
    bucket_tween.ResetToBeginning();        // Tell it to update immediately and remain at the beginning
    bucket_tween.PlayForward();
    isJumping = false;
    // New nuts are requested once the tween starts, and the bucket sprite is hidden 2 s later.
    GamePlayManager.GetInstance().callNewNut();
    yield return new WaitForSeconds(2.0f);
    bucket_tween.gameObject.GetComponent<UISprite>().enabled = false;
  }

  public void CookedNut() {
    foreach(var n in nutClone) {
    }
  }

  public void CharredNut() {
    foreach(var n in nutClone) {
    }
  }
}
