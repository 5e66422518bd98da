/*
 * Clones the background prefab under this object once, then shows or hides this object when
 * Messenger broadcasts "UnlockGreyBackground" or "CloseUnlockGreyBackground".
 */
using UnityEngine;

public class UnlockGreyBackground:MonoBehaviour
{
    private bool isInit;

    public GameObject background;
    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Init()
    {
        // Guard so a repeat call neither spawns a second clone nor registers the listeners twice.
        if(isInit)
        {
            return;
        }

        isInit = true;

        GameObject cloneBackground = Instantiate(background) as GameObject;
        cloneBackground.transform.parent = gameObject.transform;
        cloneBackground.transform.localPosition = new Vector3(0, 0, 0);
        cloneBackground.transform.localScale = new Vector3(1, 1, 1);
        // From here on, background refers to the clone rather than the prefab.
        background = cloneBackground;

        Messenger.AddListener("UnlockGreyBackground", Show);
        Messenger.AddListener("CloseUnlockGreyBackground", Close);

        // Starts hidden until the show message arrives.
        gameObject.SetActive(false);
    }

    void Close()
    {
        gameObject.SetActive(false);
    }

    void Show()
    {
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
