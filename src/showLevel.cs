/*
 * Shows the player's tapLevel in this object's UILabel, or Max once it reaches the level of the
 * last chestnut entry, refreshing on Start and on UpdateShowLevel.
 */
using UnityEngine;

public class ShowLevel : MonoBehaviour {
    // Use this for initialization
    void Awake()
    {
        // Registered in Awake, so broadcasts sent before Start are also handled.
        Messenger.AddListener("UpdateShowLevel", UpdateShowLevel);
    }

	void Start () {
        UpdateShowLevel();
	}

    void UpdateShowLevel()
    {
        // Needs a non-empty chestnuts list whose last entry holds the top level: with a last level
        // of 50, tapLevel 49 shows 49 and 50 shows Max.
        if (PlayerDatabase.GetInstance().data.tapLevel < ChestnutDatabase.GetInstance().chestnuts[ChestnutDatabase.GetInstance().chestnuts.Count - 1].level)
        {
            GetComponent<UILabel>().text = PlayerDatabase.GetInstance().data.tapLevel.ToString();
        }
        else
        {
            GetComponent<UILabel>().text = "Max";
        }
    }
	
	// Update is called once per frame
	void Update () {
        
	}
}
