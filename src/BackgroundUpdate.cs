/*
 * On BackgroundUpdated, swaps the scene sprite for the background chosen in PlayerDatabase and
 * replaces the scene props. The props come from the same shop item. Every object tagged props is
 * destroyed before the new one is placed under this object.
 */
using UnityEngine;

public class BackgroundUpdate : MonoBehaviour {
	private bool isInit;
	public UISprite scenebackground;
	private PlayerShopDatabase playerShopDatabase;
	private PlayerDatabase playerDatabase;

	void Awake () {
		Init ();
	}

	private void Init(){
		if (isInit)
			return;
		isInit = true;
		Messenger.AddListener ("BackgroundUpdated", Background_Update);

		playerShopDatabase = PlayerShopDatabase.GetInstance ();
		playerDatabase = PlayerDatabase.GetInstance ();
	}
	
	private void Background_Update(){

		// Reads sceneItems index 1, so each background item needs at least two scene items.
		GetComponent<UISprite> ().atlas = playerShopDatabase.FindItemByID (playerDatabase.data.BackgroundInUse).sceneItems [1].atlas;
		GetComponent<UISprite> ().spriteName = playerShopDatabase.FindItemByID (playerDatabase.data.BackgroundInUse).sceneItems [1].iconName;

		GameObject[] obj = GameObject.FindGameObjectsWithTag ("props");
		if(obj.Length>0){
			for(int i = 0 ;i<obj.Length ; i++){
				Destroy(obj[i]);
			}
		}

		// An item without props leaves the scene with no props after the cleanup above.
		if (playerShopDatabase.FindItemByID(playerDatabase.data.BackgroundInUse).props != null) {
			GameObject ins = Instantiate(playerShopDatabase.FindItemByID(playerDatabase.data.BackgroundInUse).props) as GameObject;
			ins.transform.parent = gameObject.transform;
			ins.transform.localPosition = playerShopDatabase.FindItemByID(playerDatabase.data.BackgroundInUse).propsPos;
			ins.transform.localScale = new Vector3(1,1,1);
		}
	}
}
