/*
 * Builds an inventory view with one UITable per item type, indexed by the ItemType enum value.
 * Show fills each table with one row per owned item of that type. RawChestnut rows use the
 * raw-chestnut prefab with UIRawChestnutGrid, and other types use the general prefab with
 * UIInventoryGrid. An OnSlotChange event destroys all rows and rebuilds them the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInventoryList : MonoBehaviour {

	//UI
	public GameObject[] itemList = new GameObject[System.Enum.GetNames (typeof(BaseItem.ItemType)).Length];
	public GameObject gridObject;
	public GameObject rawChestnutGridObject;	// RawChestnut rows use UIRawChestnutGrid

	//db
	private PlayerDatabase playerDatabase;
	private bool isInit;

	/// <summary>
	/// Holds one row list per item type, sized like itemList; Init must create the lists before
	/// Show adds to them.
	/// </summary>
	private List<GameObject>[] gridList = new List<GameObject>[System.Enum.GetNames (typeof(BaseItem.ItemType)).Length];





	void Start () {
		Init ();
		Show ();

	}

	private void Init(){
		if (isInit) {
						return;
				}
		playerDatabase = PlayerDatabase.GetInstance ();
		Messenger.AddListener ("OnSlotChange", UpdateSlot);

		for (int i = 0; i < gridList.Length; i++) {
						gridList [i] = new List<GameObject>();	
				}
	}


	private void Show(){
		for(int i = 0; i < itemList.Length;i++){
            List<BaseItem> itemsInSlot = playerDatabase.FindOwnItemsByType((BaseItem.ItemType)i);
				foreach (BaseItem item in itemsInSlot) {
						GameObject g = NGUITools.AddChild (itemList [i], i == (int)BaseItem.ItemType.RawChestnut ? rawChestnutGridObject : gridObject);
						if (i == (int)BaseItem.ItemType.RawChestnut) g.GetComponent<UIRawChestnutGrid> ().SetLayout (item); else g.GetComponent<UIInventoryGrid> ().SetLayout (item);
						gridList[i].Add(g);
				}
		//table need to be update
			itemList[i].GetComponent<UITable>().Reposition();
		}
	}

	private void UpdateSlot(){
		for(int i =0; i < itemList.Length;i++){
			List<BaseItem> itemsInSlot = playerDatabase.FindOwnItemsByType((BaseItem.ItemType)i);
            foreach (GameObject g in gridList[i])
			{
				// Destroying a general row also runs UIInventoryGrid.OnDestroy, which unsubscribes
				// its event listeners.
				Destroy(g);
			}
			gridList[i].Clear();
				foreach (BaseItem item in itemsInSlot) {
					GameObject g = NGUITools.AddChild (itemList [i], i == (int)BaseItem.ItemType.RawChestnut ? rawChestnutGridObject : gridObject);
					if (i == (int)BaseItem.ItemType.RawChestnut) g.GetComponent<UIRawChestnutGrid> ().SetLayout (item); else g.GetComponent<UIInventoryGrid> ().SetLayout (item);
					gridList[i].Add(g);
				}
				itemList[i].GetComponent<UITable>().Reposition();
		}
	}


}
