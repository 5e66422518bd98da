/*
 * On OnClick, broadcasts each broadcastName entry through Messenger, in array order.
 */
using UnityEngine;

public class ButtonBroadcaster : MonoBehaviour 
{
	public string[] broadcastName;

	void OnClick()
	{
		foreach(string name in broadcastName)
		{
			Messenger.Broadcast(name);
		}
	}

}
