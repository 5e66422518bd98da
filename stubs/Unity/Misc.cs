// Stands in for the Unity engine (UnityEngine): Debug, Input, Screen, GUI, Camera, sound, Animator and renderers
// (state only), Resources, AndroidJavaObject (no-op) and Social (UnityEngine.SocialPlatforms).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
}

/// <summary>Editor drawing: nothing is drawn.</summary>
public static class Gizmos {
	public static void DrawLine(Vector3 from, Vector3 to) { }
}

public enum KeyCode { Escape = 27 }
/// <summary>Nothing is pressed unless the start presses a key (Host.PressKey), which is down for one frame.</summary>
public static class Input {
	public static bool multiTouchEnabled { get; set; } = true;
	public static Vector3 mousePosition { get { return Vector3.zero; } }
	public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
}

public static class Screen { public static int width = 720, height = 1280; }

public enum TextAnchor { UpperLeft }
public class GUIStyleState { public Color textColor; }
public class GUIStyle {
	public TextAnchor alignment { get; set; }
	public int fontSize { get; set; }
	public GUIStyleState normal { get; set; } = new GUIStyleState();
}
/// <summary>Immediate-mode GUI: nothing is drawn; the last label's text is kept (the screen's only IMGUI text).</summary>
public static class GUI { public static string lastLabel; public static void Label(Rect position, string text, GUIStyle style) { lastLabel = text; } }

public class Camera : Behaviour {
	/// <summary>Orthographic: half the view height in world units.</summary>
	public float orthographicSize = 1f;
	float aspect { get { return (float)Screen.width / Screen.height; } }
	public Vector3 WorldToViewportPoint(Vector3 p) {
		var d = transform.InverseTransformPoint(p); var s = transform.lossyScale; d = Vector3.Scale(d, s);
		return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
	}
	public Vector3 ViewportToWorldPoint(Vector3 v) {
		var s = transform.lossyScale;
		var d = new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
		return transform.TransformPoint(new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0));
	}
	public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
}

public class AudioClip : Object {
	public float length = 1f;
}
/// <summary>Plays nothing; keeps what is playing and for how long.</summary>
public class AudioSource : Behaviour {
	public AudioClip clip;
	public float volume = 1f;
	public bool loop;
	float until = -1;
	public bool isPlaying { get { return until >= 0 && (loop || Time.time < until); } }
	public void Play() { until = Time.time + (clip != null ? clip.length : 0); }
	public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
}

public struct AnimatorStateInfo {
	internal string name;
	public bool IsName(string name) { return this.name == name; }
}
/// <summary>Keeps the state and parameters. A state started with Play ends after `length` seconds of game time:
/// then onStateEnd (the clip's animation events / animated properties, wired by the scene; copies keep it) runs and
/// the animator returns to defaultState (the controller's entry state, also taken when the object is activated).</summary>
public class Animator : Behaviour {
	internal static readonly List<Animator> all = new List<Animator>();
	public string defaultState = "";
	public float length = 1f;
	[SerializeField] public Action<string> onStateEnd;
	string state; float start; bool ended;
	readonly Dictionary<string, object> pars = new Dictionary<string, object>();
	public Animator() { all.Add(this); }
	public void Play(string stateName) { Play(stateName, 0, 0); }
	public void Play(string stateName, int layer, float normalizedTime = 0) { state = stateName; start = Time.time - normalizedTime * length; ended = stateName == defaultState; }
	internal void Restart() { state = defaultState; start = Time.time; ended = true; }
	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
		if (state == null) Restart();
		return new AnimatorStateInfo { name = state };
	}
	internal static void Tick() {
		all.RemoveAll(a => a.dead);
		foreach (var a in all.ToArray()) {
			if (a.ended || a.state == null || !a.enabled || !a.gameObject.activeInHierarchy || Time.time - a.start < a.length) continue;
			a.ended = true; var s = a.state;
			a.onStateEnd?.Invoke(s);
			if (a.state == s && !string.IsNullOrEmpty(a.defaultState)) a.Restart();
		}
	}
	public void SetBool(string name, bool value) { pars[name] = value; }
}

public class Renderer : Component {
	[SerializeField] bool m_Enabled = true;
	public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
}
public class SpriteRenderer : Renderer { }

public static class Resources {
	public static T[] FindObjectsOfTypeAll<T>() where T : Object { return (T[])Host.Find(typeof(T), true); }
}

/// <summary>Java calls go nowhere on this machine.</summary>
public class AndroidJavaObject {
	public AndroidJavaObject(string className, params object[] args) { }
	public void CallStatic(string methodName, params object[] args) { }
}

public static class Social {
	/// <summary>The platform behind Social; a local one until a plug-in activates its own.</summary>
	public static ISocialPlatform Active { get; set; } = new LocalPlatform();
	public static ILocalUser localUser { get { return Active.localUser; } }
	public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }
	class LocalPlatform : ISocialPlatform, ILocalUser {
		public ILocalUser localUser { get { return this; } }
		public void Authenticate(Action<bool> callback) { callback?.Invoke(true); }
		public void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback?.Invoke(new IScore[0]); }
	}
}
}

namespace UnityEngine.SocialPlatforms {
public interface ISocialPlatform {
	ILocalUser localUser { get; }
	void LoadScores(string leaderboardID, Action<IScore[]> callback);
}
public interface ILocalUser {
	void Authenticate(Action<bool> callback);
}
public interface IScore {
	DateTime date { get; }
	string formattedValue { get; }
	string userID { get; }
}
}
