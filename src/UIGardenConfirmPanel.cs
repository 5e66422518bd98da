using UnityEngine;

public class UIGardenConfirmPanel : MonoBehaviour {

	public GameObject close;
	public GameObject confirmButton;
	public GameObject GardenPanel;



	private bool isInit;


	private void Start(){
		Init ();
	}

	private void Init(){
		if (isInit)
		{
			return;
		}

		// Confirming activates the garden panel; the garden panel's own handler hides this panel.
		UIEventListener.Get (confirmButton).onClick += (GameObject a) => {
			Open();
		};


	}

	private void Open(){
		GardenPanel.SetActive (true);
	}


	// Update is called once per frame
	private void Update () {
	}
}
