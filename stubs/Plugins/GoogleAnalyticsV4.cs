// Stand-in for the Google Analytics V4 plug-in component: the session start and each event are printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void StartSession() {
		Debug.Log("GoogleAnalytics: StartSession");
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) {
		Debug.Log("GoogleAnalytics: LogEvent " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
