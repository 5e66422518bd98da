/*
 * Global access point for creating and destroying objects. The last instance to wake is the one
 * GetInstance returns. The list and array overloads destroy each element through the single-object
 * overload.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager : MonoBehaviour {
  public static ObjectManager instance;

  void Awake() {
    instance = this;
  }
  public static ObjectManager GetInstance() {
    return instance;
  }

  public GameObject CreateObject(GameObject o) {
    return Instantiate(o) as GameObject;
  }

  public void DestroyObject(List<GameObject> objects) {
    DestroyObject(objects.ToArray());
  }

  public void DestroyObject(GameObject[] objects) {
    for(int i=0; i<objects.Length; i++) {
      DestroyObject(objects[i]);
    }
  }

  public void DestroyObject(GameObject o) {
    Destroy(o);
  }
}
