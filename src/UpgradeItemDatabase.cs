/*
 * Scene singleton holding upgrade item definitions. GetInstance returns whichever instance last
 * ran Awake, and FindItemByID returns the first item with that id, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeItemDatabase : MonoBehaviour
{
	public List <UpgradeItem> data;
	public List<int> CapacityUpgradeCost;
	private static UpgradeItemDatabase instance;
	public static UpgradeItemDatabase GetInstance ()
	{
			return instance;
	}

	void Awake ()
	{
			instance = this;

	}

	public UpgradeItem FindItemByID (int id)
	{
			foreach (UpgradeItem item in data) {
					if (item.id == id)
							return item;	
			}

			return null;
	}
	
	public List<UpgradeItem> FindAll ()
	{
			return data;
	}
	
}
