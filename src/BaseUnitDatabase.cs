/*
 * Holds unit prefabs with IDs and weights, finds a prefab by ID, and picks a prefab or an ID at
 * random in proportion to the weights.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseUnitDatabase : MonoBehaviour{
	public List<BaseUnitData> data;
	public static BaseUnitDatabase instance;
	
	void Awake(){
		instance = this;
	}
	
	public static BaseUnitDatabase GetInstance(){
		
		return instance;
	}
	
	public GameObject FindItemByID(int id){
		foreach(BaseUnitData b in data){
			if(id == b.id)
				return b.unit;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// With weights 1 and 3 the total is 4, and a point of 2.5 is not below 1, so it drops to 1.5
	/// and picks the second entry. The last entry covers a point equal to the total, and data must
	/// not be empty.
	/// </summary>
	public GameObject GetRandomObject(){
		float total = 0f;
		
		foreach(BaseUnitData b in data){
			total += b.probability;
		}
		

		var randomPoint = Random.value * total;
		
		foreach(BaseUnitData b in data){
			if(randomPoint < b.probability) {
				return b.unit;
			}
			else {
				randomPoint -= b.probability;
			}
		}
		
		return data[data.Count-1].unit;
	}
	public int GetRandomID(){
		float total = 0f;
		
		foreach(BaseUnitData b in data){
			total += b.probability;
		}
		
		
		var randomPoint = Random.value * total;
		
		foreach(BaseUnitData b in data){
			if(randomPoint < b.probability) {
				return b.id;
			}
			else {
				randomPoint -= b.probability;
			}
		}
		
		return data[data.Count-1].id;
	}
}

[System.Serializable]
public class BaseUnitData {
	public int id;
	public GameObject unit;
	public float probability;
}
