/*
 * Holds the item catalogue as a list of BaseItem records and answers lookups and random draws over
 * it. Awake stores the component in a static field that GetInstance returns, so callers get null
 * until Awake has run. ImportChestnutPack fills the list from three CSV tables in a fixed order:
 * item rows first, then modifier rows and chestnut-group rows, which attach by ID to items already
 * loaded. Lookups scan the list in order and return the first match.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseItemDatabase : MonoBehaviour {
	public int picture_x;
	public int picture_y;
	
	public int style_item_x;
	public int style_item_y;
	
	private static BaseItemDatabase instance;
	
	public List< BaseItem > data;
	
	private float initProb = 1.0f;
	
	private float randomNum, nextRange;
	
	public static BaseItemDatabase GetInstance(){
		return instance;
	}
	
	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// Returns the first item of the given type in list order, or null if no item has it.
	/// </summary>
	public BaseItem FindItemByType(BaseItem.ItemType inType){
		foreach(BaseItem i in data){
			if(i.itemType == inType){
				return i;
			}
		}
		return null;
	}
	
	public BaseItem FindItemByID( int id ){
		foreach(BaseItem i in data){
			if(i.id == id){
				return i;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Looks up each ID in turn and drops IDs with no item, so the result can be shorter than the
	/// input; it keeps input order, duplicates included.
	/// </summary>
	public List<BaseItem> FindItemsByID( List<int> id ){
		List< BaseItem > result = new List<BaseItem>();
		foreach(int currentID in id ){
			BaseItem b = FindItemByID( currentID );
			if( b != null){
				result.Add( b );
			}
		}
		return result;
	}
	
	public string FindIconByID( int id ){
		foreach(BaseItem i in data){
			if(i.id == id ){
				return i.iconName;
			}
		}
		return null;
	}
	
	public string FindDescriptionByID( int id ){
		foreach(BaseItem i in data){
			if(i.id == id ){
				return i.description;
			}
		}
		return null;
	}
	
	public List< BaseItem > FindItemsByType( BaseItem.ItemType type ){
		return data.FindAll( i => i.itemType == type );
	}
	
	/// <summary>
	/// Draws at most one item, each with its goldDrawProb as its overall chance. For each candidate
	/// a number is drawn in [0, currentLeft); below the item's share it wins, otherwise that share
	/// is cut from the range. With shares 0.2 and 0.3, the first wins 0.2 of the time; otherwise
	/// the range is 0.8 and the second wins 0.3/0.8 of that, 0.3 overall. The remaining 0.5 returns
	/// null.
	/// </summary>
	public BaseItem FindItemByGoldProb( ){
		List< BaseItem > result = data.FindAll( i => i.goldDrawProb > 0 );
		float currentLeft = initProb;
		
		foreach(BaseItem i in result){
			
			randomNum = Random.Range(0.0f, currentLeft );
			if( (randomNum - i.goldDrawProb) >= 0 ){
				currentLeft -= i.goldDrawProb;
			}
			else{
				Debug.Log(i.id);
				return i;			
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same chained draw as FindItemByGoldProb, weighted by cashDrawProb.
	/// </summary>
	public BaseItem FindItemByCashProb( ){
		List< BaseItem > result = data.FindAll( i => i.cashDrawProb > 0 );
		float currentLeft = initProb;
		
		foreach(BaseItem i in result){
			randomNum = Random.Range(0f, currentLeft );
			
			if( (randomNum - i.cashDrawProb) >= 0 ){
				currentLeft -= i.cashDrawProb;
			}
			else{
				return i;		
			}
		}
		return null;
	}
	
	/// <summary>
	/// Replaces the list rather than clearing it; the import appends, so call this first to
	/// reimport without duplicates.
	/// </summary>
	public void RemoveAll(){
		data = new List< BaseItem >() ;
	}
	
	/// <summary>
	/// Runs from the component's context menu in the editor.
	/// </summary>
	[ContextMenu("Import")]
	public void ImportChestnutPack(){
		
		List<Dictionary<string, object>> d = CSVReader.Read("data/baseItem.csv");
		
		// Reads rows 0 to Count-2, so the last row CSVReader returns is not imported; the two link
		// tables below use the same bound.
		for (var i = 0; i < d.Count-1; i++) {
			BaseItem t = new BaseItem();
			t.id = int.Parse(d[i]["Id"].ToString());
			t.iconName = d[i]["ArtId"].ToString();
			t.name = d[i]["Name"].ToString();
			t.description = d[i]["Description"].ToString();
			t.itemType = (BaseItem.ItemType)System.Enum.Parse(typeof(BaseItem.ItemType), d[i]["ItemType"].ToString());
			
			// A flag is true only when the cell text is exactly TRUE; any other text gives false.
			t.canBuy = d[i]["canBuy"].ToString().Equals("TRUE");
			t.buyGold = float.Parse(d[i]["buyGold"].ToString());
			t.buyCash = float.Parse(d[i]["buyCash"].ToString());
			t.unlockLevel = int.Parse(d[i]["unlockLevel"].ToString());
			
			// sell info
			t.canSell =  d[i]["canSell"].ToString().Equals("TRUE");
			t.sellGold = float.Parse(d[i]["sellGold"].ToString());
			t.sellCash = float.Parse(d[i]["sellCash"].ToString());
			
			// upgrade info
			t.canUpgrade = d[i]["canUpgrade"].ToString().Equals("TRUE");
			t.upgradeID = int.Parse(d[i]["upgradeID"].ToString());
			t.upgradeCash = float.Parse(d[i]["upgradeCash"].ToString());
			t.upgradeGold = float.Parse(d[i]["upgradeGold"].ToString());
			
			// others
			t.affectCurrent = d[i]["affectCurrent"].ToString().Equals("TRUE");
			t.canDraw = d[i]["canDraw"].ToString().Equals("TRUE");
			t.goldDrawProb = float.Parse(d[i]["goldDrawProb"].ToString());
			t.cashDrawProb = float.Parse(d[i]["cashDrawProb"].ToString());
			
			t.maxStackAmount = int.Parse(d[i]["maxStackAmount"].ToString());
			// The empty lists are created here so that the link tables below can append to any
			// item.
			t.modifier = new List<Modifier>();
			t.group = new List<RawChestnutGroup>();
			data.Add(t);
		}
		
		// mod
		d = CSVReader.Read("data/baseItem_link.csv");
		for(int i = 0; i < d.Count-1; i++){
			Modifier m = new Modifier();
			int relatedID = int.Parse(d[i]["ID"].ToString());
			m.duration = float.Parse(d[i]["Duration"].ToString());
			m.value = float.Parse(d[i]["Value"].ToString());
			m.type = (ModifierType)System.Enum.Parse(typeof(ModifierType), d[i]["ModifierType"].ToString());
			m.id = (Identifier)System.Enum.Parse(typeof(Identifier), d[i]["Identifier"].ToString());
			
			// Each ID in this table must match an item imported above; otherwise FindItemByID
			// returns null and this line throws.
			FindItemByID( relatedID ).modifier.Add(m);
		}
		
		d = CSVReader.Read("data/rawChestnutGroup.csv");
		for(int i = 0; i < d.Count-1; i++){
			RawChestnutGroup r = new RawChestnutGroup();
			
			int relatedID = int.Parse(d[i]["ID"].ToString());
			
			r.chestnutID =  int.Parse(d[i]["ChestnutID"].ToString());
			r.chestnutProb = float.Parse(d[i]["Probability"].ToString());
			
			// Adds one chestnut ID and its probability to the group of the item with the given ID.
			FindItemByID( relatedID ).group.Add(r);
		}
	}
}
