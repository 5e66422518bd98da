// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; Show reports the ad finished to the
// options' resultCallback at once.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		public static bool isReady(string zoneId = null) { return true; }

		public static void Show(string zoneId = null, ShowOptions options = null) {
			Debug.Log("Unity Ads shown and finished");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
