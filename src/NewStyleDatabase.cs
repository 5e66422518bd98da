/*
 * Holds the style items. Awake publishes the instance, and FindItemByID returns the first item
 * with the id, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewStyleDatabase : MonoBehaviour 
{
	public List<NewStyleItem> 	data;
	
	private static NewStyleDatabase instance;
	
	public static NewStyleDatabase GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
	}
	
	public NewStyleItem FindItemByID(int id)
	{
		foreach(NewStyleItem item in data){
			if (item.id == id) {
				return item;
			}
		}
		
		return null;
	}
}
