/*
 * On click, activates every object in enableObject, deactivates every object in disableObject,
 * then flips each object in switchObject from its own current active state.
 */
using UnityEngine;

public class OnClickSwitcher : MonoBehaviour {

	public GameObject[] enableObject;
	public GameObject[] disableObject;
	public GameObject[] switchObject;
	
	public void OnClick () {
		foreach(GameObject gObject in enableObject)
		{
			gObject.SetActive(true);
		}
		foreach(GameObject gObject in disableObject)
		{
			gObject.SetActive(false);
		}
		// Runs last, so an object also listed in an earlier array ends up flipped from what that
		// array set.
		foreach(GameObject gObject in switchObject)
		{
			gObject.SetActive(!gObject.activeSelf);
		}
	}

}
