using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the style panel's two lists: a UINewStyleGrid per NewStyleDatabase style under styleTable
/// and a UIPlayerShopGrid per PlayerShopDatabase background under backgroundTable.
/// "UpdateStyleList" lays them out again.
/// </summary>
public class NewStyleList : MonoBehaviour {
	public GameObject styleTable;
	public GameObject styleGridObject;
	public GameObject backgroundTable;
	public GameObject backgroundGridObject;
	public List<GameObject> gridObjectList = new List<GameObject>();
	public List<GameObject> backgroundGridList = new List<GameObject>();

	private void Awake() {
		Messenger.AddListener("UpdateStyleList", OnUpdateList);
		foreach(NewStyleItem item in NewStyleDatabase.GetInstance().data){
			gridObjectList.Add(NGUITools.AddChild(styleTable, styleGridObject));
		}
		foreach(BackgroundItem item in PlayerShopDatabase.GetInstance().data){
			backgroundGridList.Add(NGUITools.AddChild(backgroundTable, backgroundGridObject));
		}
		OnUpdateList();
	}

	private void OnUpdateList(){
		for(int i = 0; i < gridObjectList.Count; i++){
			gridObjectList[i].GetComponent<UINewStyleGrid>().SetLayout(NewStyleDatabase.GetInstance().data[i]);
		}
		for(int i = 0; i < backgroundGridList.Count; i++){
			backgroundGridList[i].GetComponent<UIPlayerShopGrid>().SetLayout(PlayerShopDatabase.GetInstance().data[i]);
		}
		styleTable.GetComponent<UITable>().Reposition();
		backgroundTable.GetComponent<UITable>().Reposition();
	}
}
