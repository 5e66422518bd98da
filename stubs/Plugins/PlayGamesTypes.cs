// Stand-in for the Google Play Games plug-in's types that src's own GooglePlayGames/ and Com/ fragments name but
// don't hold. Nothing in the game uses their members, so they are empty shells.
namespace GooglePlayGames {
	public interface TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi {
	public enum CommonStatusCodes { Success = 0 }
	public enum ResponseStatus { Success = 1 }
}

namespace GooglePlayGames.BasicApi.Events {
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby {
	public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame {
	public struct SavedGameMetadataUpdate { }
}

namespace Com.Google.Android.Gms.Common.Api {
	public class GoogleApiClient { }
	public class PendingResult<R> { }
	public class Status { }
}

namespace Com.Google.Android.Gms.Games.Stats {
	public interface PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
