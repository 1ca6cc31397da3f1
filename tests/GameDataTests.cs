using Xunit;

/// <summary>
/// GameData's coin, bet and exp rules against Resources/Configs/GradeInfo.json and BetInfo.json.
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

    [Fact]
    public void WinExpLevelsUpOnceEnoughExpIsWonAndTheMaxBetFollows()
    {
        var data = GameData.Instance;
        int levelUps = 0;
        Messenger.AddListener(GameData.levelUpMessage, () => levelUps++);
        float need = data.GetCurLevelUpNeedExp();
        int maxBetAtOne = data.GetCurMaxBetId();
        float bet = data.GetCurBet();

        data.WinExp(need / bet - 1);
        Assert.Equal(1, data.curLevel.data);
        data.WinExp(1);
        Assert.Equal(2, data.curLevel.data);
        Assert.Equal(1, levelUps);
        Assert.Equal(0f, data.curExp.data);

        while (data.curLevel.data < 5)
        {
            data.WinExp(data.GetCurLevelUpNeedExp() / bet);
        }
        Assert.True(data.GetCurMaxBetId() > maxBetAtOne);
    }

    [Fact]
    public void BetIdStaysBetweenOneAndTheLevelsMax()
    {
        var data = GameData.Instance;
        data.SubBetId();
        Assert.Equal(1, data.curBetId.data);
        for (int i = 0; i < 100; i++)
        {
            data.AddBetId();
        }
        Assert.Equal(data.GetCurMaxBetId(), data.curBetId.data);
        Assert.True(data.GetCurBet() > 0);
        Assert.Equal(data.GetCurMaxBet(), data.GetCurBet());
    }
}
