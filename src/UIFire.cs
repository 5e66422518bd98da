/*
 * Swaps a fire display between small and strong flames on Messenger events; a fry shows the strong
 * flame for about half a second before Update falls back to the small one.
 */
using UnityEngine;

public class UIFire : MonoBehaviour {
	public GameObject SmallFire;
	public GameObject StrongFire;
	private bool IsShowFire;
	private float countdown;
	// Use this for initialization
	void Start () {
		Messenger.AddListener("OnFry", ShowStrongFire);
		Messenger.AddListener("ShowFire", ShowFire);
		Messenger.AddListener("HideFire", HideFire);
	}

	private void ShowFire()
	{
		IsShowFire = true;
		this.gameObject.SetActive(true);
		SmallFire.SetActive(true);
		StrongFire.SetActive(false);
		Messenger.Broadcast("Fire_Sound_Stop");
	}

	private void ShowStrongFire()
	{
		// Clearing the flag lets Update call ShowFire once the 0.5 s countdown reaches zero, for
		// example after about 30 frames at 60 fps.
		IsShowFire = false;
		if(this.gameObject.activeSelf){
			StrongFire.SetActive(true);
			SmallFire.SetActive(false);
			Messenger.Broadcast("Fire_Sound");
			countdown = 0.5f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(countdown > 0f)
		{
			countdown -= Time.deltaTime;
		}else{
			if(!IsShowFire){
				ShowFire();
			}
		}
	}

	private void HideFire()
	{
		this.gameObject.SetActive(false);
	}
}
