using UnityEngine;

/// <summary>
/// Gets the Facebook access token for the game server: signs in through the Facebook SDK
/// (initialising it first when facebook.cs has not) and calls back once, with the token in
/// returnMessage or with a FacebookError.
/// </summary>
public class FacebookDriver : ISocialDriver
{
	public void GetAccessToken(Callback<ResponseObject> callback)
	{
		if (FB.IsInitialized)
			Login(callback);
		else
			FB.Init(() => Login(callback));
	}

	void Login(Callback<ResponseObject> callback)
	{
		FB.Login("public_profile,user_friends", (FBResult result) => {
			ResponseObject res = new ResponseObject();
			if (FB.IsLoggedIn && !string.IsNullOrEmpty(FB.AccessToken))
				res.returnMessage = FB.AccessToken;
			else
				res.error = new ErrorMessage(ErrorType.FacebookError);
			callback(res);
		});
	}
}
