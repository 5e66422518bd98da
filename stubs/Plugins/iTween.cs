// Stand-in for the iTween animation component: the path placement (a Catmull-Rom curve through the path's
// points), path drawing and linear interpolation that NutObject uses. linear is public here, as NutObject calls
// it on an instance.
using UnityEngine;

public class iTween : MonoBehaviour {
	// Places target on the path at percent (0 = first point, 1 = last point).
	public static void PutOnPath(GameObject target, Vector3[] path, float percent) {
		target.transform.position = PointOnPath(path, percent);
	}

	// Draws the curve through path as line segments (seen where gizmos are drawn).
	public static void DrawPath(Vector3[] path) {
		if (path.Length < 2) return;
		int steps = path.Length * 20;
		Vector3 previous = PointOnPath(path, 0);
		for (int i = 1; i <= steps; i++) {
			Vector3 next = PointOnPath(path, (float)i / steps);
			Gizmos.DrawLine(previous, next);
			previous = next;
		}
	}

	public float linear(float start, float end, float value) {
		return start + (end - start) * value;
	}

	static Vector3 PointOnPath(Vector3[] path, float percent) {
		int n = path.Length;
		if (n == 1) return path[0];
		float t = Mathf.Clamp01(percent) * (n - 1);
		int i = Mathf.Min((int)t, n - 2);
		float u = t - i;
		// The curve runs from path[i] to path[i + 1]; beyond the ends the neighbours are mirrored.
		Vector3 a = i > 0 ? path[i - 1] : path[0] * 2 - path[1];
		Vector3 b = path[i], c = path[i + 1];
		Vector3 d = i + 2 < n ? path[i + 2] : path[n - 1] * 2 - path[n - 2];
		return ((b * 2) + (c - a) * u + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (b * 3 - a - c * 3 + d) * (u * u * u)) * 0.5f;
	}
}
