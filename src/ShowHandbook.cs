using UnityEngine;

public class ShowHandbook : MonoBehaviour
{
    public UINewGardenChestnutGrid grid;
	// Use this for initialization
	void Start()
	{
	}

    /// <summary>
    /// Broadcasts the linked grid's chestnut so the handbook can show its description.
    /// </summary>
    void OnClick()
    {
        Messenger.Broadcast<Chestnut>("ShowGardenHandbookDescription", grid.chestnut);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
