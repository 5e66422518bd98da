/*
 * Catches chestnuts: when a 2D trigger tagged Chestnut enters, the chestnut goes back to the
 * TrashMan pool and the bucket pulses its scale to 1.2, then 0.8, then back to 1, with each step
 * lasting tweenDuration.
 */
using UnityEngine;
using System.Collections;

public class BucketController : MonoBehaviour {

	public float tweenDuration = 0.1f;
	private WaitForSeconds tweenWFS;

	void Awake()
	{
		tweenWFS = new WaitForSeconds(tweenDuration);
	}

	void OnTriggerEnter2D( Collider2D c  )
	{
        if ( c.gameObject.tag.Equals("Chestnut") )
        {
            TrashMan.despawn(c.gameObject);
            StartCoroutine(AnimationCoroutine());
        }
	}

	IEnumerator AnimationCoroutine(){
		TweenScale.Begin( gameObject, tweenDuration, new Vector3(1.2f , 1.2f , 1f ));
		yield return tweenWFS;
		TweenScale.Begin( gameObject, tweenDuration, new Vector3(0.8f , 0.8f , 1f ));
		yield return tweenWFS;
		TweenScale.Begin( gameObject, tweenDuration, new Vector3(1f , 1f , 1f ));
	}
}
