using UnityEngine;
using System.Collections.Generic;

public class ActivityDatabase : MonoBehaviour {
	public List<Activity> businessAgendaActivity;	// 商业日程好禮
	public List<Activity> lotteryActivity;	// 特別抽獎
	public List<Activity> invitationActivity;	// 渴望追求

	private static ActivityDatabase instance;

	/// <summary>
	/// 取得Database Instance
	/// </summary>
	/// <returns>The instance.</returns>
	public static ActivityDatabase GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// 將此Database作為静態
	/// </summary>
	void Awake(){
		instance = this;
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
