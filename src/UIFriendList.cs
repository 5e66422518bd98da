/*
 * Rebuilds a friend list each time a RefreshList event arrives while the object is active in the
 * hierarchy. It shows a loading indicator and asks the network manager for friends. The callback
 * then replaces all existing rows with one UIUserGrid row per returned friend.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFriendList : MonoBehaviour {
	public GameObject userGrid;
	public GameObject loading;
	private NetworkManager networkManager;
	public List<GameObject> gridList;
	void Start () {
		Messenger.AddListener("RefreshList", ShowList);
		networkManager = NetworkManager.instance;
	}
	
	void ShowList()
	{
		if(!this.gameObject.activeInHierarchy){
			return;
		}
		loading.SetActive(true);
		networkManager.GetFriends(CallBack);
	}

	void CallBack(ResponseObject res)
	{
		loading.SetActive(false);
		if(res.error != null)
		{
			Messenger.Broadcast<string>("ShowMessageBox", res.error.GetMessage());
		}else{
			foreach(GameObject g in gridList)
			{
				Destroy(g);
			}
			gridList.Clear();
			// Old rows are already destroyed before this check, so when it fails the list stays
			// empty.
			if(res.returnMessage["_id"] != null){
				for(int i = 0; i < res.returnMessage["friends"].Count; i++)
				{
					UserData friend = new UserData();
					friend.id = (string)res.returnMessage["friends"][i]["_id"];
					friend.name = (string)res.returnMessage["friends"][i]["game_name"];
					friend.lastActiveTime = (string)res.returnMessage["friends"][i]["last_active_time"];

					GameObject g = GameObject.Instantiate(userGrid) as GameObject;
					g.transform.parent = this.gameObject.transform;
					g.transform.localScale = new Vector3 ( 1f,1f,1f);
					// Rows stack downward 100 units apart, so the third friend (i = 2) sits at y =
					// -200.
					g.transform.localPosition = new Vector3 ( 0f, 0f - (100 * i) ,1);
					gridList.Add(g);
					UIUserGrid u = g.GetComponent<UIUserGrid>();
					u.SetLayout(friend,UIUserGrid.ActionType.AddFriend);
				}
			}
		}
	}
}
