using UnityEngine;
using Xunit;

/// <summary>
/// The start: the host boots to the lobby, a level opens, spins and goes back.
/// </summary>
public class HostTests
{
    [Fact]
    public void BootsToTheLobbyEntersALevelSpinsOnceAndReturns()
    {
        GameReset.Boot();
        Assert.Contains("coins: 20000", GameReset.Screen());
        Assert.NotNull(LobbyView.instance);

        Assert.True(Host.Click("Level1"));
        Host.Wait(3);
        Assert.IsType<SlotLevel1>(BaseLevel.instance);
        Assert.Contains("reels:", GameReset.Screen());

        Assert.True(Host.Click("spinButton"));
        float bet = GameData.Instance.GetCurBet();
        Assert.True(BaseLevel.instance.isSpining);
        Host.Wait(10);
        Assert.False(BaseLevel.instance.isSpining);
        Assert.Equal(20000 - bet + BaseLevel.instance.aRoundWinCredits, GameData.Instance.totalCoins.data);

        Assert.True(Host.Click("lobbyButton"));
        Host.Wait(3);
        Assert.NotNull(LobbyView.instance);
        Assert.True(BaseLevel.instance == null);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ALockedLevelIconDoesNotOpenItsLevel()
    {
        GameReset.Boot();
        Assert.True(Host.Click("Level20"));
        Host.Wait(2);
        Assert.NotNull(LobbyView.instance);
        Assert.Null(BaseLevel.instance);
    }
}
