/*
 * On click, plays a three-step wobble: widen the x scale and rise by a random amount, then narrow
 * and sink by a fresh random amount, then tween back to the scale and position recorded in Start.
 */
using UnityEngine;
using System.Collections;

public class TreeAnimation : MonoBehaviour {

	Vector3 defaultPostion;
	Vector3 defaultScale;
    /// <summary>
    /// Bounds for the random amount added to or taken from scale x; the same amount times
    /// yPositionScale gives the vertical offset.
    /// </summary>
    public float minTweenScale = 0.1f;
    public float maxTweenScale = 0.2f;
	public float yPositionScale = 100;
    public float tweenDuration = 0.1f;
	private WaitForSeconds wfs;

	float randomNumber;
	Vector3 tempScale;
	Vector3 tempPostion;
	
	// Use this for initialization
	void Start () {
		defaultPostion = transform.localPosition;
        defaultScale = transform.localScale;
		// The wait is built once, so later edits to tweenDuration change tween lengths but not the
		// pauses.
		wfs = new WaitForSeconds(tweenDuration);
	}
	
	void OnClick () {
		// A click during a running wobble starts a second coroutine alongside it.
		StartCoroutine(AnimationCoroutine());
	}

	IEnumerator AnimationCoroutine () {
		randomNumber = Random.Range(minTweenScale, maxTweenScale);
		tempScale = new Vector3(defaultScale.x + randomNumber, defaultScale.y, defaultScale.z);
		// The offset is taken galdetia current position; a random 0.15 with yPositionScale 100
		// lifts the object 15 units.
		tempPostion = transform.localPosition + new Vector3(0, randomNumber*yPositionScale, 0);
		TweenScale.Begin(gameObject, tweenDuration, tempScale);
		TweenPosition.Begin(gameObject, tweenDuration, tempPostion);
		yield return wfs;
	
		
		randomNumber = Random.Range(minTweenScale, maxTweenScale);
		tempScale = new Vector3(defaultScale.x - randomNumber, defaultScale.y, defaultScale.z);
		// Measured from wherever the first tween left the object, so the two random offsets need
		// not cancel; the final step restores defaultPostion.
		tempPostion = transform.localPosition - new Vector3(0, randomNumber*yPositionScale, 0);
		TweenScale.Begin(gameObject, tweenDuration, tempScale);
		TweenPosition.Begin(gameObject, tweenDuration, tempPostion);
		yield return wfs;

		

		TweenScale.Begin(gameObject, tweenDuration, defaultScale);
		// The position returns over a fixed 0.1 seconds regardless of tweenDuration.
		TweenPosition.Begin(gameObject, 0.1f, defaultPostion);
	}
}
