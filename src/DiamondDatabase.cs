/*
 * Holds the diamond events behind a static instance that Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiamondDatabase : MonoBehaviour
{
	public List<DiamondEvent> diamondShop;

	private static DiamondDatabase instance;

	public static DiamondDatabase GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Returns the first event with this id, or null; a linear scan.
	/// </summary>
	public DiamondEvent FindItemByID(int id)
	{
		foreach(DiamondEvent item in diamondShop){
			if(item.id == id){
				return item;
			}
		}
		return null;
	}
}
