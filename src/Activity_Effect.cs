/*
 * Shows buff indicators inside a UITable when the messenger reports an activity or a diamond
 * event. Activity effects create a fresh prefab instance on every call and pass the activity,
 * index and ad flag to the EffectGrid on its first child. Diamond effects keep one instance per
 * type in dEventEffect, and later calls only refresh its DiamondEffectGrid layout. Each branch
 * re-lays out the table after adding or updating.
 */
using UnityEngine;

public class Activity_Effect : MonoBehaviour {

	public GameObject ClickGoldEffect;
	public GameObject AutoGoldEffect;
	public GameObject table;
	public GameObject autoClickEffect;
	public GameObject autoClickAndSpeedEffect;
	public GameObject preventThiefEffect;
	public GameObject SellSpeedEffect;
	/// <summary>
	/// Slots 0 to 3 hold the AutoClick, AutoClickAndSpeed, PreventThief and SellSpeed instances,
	/// and each is filled on first use.
	/// </summary>
	public GameObject[] dEventEffect = new GameObject[4];

	void Awake () {
		Messenger.AddListener<Activity,int,bool>("ShowActivityEffect",ShowActivityEffect);
		Messenger.AddListener<DiamondEvent>("ShowDiamondEventEffect",showDiamondEventEffect);
	}
	
	private void ShowActivityEffect(Activity a,int index,bool Adfactor){

		GameObject ins;
		// Effect types without a case here add nothing.
		switch (a.effect_type) {
		case ActivityEffectType.AutoGold:
			ins = Instantiate(AutoGoldEffect) as GameObject;
			ins.transform.parent = table.transform;
			ins.transform.GetChild(0).GetComponent<EffectGrid>().SetLayout(a,index,Adfactor);
			table.GetComponent<UITable>().Reposition();
			
			break;
			
		case ActivityEffectType.ClickGold:
			ins = Instantiate(ClickGoldEffect) as GameObject;
			ins.transform.parent = table.transform;
			ins.transform.GetChild(0).GetComponent<EffectGrid>().SetLayout(a,index,Adfactor);
			table.GetComponent<UITable>().Reposition();
			break;
			
		// The combined type adds two indicators, one from each prefab, and both are laid out with
		// the same arguments.
		case ActivityEffectType.AutoGoldNClickGold:
			ins = Instantiate(ClickGoldEffect) as GameObject;
			ins.transform.parent = table.transform;
			ins.transform.GetChild(0).GetComponent<EffectGrid>().SetLayout(a,index,Adfactor);
			
			GameObject ins2 = Instantiate(AutoGoldEffect) as GameObject;
			ins2.transform.parent = table.transform;
			ins2.transform.GetChild(0).GetComponent<EffectGrid>().SetLayout(a,index,Adfactor);
			table.GetComponent<UITable>().Reposition();
			break;
			
		// Sales speed reuses the AutoGold prefab.
		case ActivityEffectType.AutoSalesSpeed:
			ins = Instantiate(AutoGoldEffect) as GameObject;
			ins.transform.parent = table.transform;
			ins.transform.GetChild(0).GetComponent<EffectGrid>().SetLayout(a,index,Adfactor);
			table.GetComponent<UITable>().Reposition();
			
			break;
		}
	}

	private void showDiamondEventEffect(DiamondEvent dEvent){
		switch (dEvent.effect_type) {
		case DiamondType.AutoClick:
			// Unity's overloaded == also reports a destroyed object as null, so a removed
			// indicator is created again here rather than reused.
			if(dEventEffect[0]==null){
				dEventEffect[0] = Instantiate(autoClickEffect) as GameObject;
				dEventEffect[0].transform.parent = table.transform;
			}
			// The prefab's first child must carry a DiamondEffectGrid.
			dEventEffect[0].transform.GetChild(0).GetComponent<DiamondEffectGrid>().SetLayout(dEvent);
			table.GetComponent<UITable>().Reposition();
			break;
			
		case DiamondType.AutoClickAndSpeed:
			if(dEventEffect[1]==null){
				dEventEffect[1] = Instantiate(autoClickAndSpeedEffect) as GameObject;
				dEventEffect[1].transform.parent = table.transform;
			}
			dEventEffect[1].transform.GetChild(0).GetComponent<DiamondEffectGrid>().SetLayout(dEvent);
			table.GetComponent<UITable>().Reposition();
			break;
			
		case DiamondType.PreventThief:
			if(dEventEffect[2]==null){
				dEventEffect[2] = Instantiate(preventThiefEffect) as GameObject;
				dEventEffect[2].transform.parent = table.transform;
			}
			dEventEffect[2].transform.GetChild(0).GetComponent<DiamondEffectGrid>().SetLayout(dEvent);
			table.GetComponent<UITable>().Reposition();
			break;
			
		case DiamondType.SellSpeed:
			if(dEventEffect[3]==null){
				dEventEffect[3] = Instantiate(SellSpeedEffect) as GameObject;
				dEventEffect[3].transform.parent = table.transform;
			}
			dEventEffect[3].transform.GetChild(0).GetComponent<DiamondEffectGrid>().SetLayout(dEvent);
			table.GetComponent<UITable>().Reposition();
			break;
			
		}
	}
}
