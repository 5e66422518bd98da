/*
 * Shows one handbook entry's icon, number, name, description and gold value, opened either by a
 * "ShowHandbookDescription" message carrying a grid cell or by a direct call with an item id, and
 * hidden again by the close button.
 */
using UnityEngine;

public class UIHandbookDescriptionPanel : MonoBehaviour
{
    public GameObject close;
    private bool isInit = false;

    public UISprite chestnut;
    public UILabel title;
    public UILabel description;
    public UILabel value;

    // Use this for initialization
    void Start ()
    {
        Init();
    }

    void Init()
    {
        if (isInit) return;
        // Subscribing before hiding lets the message reopen the panel after it starts out
        // inactive.
        Messenger.AddListener<UIHandbookGrid>("ShowHandbookDescription", Show);

        UIEventListener.Get(close).onClick = (a) =>
        {
            DisablePanel();
        };
        Hide();
    }

    private void Show(UIHandbookGrid grid)
    {
        gameObject.SetActive(true);
        // Only the icon is looked up in the database by id; the text and gold come from the grid
        // cell itself.
        chestnut.spriteName = ChestnutDatabase.GetInstance().FindItemByID(grid.id).iconName;
        description.text = grid.description;
        title.text = "No." + grid.id.ToString() + " " + grid.title;
        value.text = "Gold: " + grid.value.ToString();
    }

    public void Show(int id)
    {
        gameObject.SetActive(true);
        Chestnut chestnut = ChestnutDatabase.GetInstance().FindItemByID(id);
        this.chestnut.spriteName = chestnut.iconName;
        description.text = chestnut.description;
        title.text = "No." + chestnut.id.ToString() + " " + chestnut.name;
        value.text = "Gold: " + chestnut.gold.ToString();
    }

    private void DisablePanel()
    {
        gameObject.SetActive(false);
        // Leaves the scale tween enabled and the scale at 0.8, so that state is already set when
        // the panel is next activated.
        GetComponent<TweenScale>().enabled = true;
        gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }
    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
