/*
 * Sizes and skins the character's body and hand sprites from the style in use, and switches the
 * hand's rotation tween between a fast and a slow pace in response to Messenger events. Awake
 * registers the listeners and caches the databases, and Start puts the hand in the slow pace.
 * FastFry and FastFry2 shorten the rotation and arm a countdown. Update runs that countdown down,
 * then restores the slow pace.
 */
using UnityEngine;


public class CharaterStyle : MonoBehaviour {

    public UISprite body;
    public UISprite hand;
    public GameObject rightCentre;
    private PlayerDatabase playerDB;
    private NewStyleDatabase newStyleDB;
    private bool IsSlowFry;
    private float countdown;

    /// <summary>
    /// Multipliers on the style's body and hand sizes; for example a bodyWidth of 400 at
    /// streetScale 1 gives (int)(400 * 0.5234) = 209, the fraction being truncated.
    /// </summary>
    public float width = 0.5234f;   
    public float height = 0.5194f;   

    void Awake()
    {
        Messenger.AddListener("OnCharacterStyle", OnCharacterStyle);
        Messenger.AddListener("FastFry", FastFry);      
        Messenger.AddListener("FastFry2", FastFry2);
        Messenger.AddListener("SlowFry", SlowFry);
        newStyleDB = NewStyleDatabase.GetInstance();
        playerDB = PlayerDatabase.GetInstance();
    }

    // Use this for initialization
    void Start()
    {
        SlowFry();
    }

    /// <summary>
    /// Fast pace for 0.5 s; a repeated call restarts the countdown rather than adding to it.
    /// </summary>
    void FastFry()
    {
        hand.GetComponent<TweenRotation>().duration = 0.2f;
        IsSlowFry = false;
        countdown = 0.5f;       
    }

    void FastFry2()
    {
        hand.GetComponent<TweenRotation>().duration = 0.2f;
        IsSlowFry = false;
        countdown = 1f; 
    }

    void Update()
    {
        // SlowFry runs only once the countdown is at or below zero and the hand is still fast, so
        // it is applied once per burst, not every frame.
        if (countdown > 0)
        {
            countdown -= Time.deltaTime;
        }
        else
        {
            if(!IsSlowFry)
            SlowFry();
        }
    }

    void SlowFry()
    {
        hand.GetComponent<TweenRotation>().duration = 0.8f;
        IsSlowFry = true;       
    }

    void OnCharacterStyle()
    {
        if (newStyleDB == null)
        {
            newStyleDB = NewStyleDatabase.GetInstance();
        }
        // The style id is read from the player data on every call, so broadcasting
        // OnCharacterStyle after a style change re-applies it.
        NewStyleItem newStyleItem = newStyleDB.FindItemByID(playerDB.data.StyleInUse);
        body.width = (int)(newStyleItem.bodyWidth * width * newStyleItem.streetScale);
        body.height = (int)(newStyleItem.bodyHeight * height * newStyleItem.streetScale);        
        hand.width = (int)(newStyleItem.handWidth * width * newStyleItem.streetScale);
        hand.height = (int)(newStyleItem.handHeight * height * newStyleItem.streetScale);
        // localPosition returns a copy, so x and y are changed on the copy and written back; z
        // keeps its current value.
        Vector3 tempHandLocal = hand.gameObject.transform.localPosition;
        tempHandLocal.x = newStyleItem.streetHandX * newStyleItem.streetScale;
        tempHandLocal.y = newStyleItem.streetHandY * newStyleItem.streetScale;
        hand.gameObject.transform.localPosition = tempHandLocal;    
        
        body.spriteName = newStyleItem.body_iconName;
        hand.spriteName = newStyleItem.hand_iconName;

        rightCentre.transform.localPosition = new Vector3(newStyleItem.streetCharacterX, newStyleItem.streetCharacterY, 0);
            
        // Re-applies every equipped item's view on top of the new body and hand.
        for (int i = 0; i < playerDB.data.equip.Length; i++)
        {
            playerDB.EquipView(BaseItemDatabase.GetInstance().FindItemByID(playerDB.data.equip[i]));
        }
    }
}
