/*
 * Shows an invitation banner when "InvitationNotification" arrives and hides it after about 60
 * seconds, on click or on "reset". Every hide broadcasts "resetPosition", and clicking also calls
 * PlayerDatabase's Invitation.
 */
using UnityEngine;

public class InvitationNotification : MonoBehaviour {


	public UITable table;

	private bool isInit = false;
	private float countdown=60.0f;
	private float soundcountdown;

	private bool isActive=false;
	// Use this for initialization
	void Start () {
		soundcountdown=5.0f;
		Messenger.AddListener("InvitationNotification", Notify);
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
		// Update runs only while the object is active, so this sound repeats every 5 seconds while
		// the banner is shown. Notify does not restart this timer.
		if (soundcountdown>0) {
			soundcountdown-= Time.deltaTime;
		}
		else {
			Messenger.Broadcast ("InvitationPopup_Sound");
			soundcountdown =5.0f;
		}	 

		if (isActive) {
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
		gameObject.SetActive (true);
		// A repeat notification while the banner is already active neither restarts the fade nor
		// extends the 60-second timer.
		if (!isActive) {
			gameObject.transform.GetChild(0).GetComponent<TweenAlpha>().ResetToBeginning();
			countdown=60.0f;
			isActive=true;
		}
		table.Reposition ();
	}

	public void OnClick() {
		PlayerDatabase.GetInstance ().Invitation ();
		isActive = false;
		gameObject.SetActive (false);
		Messenger.Broadcast ("resetPosition");
	}
}
