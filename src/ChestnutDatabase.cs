/*
 * Scene-wide chestnut table. Awake publishes the instance for GetInstance, and both lookups scan
 * the list in order, returning the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChestnutDatabase : MonoBehaviour {
	public List<Chestnut> chestnuts;
	public UIAtlas iconAtlas;
	public int charredNutID;		//堅果燒焦時的id
	public Chestnut unknownChestnut;
	public int rawNutID;			//新手任務生堅果id
	
	private static ChestnutDatabase instance;
	
	public static ChestnutDatabase GetInstance(){
		return instance;
	}
	
	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// A later chestnut with the same id is never reached. An id that is absent returns null.
	/// </summary>
	public Chestnut FindItemByID(int chestnutID)
	{
		foreach(Chestnut item in chestnuts){
			if (item.id == chestnutID) {
				return item;
			}
		}
		
		return null;
		
	}
	
	public Chestnut FindItemByLevel(int Level)
	{
		foreach(Chestnut item in chestnuts){
			if (item.level == Level) {
				return item;
			}
		}
		
		return null;
		
	}
}
