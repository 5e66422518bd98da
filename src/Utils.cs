/*
 * Static helpers for scenes: listing or searching a transform's direct children, getting a parent,
 * collecting active GameObjects on a layer, building random lowercase-alphanumeric strings, and
 * formatting the local time.
 */
using System.Collections.Generic;
using UnityEngine;


public class Utils : MonoBehaviour {

    private const string _chars = "abcdefghijklmnopqrstuvwxyz0123456789";
    /// <summary>
    /// Direct children only, in sibling order; a childless transform gives an empty array.
    /// </summary>
    public static GameObject[] GetAllChild(Transform t)
    {
        int len = t.childCount;
        GameObject[] result = new GameObject[len];
        for (int i = 0; i < len; i++)
        {
            result[i] = t.GetChild(i).gameObject;
        }
        return result;
    }

    /// <summary>
    /// Returns the first direct child whose name matches exactly, or null when none does.
    /// </summary>
    public static GameObject GetChildByName(Transform t, string name)
    {
        int len = t.childCount;
        for (int i = 0; i < len; i++)
        {
            if (t.GetChild(i).gameObject.name == name)
            {
                return t.GetChild(i).gameObject;
            }
          
        }
        return null;
    }
    public static GameObject GetParent(Transform t)
    {
        // Requires t to have a parent; a root transform has none and this call throws.
        return t.parent.gameObject;
    }


    public static GameObject[] FindGameObjectsWithLayer(int layer)
    {
        // FindObjectsOfType returns only active loaded objects, so inactive ones on the layer are
        // not found.
        GameObject[] goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        List<GameObject> results = new List<GameObject>();
        for (int i = 0; i < goArray.Length; i++)
        {
            if (goArray[i].layer == layer)
            {
                results.Add(goArray[i]);
            }
        }
        // No match yields null rather than an empty array, so callers must check for null.
        if (results.Count == 0)
        {
            return null;
        }
        return results.ToArray();
    }

    public static string RandomString(int size)
    {
        char[] buffer = new char[size];

        for (int i = 0; i < size; i++)
        {
            // Integer Random.Range excludes its max, so the index stays within 0 to 35.
            buffer[i] = _chars[UnityEngine.Random.Range(0, _chars.Length)];
        }
        return new string(buffer);
    }

    public static string GetTime()
    {
        return System.DateTime.Now.ToString();
    }
	
}
