/*
 * Forces its label's font size back to 60 every frame, and can deactivate its own object.
 */
using UnityEngine;

public class tapLabelObject : MonoBehaviour {

	void Update(){
		if(this.GetComponent<UILabel>().fontSize != 60){
			this.GetComponent<UILabel>().fontSize = 60;
		}
	}

	public void setActiveFalse(){
		this.gameObject.SetActive (false);
	}
}
