/*
 * Runs the egg-opening step of a business agenda. ShowBusinessAgenda shows the start egg and plays
 * its sound. Dragging c001 hides the egg and plays one of five egg animations with timed sounds.
 * Update then polls the Animator, and when it reaches the Empty state, ConfirmBusinessAgenda
 * applies the agenda through PlayerDatabase and hides the panel. Tutorial steps 8 and 9 advance
 * along this path.
 */
using UnityEngine;
using System.Collections;

public class BusinessAgenda : MonoBehaviour {
	public GameObject button;
	public GameObject Animation;
	public GameObject EggStart;
	public GameObject c001;

	/// <summary>
	/// Set only between a drag and the confirm; Update treats a non-null value as a running
	/// animation.
	/// </summary>
	private GameObject animation;

	void Awake (){
		Messenger.AddListener("ShowBusinessAgenda",ShowBusinessAgenda);
	}

	void Start () {
 		UIEventListener.Get(c001.gameObject).onDrag = delegate(GameObject a,Vector2 b) {
			Animation.SetActive(false);
			StartCoroutine(BallAnimation_Sound ());
			EggStart.SetActive(false);
			animation = Animation;
			animation.SetActive(true);
			// Random.Range(1,6) on ints gives 1 to 5, so the state played is egg_001 to egg_005.
			animation.GetComponent<Animator>().Play("egg_00" + Random.Range(1,6).ToString());
			if(PlayerDatabase.GetInstance().data.isTutorial && 
			   TutorialManager.GetInstance().tutorialStep == TutorialStep.Step8){
				TutorialManager.GetInstance().tutorialStep = TutorialStep.Step9;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step9);
			}
		};
		gameObject.SetActive (false);
	}

	private void ConfirmBusinessAgenda(){
		if(PlayerDatabase.GetInstance().data.isTutorial && 
		   TutorialManager.GetInstance().tutorialStep == TutorialStep.Step9){
			TutorialManager.GetInstance().tutorialStep = TutorialStep.Step10;
			TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step10);
		}
		PlayerDatabase.GetInstance ().BusinessAgenda ();
		animation.SetActive (false);
		// Clearing the reference stops Update from confirming again.
		animation = null;
		gameObject.SetActive (false);
	}

	private void ShowBusinessAgenda(){
		if (PlayerDatabase.GetInstance ().data.isTutorial) {
			// During the tutorial, a looping hand and spotlight sweep 200 units downward over
			// c001.
			TutorialManager.GetInstance().handSprite.transform.localPosition = c001.transform.localPosition;
			TutorialManager.GetInstance().handSprite.GetComponent<TweenPosition>().style = UITweener.Style.Loop;
			TutorialManager.GetInstance().handSprite.GetComponent<TweenPosition>().duration = 1;
			TutorialManager.GetInstance().handSprite.GetComponent<TweenPosition>().from = new Vector3(430,-100,0);
			TutorialManager.GetInstance().handSprite.GetComponent<TweenPosition>().to = new Vector3(430,-300,0);
			TutorialManager.GetInstance().handSprite.GetComponent<TweenPosition>().enabled = true;

			TutorialManager.GetInstance().spots.GetComponent<TweenPosition>().style = UITweener.Style.Loop;
			TutorialManager.GetInstance().spots.GetComponent<TweenPosition>().duration = 1;
			TutorialManager.GetInstance().spots.GetComponent<TweenPosition>().from = new Vector3(430,0,0);
			TutorialManager.GetInstance().spots.GetComponent<TweenPosition>().to = new Vector3(430,-200,0);
			TutorialManager.GetInstance().spots.GetComponent<TweenPosition>().enabled = true;
		}
		EggStart.SetActive (true);
		gameObject.SetActive (true);
		StartCoroutine (ShowBall_Sound ());
	}	

	private IEnumerator BallAnimation_Sound(){
		Messenger.Broadcast("Windup_Sound");
		// The sounds play at 0, 2.1 and 4.4 seconds after the drag.
		yield return new WaitForSeconds (2.1f);
		Messenger.Broadcast("BallShake_Sound");
		yield return new WaitForSeconds (2.3f);
		Messenger.Broadcast("BallTouchingGround_Sound");
	}
	
	private IEnumerator ShowBall_Sound(){
		yield return new WaitForSeconds (0.3f);
		Messenger.Broadcast("ShowBall_Sound");
	}

	void Update () {
		if (animation != null) {
			if ((animation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Empty"))) {
				ConfirmBusinessAgenda ();
			}
		}
	}
}
