using UnityEngine;

public class ShovelAnimation : MonoBehaviour
{
    private float countdown;
    private bool animated = false;

	void Start ()
	{
        Messenger.AddListener("ActivateShovel", ActivateShovel); //register functions
	}

    /// <summary>
    /// Each broadcast starts the Animator and re-arms a 0.2 second window.
    /// </summary>
    void ActivateShovel()//shovel button changes to yellow, shovel animation starts
    {
        GetComponent<Animator>().enabled = true;
        countdown = 0.2f;
        animated = true;
    }

    /// <summary>
    /// Disables the Animator only once the window has run out; a call made inside the window leaves
    /// it playing.
    /// </summary>
    public void CheckIfAnimated()
    {
        if (!animated) //stop animation
        {
            GetComponent<Animator>().enabled = false;
        }
    }



    /// <summary>
    /// animated turns false only after countdown drops below zero.
    /// </summary>
    void Update()
    {
        if (countdown >= 0) //timer for animation
        {
            countdown -= Time.deltaTime;
        }
        else
        {
            animated = false;
        }
    }
}
