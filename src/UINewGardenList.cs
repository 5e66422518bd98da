/*
 * Builds a garden list with one chestnut grid for each database entry. Each grid starts with
 * dragging off and all but its last child hidden. It redraws the grids on "UpdateNewGardenList".
 * The listener is added in Awake, before the grids exist in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewGardenList : MonoBehaviour {
	
	public	GameObject						itemList;
	public	GameObject						gridObject;
	public  List<GameObject>				gridObjectList;
	
	private ChestnutDatabase				chestnutDatabase;
	
	private void Awake() {
		
		Messenger.AddListener("UpdateNewGardenList",RefreshList);
	}
	
	void Start () {
		chestnutDatabase					= ChestnutDatabase.GetInstance();
		List<Chestnut> _chestnutList 		= chestnutDatabase.chestnuts;
		for(int i = 0;i < chestnutDatabase.chestnuts.Count;i++){
			GameObject _gridObject = NGUITools.AddChild(itemList,gridObject);
			_gridObject.GetComponent<UINewGardenChestnutGrid>().SetLayout(_chestnutList[i],i);
			gridObjectList.Add(_gridObject);
		}
		itemList.GetComponent<UITable>().Reposition();
		for(int i=0;i<chestnutDatabase.chestnuts.Count;i++){
			gridObjectList[i].GetComponent<UIDragScrollView>().enabled = false;
			// Hides every child except the last, matching what the grid's OnTriggerExit does for
			// "gardenlvTag" grids.
			for(int j=0;j<gridObjectList[i].transform.childCount-1;j++){
				gridObjectList[i].transform.GetChild(j).gameObject.SetActive(false);
			}
		}
	}
	
	private void RefreshList(){
		// Rereads the current chestnut count, so the database should not grow beyond the number of
		// grids built in Start.
		for(int i=0;i<chestnutDatabase.chestnuts.Count;i++){
			gridObjectList[i].GetComponent<UINewGardenChestnutGrid>().SetLayout(chestnutDatabase.chestnuts[i],i);
		}
	}
	
	void Update(){
		
	}
}
