/*
 * Endlessly fades this object's alpha to 0 and back to 1 with TweenAlpha, starting the loop each
 * time the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class LabelFadeInOut : MonoBehaviour {

	public float fadeDuration;
	private WaitForSeconds wfs;
	// Use this for initialization
	void Awake () {
	    // The wait is built once here, so changing fadeDuration after Awake changes tween lengths
	    // but not the pauses.
	    wfs = new WaitForSeconds(fadeDuration);
	}

	void OnEnable () {
		StartCoroutine(FadeCoroutine());
	}

	IEnumerator FadeCoroutine () {
		while(true) {
			TweenAlpha.Begin(gameObject, fadeDuration, 0);
			yield return wfs;
			TweenAlpha.Begin(gameObject, fadeDuration, 1);
			// The visible phase lasts three waits, the first overlapping the fade-in.
			yield return wfs;
			yield return wfs;
			yield return wfs;
		}
	}
}
