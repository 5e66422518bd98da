/*
 * Social panel that slides in from the left on "ShowSocialPanel" and tells the menu to fade out.
 * It closes either through its close button or through "closePanel", which also fades the menu
 * back in. The "falseActive" message shrinks it with a reversed scale tween before it hides and
 * closes the menu. The isActive flag decides whether Show replays the slide and whether closePanel
 * acts at all.
 */
using UnityEngine;

public class UISocialPanel : MonoBehaviour {

	bool isInit;
	
	public GameObject close;	

	bool isActive;
	
	public GameObject MenuPanel;
	
	public GameObject movePanel;
	
	// Use this for initialization
	void Start () 
	{
		Init ();
	}
	
	void Init()
	{
		// Start is the only caller here, but the guard keeps the listeners from being registered
		// twice.
		if(isInit)
			return;
		
		isInit = true;
		
		Messenger.AddListener ("ShowSocialPanel", Show);
		Messenger.AddListener ("falseActive", FalseActive);
		Messenger.AddListener ("closePanel", closePanel);
		
		UIEventListener.Get (close.gameObject).onClick = delegate(GameObject go) {
			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
        };
		
		
		// The panel starts hidden until the first show message.
		DisablePanel();
	}
	
	void closePanel()
	{
		if(isActive)
		{
			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
		}
	}
	
	void Show()
	{
		// Undoes any half-finished shrink from FalseActive: the scale tween stops, the scale
		// returns to 1, and its pending hide callback is removed.
		this.GetComponent<TweenScale>().enabled = false;
		this.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		if(this.GetComponent<TweenScale>().onFinished.Count > 0)
		this.GetComponent<TweenScale>().onFinished.RemoveAt(0);
		
		Messenger.Broadcast("MenuFadeOut");
		if(!isActive)
		{
			
			isActive = true;
			
			// The move panel slides from x = -1000 to 0. The close button stays hidden until
			// FinishFade shows it again.
			movePanel.GetComponent<TweenPosition>().from = new Vector3(-1000.0f, 0.0f, 0.0f);
			movePanel.GetComponent<TweenPosition>().to = new Vector3(0.0f,0.0f,0.0f);
			movePanel.GetComponent<TweenPosition>().ResetToBeginning();
			movePanel.GetComponent<TweenPosition>().enabled = true;
						
			close.SetActive(false);
		}
		gameObject.SetActive(true);
		
	}
	
	public void FinishFade()
	{
		close.SetActive(true);
		this.GetComponent<UIPanel>().Invalidate(true);
	}
	
	void DisablePanel()
	{
		gameObject.SetActive(false);
		isActive = false;
	}
	
	void falseActivePanel(){
		Messenger.Broadcast("CloseGreyBackground");
		gameObject.SetActive(false);
		isActive = false;
		this.GetComponent<TweenScale>().enabled = false;
		Messenger.Broadcast("CloseMenu");
	}
	
	/// <summary>
	/// Runs whenever "falseActive" is broadcast, whether or not the panel is open. The panel hides
	/// through falseActivePanel after the reversed tween ends.
	/// </summary>
	void FalseActive()
	{
		this.GetComponent<TweenScale>().PlayReverse();		
		this.GetComponent<TweenScale>().ResetToBeginning();
		this.GetComponent<TweenScale>().enabled = true;
		EventDelegate.Add(this.GetComponent<TweenScale>().onFinished, falseActivePanel, false);
	}
}
