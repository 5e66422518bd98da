/*
 * Shows the list of pending responses for the user when a "RefreshList" message arrives. It asks
 * NetworkManager for the list, then rebuilds one UIUserGrid row per returned user, with the deny
 * action, under this object's UIGrid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIResponseList : MonoBehaviour {
	public GameObject userGrid;
	public GameObject loading;
	
	private NetworkManager networkManager;
	public List<GameObject> gridList;
	
	void Start(){
		Messenger.AddListener ("RefreshList", ShowList);
		networkManager = NetworkManager.instance;
	}
	
	/// <summary>
	/// Does nothing while the panel is hidden, so a refresh never sends a request for a list nobody
	/// sees.
	/// </summary>
	void ShowList(){
		if (!this.gameObject.activeInHierarchy)
			return;
		
		loading.SetActive (true);
		networkManager.ResponseList (CallBack);
	}
	
	void CallBack(ResponseObject res){
		loading.SetActive (false);
		if (res.error != null){
			Messenger.Broadcast ("ShowMessageBox",res.error.GetMessage());
			return;	
		}
		
		// Old rows are removed before the `_id` check, so an empty answer leaves the grid empty
		// rather than stale.
		foreach (GameObject grid in gridList){
			Destroy (grid);
		}
		gridList.Clear ();
		
		if (res.returnMessage["_id"] == null)
			return;
		// Each element of the "response" array becomes one row, and its id, game name and last
		// active time are copied into a fresh UserData.
		for(int i=0; i<res.returnMessage["response"].Count; i++){
			UserData user = new UserData();
			user.id = (string)res.returnMessage["response"][i]["_id"];
			user.name = (string)res.returnMessage["response"][i]["game_name"];
			user.lastActiveTime = (string)res.returnMessage["response"][i]["last_active_time"];
			
			GameObject newgrid = NGUITools.AddChild (gameObject, userGrid);
			gridList.Add (newgrid);
			newgrid.GetComponent<UIUserGrid>().SetLayout(user,UIUserGrid.ActionType.DenyResponse);
		}
		
		// Asks the UIGrid to lay out the new children again.
		gameObject.GetComponent<UIGrid>().repositionNow = true;
	}
	
}
