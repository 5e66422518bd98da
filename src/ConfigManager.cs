/*
 * Keeps the player's settings and plays the game's sound effects and looping background music.
 * Awake registers the static instance, builds the settings file path under the persistent data
 * folder, loads or defaults the settings, and subscribes one handler per named Messenger event.
 * Each handler adds a short-lived UIPlaySound to this GameObject at the saved effect volume. The
 * setters write into the shared Config object and save it at once through ProtobufProxy. Load runs
 * inside Awake, so BGMSource and defaultData must already be assigned when this object wakes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class ConfigManager : MonoBehaviour
{

	/// <summary>
	/// Set in Awake and returned by GetInstance; it stays null until a ConfigManager has woken, and
	/// a later one replaces it.
	/// </summary>
	public static ConfigManager instance;
	/// <summary>
	/// Only a file name: Awake joins it onto Application.persistentDataPath to form path, so a
	/// relative name ends up under the persistent data folder.
	/// </summary>
	public string savePath = "6.xml";
	/// <summary>
	/// The live settings that every getter and setter reads and writes. Config is a class, so on a
	/// first run this is the same object as defaultData, and changes show in both.
	/// </summary>
	public Config data;
	/// <summary>
	/// Inspector-set values, used only when no save file exists yet.
	/// </summary>
	public Config defaultData;
	public AudioSource BGMSource;
	private string path;

	public AudioClip TreeBallsPopup;
	public AudioClip click;
	public AudioClip fire;
	public AudioClip punch;
	public AudioClip moneystorage;
	public AudioClip windup;
	public AudioClip lottery_tree_notification;
	public AudioClip invitation_notification;
	public AudioClip popup;
	public AudioClip MoneyBoxPopup;
	public AudioClip ClickMoneyBox;
	public AudioClip ActivityPopup;
	public AudioClip InvitationPopup;
	public AudioClip Fry;
	public AudioClip BuffBarPopup;
	public AudioClip TreeBallOpen;
	public AudioClip MachineCover;
	public AudioClip BallShake;
	public AudioClip BallTouchingGround;
	public AudioClip BallOpen;
	public AudioClip LevelUp;
	public AudioClip OtherLevelUp;
	public AudioClip Recover;
	public AudioClip ThiefAppear;
	public AudioClip HitThief;
	public AudioClip CoinSpread;
	public AudioClip ShowBall;

	public AudioClip BGM1;
	/// <summary>
	/// The fire sound now playing, if any. Fire_Sound checks it so that only one fire sound plays
	/// at a time, and Fire_Sound_Stop uses it to remove that sound.
	/// </summary>
	private UIPlaySound current_fire;

	public static ConfigManager GetInstance ()
	{
		return ConfigManager.instance;
	}

	void Awake ()
	{
		ConfigManager.instance = this;
		// path must be set before Load, which both checks for the file and reads it.
		path = Path.Combine (Application.persistentDataPath, savePath);
		Load ();
		// Each Messenger event name maps to one handler below, so senders must use exactly these
		// strings. Fire_Sound_Stop is the only one that removes a sound instead of starting one.
		Messenger.AddListener ("TreeBallsPopup_Sound", TreeBallsPopup_Sound);
		Messenger.AddListener ("Punch_Sound", Punch_Sound);
		Messenger.AddListener ("Moneystorage_Sound", Moneystorage_Sound);
		Messenger.AddListener ("Windup_Sound", Windup_Sound);
		Messenger.AddListener ("Lottery_Tree_Notification_Sound", Lottery_Tree_Notification_Sound);
		Messenger.AddListener ("MoneyBoxPopup_Sound", MoneyBoxPopup_Sound);
		Messenger.AddListener ("ClickMoneyBox_Sound", ClickMoneyBox_Sound);
		Messenger.AddListener ("ActivityPopup_Sound", ActivityPopup_Sound);
		Messenger.AddListener ("Fry_Sound", Fry_Sound);
		Messenger.AddListener ("Click_Sound", Click_Sound);
		Messenger.AddListener ("Fire_Sound", Fire_Sound);
		Messenger.AddListener ("Fire_Sound_Stop", Fire_Sound_Stop);
		Messenger.AddListener ("BuffBarPopup_Sound", BuffBarPopup_Sound);
		Messenger.AddListener ("TreeBallOpen_Sound", TreeBallOpen_Sound);
		Messenger.AddListener ("BallShake_Sound", BallShake_Sound);
		Messenger.AddListener ("BallTouchingGround_Sound", BallTouchingGround_Sound);
		Messenger.AddListener ("BallOpen_Sound", BallOpen_Sound);
		Messenger.AddListener ("LevelUp_Sound", LevelUp_Sound);
		Messenger.AddListener ("OtherLevelUp_Sound", OtherLevelUp_Sound);
		Messenger.AddListener ("Recover_Sound", Recover_Sound);
		Messenger.AddListener ("ThiefAppear_Sound", ThiefAppear_Sound);
		Messenger.AddListener ("HitThief_Sound", HitThief_Sound);
		Messenger.AddListener ("ShowBall_Sound", ShowBall_Sound);
		Messenger.AddListener ("InvitationPopup_Sound", InvitationPopup_Sound);

	}

	void Update ()
	{
		// Starting playback again whenever it ends makes the background track loop, whatever the
		// AudioSource's own loop setting is.
		if (!BGMSource.isPlaying) {
			BGMSource.Play ();
		}
	}

	void Start ()
	{
		// The source is enabled only here in Start, after Load has already set its volume during
		// Awake.
		BGMSource.enabled = true;
	}

	private void Load ()
	{
		// With no save file, the defaults are used. ChangeBGM then saves them, so the file exists
		// after the first launch.
		if (!ProtobufProxy.CheckFileExist (path)) {
			data = defaultData;
			ChangeBGM (data.backgroundMusic);
		} else {
			data = ProtobufProxy.Load<Config> (path);
			ChangeBGM (data.backgroundMusic);
			// FontChange is broadcast only when an existing file was loaded, not on a first run.
			Messenger.Broadcast("FontChange");
		}
	}

	public void Save ()
	{
		// Writes the whole Config to path. Every setter calls this, so each change reaches disk
		// straight away.
		ProtobufProxy.Save<Config> (path, data);
		Save save = new Save ();
		save.config = data;
	}

	public void ChangeBGM (float value)
	{
		data.backgroundMusic = value;
		// For example, a value of 0.3 sets the music AudioSource to 0.3 at once and stores 0.3 for
		// the next launch.
		BGMSource.volume = data.backgroundMusic;
		Save ();
	}
	
	public void ChangeSE (float value)
	{
		// The new level is only stored. It applies to sounds started after this, because each
		// handler reads data.soundEffect when it plays.
		data.soundEffect = value;
		Save ();
	}

	public void ChangeNotification (GameObject go)
	{
		// The direction of the toggle comes from go.activeSelf rather than data.notification. Both
		// are set to the same value here, so they agree as long as go is changed only through this
		// method.
		if (go.activeSelf) {

			data.notification = false;
			go.SetActive (false);
			AndroidJavaObject obj;   
			// Turning notifications off also calls the static cancelNotification on the native
			// Android plugin class.
			obj = new AndroidJavaObject("com.plugin.pluginnotification.PluginNotification");   
			obj.CallStatic("cancelNotification");   
			
		
		} else {
			data.notification = true;
			go.SetActive (true);
		}

		Save ();
	}

	private void ChangePlayerName (string player)
	{
		// Changes the name in memory only; it reaches disk on the next Save made by any setter.
		data.playerName = player;
	}

	public float getBGMValue ()
	{
		return data.backgroundMusic;
	}

	public float getSEValue ()
	{
		return data.soundEffect;
	}

	public bool getNotification ()
	{
		return data.notification;
	}

	void MoneyBoxPopup_Sound ()
	{
				// Every handler follows this pattern. Each play gets a new UIPlaySound component
				// on this GameObject, so overlapping calls layer rather than replace each other,
				// and DestroySound removes the component after a fixed delay.
				UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
				sound.audioClip = this.MoneyBoxPopup;
				sound.volume = data.soundEffect;		
				sound.Play ();
				StartCoroutine (DestroySound (1f, sound));
	}

	void ClickMoneyBox_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = this.ClickMoneyBox;
		sound.volume = data.soundEffect;		
		sound.Play ();
		StartCoroutine (DestroySound (1f, sound));
	}

	void ActivityPopup_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = this.ActivityPopup;
		sound.volume = data.soundEffect;		
		sound.Play ();
		StartCoroutine (DestroySound (1f, sound));
	}

	void Fry_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = this.Fry;
		// Fry plays at 80% of the effect level; with soundEffect at 0.5 it plays at 0.4.
		sound.volume = data.soundEffect * 0.8f;		
		sound.Play ();
		StartCoroutine (DestroySound (1f, sound));
	}

	void Click_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = this.click;
		sound.volume = data.soundEffect;		
		sound.Play ();
		StartCoroutine (DestroySound (1f, sound));
	}

	void Fire_Sound ()
	{
		// Unity reports a destroyed component as null. Once DestroySound or Fire_Sound_Stop has
		// removed it, the next call can start a new fire sound, while calls made when one already
		// exists do nothing.
		if (current_fire == null) {
			UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
			sound.audioClip = fire;
			// Fire plays at 55% of the effect level; with soundEffect at 0.5 it plays at 0.275.
			sound.volume = data.soundEffect * 0.55f;		
			sound.Play ();		
			current_fire = sound;
			StartCoroutine (DestroySound (1f, sound));
		}
	}

	void Fire_Sound_Stop ()
	{
		if (current_fire != null) {
			current_fire.volume = 0;
			Destroy (current_fire);
		}
	}

	void BuffBarPopup_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = BuffBarPopup;
		sound.volume = data.soundEffect;			
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
		
	}

	void TreeBallOpen_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = TreeBallOpen;
		sound.volume = data.soundEffect;		
		sound.Play ();				
		StartCoroutine (DestroySound (1f, sound));
	}

	void BallShake_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = BallShake;
		sound.volume = data.soundEffect;		
		sound.Play ();
		StartCoroutine (DestroySound (1f, sound));
	}

	void BallTouchingGround_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = BallTouchingGround;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void BallOpen_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = BallOpen;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void LevelUp_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = LevelUp;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void OtherLevelUp_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = OtherLevelUp;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void Recover_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = Recover;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void ThiefAppear_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = ThiefAppear;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void HitThief_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = HitThief;
		sound.volume = data.soundEffect;
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}
	
	void TreeBallsPopup_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = this.TreeBallsPopup;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void Punch_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = punch;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void Moneystorage_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = moneystorage;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void Windup_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = windup;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		// Windup keeps its component for 1.5 seconds instead of the usual 1.
		StartCoroutine (DestroySound (1.5f, sound));
	}

	void Lottery_Tree_Notification_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = lottery_tree_notification;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void InvitationPopup_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = InvitationPopup;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	void ShowBall_Sound ()
	{
		UIPlaySound sound = gameObject.AddComponent<UIPlaySound> ();
		sound.audioClip = ShowBall;
		sound.volume = data.soundEffect;		
		sound.Play ();		
		StartCoroutine (DestroySound (1f, sound));
	}

	/// <summary>
	/// Removes only the UIPlaySound component after time seconds, and the GameObject stays. It is
	/// started right after each Play, so the delay counts from the moment the sound began.
	/// </summary>
	IEnumerator DestroySound (float time, UIPlaySound sound)
	{
		yield return new WaitForSeconds (time);
		Destroy (sound);
	}
}

/// <summary>
/// Serializable lets Unity show and edit defaultData in the inspector. Protobuf stores each field
/// by its member number, so changing or reusing a number stops older save files from loading into
/// the right fields.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract]
public class Config
{
	[ProtoBuf.ProtoMember(1)]
	public string playerName;
	[ProtoBuf.ProtoMember(2)]
	public float backgroundMusic;
	[ProtoBuf.ProtoMember(3)]
	public float soundEffect;
	[ProtoBuf.ProtoMember(4)]
	public bool notification;
}
