/*
 * Shows a confirm dialog for resetting player data over a grey background. Continue just closes
 * it; reset calls PlayerDatabase.reset, closes the grey background and shows the menu panel.
 * Closing plays the scale tween in reverse and hides the object when the tween ends.
 */
using UnityEngine;

public class UIResetMessaage : MonoBehaviour
{
	#region [UnityEditor give]
	public UIButton continueButton;
	public UIButton resetButton;
	public GameObject greyObject;
	#endregion

	private bool greyIsExist;

	private bool isActive;

	void Awake ()
	{
		UIEventListener.Get (continueButton.gameObject).onClick = delegate(GameObject go)
		{
			if(!greyIsExist){
				Messenger.Broadcast("CloseGreyBackground");}
			DisablePanel();
		};
		
		UIEventListener.Get (resetButton.gameObject).onClick = delegate(GameObject go)
		{
			// The grey background is closed here without condition, whereas continue closes it
			// only if this dialog opened it.
			PlayerDatabase.GetInstance().reset();
			Messenger.Broadcast("CloseGreyBackground");
			Messenger.Broadcast("ShowMenuPanel");
			DisablePanel();
		};
		
		Messenger.AddListener ("falseActive", FalseActive);
		Messenger.AddListener ("ShowResetMessageBox", ShowResetMessageBox);
		isActive = false;
		gameObject.SetActive (false);
	}

	void OnEnable(){
		// Asks listeners to refresh their localized text each time the dialog is activated.
		Messenger.Broadcast("LanguageChange");
	}

	public void ShowResetMessageBox ()
	{
		// Unlike the guarded tween below, this grey-background check runs on every call.
		if(greyObject.activeSelf){
			greyIsExist = true;
		}else{
			Messenger.Broadcast ("GreyBackground");
			greyIsExist = false;	
		}

		if (isActive == false) {
			isActive = true;
			if (GetComponent<TweenScale> ().onFinished.Count > 0) {
				GetComponent<TweenScale> ().onFinished.RemoveAt (0);
			}
			GetComponent<TweenScale> ().PlayForward ();
			GetComponent<TweenScale> ().ResetToBeginning ();
			GetComponent<TweenScale> ().enabled = true;
		}
		this.gameObject.SetActive (true);
	}

	void FalseActive ()
	{
		DisablePanel ();
	}

	void DisablePanel ()
	{
		GetComponent<TweenScale>().PlayReverse();
		isActive = false;
		GetComponent<TweenScale> ().enabled = true;
		EventDelegate.Add (GetComponent<TweenScale> ().onFinished, OnCloseFinished);
	}
	

	void OnCloseFinished ()
	{
		gameObject.SetActive (false);
		gameObject.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
	}
}
