/*
 * Runs a Unity panel that offers a lottery spin in two ways: paying cash equal to the number shown
 * in diamondLabel, or watching an ad, which then locks the video button for four hours. Init
 * registers Messenger listeners and button handlers once, then hides the panel. Show slides
 * movePanel in from the left and refreshes the button states. Update polls getUnbiasedRemaining
 * and refreshes the countdown and buttons whenever its value changes. Closing either hides the
 * panel at once through DisablePanel, or plays TweenScale in reverse and hides it in the tween's
 * finish callback.
 */
using System;

using UnityEngine;

public class UITreePanel : MonoBehaviour
{
	bool isInit;
	public GameObject close;
	public GameObject buyButton, videoButton;
	public GameObject lotterylabel;

	bool isActive;
	PlayerDatabase playerDB;

	public UILabel diamondLabel, timeLabel;
	public UISprite videoSprite;

	public GameObject MenuPanel;
	public GameObject movePanel;
	/// <summary>
	/// Last counter value seen by Update, so the button refresh runs only when the value changes.
	/// </summary>
	long currentTotalSecond;
	// Use this for initialization
	void Start ()
	{
		playerDB=PlayerDatabase.GetInstance();
		Init();
	}
	void Init()
	{
		// Guard so the listeners and click handlers are registered only once.
		if(isInit)
		{
			return;
		}
		isInit=true;
		
		Messenger.AddListener("ShowTreePanel",Show);
		Messenger.AddListener("TreeWithAd",TreeWithAd);
		Messenger.AddListener("closePanel",closePanel);
		Messenger.AddListener("falseActive", FalseActive);
		UIEventListener.Get(videoButton.gameObject).onClick=delegate(GameObject a)
		{
			
			playerDB.Save();
			Messenger.Broadcast<int>("ShowAd",(int)reward.type.tree);
			
		};
		UIEventListener.Get(buyButton.gameObject).onClick=delegate(GameObject a)
		{
			Player player = playerDB.data;
			// The price is parsed from the label text, so a non-numeric label throws
			// FormatException. checkButton enables this button only when cash covers the price.
			player.cash -= int.Parse(diamondLabel.text);
			
			Messenger.Broadcast("OnCashChange");
			Messenger.Broadcast("ShowMenuPanel");
			Messenger.Broadcast("CloseMenu");
			FalseActive();
			Messenger.Broadcast("ShowLottery");



		};
		UIEventListener.Get(close.gameObject).onClick=delegate(GameObject a)
		{

			Messenger.Broadcast("MenuFadeIn");
			DisablePanel();
		};
		// The panel starts hidden until a ShowTreePanel broadcast arrives.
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
		// Stops any scale-out that is still running. It also drops the first onFinished callback
		// (the falseActivePanel added by FalseActive) so a pending close cannot hide the panel
		// after it reopens.
		GetComponent<TweenScale>().enabled=false;
		transform.localScale=new Vector3(1,1,1);
		if(GetComponent<TweenScale>().onFinished.Count>0)
		{
			GetComponent<TweenScale>().onFinished.RemoveAt(0);
		}
		Messenger.Broadcast("MenuFadeOut");
		if(!isActive)
		{
			isActive=true;
			movePanel.GetComponent<TweenPosition>().from=new Vector3(-1000,0,0);
			movePanel.GetComponent<TweenPosition>().to=new Vector3(0,0,0);
			movePanel.GetComponent<TweenPosition>().ResetToBeginning();
			movePanel.GetComponent<TweenPosition>().enabled=true;
			// The close button stays hidden during the slide-in and comes back when FinishFade
			// runs.
			close.SetActive(false);
		}
		checkButton();
		gameObject.SetActive(true);
	}


	void checkButton()
	{
		// In tutorial mode the buy button is always disabled, whatever the cash.
		if(!playerDB.data.isTutorial)
		{
			if(playerDB.data.cash>=int.Parse(diamondLabel.text))
			{
				buyButton.collider.enabled=true;
				buyButton.gameObject.GetComponent<UISprite>().spriteName="anniu (1)";
			}else
			{
				buyButton.collider.enabled=false;
				buyButton.gameObject.GetComponent<UISprite>().spriteName="anniu (4)";
			}
		}else if(playerDB.data.isTutorial)
		{
			buyButton.collider.enabled=false;
			buyButton.gameObject.GetComponent<UISprite>().spriteName="anniu (4)";
		}
		// The ad unlocks once the counter reaches TreeAdEnableTime, which TreeWithAd sets.
		if(GamePlayManager.GetInstance().getUnbiasedRemaining()>=playerDB.data.TreeAdEnableTime)
		{
			videoSprite.enabled=true;
			timeLabel.enabled=false;
			lotterylabel.SetActive(true);
			videoButton.collider.enabled=true;
			videoButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal,true);
			videoButton.gameObject.GetComponent<UISprite>().spriteName="anniu (3)";
		}else
		{
			videoSprite.enabled=false;
			timeLabel.enabled=true;
			lotterylabel.SetActive(false);
			videoButton.collider.enabled=false;
			videoButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled,true);
			videoButton.gameObject.GetComponent<UISprite>().spriteName="anniu (4)";
		}

	}

	// Update is called once per frame
	void Update ()
	{
		if(currentTotalSecond!=GamePlayManager.GetInstance().getUnbiasedRemaining())
		{
			currentTotalSecond=GamePlayManager.GetInstance().getUnbiasedRemaining();
			if(GamePlayManager.GetInstance().getUnbiasedRemaining()<playerDB.data.TreeAdEnableTime)
			{
				// Shows the time left as hh:mm:ss. For example, enable time 20000 with the counter
				// at 16400 gives 3600 seconds, which shows as "01:00:00".
				timeLabel.text=TimeSpan.FromSeconds((double)(playerDB.data.TreeAdEnableTime-GamePlayManager.GetInstance().getUnbiasedRemaining())).ToString();
			}
			checkButton();
		}




		if(movePanel.GetComponent<TweenPosition>().enabled)
		{
			// Repaints the panel every frame while the slide tween runs.
			GetComponent<UIPanel>().Invalidate(true);
		}
	}

	public void TreeWithAd()
	{

		// Cooldown of 4*60*60 = 14400 counter seconds after an ad reward.
		playerDB.data.TreeAdEnableTime=GamePlayManager.GetInstance().getUnbiasedRemaining()+4*60*60;
		if(isActive)
		{

			Messenger.Broadcast("ShowMenuPanel");
			FalseActive();
		}
		
		
		Messenger.Broadcast("ShowLottery");
	}
	public void FinishFade()
	{
		
		close.SetActive(true);
	}
	void DisablePanel()
	{
		
		gameObject.SetActive(false);
		isActive=false;
	}

	void falseActivePanel()
	{
		Messenger.Broadcast("CloseGreyBackground");
        gameObject.SetActive(false);
        isActive=false;
		GetComponent<TweenScale>().enabled=false;
		Messenger.Broadcast("CloseMenu");
	}
	void FalseActive()
	{
		GetComponent<TweenScale>().PlayReverse();
		GetComponent<TweenScale>().ResetToBeginning();
		GetComponent<TweenScale>().enabled=true;
		// Added with oneShot false, so it stays registered until Show removes it.
		EventDelegate.Add(GetComponent<TweenScale>().onFinished,falseActivePanel,false);
	}
}
