/*
 * A pop-up message box driven by the "ShowMessageBox" message. It scales in with a TweenScale and
 * closes by reversing that tween. It keeps track of whether it opened the grey background itself,
 * so the OK button closes the background only in that case.
 */
using UnityEngine;

public class UISimpleMessageBox : MonoBehaviour {
	
	public UIButton okButton;
	public UILabel messageLabel;
	public GameObject greyObject;
	
	private bool greyIsExist;
	private bool isActive;
	
	
	void Awake(){
		UIEventListener.Get (okButton.gameObject).onClick = delegate(GameObject go) {
			Messenger.Broadcast ("OnGoldChange");
			Messenger.Broadcast ("OnCashChange");
			DisablePanel();
			if(!greyIsExist)
				Messenger.Broadcast("CloseGreyBackground");
        };
		
		Messenger.AddListener ("falseActive", FalseActive);
		Messenger.AddListener<string> ("ShowMessageBox", ShowMessageBox);
		
		isActive = false;
		gameObject.SetActive(false);
	}
	
	public void ShowMessageBox(string msg){
		// A grey background that is already visible while the box is hidden belongs to another
		// panel, so greyIsExist stops the OK click from closing it.
		if(greyObject.activeSelf && !gameObject.activeSelf){
			greyIsExist = true;
		}
		else if(!isActive)
		{
			Messenger.Broadcast("GreyBackground");
			greyIsExist = false;
		}
		
		if(!isActive)
		{
			isActive = true;
			// Drops the hide callback that DisablePanel added earlier. Otherwise, finishing the
			// opening tween would deactivate the box again.
			if(this.GetComponent<TweenScale>().onFinished.Count > 0)
				this.GetComponent<TweenScale>().onFinished.RemoveAt(0);
			
			this.GetComponent<TweenScale>().PlayForward();
			this.GetComponent<TweenScale>().ResetToBeginning();
			this.GetComponent<TweenScale>().enabled = true;
		}
		
		messageLabel.bitmapFont = LanguageDatabase.GetInstance().Language_Font().GetComponent<UIFont>();
		messageLabel.text = msg;
		gameObject.SetActive (true);
	}
	
	void FalseActive()
	{
		DisablePanel();
	}
	
	void DisablePanel()
	{
		this.GetComponent<TweenScale>().PlayReverse();
		isActive = false;
		this.GetComponent<TweenScale>().enabled = true;
		// Once the reverse tween ends, the box is hidden and shrunk to 0.2 scale, ready for the
		// next scale-in. The callback stays in the list until ShowMessageBox removes it.
		EventDelegate.Add(this.GetComponent<TweenScale>().onFinished, delegate(){
			gameObject.SetActive (false);
			gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
		}, false);
	}
	

}
