/*
 * Popup that shows a Chestnut looked up by id whenever "ShowNewNutWin" is broadcast, filling the
 * name, description and icon. Closing it hides the panel and then asks GamePlayManager to call the
 * next nut while its nut list count is above zero, so queued nuts appear one after another.
 */
using UnityEngine;

public class UINewNutPanel : MonoBehaviour {

    public UIButton closeButton;
    public UILabel itemName;
    public UISprite getIcon;
    public UISprite icon;
    public UILabel itemDesc;
    public GameObject gamePlayManager;
    private bool isInit = false;

    Chestnut currentItem;
	// Use this for initialization
    void Start()
    {
        Init();
    }
    void Init()
    {
        // Guards against adding the click handler and message listener twice.
        if (isInit)
            return;

        isInit = true;
        UIEventListener.Get(closeButton.gameObject).onClick = (a) =>
        {
            DisablePanel();
            if (gamePlayManager.GetComponent<GamePlayManager>().getNutListNum() > 0)
                gamePlayManager.GetComponent<GamePlayManager>().callNewNut();
        };

        Messenger.AddListener<int>("ShowNewNutWin", Show);
        DisablePanel();
    }

    void Show(int id)
    {
        currentItem = ChestnutDatabase.GetInstance().FindItemByID(id);
        icon.atlas = currentItem.iconAtlas;
        itemName.text = currentItem.name;
        itemDesc.text = currentItem.description;
        icon.spriteName = currentItem.iconName;
        gameObject.SetActive(true);
    }

    void DisablePanel()
    {
        gameObject.SetActive(false);
        // Resets scale to 0.8 and re-enables TweenScale for the next showing.
        GetComponent<TweenScale>().enabled = true;
        gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }
}
