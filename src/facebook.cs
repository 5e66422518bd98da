/*
 * Runs the Facebook SDK flow: Start initializes FB, FBlogin requests friends, email and public
 * profile permissions, and a successful login fetches the user's id and first name. That profile
 * callback opens an app request dialog with texts from LanguageDatabase. The request callback,
 * when at least 20 recipients were chosen and autoClickPot is not unlimited, shows a message box
 * and calls GamePlayManager.fbSent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;
using System.Linq;

public class facebook : MonoBehaviour
{
    private Dictionary<string, string> profile;
    private void Start()
    {
        FB.Init(new InitDelegate(SetInit), new HideUnityDelegate(OnHideUnity));
    }

    private void SetInit()
    {
        Debug.Log("FB Init done.");

        if (FB.IsLoggedIn)
        {
            Debug.Log("FB Login in.");
        }
       
    }

    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Freezes game time while the Facebook overlay hides the game and restores normal
            // speed when it is shown again.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void FBlogin()
    {
        FB.Login("user_friends,email,public_profile", AuthCallback);
    }

    void AuthCallback(FBResult result)
    {
        // Success is judged from FB.IsLoggedIn, not from the result argument.
        if (FB.IsLoggedIn)
        {
            Debug.Log("FB longin worked!");
            RequestProfile(true);
        }
        else
        {
            Debug.Log("FB Login Fail");
        }

    }

    void RequestProfile(bool isLogin)
    {
        if (isLogin)
        {
            // The returned fields are not read; ProfileCallback only checks for an error before
            // sending the request.
            FB.API("/me?fields=id,first_name", Facebook.HttpMethod.GET, ProfileCallback);
        }
    }

    void ProfileCallback(FBResult result)
    {
        if (result.Error != null)
        {
            return;
         
        }

        // Entry 1 of label set 24 is passed as the dialog message and entry 0 as its title.
        string text = LanguageDatabase.GetInstance().getLabelTextSet(24, 0);
        string title = LanguageDatabase.GetInstance().getLabelTextSet(24, 1);
        FB.AppRequest(
            message: title,
            filters: null,
            excludeIds: null,
            maxRecipients: null,
            data: string.Empty,
            title: text,
            callback: appRequestCallback
        );
 
    }

    void appRequestCallback(FBResult result)
    {

        if (result != null)
        {
            var responseObject = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            object id = 0;
            // A response that fails to parse or carries a cancelled key counts as cancelled;
            // TryGetValue serves only as a key check here.
            if (responseObject == null || responseObject.TryGetValue("cancelled", out id))
            {
                print("Request cancelled");
            }
            else if (responseObject.TryGetValue("request", out id))
            {
                // The cast expects to to be a list whenever request is present; its count is the
                // number of recipients.
                IEnumerable<object> objectList = (IEnumerable<object>)responseObject["to"];
                int requestsSent = objectList.Count();

                // For example, 25 recipients pass this check while 19 do not.
                if (requestsSent >= 20)
                {
                    if (!PlayerDatabase.GetInstance().data.autoClickPot.isUnlimit)
                    {
                        Messenger.Broadcast<string>("ShowMessageBox", LanguageDatabase.GetInstance().getLabelTextSet(20, 40));
                        GamePlayManager.GetInstance().fbSent();
                    }
               
                }          
            }
        }
    }

}
