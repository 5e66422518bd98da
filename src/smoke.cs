/*
 * A smoke puff that init moves to a random spot and scale, restarts its TweenScale to grow it to
 * 1.5 times that scale, and then drifts upward every frame; setActiveFalse hides it so the spawner
 * can reuse it.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {
    public int minX;
    public int maxX;

    public int minY;
    public int maxY;

    public int speed;

    public float minScale;
    public float maxScale;

    private float step;
	// Use this for initialization
    void Start()
    {
        init();
    }

    public void init()
    {
        // Integer Random.Range excludes its max, so x lands in minX to maxX-1 and y likewise.
        gameObject.transform.localPosition = new Vector3(Random.Range(minX, maxX), Random.Range(minY, maxY), 0);

        float r = Random.Range(minScale, maxScale);
        gameObject.transform.localScale = new Vector3(r, r, r);
        // A fixed per-frame distance scaled by the deltaTime at init time, so the drift speed
        // follows the frame rate.
        step = speed * Time.deltaTime * Random.Range(1.5f, 3f);
        GetComponent<TweenScale>().from = new Vector3(r, r, r);
        GetComponent<TweenScale>().to = new Vector3(r * 1.5f, r * 1.5f, r * 1.5f);
        // Resetting before enabling restarts the growth from r on every reuse.
        GetComponent<TweenScale>().ResetToBeginning();
        GetComponent<TweenScale>().enabled = true;


   
    }
	// Update is called once per frame
	void Update () {
        // The target stays 900 above the current spot, so the puff keeps rising by step each frame
        // without reaching it.
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + 900, 0), step);
	}
   

    public void setActiveFalse()
    {
        gameObject.SetActive(false);
    }
}
