/*
 * When the UpdateShowAutoGold message arrives, shows the auto-gold total with a localized suffix
 * and shifts the gold icon right as the text grows.
 */
using UnityEngine;

public class showAutoGold : MonoBehaviour {
	public UISprite Gold;
	public float gold_originalx;
	public float gold_xfactor;

	void Awake(){
		Messenger.AddListener<string>("UpdateShowAutoGold",UpdateShowAutoGold);
	}

	void Start () {

	}
	void UpdateShowAutoGold(string totalAutoGold){

		string secondLabelString = LanguageDatabase.GetInstance().getLabelTextSet(20,31);
		this.GetComponent<UILabel> ().text = totalAutoGold+secondLabelString;

		if(Gold!=null){
			// With originalx 100, factor 10 and a text length of 7, x is 140; a 3-character text
			// leaves the icon at originalx.
			Gold.gameObject.transform.localPosition = new Vector3(gold_originalx+(this.GetComponent<UILabel> ().text.Length-3)*gold_xfactor,Gold.gameObject.transform.localPosition.y,0);
		}
	}

}
