/*
 * Fills one achievement row with its icon, title, description and reward text, then renames the
 * row's GameObject to a sortable key made of a status digit and a padded id. Init caches the
 * database singletons only once, so SetLayout also works when it is called before Start. Pressing
 * a row broadcasts "Pressed" and releasing it broadcasts "pressRelease", for the panel's scroll
 * handling.
 */
using UnityEngine;

public class UIAchievementGrid : MonoBehaviour 
{	
	public UISprite icon;
	public UILabel name;
	public UILabel description;
	public UILabel reward;

	private AchievementDatabase achievementDatabase;
	private PlayerDatabase playerDatabase;

	public Achievement achievement;
	private bool isInit = false;
	
	private string strReward, strDiamond;
	private int index;
	
	void Start ()
	{	
		Init();
	}
	
	public void Init()
	{
		// INITIALIZATION
		if (isInit==true) return;
		isInit = true;
		
		achievementDatabase = AchievementDatabase.GetInstance();
		playerDatabase = PlayerDatabase.GetInstance();
	}
	
	public void SetLayout(Achievement a,int i)
	{
		string initial = string.Empty;
		
		Init();
		
		index = i;
		// The icon object is named after the row's list index.
		icon.name = ""+i;

		// The icon is unlocked only when the player owns the id; a null owned list counts as
		// nothing owned.
		if(playerDatabase.data.OwnAchievement != null){
			if(playerDatabase.data.OwnAchievement.Contains(a.id)){
				icon.spriteName = a.spritename;
			}else{
				icon.spriteName = "lock";
			}
		}else{
			icon.spriteName = "lock";
		}

		icon.atlas = a.atlas;
		name.text = a.name;
		
		// Status digit: "1" rewarded, "2" owned but not yet rewarded, "3" locked or no owned list.
		// The panel looks for names starting with "2" to find claimable rows.
		if(playerDatabase.data.OwnAchievement != null){
			if(playerDatabase.data.RewardedAchievement != null){
				if(playerDatabase.data.RewardedAchievement.Contains(a.id)){
					initial = "1";
				}else if(playerDatabase.data.OwnAchievement.Contains(a.id)){	
					initial = "2";
				}else{
					initial = "3";
				}
			}else{
				if(playerDatabase.data.OwnAchievement.Contains(a.id)){	
					initial = "2";
				}else{
					initial = "3";
				}
			}
		}else{
			initial = "3";
		}


		// Pads the id to three digits so that names sort correctly as strings: id 7 with status 2
		// gives "2007". Ids of four or more digits are not padded.
		string number = a.id + "" + string.Empty;
		if(number.Length == 1){
			number = "00" + number;
		}else if(number.Length == 2){
			number = "0" + number;
		}
		gameObject.name = initial + number + "" + string.Empty;
		description.text = a.description;
		
		// This looked-up entry is the one the panel reads when the row sits in its trigger.
		achievement = AchievementDatabase.GetInstance().FindItemByID(a.id);
		strReward	= LanguageDatabase.GetInstance().getLabelTextSet(20, 21);
		strDiamond = LanguageDatabase.GetInstance().getLabelTextSet(20, 22);
		reward.text = strReward + " " + AchievementDatabase.GetInstance().FindItemByID(a.id).RewardCash + " "  + strDiamond;
	}
	
	void OnPress(bool isPressed) {
		if(isPressed){
			Messenger.Broadcast("Pressed");
		}else if(!isPressed){
			Messenger.Broadcast("pressRelease");
		}
		
	}
}
