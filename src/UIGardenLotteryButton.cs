/*
 * On click, broadcasts ShowGardenPanel with this button's isGold flag.
 */
using UnityEngine;

public class UIGardenLotteryButton : MonoBehaviour {
	public bool isGold;

	void OnClick(){
		Messenger.Broadcast<bool> ("ShowGardenPanel", isGold);
	}
}
