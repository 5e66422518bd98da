/*
 * Shows a loading screen while the scene named levelToLoad loads in the background, then lets that
 * scene activate. Awake turns off multi-touch, cancels Android notifications through a native
 * plugin and activates Google Play Games. Start keeps this object across the scene change, signs
 * in the local user and begins the load. Update raises a counter by one each frame, trailing the
 * real progress, and lets the scene activate only once the counter reaches 100.
 */
using UnityEngine;
using System.Collections;

public class LoadingComponent : MonoBehaviour {

	public string levelToLoad;
	public GameObject background;

	private int loadProgress;
	private AsyncOperation op;
	private int displayProgress;
	private float displayfillAmountProgress = 0;
	void Awake(){
		Input.multiTouchEnabled = false;
		AndroidJavaObject obj;  
		obj = new AndroidJavaObject("com.plugin.pluginnotification.PluginNotification");  
		obj.CallStatic("cancelNotification"); 
		GooglePlayGames.PlayGamesPlatform.Activate();
	}

	// Use this for initialization
	void Start () {
		
		DontDestroyOnLoad (this.gameObject);
		background.SetActive(true);
		Social.localUser.Authenticate((bool success) => {});
		StartCoroutine (LoadCoroutine(levelToLoad));

	}

	// Update is called once per frame
	void Update () {

		if (op == null) {
			return;
		}

		// While activation is held back, progress stops at 0.9, so past 90 the counter simply runs
		// on to 100. For example, progress 0.45 gives a target of 45.
		if (op.progress < 0.9f && displayProgress < 90) {

			if (op.progress != 0) {
				loadProgress = (int)(op.progress * 100);
			} else {
				loadProgress = 1;
			}

			if (displayProgress < loadProgress) {
				displayProgress++;
				displayfillAmountProgress += 0.01f;
			}
			
		} else if (displayProgress < 100) {

			loadProgress = 100;
			if (displayProgress < loadProgress) {
				displayProgress++;
				displayfillAmountProgress += 0.01f;
			}
		}
		else {
			op.allowSceneActivation = true;
			StartCoroutine(OnLoadFinished());

		}
	}

	private IEnumerator LoadCoroutine(string level)
	{
		op = Application.LoadLevelAsync(level);

		if(op != null)
			op.allowSceneActivation = false;

		yield return op;
	}

	private IEnumerator OnLoadFinished()
	{
		//一點點緩衝
		yield return new WaitForSeconds(0.5f);

		Destroy(this.gameObject);
	}
}
