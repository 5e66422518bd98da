/*
 * Runs the player shop panel for backgrounds. Trigger callbacks track which grid sits under the
 * panel's collider, store its item and set the confirm button to buy or equip. When a grid leaves,
 * the SpringPanel target shifts to the grid that entered. The confirm click acts on currentItem
 * according to buttonAction, so a grid must already have been under the collider.
 */
using UnityEngine;

public class UIPlayerShopPanel : MonoBehaviour
{
	public enum ActionType{
		Buy,
		Equip,
	}

	#region [UnityEditor give]
	public GameObject closeButton;
	public GameObject enterGameObject;
	public GameObject exitGameObject;
	public UILabel goldText;

	public UISprite GoldSprite;
	private bool isInit;			//call start or not
	private bool isActive = false;		//this panel is be open or not
	private BackgroundItem currentItem;

	public GameObject tableList;
	public UIButton confirmButton;
	private PlayerDatabase playerDB;
	private GamePlayManager gamePlayManager;

	public ActionType buttonAction = ActionType.Buy;
	#endregion

	// Use this for initialization
	void Start ()
	{
		Init ();
	}

	private void Init ()
	{

		if (isInit) {
			return;
		}
		isInit = true;

		Messenger.AddListener ("pressRelease", pressRelease);
		Messenger.AddListener ("ShowPlayerShopPanel", Show);
		Messenger.AddListener ("falseActive", FalseActive);
		
		gamePlayManager = GamePlayManager.GetInstance ();
		playerDB = PlayerDatabase.GetInstance ();

		// Close broadcasts CloseMenu and hides the panel without a tween.
		UIEventListener.Get (closeButton.gameObject).onClick = delegate(GameObject go) {
			Messenger.Broadcast ("CloseMenu");
			DisablePanel ();
		};

		UIEventListener.Get (confirmButton.gameObject).onClick = delegate(GameObject go) {
			switch (buttonAction) {
			case ActionType.Buy:
				// Buys only when gold covers the price, deducting it before BuyBackground;
				// otherwise a localized message box is shown.
				if(playerDB.GetGold() >= currentItem.gold){
					playerDB.AddGold(-(decimal)currentItem.gold);
					playerDB.BuyBackground(currentItem);
				}else{
					string text = string.Empty;
					text =  LanguageDatabase.GetInstance().getLabelTextSet(20,7);
					Messenger.Broadcast<string>("ShowMessageBox",text);
				}

				break;
			case ActionType.Equip:
				playerDB.UpdateBackgroundView(currentItem);
				break;
			}
		};
		
		DisablePanel ();
	}

	private void pressRelease ()
	{
		// When a press ends, the spring is re-enabled so the list eases to its target.
		tableList.GetComponent<SpringPanel> ().enabled = true;
	}

	private void Show ()
	{
		// The scale tween restarts only when opening from closed; a repeated Show just keeps the
		// panel active.
		if (isActive == false) {
			isActive = true;
			GetComponent<TweenScale> ().ResetToBeginning ();
			GetComponent<TweenScale> ().enabled = true;
		}
		gameObject.SetActive (true);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag.Equals ("playerShopTag")) {
			enterGameObject = other.gameObject;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag.Equals ("playerShopTag")) {
			exitGameObject = other.gameObject;
			SnapToEnteredGrid ();
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag.Equals ("playerShopTag")) {
			currentItem = other.gameObject.GetComponent<UIPlayerShopGrid> ().currentItem;
			changeButtonValue();
		}
	}

	private void SnapToEnteredGrid ()
	{
		if (exitGameObject != null) {
			float tempX = exitGameObject.transform.localPosition.x;
			exitGameObject = null;
			// Shifts the spring target by the distance between the grid that left and the one that
			// entered: exit at x=300 and enter at x=600 move it by -300. Clearing exitGameObject
			// makes each exit snap once.
			tableList.GetComponent<SpringPanel> ().target.x = tableList.GetComponent<SpringPanel> ().target.x + (tempX - enterGameObject.transform.localPosition.x);
			tableList.GetComponent<SpringPanel> ().enabled = true;
		}
	}

	private void DisablePanel ()
	{
		gameObject.SetActive (false);
		isActive = false;
		// Leaves the panel at scale 0.2 with its tween enabled, so the next Show grows it from
		// small.
		GetComponent<TweenScale> ().enabled = true;
		gameObject.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
	}

	private void FalseActive ()
	{
		DisablePanel ();
	}

	private void changeButtonValue ()
	{
		// If any owned id matches the item, the button becomes Equip and the loop stops; otherwise
		// the last pass leaves Buy with the price. An empty ownBackground list leaves the button
		// as it was.
		for(int i = 0 ; i < playerDB.data.ownBackground.Count;i++){
			if(currentItem.id == playerDB.data.ownBackground[i]){

				GoldSprite.enabled = false;
				goldText.text = "確認";
				buttonAction = ActionType.Equip;

				confirmButton.collider.enabled = true;
				confirmButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal,true);

				// The background already in use gets a fixed label and a disabled button.
				if(currentItem.id == playerDB.data.BackgroundInUse){					
					goldText.text = "使用中";
					confirmButton.collider.enabled = false;
					confirmButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled,true);
				}

				break;
			}else{
				GoldSprite.enabled = true;
				goldText.text = "    "+gamePlayManager.formatGold((decimal)(long)currentItem.gold);
				buttonAction = ActionType.Buy;

				confirmButton.collider.enabled = true;
				confirmButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal,true);
			}
		}
	}
	
}
