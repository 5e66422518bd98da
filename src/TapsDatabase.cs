/*
 * Holds two level tables filled in the inspector and looks up entries by level number through a
 * static instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class TapsDatabase : MonoBehaviour {

	public List<TapsLevel> data;
	public List<TapsNumLevel> tapsData;

	private static TapsDatabase  instance = null;
	
	public static TapsDatabase GetInstance()
	{
		return TapsDatabase.instance;
	}

	void Awake(){
		instance = this;
	}

	public TapsNumLevel FindTapsNumLevelByLevel(int Level)
	{
		// Returns the first entry whose level matches, or null when none does.
		foreach(TapsNumLevel tapsNumLevel in tapsData)
		{
			if(tapsNumLevel.level == Level)
			{
				return tapsNumLevel;
			}
		}
		
		return null;
	}

	public TapsLevel FindTapsLevelByLevel(int Level)
	{
		foreach(TapsLevel tapsLevel in data)
		{
			if(tapsLevel.level == Level)
			{
				return tapsLevel;
			}
		}
		
		return null;
	}

}
