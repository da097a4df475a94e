/*
 * Keeps one combined delegate per event name in a shared static dictionary. Adding combines a
 * listener into that name's delegate. Removing takes out the last matching occurrence. Dispatching
 * calls the listeners in the order they were added, and does nothing for a name that has none.
 */
using System;
using System.Collections.Generic;

public static class EventBus
{
	private static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();

	public static void AddEventListener(string eventName, Action listener)
	{
		// A name not yet seen leaves current null, and null plus the listener is just the
		// listener; adding the same listener twice makes it run twice.
		listeners.TryGetValue(eventName, out Action current);
		listeners[eventName] = current + listener;
	}

	public static void RemoveEventListener(string eventName, Action listener)
	{
		if (listeners.TryGetValue(eventName, out Action current))
			listeners[eventName] = current - listener;
	}

	// Calls each listener of that name
	public static void DispatchEvent(string eventName)
	{
		if (listeners.TryGetValue(eventName, out Action current) && current != null)
			current();
	}
}
