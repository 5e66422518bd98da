/*
 * Builds the handbook list with one UINewGardenChestnutGrid for each chestnut in the database, and
 * refreshes all of them on the "UpdateNewGardenList" message. Dragging starts disabled on every
 * grid and is switched on by the grids' own trigger callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewGardenHandbookList : MonoBehaviour {
	public	GameObject						NewGardenList;
	public	GameObject						itemList;
	public	GameObject						gridObject;
	public  List<GameObject>				gridObjectList;
	
	private ChestnutDatabase				chestnutDatabase;
	/// <summary>
	/// The 99 is replaced in Start by the real chestnut count, which RefreshList then reuses.
	/// </summary>
	private	int								chestnutSize	= 99;
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener("UpdateNewGardenList",RefreshList);
		chestnutDatabase					= ChestnutDatabase.GetInstance();
		chestnutSize						= chestnutDatabase.chestnuts.Count;
		List<Chestnut> _chestnutList 		= chestnutDatabase.chestnuts;
		// Grid i is built from chestnut i, so RefreshList can rewrite grids by the same index.
		for(int i = 0;i < chestnutSize;i++){
			GameObject _gridObject = NGUITools.AddChild(itemList,gridObject);
			_gridObject.GetComponent<UINewGardenChestnutGrid>().SetLayout(_chestnutList[i],i);
			gridObjectList.Add(_gridObject);
		}
		itemList.GetComponent<UITable>().Reposition();
		for(int i=0;i<chestnutSize;i++){
			// Disabled after Reposition, so layout uses all grids while dragging waits for the
			// trigger.
			gridObjectList[i].GetComponent<UIDragScrollView>().enabled = false;
		}
	}
	
	private void RefreshList(){
		for(int i=0;i<chestnutSize;i++){
			gridObjectList[i].GetComponent<UINewGardenChestnutGrid>().SetLayout(chestnutDatabase.chestnuts[i],i);
		}
		// Forces the table to lay out again immediately after the grids change.
		itemList.GetComponent<UITable>().repositionNow = true;
		itemList.GetComponent<UITable>().Reposition();
	}
	
	void Update(){
		
	}
}
