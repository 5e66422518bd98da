/*
 * Displays one chestnut handbook entry with an icon, a shadow, a name and a description, and shows
 * an "unknown" icon until the player owns that entry. SetLayout lazily runs Init, fills the
 * visuals, and keeps the entry so that OnEnable can redraw it. Trigger callbacks enable dragging
 * and show child objects only while the grid overlaps an "enterCollider", which depends on the
 * grid's own tag. Clicks and presses are forwarded as messages.
 */
using UnityEngine;

public class UINewGardenChestnutGrid : MonoBehaviour {
	public	UISprite						icon;
	public	UISprite						shadow;
	public	UILabel							name;
	public	UILabel							description;
	private ChestnutDatabase				chestnutDatabase;
	public	Chestnut						chestnut;
	private	PlayerDatabase					playerDB;
	//初始状态
	private	bool							isInit;
	private int 	index;
	
	// Use this for initialization
	void Start (){
		
	}
	
	public	void	Init(){
		if(isInit){
			return;
		}
		isInit	= true;
		chestnutDatabase	= ChestnutDatabase.GetInstance();
		playerDB			= PlayerDatabase.GetInstance();
	}
	
	void OnEnable(){
		// An id of 0 is treated as not yet assigned, so there is nothing to redraw.
		if(chestnut != null && chestnut.id != 0){
			SetLayout(this.chestnut,this.index);
		}
	}
	
	public	void	Animation(){
		icon.GetComponent<TweenPosition>().enabled = true;
		shadow.GetComponent<TweenScale>().enabled = true;
	}
	
	public	void	StopAnimation(){
		icon.GetComponent<TweenPosition>().enabled = false;
		shadow.GetComponent<TweenScale>().enabled = false;
	}
	
	public	void	SetLayout(Chestnut a,int i){
		Init();
		this.index = i;
		// With an empty handbook every grid shows "unknown" and hides its shadow.
		if(playerDB.data.ownHandbookID.Count < 1){
			icon.spriteName = "unknown";
			if(shadow != null)
				shadow.enabled = false;
		}else{
			// Handbook ids are one-based against the list index: grid 0 checks id 1.
			if(!playerDB.data.ownHandbookID.Contains(i+1)){
				icon.spriteName = "unknown";
				if(shadow != null)
					shadow.enabled = false;
			}else{
				icon.spriteName 				= a.iconName;
				if(shadow != null)
					shadow.enabled = true;
			}
		}
		// The grid is named after its index. Name, text and atlas are set even for unknown
		// entries.
		gameObject.name 			= i.ToString();
		icon.atlas					= a.iconAtlas;
		name.text					= a.name;
		description.text			= a.description;
		// Stores the database entry with the same id rather than the passed object.
		chestnut					= ChestnutDatabase.GetInstance().FindItemByID(a.id);
		// Two specific sprite names get custom tween ranges, and only on grids that have a shadow.
		if(icon.spriteName == "57" && shadow != null){
			icon.GetComponent<TweenPosition>().from = new Vector3(0,-5,0);
		}
		if(icon.spriteName =="56" && shadow != null){
			icon.GetComponent<TweenPosition>().from = new Vector3(0,-20,0);
			icon.GetComponent<TweenPosition>().to = new Vector3(0,60,0);
			shadow.GetComponent<TweenScale>().from =new Vector3(1,1,1);
			shadow.GetComponent<TweenScale>().to =new Vector3(0.85f,0.85f,0.85f);
		}
	}
	
	private	void	OnClick(){
		if(transform.parent.gameObject.tag == "NewGardenHandbookList"){
			// Only grids parented under a "NewGardenHandbookList" object send the clicked
			// chestnut.
			Messenger.Broadcast("GardenListAndTarget",chestnut);
		}
	}
	
	void	OnTriggerEnter(Collider other){
		
		if(other.gameObject.tag.Equals("enterCollider")){
			if(gameObject.tag.Equals("gardenlvTag")){
				GetComponent<UIDragScrollView>().enabled = true;
				// Toggles every child except the last one, which stays as it is.
				for(int i=0;i<transform.childCount-1;i++){
					transform.GetChild(i).gameObject.SetActive(true);
				}
			}else if(gameObject.tag.Equals("NewGardenHandbookList")){
				GetComponent<UIDragScrollView>().enabled = true;
			}
		}
		
	}
	
	void	OnTriggerExit(Collider other){
		if(other.gameObject.tag.Equals("enterCollider")){
			if(gameObject.tag.Equals("gardenlvTag")){
				GetComponent<UIDragScrollView>().enabled = false;
				for(int i=0;i<transform.childCount-1;i++){
					transform.GetChild(i).gameObject.SetActive(false);
				}
			}else if(gameObject.tag.Equals("NewGardenHandbookList")){
				GetComponent<UIDragScrollView>().enabled = false;
			}
		}
	}
	private void OnPress(bool isPressed){
		if(!isPressed){
			Messenger.Broadcast("pressRelease");
		}else{
			Messenger.Broadcast("pressed");
		}
	}
	
}
