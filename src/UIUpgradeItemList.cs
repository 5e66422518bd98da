/*
 * Builds the list of upgrade rows and grows it as items are bought. Start copies each saved unlock
 * flag onto the item data by position, adds a row for each unlocked item and repositions the
 * table. OnLockUpgradeItem adds rows for newly unlocked slots, and reset trims the list back to
 * its first two rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUpgradeItemList : MonoBehaviour
{
	public GameObject itemList;
	public GameObject gridObject;
	public List<GameObject> gridList;

	private UpgradeItemDatabase upgradeItemDatabase;
		private PlayerDatabase playerDB;
	// Use this for initialization
		void Start ()
		{		upgradeItemDatabase = UpgradeItemDatabase.GetInstance();
				playerDB = PlayerDatabase.GetInstance ();
				List<UpgradeItem> data = upgradeItemDatabase.data;
				for (int i = 0; i < data.Count; i++)
				{
						// Index i is used for both lists, so items and player slots must be in the
						// same order.
						data [i].IsUnlocked = playerDB.data.upgradeItem [i].IsUnlocked;
						if(data[i].IsUnlocked)
						{
						GameObject grid = NGUITools.AddChild (itemList, gridObject);
						grid.GetComponent<UIUpgradeItemGrid> ().SetLayout (data [i]);
						gridList.Add (grid);
			}
		}	
				itemList.GetComponent<UITable> ().Reposition ();
		Messenger.AddListener<int> ("OnLockUpgradeItem",OnLockUpgradeItem);
		Messenger.AddListener( "reset", reset );
	
		}
		
		private void reset()
		{
				for (int i =0;i<gridList.Count;i++)			
				{   
						// The first two rows are kept. After RemoveAt the next row shifts into
						// index i, so i steps back to avoid skipping it.
						if (i!=0 && i!= 1)
						{
						Object.Destroy(gridList[i]);
						gridList.RemoveAt(i);
						i--;
						}
				}
				itemList.GetComponent<UITable> ().Reposition ();
		}
		void OnLockUpgradeItem(int id)
		{ int unlockcount = 0;		  
		// Runs only when the bought id is below the item count, so buying the highest id unlocks
		// nothing.
		if (id < upgradeItemDatabase.data.Count)
				{
			// Walks the slots in order and stops when the count reaches 2. The count includes
			// unlocked level-0 slots already seen and slots newly unlocked, e.g. one unbought
			// unlocked slot seen first leaves room for just one more unlock.
			foreach(UpgradeItemSlot slot in playerDB.data.upgradeItem)
					{
				if(slot.IsUnlocked && slot.itemLevel.Equals(0))
				{
					unlockcount++;
				}
				if(!slot.IsUnlocked && unlockcount<2)
				{
					slot.IsUnlocked=true;
					unlockcount++;
					
					UpgradeItem data = upgradeItemDatabase.data[slot.id-1] ;
					GameObject grid = NGUITools.AddChild (itemList, gridObject);
					grid.GetComponent<UIUpgradeItemGrid> ().SetLayout (data);
					gridList.Add (grid);
					itemList.GetComponent<UITable> ().Reposition ();
				}
				if(unlockcount >=2)
				{ break;}
					
					}
						
			}
		}
		// Update is called once per frame
		void Update ()
		{
		}

		void OnDestroy ()
		{
		Messenger.RemoveListener<int> ("OnLockUpgradeItem",OnLockUpgradeItem);
		Messenger.RemoveListener( "reset", reset );
		}
}
