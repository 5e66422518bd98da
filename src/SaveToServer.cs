/*
 * On Start, posts a three-field form to a local login endpoint and prints either the request error
 * or the response body.
 */
using UnityEngine;
using System.Collections;

public class SaveToServer : MonoBehaviour {

	// Use this for initialization
    private void Start()
    {
        Save();
    }

    private void Save()
    {
        StartCoroutine(SaveCoroutine());
    }
    private IEnumerator SaveCoroutine()
    {
        WWWForm form = new WWWForm();
        // Each field is the current frame count as text, so all three carry the same number.
        form.AddField("id", Time.frameCount.ToString());
        form.AddField("access_token", Time.frameCount.ToString());
        form.AddField("save", Time.frameCount.ToString());
        WWW w = new WWW("127.0.0.1:3000/apis/login/facebook/", form);
        // Yielding the WWW suspends the coroutine until the request finishes or fails.
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            print(w.error);
        }
        else
        {
            print(w.text);

        }
    }
}
