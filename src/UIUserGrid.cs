/*
 * Shows one user row in a friends list and sends the row's friend actions to NetworkManager.
 * SetLayout fills the icon, name and last-active text from a UserData. It marks the user online if
 * active within the last 120 seconds and picks which action the first button performs. Each action
 * shows a loading indicator that its callback hides before reporting an error or success through
 * ShowMessageBox.
 */
using UnityEngine;

public class UserData
{
		public string id;
		public string name;
		/// <summary>
		/// Unix time in seconds, stored as text; SetLayout parses it with long.Parse, which throws
		/// on non-numeric text.
		/// </summary>
		public string lastActiveTime;
		public string iconID;
}

public class UIUserGrid : MonoBehaviour
{
		public UISprite icon;
		public UILabel name;

		public string id;
		public UILabel lastActive;
		public UISprite online;
		public readonly string onlineSpritename="online_grid";
		public readonly string offlineSpriteName="offline_grid";
		public  GameObject addFriendButton;
		public  GameObject visitButton;
		public GameObject loading;
		public void SetLayout (UserData d, ActionType type)
		{

				icon.spriteName = d.iconID;
				name.text = d.name;
				id = d.id;

				lastActive.text = TimeUtils.GetLastActiveMessage(long.Parse(d.lastActiveTime));

				// Online means active within the last 120 seconds, e.g. 100 seconds ago is online
				// and 200 seconds ago is offline.
				if(long.Parse(d.lastActiveTime)+120>TimeUtils.GetCurrentUnixTimestampSeconds()) 
			    {
					online.spriteName = onlineSpritename;
				}else{
					online.spriteName = offlineSpriteName;	
				}

				// The same button is rebound per type, so one row serves adding a friend and
				// cancelling a request or a response.
				switch (type) {
				case ActionType.AddFriend:
						UIEventListener.Get (addFriendButton).onClick = AddFriend;
						break;
				case ActionType.DenyRequest:
						UIEventListener.Get (addFriendButton).onClick = CancelRequest;
						break;
				case ActionType.DenyResponse:
						UIEventListener.Get (addFriendButton).onClick = CancelResponse;
						break;
				} 

				UIEventListener.Get (visitButton).onClick = Visit;
			
		}

		public void AddFriend (GameObject o)
		{
				NetworkManager.instance.AddFriend (id, AddFriendCallback);
				loading.SetActive (true);
		}

		public void AddFriendCallback (ResponseObject res)
		{
				loading.SetActive (false);
				if (res.error != null) {
						Messenger.Broadcast("ShowMessageBox", res.error.GetMessage());
						return;
			    }

			    Messenger.Broadcast("ShowMessageBox", "加好友成功");
		}

		public void Visit (GameObject o)
		{
				NetworkManager.instance.VisitSave (id, VisitCallback);
				loading.SetActive (true);
		}

		public void VisitCallback (ResponseObject res)
		{
				loading.SetActive (false);
				if (res.error != null) {
						Messenger.Broadcast("ShowMessageBox", res.error.GetMessage());
						return;
			    }

		}

		public void CancelRequest (GameObject o)
		{
				NetworkManager.instance.CancelRequest (id, CancelCallback);
				loading.SetActive (true);
		}

		public void CancelResponse (GameObject o)
		{
				NetworkManager.instance.CancelResponse (id, CancelCallback);
				loading.SetActive (true);
		}

		public void CancelCallback (ResponseObject res)
		{
				loading.SetActive (false);
				if (res.error != null) {
						Messenger.Broadcast("ShowMessageBox", res.error.GetMessage());
						return;
			    }

				// On success the list is also told to refresh.
				Messenger.Broadcast("ShowMessageBox", "取消成功");
				Messenger.Broadcast("RefreshList");
		}

		public enum ActionType
		{
				AddFriend,
				DenyRequest,
				DenyResponse
		}


}
