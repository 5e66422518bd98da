using UnityEngine;

public class BroadcastMessage : MonoBehaviour {

	public bool Finish = false;
	public bool broadcastonce;
	private bool broadcasted;
	public string broadcastmessage;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (Finish && !broadcastonce) {
			Messenger.Broadcast(broadcastmessage);
			Finish = false;
		}else if (Finish && broadcastonce && !broadcasted) {
			Messenger.Broadcast(broadcastmessage);
			Finish = false;
			broadcasted = true;
		}
	}
}
