/*
 * Declares a delegate that receives a turn-based match and whether to launch it automatically.
 */
namespace GooglePlayGames.BasicApi.Multiplayer {
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
