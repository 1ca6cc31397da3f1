/*
 * Checks that GameData.CostCoins refuses a cost above the balance without changing it or sending
 * the coins-changed message, while spending exactly the whole balance succeeds and sends it once.
 */
using Xunit;

/// <summary>
/// GameData's coin rule.
/// </summary>
public class GameDataTests
{
    public GameDataTests()
    {
        GameReset.Run();
    }

    [Fact]
    public void CostCoinsRefusesMoreThanTheBalance()
    {
        var data = GameData.Instance;
        int changes = 0;
        Messenger.AddListener(GameData.totalCoinsChangedMessage, () => changes++);
        Assert.Equal(20000f, data.totalCoins.data);

        Assert.False(data.CostCoins(20001));
        Assert.Equal(20000f, data.totalCoins.data);
        Assert.Equal(0, changes);

        Assert.True(data.CostCoins(20000));
        Assert.Equal(0f, data.totalCoins.data);
        Assert.Equal(1, changes);
    }
}
