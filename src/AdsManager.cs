using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

using UnityEngine.Advertisements;


public class AdsManager : MonoBehaviour {
	public static InterstitialAd interstitialad;
	public static AdsManager instance;
	
	int minNum;
	int maxNum = 3;
	bool init;
	int methodIndex;

	string android_admob_id = "YOUR_ANDROID_ADMOB_AD_UNIT_ID";
	string ios_admob_id     = "YOUR_IOS_ADMOB_AD_UNIT_ID";

	string android_unityad_id = "YOUR_ANDROID_UNITY_ADS_GAME_ID";
	string ios_unityad_id     = "YOUR_IOS_UNITY_ADS_GAME_ID";

	public static AdsManager GetInstance() {
		return instance;
	}
	
	void Awake () {
		instance = this;
		init = false;
		initAD();
		Messenger.AddListener <int>("ShowAd",GenerateAd);
	}
	
	void initAD(){
		RequestInterstitial();
		#if UNITY_ANDROID
			Advertisement.Initialize (android_unityad_id, false);
		#endif
		#if UNITY_IOS
			Advertisement.Initialize (ios_unityad_id, false);
		#endif
	}
	void GenerateAd(int inMethodIndex){
		GameObject ad = GameObject.FindGameObjectWithTag("adButton");

		if(ad!=null){
			ad.GetComponent<Collider>().enabled = false;
		}

		init = true;
		methodIndex = inMethodIndex;
		minNum = 0;
		if (inMethodIndex == 0) {
			minNum = 0;
			maxNum = 3;
		} else if (inMethodIndex == 1) {
			minNum = 1;
			maxNum = 3;
		} else if(inMethodIndex == 2){
			minNum = 0;
			maxNum = 1;
		}
		int random = Random.Range(minNum,maxNum);
		ShowAd(random,0);
	}

	IEnumerator checkInternetConnectionAgain (){
		WWW www = new WWW("http://google.com");
		yield return www;
		
		if (www.error != null) {
		} else {
			int random = Random.Range(minNum,maxNum);
			ShowAd(random,0);
		}
	}
	
	void ShowAd(int ad,int TryTimes){
		switch (ad) {
		case 0:
			if (interstitialad.IsLoaded()) {
				interstitialad.Show();
			} else {
				if(TryTimes<3){
					ShowAd(Random.Range(minNum,maxNum),TryTimes+1);
				} else {
					if(methodIndex!=2){
						StartCoroutine(checkInternetConnectionAgain());
					}
					Debug.Log("No Ad Available");
				}
			}
			break;
		case 1:
			//unity
			if (Advertisement.isReady()) {
				ShowOptions options = new ShowOptions();
				options.resultCallback = result => {
					switch(result){
					case ShowResult.Finished:
						Debug.Log("finished!");
						switch (methodIndex) {
						case 0:
							Messenger.Broadcast("ActivityWithAd");
							break;
						case 1:
							Messenger.Broadcast("TreeWithAd");
							break;
						case 2:
							break;
						}
						break;
					case ShowResult.Skipped:
						switch (methodIndex) {
						case 0:
							Messenger.Broadcast("ActivityWithAd");
							break;
						case 1:
							Messenger.Broadcast("TreeWithAd");
							break;
						case 2:
							break;
						}
						break;
					case ShowResult.Failed:
						switch (methodIndex) {
						case 0:
							Messenger.Broadcast("ActivityWithAd");
							break;
						case 1:
							Messenger.Broadcast("TreeWithAd");
							break;
						case 2:
							break;
						}
						break;
					}
				};
				Advertisement.Show(null,options);
			} else {
				if(TryTimes<3){
					ShowAd(Random.Range(minNum,maxNum),TryTimes+1);
				}else{
					StartCoroutine(checkInternetConnectionAgain());
				}
			}
			break;
		case 2:
			if (interstitialad.IsLoaded()) {
				interstitialad.Show();
			} else {
				if(TryTimes<3){
					ShowAd(Random.Range(minNum,maxNum),TryTimes+1);
				} else {
					if(methodIndex!=2){
						StartCoroutine(checkInternetConnectionAgain());
					}
					Debug.Log("No Ad Available");
				}
			}
			break;
		}
	}

	void onAdEndedEvent(){
		Debug.Log("Hey Finished!");
		switch (methodIndex) {
		case 0:
			Messenger.Broadcast("ActivityWithAd");
			break;
		case 1:
			Messenger.Broadcast("TreeWithAd");
			break;
		case 2:
			break;
		}
	}

	private void RequestInterstitial() {
		// Initialize an InterstitialAd.
		interstitialad = new InterstitialAd(android_admob_id);

		interstitialad.AdClosed += HandleAdClosing;

		// Create an empty ad request.
		AdRequest.Builder builder = new AdRequest.Builder();
		AdRequest request = builder.Build();

		// Load the interstitial with the request.
		interstitialad.LoadAd(request);
	}
	private void HandleAdClosing(object sender, System.EventArgs args){
		switch (methodIndex) {
		case 0:
			Messenger.Broadcast("ActivityWithAd");
			break;
		case 1:
			Messenger.Broadcast("TreeWithAd");
			break;
		case 2:
			break;
		}
		RequestInterstitial();
	}
	
	void OnVideoFinished (bool ad_was_shown) {
		Debug.Log ("On Video Finished");
	}
	
	void Update () {
		
	}
}
