using UnityEngine;

public class FollowMouse : MonoBehaviour {

	public Camera FollowCam;
	private bool left = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = FollowCam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y + Random.Range(-8,8), Input.mousePosition.z));
	}
}
