/*
 * On click, rocks treeGroup about its z axis: three frames one way, six frames back, three frames
 * forward, each frame rotating by the same random angle in degrees chosen per click.
 */
using UnityEngine;
using System.Collections;

public class TrunkAnimation : MonoBehaviour {
	public GameObject treeGroup;
    public float maxRotation = 0.05f;
    public float mixRotation = 0.01f;
	private Quaternion defaultRotation;
	private WaitForEndOfFrame wff;

	TweenRotation tr;
	float randomNumber;
	Quaternion temp;
	Vector3 left;
	Vector3 right;
	void Start () {
		defaultRotation = treeGroup.transform.localRotation;
		wff = new WaitForEndOfFrame();
	}
	
	IEnumerator AnimationCoroutine () {
		// One angle serves all twelve steps, so the +3, -6, +3 sequence returns to the starting
		// rotation.
		float randomNumber = Random.Range(mixRotation, maxRotation);
		left = new Vector3(0,0,-randomNumber);
		right = new Vector3(0,0,randomNumber);
		for(int i = 0; i < 3; i++)
		{
			treeGroup.transform.localRotation *= Quaternion.AngleAxis(randomNumber, new Vector3(0,0, 1));
			// Each step lasts one rendered frame, so the rocking takes twelve frames and its
			// duration depends on frame rate.
			yield return wff;
		}
		
		for(int i = 0; i < 6; i++)
		{
			treeGroup.transform.localRotation *= Quaternion.AngleAxis(randomNumber, new Vector3(0,0, -1));
			yield return wff;
		}

		for(int i = 0; i < 3; i++)
		{
			treeGroup.transform.localRotation *= Quaternion.AngleAxis(randomNumber, new Vector3(0,0, 1));
			yield return wff;
		}
	}
	
	private void OnClick () {
		// A click during a running rock starts another coroutine, and both rotate the group at
		// once.
		StartCoroutine(AnimationCoroutine());
	}
}
