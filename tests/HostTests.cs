using Xunit;

/// <summary>
/// The start: the host boots to the lobby, where a locked level stays shut.
/// </summary>
public class HostTests
{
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
