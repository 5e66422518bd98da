// Stand-in for the Google Play Games plug-in: Activate makes it Social's active platform; the local user signs in,
// the leaderboard UI "opens" (printed) and LoadScores answers no scores. No Google service is reached.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform instance;
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate() {
			Debug.Log("PlayGames: activated as the social platform");
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void LoadScores(string leaderboardID, Action<IScore[]> callback) {
			Debug.Log("PlayGames: LoadScores " + leaderboardID);
			callback(new IScore[0]);
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Debug.Log("PlayGames: ShowLeaderboardUI " + leaderboardId);
		}
	}

	public class PlayGamesLocalUser : ILocalUser {
		public class PlayerStats { }

		public void Authenticate(Action<bool> callback) {
			Debug.Log("PlayGames: Authenticate succeeded");
			callback(true);
		}
	}
}
