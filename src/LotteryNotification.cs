/*
 * Shows a lottery banner with a pop-up sound when "LotteryNotification" arrives. It hides after
 * about 60 seconds, on click or on "reset", and each hide broadcasts "resetPosition".
 */
using UnityEngine;

public class LotteryNotification : MonoBehaviour {

	
	public UITable table;
	
	private bool isInit = false;
	private float countdown=60.0f;
	
	private bool isActive=false;
	// Use this for initialization
	void Start () {
		Messenger.AddListener("LotteryNotification", Notify);
		Messenger.AddListener("reset", Reset);
		Init ();
	}
	
	void Reset() {
		isActive = false;
		gameObject.SetActive (false);
		Messenger.Broadcast ("resetPosition");
	}
	
	
	// Update is called once per frame
	void Update () {
		if (isActive) {
			// The countdown decreases only while the banner is active. Once it drops below zero
			// the banner hides, and only a later Notify restarts it at 60 seconds.
			if (countdown>=0)
			{
				countdown-=Time.deltaTime;
			} else {
				isActive=false;
				gameObject.SetActive(false);
				Messenger.Broadcast("resetPosition");
			}
		}
	}
	
	public void Init() {
		if (isInit)
			return;
		isInit = true;
		
		gameObject.SetActive (false);
	}
	
	void Notify() {
		Messenger.Broadcast("ActivityPopup_Sound");
		gameObject.SetActive (true);
		if (!isActive) {
			gameObject.transform.GetChild(0).GetComponent<TweenAlpha>().ResetToBeginning();
			countdown=60.0f;
			isActive=true;
		}
		table.Reposition ();
	}
	
	public void OnClick() {
		isActive = false;
		gameObject.SetActive (false);
		Messenger.Broadcast ("resetPosition");
	}
}
