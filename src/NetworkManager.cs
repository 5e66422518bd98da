/*
 * Links the game to a backend through form posts and keeps a login token in a file under the
 * persistent data path. On Awake, if no token was stored, it gets a Facebook access token and
 * registers with it. It then stores the returned token and, if a user save comes back, loads it
 * into the player, config and game managers and reloads the scene. Each public request method
 * builds a WWWForm with an action name and passes it to NetworkDriver.PostForm, which hands the
 * response to the caller's callback. UpdateSave uploads the player and game data as JSON.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

public class NetworkManager : MonoBehaviour {
  public static NetworkManager instance;
  NetworkDriver networkDriver;
  ISocialDriver soicalDriver;
  FacebookDriver facebookDriver;
  public GameObject loadingUI;
  public string loginToken = string.Empty;
  public string savePath = "lk";

  public UILabel testLabel;

  public UISimpleMessageBox simpleMessageBox;

  void Awake () {
    instance = this;

    // Load must run first so that a token already on disk skips registration.
    Load();
    
    loadingUI.SetActive(false);
    networkDriver = new NetworkDriver(new ChestnutServerConfig());
    facebookDriver = new FacebookDriver();
    if(string.IsNullOrEmpty(loginToken)) {
      // An error stops the callback here and leaves loginToken empty, so the next Awake tries
      // registering again.
      FacebookRegister((ResponseObject res) => {
        if(res.error != null) return;
        Save(res.returnMessage["login_token"]);
        // A response without user_save keeps the current local data and does not reload the scene.
        if(res.returnMessage["user_save"] == null) return;
        LoadSave(res.returnMessage["user_save"]);
        // The scene starts again from the loaded saves, so the screen plays them.
        Application.LoadLevel(Application.loadedLevelName);
      });
    }
  }

  void Load() {
    // The file is read only when it exists; otherwise loginToken keeps its serialized value.
    if(ProtobufProxy.CheckFileExist(Path.Combine(Application.persistentDataPath, savePath))) {
      loginToken = ProtobufProxy.Load<NetworkSave>(Path.Combine(Application.persistentDataPath, savePath)).loginToken;
    }
  }

  void Save(string token) {
    loginToken = token;
    // The token goes to this field, to the driver's networkSave and to the save file in one step.
    networkDriver.networkSave = new NetworkSave { loginToken = token };
    ProtobufProxy.Save(Path.Combine(Application.persistentDataPath, savePath), networkDriver.networkSave);
  }

  /// <summary>
  /// Only player and game data are filled in. Config and newsData stay null, which LoadSave treats
  /// as nothing to restore.
  /// </summary>
  public string GetAllSaveJson() {
    var saveJson = new Save();
    saveJson.player = PlayerDatabase.GetInstance().data;
    saveJson.gameData = GamePlayManager.GetInstance().currentGame;

    return JsonConvert.SerializeObject(saveJson);
  }

  public void UpdateSave() {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("user_save", GetAllSaveJson());
    request.actionName = "update_save";
    networkDriver.PostForm(request, UpdateSaveCallback);
  }

  /// <summary>
  /// Neither outcome changes any local state.
  /// </summary>
  public void UpdateSaveCallback(ResponseObject res) {
    if(res.error != null) {
      return;
    }
  }


  #region Chesnut Backend request
  //Send gift to friends
  public void SendGift(string targetID, int giftType, string giftAmount, string giftMessage, Callback<ResponseObject> callback) {
    // giftType is sent as an integer field and the other values as strings; targetID names the
    // user who receives the gift.
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("gift_type", giftType);
    request.form.AddField("gift_amount", giftAmount);
    request.form.AddField("gift_message", giftMessage);
    request.form.AddField("target_user_id", targetID);
    request.actionName = "send_gift";
    networkDriver.PostForm(request, callback);
  }

  //Visit friend
  public void VisitSave(string targetID, Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("target_user_id", targetID);
    request.actionName = "visit_friend";
    networkDriver.PostForm(request, callback);
  }

  public void AddFriend(string targetID, Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("target_user_id", targetID);
    request.actionName = "new_request";
    networkDriver.PostForm(request, callback);
  }

  /// <summary>
  /// Posts search_user with no search_field, unlike SearchUser, which sends the same action with
  /// that field.
  /// </summary>
  public void RandomUser(Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.actionName = "search_user";

    networkDriver.PostForm(request, callback);
  }

  public void SearchUser(string searchContent, Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("search_field", searchContent);
    request.actionName = "search_user";

    networkDriver.PostForm(request, callback);
  }

  public void GetFriends(Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.actionName = "list_friend";

    networkDriver.PostForm(request, callback);
  }

  public void RequestList(Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.actionName = "list_request";

    networkDriver.PostForm(request, callback);
  }

  public void ResponseList(Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.actionName = "list_response";

    networkDriver.PostForm(request, callback);
  }

  public void CancelRequest(string id, Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("target_user_id", id);
    request.actionName = "deny_request";

    networkDriver.PostForm(request, callback);
  }

  public void CancelResponse(string id, Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("target_user_id", id);
    request.actionName = "deny_response";

    networkDriver.PostForm(request, callback);
  }

  public void ListGift(Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.actionName = "list_gift";

    networkDriver.PostForm(request, callback);
  }

  public void GetGift(string id, Callback<ResponseObject> callback) {
    RequestObject request = new RequestObject();
    request.form = new WWWForm();
    request.form.AddField("gift_id", id);
    request.actionName = "get_gift";

    networkDriver.PostForm(request, callback);
  }

  /// <summary>
  /// A failed Facebook token request is shown in the message box, and the callback is never called.
  /// Otherwise the token is sent as facebook_token under register_facebook.
  /// </summary>
  public void FacebookRegister(Callback<ResponseObject> callback) {
    facebookDriver.GetAccessToken((ResponseObject res) => {
      if(res.error != null) {
        simpleMessageBox.ShowMessageBox(res.error.GetMessage());
      } else {
        RequestObject request = new RequestObject();
        WWWForm form = new WWWForm();
        form.AddField("facebook_token", (string)res.returnMessage);

        request.form = form;
        request.actionName = "register_facebook";
        networkDriver.PostForm(request, callback, false); 
      }
    });
  }
  #endregion

  // Decoding Json strings back to what were supposed to be My objects
  public void LoadSave(string saveJson) {
    // Restores each part of the save that is present and writes it through that manager's Save. It
    // then calls Awake and Start again through SendMessage on the player, game, crowd and customer
    // managers so they rebuild from the new data. A part missing from the JSON leaves that
    // manager's data as it was.
    long save_time = ProtobufProxy.LoadLastSaveTimeStamp();
    var saveData = JsonConvert.DeserializeObject<Save>(saveJson);

    if(saveData.player != null) {
      PlayerDatabase.GetInstance().data = saveData.player;
      PlayerDatabase.GetInstance().Save();
    }

    if(saveData.config != null) {
      ConfigManager.GetInstance().data = saveData.config;
      ConfigManager.GetInstance().Save();
    }

    if(saveData.gameData != null) {
      GamePlayManager.GetInstance().currentGame = saveData.gameData;
      GamePlayManager.GetInstance().Save();
    }

    PlayerDatabase.GetInstance().SendMessage("Awake");
    PlayerDatabase.GetInstance().SendMessage("Start");

    GamePlayManager.GetInstance().SendMessage("Awake");
    GamePlayManager.GetInstance().SendMessage("Start");

    CrowdManager.GetInstance().SendMessage("Awake");
    CrowdManager.GetInstance().SendMessage("Start");

    CustomerManager.GetInstance().SendMessage("Awake");
    CustomerManager.GetInstance().SendMessage("Start");
  }
}

/// <summary>
/// Root object for the save JSON. Json.NET uses these field names as keys, so renaming one changes
/// the format, and older saves would load that part as null.
/// </summary>
public class Save {
  public Player player;
  public GameData gameData;
  public Config config;
  public NewsData newsData;
}
