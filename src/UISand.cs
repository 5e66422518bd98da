/*
 * On each "OnFry" broadcast, enables and replays the sand sprite animation and shows the sand, but
 * only while this object is active.
 */
using UnityEngine;

public class UISand : MonoBehaviour
{
    public GameObject sand;

	void Awake ()
    {
	
	}
	
	void Start ()
    {
        Messenger.AddListener("OnFry", ShowSand);
    }

    void ShowSand()
    {
        if (gameObject.activeSelf)
        {
            sand.GetComponent<UISpriteAnimation>().enabled = true;
            sand.GetComponent<UISpriteAnimation>().Play();
            sand.SetActive(true);
        }
    }
}
