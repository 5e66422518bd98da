using UnityEngine;

public class HudtextController : MonoBehaviour {
	
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	public float variabley = 0;
	bool mIsVisible;
	private HUDText hudText;

	public bool disableIfInvisible= true;
	
	// Use this for initialization
	void Start () {
		hudText=GetComponent<HUDText>();
	}
	
	// Update is called once per frame 
	void Update () {
		
	}
	/// <summary>
	/// Adds a white label showing the value and places it where the target shows through the UI camera.
	/// </summary>
	public void SpawnHudText(long value)
	{
		UILabel label = hudText.Add(value, Color.white, 0.0f);
		
		Vector3 pos = gameCamera.WorldToViewportPoint(target.position);
		
		Transform t = label.transform;
		t.position = uiCamera.ViewportToWorldPoint(pos);
	}
}
