/*
 * Clones the background prefab as a child at local origin and unit scale, then hides this object
 * until a "GreyBackground" message shows it, while "CloseGreyBackground" hides it again.
 */
using UnityEngine;

public class GreyBackground : MonoBehaviour
{
    private bool isInit;
    public GameObject background;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        if (isInit)
            return;

        isInit = true;
        GameObject _background = Instantiate(background) as GameObject;
        _background.transform.parent = gameObject.transform;
        _background.transform.localPosition = new Vector3(0, 0, 0);
        _background.transform.localScale = new Vector3(1, 1, 1);
        // Overwrites the prefab reference with the clone, so the isInit guard is what keeps a
        // repeat call from cloning the clone.
        background = _background;
        Messenger.AddListener("GreyBackground", Show);
        Messenger.AddListener("CloseGreyBackground", Close);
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
