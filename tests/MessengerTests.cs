/*
 * Checks the Messenger event bus: a typed broadcast reaches its listener, a listener or broadcast
 * whose signature differs from the one registered under the name throws, and nothing is delivered
 * after removal.
 */
using System;
using Xunit;

public class MessengerTests
{
    [Fact]
    public void BroadcastReachesListenerAndWrongSignatureIsRefused()
    {
        int got = 0;
        Callback<int> onCoins = v => got = v;
        Messenger.AddListener<int>(onCoins, "TestCoinsChanged");
        Messenger.Broadcast<int>("TestCoinsChanged", 42);
        Assert.Equal(42, got);

        Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.AddListener(() => { }, "TestCoinsChanged"));
        Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast<string>("TestCoinsChanged", "x"));

        Messenger.RemoveListener<int>(onCoins, "TestCoinsChanged");
        Messenger.Broadcast<int>("TestCoinsChanged", 7);
        Assert.Equal(42, got);
        // With the only listener removed, REQUIRE_LISTENER makes a broadcast throw.
        Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("TestCoinsChanged", MessengerMode.REQUIRE_LISTENER));
    }
}
