/*
 * On each RefreshList broadcast, fills a grid with random users fetched through
 * NetworkManager.RandomUser, each shown with an add-friend action.
 */
using UnityEngine;
using System.Collections.Generic; 

public class UIRandomList : MonoBehaviour {

	public GameObject userGrid;
	public GameObject loading;
	NetworkManager networkManager;
	public List<GameObject> gridList;

	// Use this for initialization
	void Start () {
		Messenger.AddListener("RefreshList",ShowList);
		networkManager = NetworkManager.instance;
	}

	void ShowList(){
		// RefreshList reaches every list that listens for it; only a list whose object is active
		// in the hierarchy sends a request.
		if(!this.gameObject.activeInHierarchy){
			return;
		}
		loading.SetActive(true);
		networkManager.RandomUser(CallBack);
	}

	void CallBack(ResponseObject res){
		loading.SetActive(false);
		//something error
		if(res.error != null){
			Messenger.Broadcast<string>("ShowMessageBox",res.error.GetMessage());
			return;
		}

		//clear all grid
		foreach(GameObject obj in gridList){
			Destroy(obj);
		}
		gridList.Clear();

		//create request list
		for(int i = 0;i<res.returnMessage.Count;i++){
			UserData userData = new UserData();
			userData.id = (string)res.returnMessage[i]["_id"];
			// Entries without an _id are skipped.
			if(userData.id ==  null){
				continue;
			}
			userData.name = (string)res.returnMessage[i]["game_name"];
			userData.lastActiveTime = (string)res.returnMessage[i]["last_active_time"];

			GameObject grid = NGUITools.AddChild(this.gameObject,userGrid);	
			gridList.Add(grid);

			UIUserGrid uiUserGrid = grid.GetComponent<UIUserGrid>() ;
			uiUserGrid.SetLayout(userData,UIUserGrid.ActionType.AddFriend);
		}
		GetComponent<UIGrid>().repositionNow = true;
	}
}
