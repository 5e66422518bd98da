/// <summary>
/// What an ad rewards; the values are the ShowAd indexes AdsManager maps (0 activity, 1 tree, 2 none).
/// </summary>
public class reward
{
	public enum type { activity, tree, maintain }
}
