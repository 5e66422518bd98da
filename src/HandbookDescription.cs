/*
 * Shows a chestnut's icon, name and description in a panel. The panel opens with a scale tween
 * when "ShowGardenHandbookDescription" arrives and hides when its close button is clicked.
 */
using UnityEngine;

public class HandbookDescription : MonoBehaviour {
	private bool isInit = false;
	public UISprite icon;
	public UILabel name;
	public UILabel description;
	public UIButton close;

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	/// <summary>
	/// The isInit guard means the listener and the click handler are wired once, and the panel
	/// starts hidden until the first message.
	/// </summary>
	void Init() {
		if (isInit)
			return;
		isInit = true;
		
		Messenger.AddListener<Chestnut>("ShowGardenHandbookDescription", Show);
		UIEventListener.Get (close.gameObject).onClick = (GameObject a) => {
			DisablePanel();
		};
		DisablePanel ();
	}
	
	void Show(Chestnut chestnut) {
		icon.spriteName = chestnut.iconName;
		name.text = chestnut.name;
		description.text = chestnut.description;
		gameObject.SetActive (true);
		GetComponent<TweenScale> ().ResetToBeginning ();
		GetComponent<TweenScale> ().enabled = true;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void DisablePanel() {
		gameObject.SetActive (false);
	}
	

}
