using UnityEngine;
using System.Collections.Generic;

public class AchievementDatabase : MonoBehaviour
{
	public List<Achievement> data; // 放置所有成就清單

	private static AchievementDatabase instance;	// 靜態化此 Database

	/// <summary>
	/// Gets the instance of Database.
	/// </summary>
	/// <returns>The instance.</returns>
	public static AchievementDatabase GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// 只有Database會在一開始執行Awake，因為裡面放置名單
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// 根據id找到符合的成就
	/// </summary>
	/// <returns>The item by I.</returns>
	/// <param name="id">Identifier.</param>
	public Achievement FindItemByID(int id)
	{
		// 把參數進來的id和成就所持id核對
		foreach(Achievement a in data){
			if(a.id == id){
				return a;
			}
		}
		return null;
	}

	/// <summary>
	/// 取回成就清單
	/// </summary>
	/// <returns>The all.</returns>
	public List<Achievement> FindAll()
	{
		return data;
	}
}
