/*
 * The event table behind Messenger and its checks: every listener of an event has one signature,
 * and a REQUIRE_LISTENER broadcast needs a listener.
 */
using System;
using System.Collections.Generic;

public static class MessengerInternal
{
    /// <summary>
    /// Maps each event name to its combined delegate. A key can hold null between the last removal
    /// and OnListenerRemoved, which deletes such keys.
    /// </summary>
    public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

    public class ListenerException : Exception
    {
        public ListenerException(string msg) : base(msg) { }
    }

    public class BroadcastException : Exception
    {
        public BroadcastException(string msg) : base(msg) { }
    }

    /// <summary>
    /// Called before a listener is combined in. The first listener creates a null entry, and later
    /// ones must have the exact same delegate type, so adding an Action to an event holding
    /// Action&lt;int&gt; throws.
    /// </summary>
    public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d))
        {
            eventTable.Add(eventType, null);
        }
        else if (d != null && d.GetType() != listenerBeingAdded.GetType())
        {
            throw new ListenerException(string.Format("Adding a listener of type {0} to event {1}, whose listeners are of type {2}", listenerBeingAdded.GetType().Name, eventType, d.GetType().Name));
        }
    }

    public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
    {
        Delegate d;
        // Removing from an unknown event, or from one holding null, passes without a check.
        if (eventTable.TryGetValue(eventType, out d) && d != null && d.GetType() != listenerBeingRemoved.GetType())
        {
            throw new ListenerException(string.Format("Removing a listener of type {0} from event {1}, whose listeners are of type {2}", listenerBeingRemoved.GetType().Name, eventType, d.GetType().Name));
        }
    }

    public static void OnListenerRemoved(string eventType)
    {
        Delegate d;
        // The key is dropped only once its delegate is null, that is, when the last listener is
        // gone.
        if (eventTable.TryGetValue(eventType, out d) && d == null)
        {
            eventTable.Remove(eventType);
        }
    }

    public static void OnBroadcasting(string eventType, MessengerMode mode)
    {
        // Only REQUIRE_LISTENER mode checks; DEFAULT_MODE lets a broadcast with no listener pass.
        if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
        {
            throw new BroadcastException(string.Format("Broadcasting event {0} with no listener", eventType));
        }
    }

    public static BroadcastException CreateBroadcastSignatureException(string eventType)
    {
        return new BroadcastException(string.Format("Broadcasting event {0} with a signature its listeners do not have", eventType));
    }

    /// <summary>
    /// Drops every listener of every event at once.
    /// </summary>
    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
