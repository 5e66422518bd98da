/*
 * Runs the lottery screen. "ShowLottery" opens it with a tree, one of five buttons plays a
 * coloured tree animation and fades the background, and "OnGardenAnimationFinish" closes it and
 * calls PlayerDatabase's Lottery. The onClicked flag lets only the first button click of each
 * showing take effect, and ShowLottery clears it. The buttons are read from button[0] to
 * button[4].
 */
using UnityEngine;
using System.Collections;

public class Lottery : MonoBehaviour {

	public UIButton[] button;
	public GameObject animation;
	public GameObject background;
	public GameObject tree;
	public GameObject tree2;

	private bool isInit = false;
	private TweenAlpha backgroundFade;
	private bool onClicked=false;
	public GameObject MenuPanel;

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	/// <summary>
	/// The five button handlers differ only in the animator state they play. button[0] also sets
	/// the tween style to Once, which ShowLottery has already set.
	/// </summary>
	void Init() {
		if (isInit)
			return;

		Messenger.AddListener("ShowLottery", ShowLottery);

		Messenger.AddListener("OnGardenAnimationFinish", OnAnimationFinish);
		Messenger.AddListener("TreeFinish", OnTreeFinish);
		UIEventListener.Get (button[0].gameObject).onClick = (GameObject b) => { 
			if (!onClicked) {
				Messenger.Broadcast ("TreeBallOpen_Sound");
				onClicked=true;
				tree.SetActive(false);
				tree2.SetActive(false);
				animation.SetActive (true);
				animation.GetComponent<Animator> ().Play ("Tree_blue");
				// backgroundFade is created in ShowLottery, so a button click must come after the first
				// ShowLottery.
				backgroundFade.ResetToBeginning();
				backgroundFade.style =UITweener.Style.Once;
				backgroundFade.enabled=true;
			}
		};
		
		UIEventListener.Get (button[1].gameObject).onClick = (GameObject b) => {
			if (!onClicked) {
				Messenger.Broadcast ("TreeBallOpen_Sound");
				tree.SetActive(false);
				tree2.SetActive(false);
				animation.SetActive (true);
				animation.GetComponent<Animator> ().Play ("Tree_orange");
				backgroundFade.ResetToBeginning();
				backgroundFade.enabled=true;
				onClicked=true;
			}
		};
		
		UIEventListener.Get (button[2].gameObject).onClick = (GameObject b) => {
			if (!onClicked) {
				Messenger.Broadcast ("TreeBallOpen_Sound");
				tree.SetActive(false);
				tree2.SetActive(false);
				animation.SetActive (true);
				animation.GetComponent<Animator> ().Play ("Tree_yellow");
				backgroundFade.ResetToBeginning();
				backgroundFade.enabled=true;
				onClicked=true;
			}
		};
		
		UIEventListener.Get (button[3].gameObject).onClick = (GameObject b) => { 
			if (!onClicked) {
				Messenger.Broadcast ("TreeBallOpen_Sound");
				tree.SetActive(false);
				tree2.SetActive(false);
				animation.SetActive (true);
				animation.GetComponent<Animator> ().Play ("Tree_red");
				backgroundFade.ResetToBeginning();
				backgroundFade.enabled=true;
				onClicked=true;
			}
		};
		
		UIEventListener.Get (button[4].gameObject).onClick = (GameObject b) => {
			if (!onClicked) {
				Messenger.Broadcast ("TreeBallOpen_Sound");
				tree.SetActive(false);
				tree2.SetActive(false);
				animation.SetActive (true);
				animation.GetComponent<Animator> ().Play ("Tree_green");
				backgroundFade.ResetToBeginning();
				backgroundFade.enabled=true;
				onClicked=true;
			}
		};
		
		// The panel is hidden once wiring is done, so nothing is visible until "ShowLottery".
		gameObject.SetActive (false);
	}

	void ShowLottery() {
		// The tween is added to the background only once and reused on later showings. When a
		// button enables it, it fades the background alpha from 1 to 0 over half a second.
		if (backgroundFade == null) {
			//add alpha animation on background
			backgroundFade = background.AddComponent<TweenAlpha>();
			backgroundFade.enabled=false;
			backgroundFade.from = 1;
			backgroundFade.to = 0;
			backgroundFade.duration =0.5f;
			backgroundFade.style =UITweener.Style.Once;
		}
		onClicked = false;
		//change alpha to 1 in case that this lottery is called again.
		background.GetComponent<UISprite>().alpha=1;
		gameObject.SetActive (true);
		tree.SetActive (true);
		tree2.SetActive (false);
		// The coroutine only delays the pop-up sound by 0.2 seconds after the panel appears.
		StartCoroutine (TreeBallsPopup ());
	}

	IEnumerator TreeBallsPopup() 
	{
		yield return new WaitForSeconds(0.2f);
		Messenger.Broadcast ("TreeBallsPopup_Sound");
	}

	/// <summary>
	/// Reached through the "TreeFinish" message. It leaves onClicked set, so the buttons stay
	/// locked until the next ShowLottery.
	/// </summary>
	void OnTreeFinish() {
		//change tree texture to brown tree
		tree.SetActive(false);
		tree2.SetActive(true);
	}

	/// <summary>
	/// The animation object is hidden and the alpha restored before the panel is deactivated, so
	/// the panel is back at full alpha even before ShowLottery resets it.
	/// </summary>
	void OnAnimationFinish() {
		StopAnimation ();
		tree.SetActive (false);
		tree2.SetActive (false);
		gameObject.SetActive (false);
		//unlock one of the dessert
		PlayerDatabase.GetInstance ().Lottery ();
	}

	void StopAnimation() {
		animation.SetActive (false);
		//restore to original state
		background.GetComponent<UISprite>().alpha=1;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
