/*
 * Drives the timed activity notifications and keeps the notification icon list in order. Awake
 * saves the inspector countdowns as reset values and subscribes resetPosition. Start reads the
 * saved times and runs Load once to adjust the tree countdown for time spent offline. Each
 * FixedUpdate keeps tableObject sorted and, outside the tutorial, ticks three countdowns that
 * broadcast their notifications once they drop below zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ActivityManager : MonoBehaviour {
	public float InvitationCountdown = 75.0f;	// 渴望提醒時間
	public float BusinessAgendaCountdown = 90.0f;	// 展會通知時間
	
	private float defaultInvitationCountdown;
	private float defaultBusinessAgendaCountdown;
	/// <summary>
	/// Bounds in seconds for the random tree countdown set by RandomTreeActiveityTime.
	/// </summary>
	public int minTreeTime = 28800;	// 8hr
	public int maxTreeTime = 43200;	// 12hr
	
	public List<GameObject> tableObject; //TweenTransform
	private PlayerDatabase playerDB;
	private GamePlayManager gamePM;
	private decimal curTime;
	private decimal exitTime;
	public UITable table;
	public GameObject iconPostion;

	void Awake(){
		Messenger.AddListener ("resetPosition",resetPosition);

		defaultInvitationCountdown = InvitationCountdown;
		defaultBusinessAgendaCountdown = BusinessAgendaCountdown;
		playerDB = PlayerDatabase.GetInstance ();
		gamePM = GamePlayManager.GetInstance ();
	}

	void Start(){
		curTime = (decimal)playerDB.data.curTime;
		exitTime = (decimal)gamePM.lastExitTime;
		Load ();
	}

	void Load(){
		// A positive countdown is reduced by the offline gap. For example, curTime 5000 and
		// exitTime 2000 take 3000 seconds off. If that drives it below zero, the next FixedUpdate
		// rolls a new time and broadcasts LotteryNotification. A countdown at or below zero is
		// replaced at once.
		if (PlayerDatabase.GetInstance ().data.treeCountDown > 0) {
			// 离线玩家时间节点
			decimal treeactivity = curTime - exitTime;
			// 离线时间小于0，停止计算离线时间
			if (treeactivity <= 0) {
				print ("Time Error");
			} else {
				// 玩家离线总时间
				print (treeactivity);
				// 玩家的“时间树金钱双倍活动”减去这段时间
				PlayerDatabase.GetInstance ().data.treeCountDown -= (float)treeactivity;
				PlayerDatabase.GetInstance ().Save ();
			}
		} else {
			RandomTreeActiveityTime ();
		}
	}

	private void resetPosition(){
		if (tableObject != null) {
			for (int i = 0; i < tableObject.Count; i++) {
				if (!tableObject [i].activeSelf) {
					var tempPosition = tableObject [i].transform.localPosition;
					tempPosition.y = -2000;
					tableObject [i].transform.localPosition = tempPosition;
				}

			}

			// Inactive entries were just moved to local y -2000, so the descending sort by world y
			// puts them after the visible ones.
			tableObject = tableObject.OrderByDescending (o => o.transform.position.y).ToList ();

			for (int i = 0; i < tableObject.Count; i++) {
				// Entry i tweens to child i of iconPostion, so iconPostion needs at least as many
				// children as tableObject has entries.
				tableObject [i].GetComponent<TweenTransform> ().to = iconPostion.transform.GetChild (i).transform;
				tableObject [i].GetComponent<TweenTransform> ().ResetToBeginning ();
				tableObject [i].GetComponent<TweenTransform> ().enabled = true; 

				// Inactive entries still have their tween reset, but it is left disabled.
				if (!tableObject [i].activeSelf) {
					tableObject [i].GetComponent<TweenTransform> ().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Only re-lays out the table; nothing in this class calls it.
	/// </summary>
	public void tweenTranEnd(){
		table.Reposition ();
	}
	
	void FixedUpdate () {
		if (tableObject != null) {
			for (int i = 0; i < tableObject.Count; i++) {
				if (!tableObject [i].activeSelf) {
					var tempPosition = tableObject [i].transform.localPosition;
					tempPosition.y = -2000;
					tableObject [i].transform.localPosition = tempPosition;
				}
				
			}

			tableObject = tableObject.OrderByDescending(o =>
			                                   o.transform.position.y).ToList();
		}

		if (!PlayerDatabase.GetInstance().data.isTutorial) {
			// The check is >= 0, so a timer fires on the first step after it goes negative and
			// then restarts from the value saved in Awake. With the default of 75,
			// InvitationNotification fires about every 75 seconds of non-tutorial play.
			if (InvitationCountdown >= 0) {
				InvitationCountdown -= Time.deltaTime;
			} else {
				Messenger.Broadcast("InvitationNotification");
				InvitationCountdown = defaultInvitationCountdown;
			}

			if (BusinessAgendaCountdown >= 0) {
				BusinessAgendaCountdown -= Time.deltaTime;
			} else {
				Messenger.Broadcast("BusinessAgendaNotification");
				Messenger.Broadcast("Lottery_Tree_Notification_Sound");
				BusinessAgendaCountdown = defaultBusinessAgendaCountdown;
			}

			// This per-step decrement is not saved here; only Load and RandomTreeActiveityTime
			// call Save.
			if (PlayerDatabase.GetInstance().data.treeCountDown >= 0) {
				PlayerDatabase.GetInstance().data.treeCountDown -= Time.deltaTime;
			} else {
				RandomTreeActiveityTime();
				Messenger.Broadcast("LotteryNotification");
				Messenger.Broadcast("Lottery_Tree_Notification_Sound");
			}
		}
	}

	private void RandomTreeActiveityTime() {
		// 在这段时间区间内，广播一次树，切随机时间
		int curTreeTime = UnityEngine.Random.Range(minTreeTime, maxTreeTime);
		PlayerDatabase.GetInstance().data.treeCountDown = curTreeTime;
		PlayerDatabase.GetInstance().Save();
	}
}
