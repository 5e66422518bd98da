/*
 * Drives a garden lottery panel through confirm, animation and finish. A ShowGardenPanel event
 * opens the confirm dialog and stores the gold flag. Each dialog button closes the dialog, then
 * either hides or shows this panel, and resets the dialog's scale tween for its next opening.
 * PlayAnimation hides other UI and runs one animation. OnAnimationFinish restores that UI, raises
 * the start-again panel with the stored flag, and hides this panel.
 */
using UnityEngine;

public class UIGardenPanel : MonoBehaviour {
	public GameObject[] animations;
	public GameObject close_UIGardenConfirm;
	public GameObject true_UIGardenConfirm;
	public GameObject UIGardenConfirm;
	private bool isInit;
	private bool isGold;

	private PlayerDatabase playerDatabase;

	void Awake(){
		StopAnimation ();
	}

	void Start () {
		Init ();
	}

	private void Init(){
		if (isInit)
		{
			return;
		}
		Messenger.AddListener<bool> ("ShowGardenPanel", Show);
		Messenger.AddListener ("CloseGardenPanel", Hide);
			
		UIEventListener.Get (close_UIGardenConfirm).onClick = (GameObject a) => {
			this.gameObject.SetActive(false);
			UIGardenConfirm.SetActive(false);
			UIGardenConfirm.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			UIGardenConfirm.GetComponent<TweenScale>().enabled = true;
		};

		UIEventListener.Get (true_UIGardenConfirm).onClick = (GameObject a) => {
			this.gameObject.SetActive(true);
			UIGardenConfirm.SetActive(false);
			UIGardenConfirm.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			UIGardenConfirm.GetComponent<TweenScale>().enabled = true;
		};
		

		playerDatabase = PlayerDatabase.GetInstance ();
		// Listeners are registered before hiding, so Show is still reached while this panel is
		// inactive.
		Hide ();
	}

	void Show(bool isGold)
	{
		UIGardenConfirm.SetActive (true);
		this.isGold = isGold;
	}

	void Hide()
	{
		StopAnimation ();
		this.gameObject.SetActive (false);	
	}

	private void StopAnimation()
	{
		foreach(GameObject g in animations)
		{
			g.SetActive(false);
		}
	}
	
	// Update is called once per frame
	private void Update () {
	

	}

	public void PlayAnimation(int index)
	{
		StopAnimation ();
		Messenger.Broadcast ("CloseGarden");
		Messenger.Broadcast ("HideMoneyPanel");
		Messenger.Broadcast<bool> ("SetMenuButtonGroup", false);
		// index is 1-based, so PlayAnimation(1) activates animations[0].
		animations[index - 1].SetActive (true);
	}

	void OnAnimationFinish()
	{
		StopAnimation ();
		Messenger.Broadcast<bool> ("ShowGardenStartAgainPanel", isGold);
		Messenger.Broadcast ("ShowMoneyPanel");
		Messenger.Broadcast<bool> ("SetMenuButtonGroup", true);
		Hide ();
	}
}
