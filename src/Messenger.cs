/*
 * Static publish/subscribe hub that maps an event name to one multicast delegate, stored in a
 * dictionary shared with MessengerInternal. Listeners are combined into or removed from that
 * delegate with + and -, and MessengerInternal is notified before each add and before and after
 * each removal. A broadcast notifies MessengerInternal, looks up the name, and invokes the
 * delegate only when its type is exactly the Callback shape the caller used. Enum keys become
 * strings through ToString, so an enum member and a string of the same name address the same
 * entry. The listener and broadcast overloads cover zero to three arguments, and each set funnels
 * into one string-keyed method.
 */
using System;
using System.Collections.Generic;


/** 包含事件相关功能 */
public static class Messenger
{
    /// <summary>
    /// Same dictionary instance as MessengerInternal.eventTable, so any entry created or cleared
    /// there is seen here, and the other way round.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

    /// <summary>
    /// Each enum becomes its member name, e.g. ESystemEventType.EN_TOUCH_EVENT_BEGIN becomes the
    /// key "EN_TOUCH_EVENT_BEGIN"; passing several names loops and adds the same handler to each of
    /// them.
    /// </summary>
    public static void AddListener(Callback handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { AddListener(handler, __eventTypeEnum.ToString()); } }
    public static void AddListener(Callback handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { AddListener(handler, __eventType); } }
    public static void AddListener(Callback handler, String eventType)
    {
        // The indexer read on the next line throws KeyNotFoundException when no entry exists, so
        // the key must be present once this call returns.
        MessengerInternal.OnListenerAdding(eventType, handler);
        // A cast to the wrong delegate type throws InvalidCastException, while a null entry casts
        // fine and null + handler yields just the handler. Adding the same handler twice makes it
        // run twice per broadcast.
        eventTable[eventType] = (Callback)eventTable[eventType] + handler;
    }

    public static void AddListener<T>(Callback<T> handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { AddListener<T>(handler, __eventTypeEnum.ToString()); } }
    public static void AddListener<T>(Callback<T> handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { AddListener<T>(handler, __eventType); } }
    public static void AddListener<T>(Callback<T> handler, String eventType)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        // The type argument must match what broadcasters pass: pinch events send a float, so their
        // listeners must be Callback<float>.
        eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
    }

    public static void AddListener<T, U>(Callback<T, U> handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { AddListener<T, U>(handler, __eventTypeEnum.ToString()); } }
    public static void AddListener<T, U>(Callback<T, U> handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { AddListener<T, U>(handler, __eventType); } }
    public static void AddListener<T, U>(Callback<T, U> handler, String eventType)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
    }

    public static void AddListener<T, U, V>(Callback<T, U, V> handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { AddListener<T, U, V>(handler, __eventTypeEnum.ToString()); } }
    public static void AddListener<T, U, V>(Callback<T, U, V> handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { AddListener<T, U, V>(handler, __eventType); } }
    public static void AddListener<T, U, V>(Callback<T, U, V> handler, String eventType)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
    }



    public static void RemoveListener(Callback handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { RemoveListener(handler, __eventTypeEnum.ToString()); } }
    public static void RemoveListener(Callback handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { RemoveListener(handler, __eventType); } }
    public static void RemoveListener(Callback handler, String eventType)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        // Subtraction removes the last matching occurrence of the handler; removing the only one
        // stores null under the key instead of deleting it, and a missing key is skipped without
        // error.
        if (eventTable.ContainsKey(eventType)) { eventTable[eventType] = (Callback)eventTable[eventType] - handler; }
        // Runs even when the key was absent, after the entry has been updated.
        MessengerInternal.OnListenerRemoved(eventType);
    }

    public static void RemoveListener<T>(Callback<T> handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { RemoveListener<T>(handler, __eventTypeEnum.ToString()); } }
    public static void RemoveListener<T>(Callback<T> handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { RemoveListener<T>(handler, __eventType); } }
    public static void RemoveListener<T>(Callback<T> handler, String eventType)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        if (eventTable.ContainsKey(eventType)) { eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler; }
        MessengerInternal.OnListenerRemoved(eventType);
    }

    public static void RemoveListener<T, U>(Callback<T, U> handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { RemoveListener<T, U>(handler, __eventTypeEnum.ToString()); } }
    public static void RemoveListener<T, U>(Callback<T, U> handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { RemoveListener<T, U>(handler, __eventType); } }
    public static void RemoveListener<T, U>(Callback<T, U> handler, String eventType)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        if (eventTable.ContainsKey(eventType)) { eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler; }
        MessengerInternal.OnListenerRemoved(eventType);
    }

    public static void RemoveListener<T, U, V>(Callback<T, U, V> handler, params Enum[] eventTypeEnums) { foreach (Enum __eventTypeEnum in eventTypeEnums) { RemoveListener<T, U, V>(handler, __eventTypeEnum.ToString()); } }
    public static void RemoveListener<T, U, V>(Callback<T, U, V> handler, params String[] eventTypes) { foreach (String __eventType in eventTypes) { RemoveListener<T, U, V>(handler, __eventType); } }
    public static void RemoveListener<T, U, V>(Callback<T, U, V> handler, String eventType)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        if (eventTable.ContainsKey(eventType)) { eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler; }
        MessengerInternal.OnListenerRemoved(eventType);
    }

    //  Broadcast
    public static void Broadcast(Enum eventTypeEnum) { Broadcast(eventTypeEnum.ToString()); }
    public static void Broadcast(Enum eventTypeEnum, MessengerMode mode) { Broadcast(eventTypeEnum.ToString(), mode); }
    /// <summary>
    /// A caller that leaves out the mode gets MessengerInternal.DEFAULT_MODE.
    /// </summary>
    public static void Broadcast(String eventType) { Broadcast(eventType, MessengerInternal.DEFAULT_MODE); }
    public static void Broadcast(String eventType, MessengerMode mode)
    {
        // Called before the lookup, whether or not the name has listeners.
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate handler;
        // A name with no entry makes the broadcast do nothing.
        if (eventTable.TryGetValue(eventType, out handler))
        {
            // The as-cast yields null both for any other delegate shape and for an entry that
            // holds null, so both cases reach the throw instead of an invocation.
            Callback callback = handler as Callback;
            if (callback != null) { callback(); }
            else { throw MessengerInternal.CreateBroadcastSignatureException(eventType); }
        }
    }

    //  Broadcast<T>
    public static void Broadcast<T>(Enum eventTypeEnum, T arg1) { Broadcast<T>(eventTypeEnum.ToString(), arg1); }
    public static void Broadcast<T>(Enum eventTypeEnum, T arg1, MessengerMode mode) { Broadcast<T>(eventTypeEnum.ToString(), arg1, mode); }
    public static void Broadcast<T>(String eventType, T arg1) { Broadcast<T>(eventType, arg1, MessengerInternal.DEFAULT_MODE); }
    public static void Broadcast<T>(String eventType, T arg1, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate handler;
        if (eventTable.TryGetValue(eventType, out handler))
        {
            // Generic arguments must match exactly: broadcasting a Vector3 to an entry that holds
            // Callback<float> throws instead of converting.
            Callback<T> callback = handler as Callback<T>;
            // Listeners run synchronously in the order they were added; an exception in one stops
            // the rest and propagates to the broadcaster.
            if (callback != null) { callback(arg1); }
            else { throw MessengerInternal.CreateBroadcastSignatureException(eventType); }
        }
    }

    //  Broadcast<T, U>
    public static void Broadcast<T, U>(Enum eventTypeEnum, T arg1, U arg2) { Broadcast<T, U>(eventTypeEnum.ToString(), arg1, arg2); }
    public static void Broadcast<T, U>(Enum eventTypeEnum, T arg1, U arg2, MessengerMode mode) { Broadcast<T, U>(eventTypeEnum.ToString(), arg1, arg2, mode); }
    public static void Broadcast<T, U>(String eventType, T arg1, U arg2) { Broadcast<T, U>(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE); }
    public static void Broadcast<T, U>(String eventType, T arg1, U arg2, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate handler;
        if (eventTable.TryGetValue(eventType, out handler))
        {
            Callback<T, U> callback = handler as Callback<T, U>;
            if (callback != null) { callback(arg1, arg2); }
            else { throw MessengerInternal.CreateBroadcastSignatureException(eventType); }
        }
    }

    //  Broadcast<T, U, V>
    public static void Broadcast<T, U, V>(Enum eventTypeEnum, T arg1, U arg2, V arg3) { Broadcast<T, U, V>(eventTypeEnum.ToString(), arg1, arg2, arg3); }
    public static void Broadcast<T, U, V>(Enum eventTypeEnum, T arg1, U arg2, V arg3, MessengerMode mode) { Broadcast<T, U, V>(eventTypeEnum.ToString(), arg1, arg2, arg3, mode); }
    public static void Broadcast<T, U, V>(String eventType, T arg1, U arg2, V arg3) { Broadcast<T, U, V>(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE); }
    public static void Broadcast<T, U, V>(String eventType, T arg1, U arg2, V arg3, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate handler;
        if (eventTable.TryGetValue(eventType, out handler))
        {
            Callback<T, U, V> callback = handler as Callback<T, U, V>;
            if (callback != null) { callback(arg1, arg2, arg3); }
            else { throw MessengerInternal.CreateBroadcastSignatureException(eventType); }
        }
    }

    public static void Destory()
    {
        // All teardown goes through MessengerInternal.Cleanup; this method does not touch the
        // table directly.
        MessengerInternal.Cleanup();
    }
}
