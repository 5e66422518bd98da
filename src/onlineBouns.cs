/*
 * Pays out an offline bonus: the object hides itself in Awake and on the reset message, and a
 * click adds GamePlayManager's offline taps to the player's tapsNum, turns taps into packs and
 * gold through preGold, and spawns a coin animation for any gold. preGold loops, converting whole
 * packs at the current level's targetTapsPrePack and goldsPrePack, stopping at each next-level
 * pack target so the following pass re-reads the level and its rates. The click then broadcasts
 * OnTapsChange and resetPosition and hides the object.
 */
using UnityEngine;

public class onlineBouns : MonoBehaviour
{
    public GameObject GameManagerGameObject;
    public GameObject Popup_PanelObject;
    private PlayerDatabase playerDB;

    public GameObject CoinAnimation;
    
    public UITable table;
    
    public GameObject ActivityPanel;

    private TapsLevel thisTapsLevel;

    void Awake()
    {
        playerDB = PlayerDatabase.GetInstance();
        thisTapsLevel = TapsDatabase.GetInstance().FindTapsLevelByLevel(PlayerDatabase.GetInstance().data.level);
        Messenger.AddListener("reset", Reset);
        gameObject.SetActive(false);
    }

    private void Reset()
    {
        gameObject.SetActive(false);
        Messenger.Broadcast("resetPosition");
    }

    public void OnClick()
    {
        Player newData = playerDB.data;
        newData.tapsNum = (sLong)((decimal)newData.tapsNum + GameManagerGameObject.GetComponent<GamePlayManager>().getOfflinTap());
        // preGold consumes the taps added on the line above, so it must run after them.
        decimal newAddGold = preGold();

        // No coin animation when no full pack was converted.
        if (newAddGold > new decimal(0))
        {
            GameObject animationObject = Instantiate(CoinAnimation) as GameObject;
            // Parented beside Popup_PanelObject and placed at this button's world position before
            // it starts moving.
            animationObject.transform.parent = Popup_PanelObject.transform.parent;
            animationObject.GetComponent<CoinMovement>().isAddAch = true;
            animationObject.GetComponent<CoinMovement>().gold = newAddGold;
            animationObject.transform.localScale = new Vector3(1, 1, 1);
            animationObject.transform.position = transform.position;
        }

        Debug.Log(GameManagerGameObject.GetComponent<GamePlayManager>().getOfflinTap());
        Debug.Log(newAddGold);

        // Sent after preGold has changed tapsNum and packsNum, so listeners see the converted
        // values.
        Messenger.Broadcast("OnTapsChange");

        gameObject.SetActive(false);

        Messenger.Broadcast("resetPosition");
        
    }

    public decimal preGold()
    {
        decimal newAddGold = new decimal(0);

        // Repeats while at least one pack's worth of taps remains at the current level; each pass
        // converts all whole packs or stops at the next level's pack target.
        while ((decimal)playerDB.data.tapsNum >= (decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(playerDB.data.level).targetTapsPrePack)
        {
            GameManagerGameObject.GetComponent<GamePlayManager>().nutButtonInit();
            TapsLevel curTapsLevel = TapsDatabase.GetInstance().FindTapsLevelByLevel(playerDB.data.level);
            // Whole packs available, truncated: tapsNum 2500 with targetTapsPrePack 1000 gives 2.
            int newPackNum = (int)((decimal)playerDB.data.tapsNum / (decimal)curTapsLevel.targetTapsPrePack);
            decimal newPackDecimal = (decimal)playerDB.data.packsNum;

            // A next level exists only when the table has at least level+1 entries; otherwise
            // packs convert with no cap.
            if (TapsDatabase.GetInstance().data.Count >= playerDB.data.level + 1)
            {
                TapsLevel packLevel = TapsDatabase.GetInstance().FindTapsLevelByLevel(playerDB.data.level + 1);

                // All packs stay below the next level's target: with targetPacks 10, packsNum 7
                // and 2 new packs, 10 > 9, so both convert.
                if ((decimal)packLevel.targetPacks > (decimal)newPackNum + (decimal)playerDB.data.packsNum)
                {
                    sLong newGoldDecimal = (sLong)0;
                    for (int i = 0; i < newPackNum; i++)
                    {
                        {
                            playerDB.data.tapsNum = (sLong)((decimal)playerDB.data.tapsNum - (decimal)curTapsLevel.targetTapsPrePack);
                            playerDB.data.packsNum = (sLong)((decimal)playerDB.data.packsNum + 1);
                            newGoldDecimal = (sLong)((decimal)newGoldDecimal + (decimal)curTapsLevel.goldsPrePack);
                        }
                    }
                    newAddGold += (decimal)newGoldDecimal;
                }
                else if ((decimal)packLevel.targetPacks <= (decimal)newPackNum + (decimal)playerDB.data.packsNum)
                {
                    // Only packs up to the target convert at this level's rate: with targetPacks
                    // 10, packsNum 7 and 5 new packs, three convert and the rest stay in tapsNum
                    // for the next pass.
                    int packsToNextLevel = (int)((decimal)packLevel.targetPacks - (decimal)playerDB.data.packsNum);
                    sLong newGoldDecimal = (sLong)0;
                    for (int i = 0; i < packsToNextLevel; i++)
                    {
                        {
                            playerDB.data.tapsNum = (sLong)((decimal)playerDB.data.tapsNum - (decimal)curTapsLevel.targetTapsPrePack);
                            playerDB.data.packsNum = (sLong)((decimal)playerDB.data.packsNum + 1);
                            newGoldDecimal = (sLong)((decimal)newGoldDecimal + (decimal)curTapsLevel.goldsPrePack);
                        }
                    }

                    // Called with the updated pack total; the loop re-reads the level from
                    // playerDB.data, so the next pass uses whatever level addLevel leaves.
                    GameManagerGameObject.GetComponent<GamePlayManager>().addLevel((decimal)playerDB.data.packsNum);
                    newAddGold += (decimal)newGoldDecimal;
                }
            } 
            else
            {
                // No next level: every whole pack converts at the current rate in one pass.
                sLong newGoldDecimal = (sLong)0;
                for (int i = 0; i < newPackNum; i++)
                {
                    {
                        playerDB.data.tapsNum = (sLong)((decimal)playerDB.data.tapsNum - (decimal)curTapsLevel.targetTapsPrePack);
                        playerDB.data.packsNum = (sLong)((decimal)playerDB.data.packsNum + 1);
                        newGoldDecimal = (sLong)((decimal)newGoldDecimal + (decimal)curTapsLevel.goldsPrePack);
                    }
                }
                newAddGold += (decimal)newGoldDecimal;
            }
        }

        // Switches the nut button when leftover taps reach a third of a pack and it has not
        // changed yet: 400 left of a 1000 pack passes, since the threshold is about 333.
        if ((decimal)playerDB.data.tapsNum >= (decimal)TapsDatabase.GetInstance().FindTapsLevelByLevel(playerDB.data.level).targetTapsPrePack / 3 && !playerDB.data.nutChanged)
        {
            GameManagerGameObject.GetComponent<GamePlayManager>().nutButtonChange();
        }

        // Sum of gold from every pass; zero when no full pack was available.
        return newAddGold;
        
    }
}
