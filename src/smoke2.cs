using UnityEngine;

/// <summary>
/// Same rise as Smoke but with whole-number scales and no scale tween.
/// </summary>
public class Smoke2 : MonoBehaviour {
    public int minX;
    public int maxX;

    public int minY;
    public int maxY;

    public int speed;

    public int minScale;
    public int maxScale;

    private float step;
    // Use this for initialization
    void Start()
    {
        init();
    }

    public void init()
    {
        gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 0);

        // Uses the int overload, so the scale is a whole number from minScale to maxScale - 1.
        int r = Random.Range(minScale, maxScale);
        gameObject.transform.localScale = new Vector3(r, r, r);
        // step is per frame, fixed galdetia deltaTime at init.
        step = speed * Time.deltaTime * Random.Range(1.5f, 3f);
    }
    // Update is called once per frame
    void Update()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + 900, 0), step);
    }

    

    public void setActiveFalse()
    {
        gameObject.SetActive(false);
    }
}
