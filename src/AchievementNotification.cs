using UnityEngine;

public class AchievementNotification : MonoBehaviour {
	private bool isInit;	// 功能啟動旗標
	public UITable table;	// ui物件自動杯排
	private PlayerDatabase playerDB;	// 抓取玩家資料表

	void Start(){
		playerDB = PlayerDatabase.GetInstance();
		Init();	// 初始化
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(){
		if (isInit)
			return;
		isInit = true;
		Messenger.AddListener<int>("ShowNews", n => { if (n == 2) Notify(); });	// 成就達成時 PlayerDatabase 發送 ShowNews(2)
		gameObject.SetActive (false);
	}

	/// <summary>
	/// 提示置顶
	/// </summary>
	private void Notify(){
		gameObject.SetActive(true);
		table.Reposition();
		Messenger.Broadcast<bool>("newAchievementNotificationForMenu",true);	// 發送信息要求選擇視窗跳出一個提示驚嘆號
		if (playerDB.data.OwnAchievement.Count == playerDB.data.RewardedAchievement.Count) {
			gameObject.SetActive (false);
			Messenger.Broadcast<bool> ("newAchievementNotificationForMenu", false);	// 發送信息要求選擇視窗去除一個提示驚嘆號
		}
	}

	/// <summary>
	/// 成就點擊事件
	/// </summary>
	public void OnClick(){
		Debug.Log ("clicking!");
		Messenger.Broadcast ("UpdateAchievementList");	// 發送信息要求變換成就界面
		Messenger.Broadcast ("ShowAchievementPanelDirect");	// 發送廣播秀出成就面板
		gameObject.SetActive (false);	// 成就按鈕取消
		table.Reposition ();	// 成就按鈕歸位
	}
}
