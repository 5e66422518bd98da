/*
 * Keeps its game object alive across scene loads; its level-loaded handler does nothing.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad (gameObject);
	}

	public void OnLevelWasLoaded(int unused)
	{
	}
}
