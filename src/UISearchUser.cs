/*
 * Searches users by name as the player types and lists each match as a row that offers to add a
 * friend. A change to the field starts a delayed coroutine, which calls SearchUser once no request
 * is pending. The isSearching flag is shared by both and allows only one network request at a
 * time. Callback clears that flag and builds the rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISearchUser : MonoBehaviour {
	public UIInput			searchField;
	public GameObject		loading;
	public GameObject		userGrid;
	
	private NetworkManager networkManager;
	public List<UnityEngine.GameObject> gridList;
	private bool isSearching;
	
	void Start(){
		Messenger.AddListener ("RefreshList", SearchUser);
		networkManager = NetworkManager.instance;
		// Text shorter than 3 characters starts no search. Each new keystroke stops the pending
		// coroutine, so only the last change within 0.5 s sends a request.
		EventDelegate.Add (searchField.onChange, delegate() {
			if (searchField.value.Length >= 3){
				StopAllCoroutines();
				StartCoroutine(SearchUserCoroutine());
			}
		});
	}
	
	IEnumerator SearchUserCoroutine(){
		yield return new WaitForSeconds(0.5f);
		// Waits frame by frame for a running request to finish, because SearchUser would otherwise
		// ignore this call.
		while (isSearching)
			yield return null;
		SearchUser();
	}
	
	public void SearchUser(){
		if (isSearching)
			return;
		
		foreach(GameObject grid in gridList){
			Destroy (grid);
		}
		gridList.Clear ();
		isSearching = true;
		loading.SetActive (true);
		networkManager.SearchUser (searchField.value,Callback);
	}
	
	void Callback(ResponseObject res){
		isSearching = false;
		loading.SetActive (false);
		if (res.error != null){
			Messenger.Broadcast ("ShowMessageBox",res.error.GetMessage());
			return;	
		}
		
		// In this answer, returnMessage is itself the array of users.
		for(int i=0; i<res.returnMessage.Count; i++){
			UserData user = new UserData();
			user.id = (string)res.returnMessage[i]["_id"];
			user.name = (string)res.returnMessage[i]["game_name"];
			user.lastActiveTime = (string)res.returnMessage[i]["last_active_time"];
			
			GameObject newgrid = NGUITools.AddChild (gameObject, userGrid);
			gridList.Add (newgrid);
			newgrid.GetComponent<UIUserGrid>().SetLayout(user,UIUserGrid.ActionType.AddFriend);
		}
		
		gameObject.GetComponent<UIGrid>().repositionNow = true;
	}
	
}
