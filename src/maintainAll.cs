/*
 * Drives a maintain-all button. It is enabled when some slot has run out of capacity outside the
 * tutorial, and a click maintains every slot below its maximum capacity.
 */
using UnityEngine;

public class maintainAll : MonoBehaviour {
	public GameObject upgradePanel;
	private PlayerDatabase playerDatabase;
	private GamePlayManager gamePlayManager;
	private bool isInit;

	// Use this for initialization
	void Start () {
		Init ();
	}

	public void Init ()
	{
		if (isInit)
						return;
		Messenger.AddListener ("checkButtonActive",checkButtonActive);
		// Opening the upgrade panel by either route also checks the button again.
		Messenger.AddListener ("ShowUpGradePanel",checkButtonActive);
		Messenger.AddListener ("ShowUpGradePanelDirect",checkButtonActive);

		isInit = true;
		gamePlayManager = GamePlayManager.GetInstance ();
		playerDatabase = PlayerDatabase.GetInstance ();
	}

	private void checkButtonActive()
	{
		// The first empty slot outside the tutorial enables the button and returns. If none is
		// found the button ends up disabled, and with no slots it is left unchanged.
		foreach (UpgradeItemSlot slot in this.playerDatabase.data.upgradeItem) 
		{
						if (slot.curCapacity <= 0 && !playerDatabase.data.isTutorial) {
								gameObject.collider.enabled = true;
								gameObject.GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, true);
								gameObject.GetComponent<UISprite> ().spriteName = "anniu";
								return;
						} else {
								gameObject.collider.enabled = false;
								gameObject.GetComponent<UIButton> ().SetState (UIButtonColor.State.Disabled, true);
								gameObject.GetComponent<UISprite> ().spriteName = "anniu (4)";
						}
		}
		
	}
	void OnClick()
	{
		Messenger.Broadcast("ShowAd",2);
		foreach (UpgradeItemSlot slot in playerDatabase.data.upgradeItem) 
		{
			if(slot.curCapacity < slot.maxCapacity)
			{
				// Passes the upgrade panel's isDirectCall flag, as the per-row maintain button
				// does.
				playerDatabase.maintainItem (slot.id,upgradePanel.GetComponent<UIUpgradePanel>().isDirectCall, false);
			}
		}
	}

}
