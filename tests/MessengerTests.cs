/*
 * Checks the static Messenger hub: a broadcast reaches only listeners registered under the same
 * name and parameter signature, and a listener removed during a broadcast is skipped in that same
 * broadcast. xUnit builds a new instance for each test, so GameReset.Run runs before every test.
 */
using Xunit;

public class MessengerTests
{
    public MessengerTests()
    {
        GameReset.Run();
    }

    [Fact]
    public void BroadcastReachesOnlyListenersOfItsNameAndSignature()
    {
        int plain = 0;
        int other = 0;
        float received = 0;
        Messenger.AddListener("Coins", () => plain++);
        Messenger.AddListener<float>("Coins", value => received = value);
        Messenger.AddListener("Other", () => other++);

        Messenger.Broadcast("Coins");
        Assert.Equal(1, plain);
        // The parameterless broadcast does not reach the float listener, so received stays 0.
        Assert.Equal(0f, received);

        Messenger.Broadcast("Coins", 5f);
        Assert.Equal(1, plain);
        Assert.Equal(5f, received);
        Assert.Equal(0, other);
    }

    [Fact]
    public void RemovedListenersAreNotCalled()
    {
        int calls = 0;
        Callback first = null;
        Callback second = () => calls += 10;
        first = () => { calls++; Messenger.RemoveListener("Step", second); };
        Messenger.AddListener("Step", first);
        Messenger.AddListener("Step", second);

        Messenger.Broadcast("Step");
        // Only first ran (+1); second (+10) was removed by first mid-broadcast and was skipped.
        Assert.Equal(1, calls);

        Messenger.RemoveListener("Step", first);
        Messenger.Broadcast("Step");
        // With both listeners removed, the broadcast calls nothing and calls stays 1.
        Assert.Equal(1, calls);
    }
}
