using UnityEngine;

public class LotteryButton : MonoBehaviour {

	public GameObject animation;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Only activates the referenced animation object; nothing here deactivates it.
	/// </summary>
	public void OnClick() {
		Debug.Log ("hello!!!");
		animation.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
