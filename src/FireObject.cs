/*
 * Makes a fire sprite flicker by tweening it to a new random size every 0.5 to 1 seconds, with no
 * end. An OnFry message pauses that loop, swells the sprite to about twice its size, tweens it
 * back to the scale it had and then restarts the loop. isFrying makes OnFry messages that arrive
 * during a burst do nothing.
 */
using UnityEngine;
using System.Collections;

public class FireObject : MonoBehaviour {

	private Coroutine tweenCoroutine;
	private bool isFrying;

	public float minScale = 0.8f;
	public float maxScale = 1.2f;
	public float minTime = 0.5f;
	public float maxTime = 1f;

	void Awake(){
		Messenger.AddListener ("OnFry",Fry);
	}

	// Use this for initialization
	void Start () {
		tweenCoroutine = StartCoroutine (TweenCoroutine ());
	}

	private IEnumerator TweenCoroutine()
	{
		while (true) {

			float randomTime = Random.Range(minTime,maxTime);

			float randomScaleX = Random.Range(minScale,maxScale);
			float randomScaleY = Random.Range(minScale,maxScale);

			Vector3 firstScale = new Vector3 (randomScaleX, randomScaleX, 0);

			TweenScale.Begin(this.gameObject,randomTime,firstScale);

			yield return new WaitForSeconds(randomTime);
		}
	}

	private IEnumerator FryCoroutine()
	{
		if (isFrying) {
			yield break;
		}

		// The flicker is stopped first so its tweens don't fight the burst, and tweenCoroutine is
		// replaced when the burst ends.
		StopCoroutine (tweenCoroutine);

		isFrying = true;

		Vector3 originScale = this.transform.localScale;

		float randomScaleX = Random.Range(2f,2.1f);
		float randomScaleY = Random.Range(2f,2.1f);
		
		Vector3 firstScale = new Vector3 (randomScaleX, randomScaleY, 0);
		
		TweenScale.Begin(this.gameObject,0.3f,firstScale);

		yield return new WaitForSeconds (0.2f);

		TweenScale.Begin(this.gameObject,0.3f,originScale);

		yield return new WaitForSeconds (0.1f);

		isFrying = false;

		tweenCoroutine = StartCoroutine (TweenCoroutine ());
	}

	private void Fry()
	{
		StartCoroutine (FryCoroutine ());
	}

}
