/*
 * Builds one handbook row per chestnut in the chestnut database, showing the real entry for
 * unlocked chestnuts and the shared unknown entry otherwise, then lays the rows out with a
 * UITable. Rows are kept in gridList in the same order as the chestnut list. That lets an
 * OnHandbookChange event find a chestnut's index and refresh the matching row.
 */
using UnityEngine; 
using System.Collections.Generic; 

public class UIHandbookList : MonoBehaviour
{

	//UI
	public GameObject itemList;
	public GameObject gridObject;


	//db
	private  ChestnutDatabase chestnutDatabase; 
	private PlayerDatabase playerDatabase; 

	//control
	private bool isInit;
	
	//var
	private List<Chestnut> chestnut; 
	private List<GameObject> gridList = new List<GameObject>(); 



	void Awake ()
	{
		Init (); 
	}

	private void Init ()
	{
		if (isInit)
		{
			return;
		} 

		Messenger.AddListener<int> ("OnHandbookChange", OnUnlockChange); 


		chestnutDatabase = ChestnutDatabase.GetInstance (); 
		playerDatabase = PlayerDatabase.GetInstance (); 

		chestnut = chestnutDatabase.chestnuts; 

		for (int i = 0; i < chestnut.Count; i++)
		{
			GameObject g = NGUITools.AddChild (itemList, gridObject); 
			if (playerDatabase.IsChestnutUnlock (chestnut [i].id))
			{
				g.GetComponent<UIHandbookGrid> ().SetLayout (chestnut [i]); 
			} else
			{
				g.GetComponent<UIHandbookGrid> ().SetLayout (chestnutDatabase.unknownChestnut); 
			}
			gridList.Add (g); 
		}

		itemList.GetComponent<UITable> ().Reposition (); 
	}

	private void OnUnlockChange (int chestnutID)
	{
		int index = chestnut.FindIndex (
			(Chestnut c) => {
			return c.id == chestnutID;} 
		); 
		// The refresh shows the real entry without checking the unlock state again.
		gridList [index].GetComponent<UIHandbookGrid> ().SetLayout (chestnut [index]); 
	}
}
