/*
 * Builds three-point jump paths for a given transform. A masked ray is cast in a random direction
 * from this object, and the end point is picked between the transform and the hit.
 */
using UnityEngine;

public class RandomDestination : MonoBehaviour {

	public LayerMask mask;								// the collider mask LayerMask

	// generate random direction
	public Vector2 GetRandomDirection(){
		return new Vector2(Random.Range(-1f,1f), Random.Range(-1f,1f));
	}

    public Vector3[] GetRandomPath(Transform t){
		Vector2 dir = GetRandomDirection();
		RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, Mathf.Infinity, mask.value);
		Vector2 dest = hit.point;
		
		if(hit.collider == null){
			Debug.Log(dest);
		}
		
		Vector3 p2 = new Vector3(Random.Range(t.transform.position.x,dest.x), Random.Range(t.transform.position.y, dest.y), t.transform.position.z);
		Vector3 p0 = t.transform.position;
		
		// The middle point sits halfway across and as high as the higher end; e.g. p0 (0,0) and p2
		// (4,-2) give p1 (2,0).
		float controlX = (p2.x + p0.x) / 2;
        float controlY = Mathf.Max(p2.y, p0.y);
		Vector3 p1 = new Vector3(controlX, controlY, transform.position.z);


        Vector3[] new_path = new Vector3[3];
		
		new_path[0] = p0;
		new_path[1] = p1;
		new_path[2] = p2;
		
		return new_path;
    }

}
