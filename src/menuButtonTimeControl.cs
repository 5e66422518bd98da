/*
 * Handles menu button clicks by advancing the tutorial at certain steps and disabling the button's
 * collider against repeated taps. Some tutorial steps advance and leave the collider off. Others
 * re-enable it after half a second through activeAgain. Unlisted steps do nothing. Outside the
 * tutorial, every click only disables the collider for half a second.
 */
using UnityEngine;
using System.Collections;

public class menuButtonTimeControl : MonoBehaviour {
	/// <summary>
	/// Each advancing branch sets tutorialStep before calling TutorialStageState with the same
	/// step, so both agree.
	/// </summary>
	void OnClick(){
		if(PlayerDatabase.GetInstance().data.isTutorial){
			// At Step4, Step6_2, Step14_1 and Step11_2 no coroutine starts, so this script leaves
			// the collider disabled after advancing.
			if(TutorialManager.GetInstance().tutorialStep==TutorialStep.Step4){
				TutorialManager.GetInstance().tutorialStep=TutorialStep.Step4_1;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step4_1);
				this.gameObject.GetComponent<Collider>().enabled=false;
			}else if(TutorialManager.GetInstance().tutorialStep==TutorialStep.Step6_2){
				TutorialManager.GetInstance().tutorialStep=TutorialStep.Step7;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step7);
				this.gameObject.GetComponent<Collider>().enabled=false;
			}else if(TutorialManager.GetInstance().tutorialStep==TutorialStep.Step14_1){
				// Step14_1 jumps straight to Step16, skipping Step15.
				TutorialManager.GetInstance().tutorialStep=TutorialStep.Step16;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step16);
				this.gameObject.GetComponent<Collider>().enabled=false;
			}else if(TutorialManager.GetInstance().tutorialStep==TutorialStep.Step11_2){
				TutorialManager.GetInstance().tutorialStep=TutorialStep.Step12;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step12);
				this.gameObject.GetComponent<Collider>().enabled=false;
			}else if(TutorialManager.GetInstance().tutorialStep==TutorialStep.Step6){
				TutorialManager.GetInstance().tutorialStep=TutorialStep.Step6_1;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step6_1);
				this.gameObject.GetComponent<Collider>().enabled=false;
				StartCoroutine(activeAgain());
			
			}else if(TutorialManager.GetInstance().tutorialStep==TutorialStep.Step14||TutorialManager.GetInstance().tutorialStep==TutorialStep.Step11||TutorialManager.GetInstance().tutorialStep==TutorialStep.Step11_1||TutorialManager.GetInstance().tutorialStep==TutorialStep.Step20){
				this.gameObject.GetComponent<Collider>().enabled=false;
				StartCoroutine(activeAgain());
			}else if(TutorialManager.GetInstance().tutorialStep==TutorialStep.Step13){
				TutorialManager.GetInstance().tutorialStep=TutorialStep.Step14;
				TutorialManager.GetInstance().TutorialStageState(TutorialStep.Step14);
				this.gameObject.GetComponent<Collider>().enabled=false;
				StartCoroutine(activeAgain());
			}
		}else{
			this.gameObject.GetComponent<Collider>().enabled=false;
			StartCoroutine(activeAgain());
		}
	}
	/// <summary>
	/// Waits half a second of scaled game time, then re-enables the collider, so a time scale of 0
	/// holds it disabled.
	/// </summary>
	IEnumerator activeAgain(){
		yield return new WaitForSeconds(0.5f);
		this.gameObject.GetComponent<Collider>().enabled=true;
	}
}
