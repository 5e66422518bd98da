/*
 * Shows a yes/no quit dialog over a grey background. Yes calls gameQuit; No and falseActive shrink
 * the dialog with the reverse scale tween and hide it when the tween ends.
 */
using UnityEngine;

public class UIQuitMessage : MonoBehaviour
{
	#region [UnityEditor give]
	public UIButton yesButton;
	public UIButton noButton;
	public GameObject greyObject;
	#endregion

	private bool greyIsExist;

	private bool isActive;

	void Awake ()
	{
		UIEventListener.Get (noButton.gameObject).onClick = delegate(GameObject go) {
			if(!greyIsExist){
				Messenger.Broadcast("CloseGreyBackground");
			}
			DisablePanel();
		};

		UIEventListener.Get (yesButton.gameObject).onClick = delegate(GameObject go) {
			GamePlayManager.GetInstance().gameQuit();
		};

		Messenger.AddListener ("falseActive", FalseActive);
		Messenger.AddListener ("showQuitMessage", showQuitMessage);
		isActive = false;
		gameObject.SetActive (false);
	}


	public void showQuitMessage ()
	{
		if (isActive == false) {
			isActive = true;
			// Records whether the grey background was already showing, so No closes it only when
			// this dialog opened it.
			if(greyObject.activeSelf){
				greyIsExist = true;
			}else{
				Messenger.Broadcast ("GreyBackground");
				greyIsExist = false;
			}

			// Drops the OnCloseFinished callback left by the previous close, so the opening tween
			// does not hide the panel when it finishes.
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
		// Resets the scale to 0.2 so the next opening tween starts small.
		gameObject.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
	}
}
