/*
 * Declares an internal client that builds platform configuration and token clients and fetches
 * player stats for a native API client handle.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	internal interface IClientImpl {
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
		TokenClient CreateTokenClient(bool reset);
		void GetPlayerStats(IntPtr apiClient, Action<CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);
	}

	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
