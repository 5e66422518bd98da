/*
 * Declares a service that loads player stats through an API client, optionally forcing a reload,
 * and a result exposing them.
 */
namespace Com.Google.Android.Gms.Games.Stats {
	public interface Stats {
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient, bool forceReload);
	}

	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
		PlayerStats getPlayerStats();
	}
}
