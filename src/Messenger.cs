/*
 * Keeps one multicast delegate per event name in eventTable. Every AddListener and RemoveListener
 * overload hands its handler to the private Add or Remove. Broadcast fetches the stored delegate
 * through Listeners and invokes it with the given argument. The first listener of a name fixes its
 * signature, because Delegate.Combine throws when asked to join delegates of different types.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Named app-wide events: listeners are kept per event name in eventTable, and Broadcast calls
/// them all. All listeners of one event take the same arguments.
/// </summary>
public static class Messenger
{
    public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        Remove(eventType, handler);
    }

    public static void RemoveListener<T>(string eventType, Callback<T> handler)
    {
        Remove(eventType, handler);
    }

    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
    {
        Remove(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        // An event with no listeners gives null here, and so does one whose listeners take other
        // arguments, so in both cases the broadcast does nothing.
        Callback callback = Listeners<Callback>(eventType);
        if (callback != null)
            callback();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Callback<T> callback = Listeners<Callback<T>>(eventType);
        if (callback != null)
            callback(arg1);
    }

    private static void Add(string eventType, Delegate handler)
    {
        Delegate current;
        eventTable.TryGetValue(eventType, out current);
        // Combining with a null current yields the handler alone, so the first listener needs no
        // special case. Adding the same handler twice makes it run twice per broadcast.
        eventTable[eventType] = Delegate.Combine(current, handler);
    }

    /// <summary>
    /// The event leaves the table with its last listener.
    /// </summary>
    private static void Remove(string eventType, Delegate handler)
    {
        Delegate current;
        if (!eventTable.TryGetValue(eventType, out current))
            return;
        // Delegate.Remove drops only the last occurrence of handler. If handler was never added,
        // it returns the list unchanged.
        current = Delegate.Remove(current, handler);
        if (current == null)
            eventTable.Remove(eventType);
        else
            eventTable[eventType] = current;
    }

    private static D Listeners<D>(string eventType) where D : Delegate
    {
        Delegate current;
        eventTable.TryGetValue(eventType, out current);
        return current as D;
    }
}
