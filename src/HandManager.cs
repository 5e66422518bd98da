/*
 * Plays the hand animation each time the ShowHand message is broadcast, and ignores new requests
 * until the current play ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HandManager : MonoBehaviour {
  public PotManager potManager;
  Animator animator;

  private bool isPlaying;

	// Use this for initialization
  void Awake() {
    animator = GetComponent<Animator>();
    Messenger.AddListener("ShowHand", ShowHand);
  }
	
  void ShowHand() {
    if(isPlaying) {
      return;
    }
    StartCoroutine(ShowHandCoroutine());
  }

  IEnumerator ShowHandCoroutine() {
    isPlaying = true;
    animator.SetBool("Play", true);
    yield return new WaitForSeconds(0.8f);
    // The Play flag stays set for 1.25 s in all before it is cleared.
    yield return new WaitForSeconds(0.45f);
    animator.SetBool("Play", false);
    isPlaying = false;
  }
}
