/*
 * Routes UI navigation events. Most Show events are re-broadcast as the matching panel event,
 * while the activity UI is shown and closed directly and CloseGarden deactivates the garden UI.
 * Awake registers every listener so that broadcasts from other objects' Start methods reach it.
 * Start hides the styling and tree UI and shows the money panel. DisableAllPopupPanel is reached
 * from ShowMain, CloseLangeuagePanel, CloseRawChestnutPanel or its own event. It hides every popup
 * except those tagged CoinsTag, then shows the money panel again.
 */
using UnityEngine;

public class UIMananger : MonoBehaviour {
	
	public GameObject popupPanelGroup;
    public GameObject TreeUI;
	public GameObject gardenUI;
	public GameObject stylingUI;
    public GameObject activityUI;
    public GameObject menuUI;
    public GameObject upGradeUI;

	void Awake(){
		Messenger.AddListener ("DisableAllPopupPanel",DisableAllPopupPanel);
		Messenger.AddListener ("CloseLangeuagePanel",CloseLangeuagePanel);
		Messenger.AddListener ("ShowMenu", ShowMenu);
		Messenger.AddListener ("ShowUpGrade", ShowUpGrade);
		Messenger.AddListener ("ShowAchievement", ShowAchievement);
		Messenger.AddListener ("ShowAddCash", ShowAddCash);
		Messenger.AddListener ("ShowEquipItem", ShowEquipItem);
		Messenger.AddListener ("ShowMain", ShowMain);
		Messenger.AddListener ("ShowGarden", ShowGarden);
		Messenger.AddListener ("CloseGarden", CloseGarden);
		Messenger.AddListener ("ShowSocial", ShowSocial);
		Messenger.AddListener ("ShowTree", ShowTree);

        Messenger.AddListener("ShowActivity", ShowActivity);
        Messenger.AddListener("CloseActivity",CloseActivity);
		Messenger.AddListener("ShowStyling",ShowStyling);
		Messenger.AddListener("ShowConfig",ShowConfig);
		Messenger.AddListener("CloseRawChestnutPanel",DisableAllPopupPanel);
	}

	void Start(){
		stylingUI.SetActive(false);
		TreeUI.SetActive(false);
		Messenger.Broadcast ("ShowMoneyPanel");
	}
 
	private void ShowStyling()
	{
		Messenger.Broadcast("ShowStylingPanel");
	}
	private void ShowMain()
	{
		DisableAllPopupPanel();
	}

	private void ShowGarden(){
		Messenger.Broadcast ("ShowGardenPanel");
	}

    private void ShowActivity()
    {
        activityUI.SetActive(true);
        // Repositioning after activation lays out the table on the activity UI's first child,
        // which must carry a UITable.
        activityUI.transform.GetChild(0).GetComponent<UITable>().Reposition();
    }
    private void CloseActivity()
    {
        activityUI.SetActive(false);
    }
	private void ShowEquipItem()
	{

        Messenger.Broadcast("ShowEquipItemPanel");
	}
	private void CloseGarden(){
		gardenUI.SetActive (false);
	}

	private void ShowSocial(){
		Messenger.Broadcast ("ShowSocialPanel");
	}

	private void ShowTree(){
		Messenger.Broadcast ("ShowTreePanel");
	}

	private void DisableAllPopupPanel(){
		// Without a popup group nothing is hidden and no ShowMoneyPanel broadcast is sent.
		if(popupPanelGroup == null)
		{
			return;
		}
		foreach(Transform g in popupPanelGroup.transform)
		{
			// Only direct children are checked, and a child tagged CoinsTag keeps its current
			// state.
			if(g.tag != "CoinsTag")
			g.gameObject.SetActive(false);
		}
		Messenger.Broadcast ("ShowMoneyPanel");
	}

	private void ShowMenu(){
		Messenger.Broadcast ("falseActive");
		Messenger.Broadcast ("ShowMenuPanel");
	}
    
    private void ShowUpGrade()
    {
        Messenger.Broadcast("ShowUpGradePanel");      
    }

	private void ShowAchievement()
	{
		Messenger.Broadcast ("ShowAchievementPanel");
	}
	private void ShowAddCash(){
		Messenger.Broadcast ("ShowAddCashPanel");
	}
    private void ShowConfig()
    {
        Messenger.Broadcast("ShowConfigPanel");
    }

	private void CloseLangeuagePanel(){
		DisableAllPopupPanel ();
	}
}
