/*
 * Builds one scrolling column of equipment grids for each item type and refreshes their contents
 * on request. Awake fills gridList[i] with one grid for each purchasable item of type i, places it
 * under itemList[i], and then repositions that table. OnUpdateList runs on the "OnUpdateList"
 * message and rewrites the existing grids in order, so it relies on the grid count and order
 * matching the purchasable list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewEquipList : MonoBehaviour {
	public GameObject gridObject;
	private BaseItemDatabase baseItemDatabase;
	/// <summary>
	/// Sized to the number of ItemType names, so slot i holds the table for (ItemType)i in both
	/// loops below.
	/// </summary>
	public GameObject[] itemList = new GameObject[System.Enum.GetNames(typeof(BaseItem.ItemType)).Length];
	public List<List<GameObject>> 	gridList = new List<List<GameObject>>();
	private void Awake() {
		Messenger.AddListener("OnUpdateList", OnUpdateList);
		baseItemDatabase 	= BaseItemDatabase.GetInstance();
		for(int i = 0; i < itemList.Length; i++){
			gridList.Add(new List<GameObject>());
		}
		for(int i = 0; i < itemList.Length; i++){
			List<BaseItem> _baseItemList 	= baseItemDatabase.FindItemsByType((BaseItem.ItemType)i);
			foreach(BaseItem _item in _baseItemList){
				// Items the player cannot buy get no grid, so gridList[i] holds only the
				// purchasable subset.
				if(!PlayerDatabase.GetInstance().IsCanBuy(_item.id)){
					continue;
				}
				
				GameObject _gridObject 	= NGUITools.AddChild(itemList[i], gridObject);
				_gridObject.GetComponent<UINewEquipGrid>().SetLayout(_item);
				gridList[i].Add(_gridObject);
			}
			itemList[i].GetComponent<UITable>().Reposition();
		}
	}
	private void OnUpdateList(){
		for(int i = 0; i < itemList.Length; i++){
			// Applies the same IsCanBuy filter as Awake, so position j here matches grid j built
			// there.
			List<BaseItem> _baseItemList 	= baseItemDatabase.FindItemsByType((BaseItem.ItemType)i).FindAll(a => PlayerDatabase.GetInstance().IsCanBuy(a.id));
			for(int j = 0; j < gridList[i].Count; j++){
				// No grids are added or removed here, so the filtered list needs at least as many
				// entries as gridList[i] holds.
				gridList[i][j].GetComponent<UINewEquipGrid>().SetLayout(_baseItemList[j]);
			}
		}
	}
}
