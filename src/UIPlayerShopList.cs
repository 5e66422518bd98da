/*
 * Builds the shop list once at Start: one grid per BackgroundItem from PlayerShopDatabase is added
 * under itemList, followed by a single table Reposition.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerShopList : MonoBehaviour
{
	private PlayerShopDatabase playerShopDatabase;
	public GameObject itemList;
	public GameObject gridObject;
	
	// Use this for initialization
	void Start ()
	{
		playerShopDatabase = PlayerShopDatabase.GetInstance();
		List<BackgroundItem> list = playerShopDatabase.data;
		for (int i = 0; i < list.Count; i ++) {
			GameObject grid = NGUITools.AddChild (itemList, gridObject);
			grid.GetComponent<UIPlayerShopGrid> ().SetLayout (list [i]);
		}
		itemList.GetComponent<UITable>().Reposition();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
