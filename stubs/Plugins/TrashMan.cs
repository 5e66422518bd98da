// Stand-in for the TrashMan object-pool component: spawn reuses a despawned instance of the same prefab, or
// instantiates a new one; despawn deactivates the object and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

public class TrashMan : MonoBehaviour {
	static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
	static readonly Dictionary<GameObject, Stack<GameObject>> bins = new Dictionary<GameObject, Stack<GameObject>>();

	public static GameObject spawn(GameObject go, Vector3? position = null, Quaternion? rotation = null) {
		GameObject obj = null;
		Stack<GameObject> bin;
		if (bins.TryGetValue(go, out bin))
			while (obj == null && bin.Count > 0) obj = bin.Pop();	// skips instances destroyed meanwhile
		if (obj == null) {
			obj = (GameObject)Instantiate(go);
			prefabOf[obj] = go;
		}
		obj.transform.position = position ?? go.transform.position;
		obj.transform.rotation = rotation ?? go.transform.rotation;
		obj.SetActive(true);
		return obj;
	}

	public static void despawn(GameObject go) {
		go.SetActive(false);
		GameObject prefab;
		if (!prefabOf.TryGetValue(go, out prefab)) return;
		Stack<GameObject> bin;
		if (!bins.TryGetValue(prefab, out bin)) bins[prefab] = bin = new Stack<GameObject>();
		if (!bin.Contains(go)) bin.Push(go);
	}
}
