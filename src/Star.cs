using UnityEngine;

public class Star : MonoBehaviour {

	public bool rotate;
	
	// Use this for initialization
	void Start () {
	
	}
	public void FinishPosition(){
		rotate = true;
	}
	// Update is called once per frame
	void Update () {

		if(rotate){
			// Spins at 300 degrees per second about the z axis, independent of frame rate.
			transform.Rotate(Vector3.forward * Time.deltaTime * 300);
		}
	
	}
}
