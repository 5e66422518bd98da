using UnityEngine;

/// <summary>
/// The tutorial's opening comic. Its children are the pages, shown one per tap in order; the tap
/// after the last page moves the tutorial to Step1 and the comic goes away.
/// </summary>
public class ComicOrder : MonoBehaviour
{
	public GameObject tutorialManager;

	private int page;

	void Start()
	{
		ShowPage();
	}

	void OnClick()
	{
		page++;
		if (page < transform.childCount) {
			ShowPage();
			return;
		}
		tutorialManager.GetComponent<TutorialManager>().TutorialStageState(TutorialStep.Step1);
		Destroy(gameObject);
	}

	void ShowPage()
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(i == page);
	}
}
