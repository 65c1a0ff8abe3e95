// Stands in for the "Messenger" event library (Messenger, Messenger<T>, Messenger<T,U>,
// Messenger<T,U,V> and MessengerMode) that the scripts use to send named events.
// Listeners are kept per event name and signature; a broadcast reaches only the listeners of its
// own signature. They stay registered across scene loads until removed.
using System;
using System.Collections.Generic;

public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}

internal static class MessengerTable
{
	private static readonly Dictionary<(string, Type), List<Delegate>> listeners = new Dictionary<(string, Type), List<Delegate>>();

	public static void Add(string eventType, Delegate listener)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue((eventType, listener.GetType()), out list))
		{
			list = new List<Delegate>();
			listeners[(eventType, listener.GetType())] = list;
		}
		list.Add(listener);
	}

	public static void Remove(string eventType, Delegate listener)
	{
		List<Delegate> list;
		if (listeners.TryGetValue((eventType, listener.GetType()), out list))
		{
			// The latest matching registration goes, as removing from a combined delegate does.
			int index = list.LastIndexOf(listener);
			if (index >= 0)
			{
				list.RemoveAt(index);
			}
		}
	}

	// The listeners at the time of the call: adding or removing during the broadcast changes the
	// next broadcast, not this one.
	public static T[] Snapshot<T>(string eventType, MessengerMode mode) where T : Delegate
	{
		List<Delegate> list;
		if (!listeners.TryGetValue((eventType, typeof(T)), out list) || list.Count == 0)
		{
			if (mode == MessengerMode.REQUIRE_LISTENER)
			{
				UnityEngine.Debug.LogWarning("Messenger: no listener for " + eventType);
			}
			return new T[0];
		}
		T[] result = new T[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			result[i] = (T)list[i];
		}
		return result;
	}

	// A listener that throws is logged and the others still run, as the engine logs an exception
	// in a script and keeps going.
	public static void Invoke(Action call)
	{
		try
		{
			call();
		}
		catch (Exception e)
		{
			UnityEngine.Debug.LogException(e);
		}
	}

	public static void Clear()
	{
		listeners.Clear();
	}
}

public static class Messenger
{
	public static void AddListener(string eventType, Action handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Action handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		foreach (Action handler in MessengerTable.Snapshot<Action>(eventType, mode))
		{
			MessengerTable.Invoke(() => handler());
		}
	}

	// For the host: forget every listener (a fresh run).
	public static void Reset()
	{
		MessengerTable.Clear();
	}
}

public static class Messenger<T>
{
	public static void AddListener(string eventType, Action<T> handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Action<T> handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		foreach (Action<T> handler in MessengerTable.Snapshot<Action<T>>(eventType, mode))
		{
			MessengerTable.Invoke(() => handler(arg1));
		}
	}
}

public static class Messenger<T, U>
{
	public static void AddListener(string eventType, Action<T, U> handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Action<T, U> handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		foreach (Action<T, U> handler in MessengerTable.Snapshot<Action<T, U>>(eventType, mode))
		{
			MessengerTable.Invoke(() => handler(arg1, arg2));
		}
	}
}

public static class Messenger<T, U, V>
{
	public static void AddListener(string eventType, Action<T, U, V> handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Action<T, U, V> handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		foreach (Action<T, U, V> handler in MessengerTable.Snapshot<Action<T, U, V>>(eventType, mode))
		{
			MessengerTable.Invoke(() => handler(arg1, arg2, arg3));
		}
	}
}
