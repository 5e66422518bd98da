using System;
using System.Collections.Generic;

/// <summary>
/// The game's event bus over the Callback delegates. Listeners are kept by event name and by
/// signature, so "ShowGardenPanel" with no argument and with a bool reach their own listeners.
/// A broadcast with no listener does nothing; the table is never cleared on a scene load.
/// </summary>
static public class Messenger
{
	static Dictionary<(string, Type), Delegate> eventTable = new Dictionary<(string, Type), Delegate>();

	static void Add(string eventType, Delegate handler)
	{
		Delegate d;
		eventTable.TryGetValue((eventType, handler.GetType()), out d);
		eventTable[(eventType, handler.GetType())] = Delegate.Combine(d, handler);
	}

	// A snapshot of the listeners, so listeners added during a broadcast don't disturb it.
	static Delegate[] Get(string eventType, Type type)
	{
		Delegate d;
		return eventTable.TryGetValue((eventType, type), out d) && d != null ? d.GetInvocationList() : new Delegate[0];
	}

	// The listener's object was destroyed: skip it.
	static bool IsDead(Delegate d)
	{
		return d.Target is UnityEngine.Object && (UnityEngine.Object)d.Target == null;
	}

	static public void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
	static public void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
	static public void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }
	static public void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Add(eventType, handler); }

	static void Remove(string eventType, Delegate handler)
	{
		Delegate d;
		if (eventTable.TryGetValue((eventType, handler.GetType()), out d))
			eventTable[(eventType, handler.GetType())] = Delegate.Remove(d, handler);
	}

	static public void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
	static public void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }

	static public void Broadcast(string eventType)
	{
		foreach (Callback c in Get(eventType, typeof(Callback))) if (!IsDead(c)) c();
	}

	static public void Broadcast<T>(string eventType, T arg1)
	{
		foreach (Callback<T> c in Get(eventType, typeof(Callback<T>))) if (!IsDead(c)) c(arg1);
	}

	static public void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		foreach (Callback<T, U> c in Get(eventType, typeof(Callback<T, U>))) if (!IsDead(c)) c(arg1, arg2);
	}

	static public void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
	{
		foreach (Callback<T, U, V> c in Get(eventType, typeof(Callback<T, U, V>))) if (!IsDead(c)) c(arg1, arg2, arg3);
	}
}
