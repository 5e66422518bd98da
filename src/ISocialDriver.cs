/// <summary>
/// Declares a social driver that delivers an access token through a callback.
/// </summary>
public interface ISocialDriver{
    void GetAccessToken(Callback<ResponseObject> callback);
}
