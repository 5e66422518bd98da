/*
 * Holds the backgrounds that NewStyleList lays out, behind a static instance that Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerShopDatabase : MonoBehaviour
{
	public List<BackgroundItem> data;

	private static PlayerShopDatabase instance;

	public static PlayerShopDatabase GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Returns the first background with this id, or null when none matches.
	/// </summary>
	public BackgroundItem FindItemByID(int id)
	{
		foreach(BackgroundItem item in data){
			if(item.id == id){
				return item;
			}
		}
		return null;
	}
}
