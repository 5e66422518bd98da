/*
 * Slides the menu in from the right on "MenuFadeIn" and out to the right on "MenuFadeOut". It also
 * switches the parent panel's depth and shows or hides the close button 0.1 seconds after the
 * slide starts.
 */
using UnityEngine;
using System.Collections;

public class MenuContent : MonoBehaviour {
	private bool isInit=false;
	public GameObject closebutton;
	// Use this for initialization
	void Start () {
		Init ();
	}
	
	void Init() {
		if (isInit)return;
		isInit = true;
		Messenger.AddListener("MenuFadeIn", FadeIn);
		Messenger.AddListener("MenuFadeOut", FadeOut);
		
	}
	
	void FadeIn() {
		// The depth is 42 while shown and 41 while hidden, so the panel sits one step higher in
		// draw order while it is displayed. FadeIn and FadeOut both rewrite from and to, which
		// lets one tween serve both directions.
		transform.parent.GetComponent<UIPanel> ().depth = 42;
		GetComponent<TweenPosition> ().from = new Vector3 (1000.0f, 0f, 0f);
		GetComponent<TweenPosition> ().to = new Vector3 (0.0f, 0f, 0f);
		GetComponent<TweenPosition> ().ResetToBeginning ();
		GetComponent<TweenPosition> ().enabled = true;
		StartCoroutine (ShowCloseButton ());
	}

	IEnumerator ShowCloseButton() 
	{
		yield return new WaitForSeconds(0.1f);
		closebutton.SetActive (true);
	}
	
	void FadeOut() {
		transform.parent.GetComponent<UIPanel> ().depth = 41;
		GetComponent<TweenPosition> ().from = new Vector3 (0.0f, 0f, 0f);
		GetComponent<TweenPosition> ().to = new Vector3 (1000.0f, 0f, 0f);
		GetComponent<TweenPosition> ().ResetToBeginning ();
		GetComponent<TweenPosition> ().enabled = true;
		StartCoroutine (HideCloseButton ());
	}

	IEnumerator HideCloseButton() 
	{
		yield return new WaitForSeconds(0.1f);
		closebutton.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
