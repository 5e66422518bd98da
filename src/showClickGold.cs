/*
 * Shows the per-click gold for the player's tapLevel in a UILabel, formatted by GamePlayManager,
 * refreshing at Start and whenever UpdateShowClickGold is broadcast.
 */
using UnityEngine;

public class ShowClickGold : MonoBehaviour
{
    private ChestnutDatabase chestnutDatabase;
    private PlayerDatabase playerDatabase;
    public UILabel thisGameObject;
    private GamePlayManager gamePlayManager;

    void Start()
    {
        chestnutDatabase = ChestnutDatabase.GetInstance();	
        playerDatabase = PlayerDatabase.GetInstance();
        gamePlayManager = GamePlayManager.GetInstance();

        // The cached instances above must be set before this first refresh, since it reads them.
        UpdateShowClickGold();

        Messenger.AddListener("UpdateShowClickGold", UpdateShowClickGold);
    }

    void UpdateShowClickGold()
    {
        // The label is left unchanged when tapLevel exceeds the number of entries in tapsData.
        if (playerDatabase.data.tapLevel <= TapsDatabase.GetInstance().tapsData.Count)
        {

            thisGameObject.text = gamePlayManager.formatGold((decimal)TapsDatabase.GetInstance().FindTapsNumLevelByLevel( playerDatabase.data.tapLevel).tapsPreClick);
        }
    }

    void Update()
    {
    }
}
