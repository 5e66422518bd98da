/*
 * Every 4 seconds, starting 4 seconds after Start, adds a line-up object to the crowd when the
 * player's six-click achievement counter is above 3 and fewer than 5 are queued.
 */
using UnityEngine;

public class LineUp : MonoBehaviour {
	public float cooldown;
	void Awake() {
		Messenger.AddListener("LineUpCooldown", LineUpCooldown);
	}

	// Use this for initialization
	void Start () {
		InvokeRepeating ("CheckLineUp",4f,4f);
	}

	void CheckLineUp() {
		int sixclick = PlayerDatabase.GetInstance().data.sixclickpersec_ach;
		if (sixclick > 3 && CrowdManager.GetInstance().Queue_List.Count < 5) {
			CrowdManager.GetInstance().CreateLineUpObject(BaseUnit.BuyAction.None);
		} 
	}

	void LineUpCooldown() {
		
	}

	// Update is called once per frame
	void Update () {
		if (cooldown > 0) {
			cooldown -= Time.deltaTime;
		}

	}
}
