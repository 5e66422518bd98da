/*
 * Tracks one NGUI touch at a time. The first touch that begins is kept, and each frame its total
 * horizontal drag goes to onDeltaChange. The flag is true on the frame the touch is released,
 * after which a new touch can be picked up.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
  private static InputManager instance;
  private bool isSlidedRight = false;
  private bool isSlidedLeft = false;
  public Callback<float, bool> onDeltaChange;

  //touch data
  UICamera.MouseOrTouch currentTouch = null;

  // Use this for initialization
  void Awake() {
    instance = this;
  }

  public static InputManager GetInstance() {
    return instance;
  }

  void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    if(currentTouch == null) {
      FindTouch();
    } else {
      ProcessTouch();
    }
	}

  void FindTouch() {
    for(int i = 0; i < UICamera.touchCount; ++i) {
      UICamera.MouseOrTouch touch = UICamera.GetTouch(i);
      if(touch.touchBegan && currentTouch == null) {
        currentTouch = touch;
        return;
      }
    }
  }
  void ProcessTouch() {
    // With no listener, the kept touch is never reported and never released.
    if(onDeltaChange == null) {
      return;
    }

    if(currentTouch.pressed == null) {
      onDeltaChange(currentTouch.totalDelta.x, true);
      currentTouch = null;
    } else {
      onDeltaChange(currentTouch.totalDelta.x, false);
    }
  }
}
