using UnityEngine;
using System.Collections;

/// <summary>
/// Runs coroutines for classes that are not MonoBehaviours (NetworkDriver) on a hidden host object
/// that survives scene loads.
/// </summary>
public class CoroutineHelper : MonoBehaviour
{
	private static CoroutineHelper host;

	public class Run
	{
		private UnityEngine.Coroutine coroutine;

		/// <summary>
		/// Starts the routine at once; its first step runs before this returns, as with StartCoroutine.
		/// </summary>
		public static Run Coroutine(IEnumerator routine)
		{
			if (host == null) {
				GameObject go = new GameObject("CoroutineHelper");
				DontDestroyOnLoad(go);
				host = go.AddComponent<CoroutineHelper>();
			}
			Run run = new Run();
			run.coroutine = host.StartCoroutine(routine);
			return run;
		}

		/// <summary>
		/// Stops the routine; safe to call twice or after it ended.
		/// </summary>
		public void Abort()
		{
			if (coroutine != null && host != null)
				host.StopCoroutine(coroutine);
			coroutine = null;
		}
	}
}
