/*
 * Builds the table of achievement rows, one gridObject child of itemList for each
 * AchievementDatabase entry, and lays the rows out again whenever "UpdateAchievementList" is
 * broadcast. After layout it repositions the UITable and broadcasts "MoveToNewAchievement" so the
 * panel jumps to the first claimable row.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAchievementList : MonoBehaviour
{
	public GameObject itemList;
	public GameObject gridObject;
	public List<GameObject> gridObjectList;
	
	private float fixedPosX = 0;

	private AchievementDatabase achievementDatabase;
	private PlayerDatabase playerDB;
	
	private bool isCreateGrid;
	
	/// <summary>
	/// The listener is registered in Awake so that it exists before any Start runs.
	/// </summary>
	void Awake(){
		Messenger.AddListener("UpdateAchievementList",RefreshList);
	}
	
	void Start ()
	{
		achievementDatabase = AchievementDatabase.GetInstance ();
		playerDB = PlayerDatabase.GetInstance();
	}

	public void SetList ()
	{
		achievementDatabase = AchievementDatabase.GetInstance ();
		// Earlier rows are destroyed so that a repeated SetList does not duplicate them.
		if (gridObjectList.Count > 0) {
			foreach (GameObject go in gridObjectList) {
				Destroy (go);
			}
			gridObjectList.Clear ();
		}
		
		List<Achievement> tempData = achievementDatabase.data;
		for(int i = 0; i < tempData.Count; i++)
		{
			GameObject temp = NGUITools.AddChild(itemList, gridObject);
			temp.GetComponent<UIAchievementGrid>().SetLayout(tempData[i],i);
			gridObjectList.Add(temp);
		}
		
		itemList.GetComponent<UITable>().Reposition();
		Messenger.Broadcast("FontChange");
		
		//Reset the scroll view position
		Messenger.Broadcast("MoveToNewAchievement");
		
		// Captured after the scroll broadcast, so it holds the x that the jump produced.
		fixedPosX = itemList.transform.localPosition.x;
	}
	
	private void RefreshList()
	{
		// Only the first refresh instantiates rows. Later refreshes reuse the existing children,
		// matching child index to data index.
		if(!isCreateGrid){
			isCreateGrid = true;
			SetList();
		}
		if(achievementDatabase == null){
			achievementDatabase = AchievementDatabase.GetInstance();
		}

		for(int i = 0; i < itemList.transform.childCount; i++)
		{
			itemList.transform.GetChild(i).GetComponent<UIAchievementGrid>().SetLayout(achievementDatabase.data[i], i);
		}
		
		itemList.GetComponent<UITable>().Reposition();
		Messenger.Broadcast("MoveToNewAchievement");
		
		
		// Puts x back to the value saved by SetList, replacing the x that the broadcast just set;
		// y and z are kept.
		itemList.transform.localPosition = new Vector3(fixedPosX, itemList.transform.localPosition.y, itemList.transform.localPosition.z);
		
	}
}
