/*
 * Checks the lobby's rewards through the host: the network time fetch, the hourly bonus with its
 * lights and wheel, the daily bonus streak, ad rewards, the lobby football and level unlocking.
 * WaitForTime steps at pace 1 until a condition holds, for views that wait on the time server.
 * SpinTheWheel reads the wheel's slot values from the config text. It then checks that the coins
 * added equal the value of the slot the wheel stopped on, times the bet.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lobby rewards: time server, hourly and daily bonus with the wheel, ads, the lobby football
/// and the level icons.
/// </summary>
public class LobbyRewardTests
{
    [Fact]
    public void NtpTimeGetsThisMachinesTimeFromTheStandIn()
    {
        GameReset.Boot();
        DateTime got = default(DateTime);
        bool failed = false;
        // The success callback stores the time, and the failure callback sets the flag.
        NTPTime.Instance.GetNetTime(t => got = t, () => failed = true);
        WaitForTime(() => got != default(DateTime) || failed);
        Assert.False(failed);
        // The fetched time must be within 2 seconds of UtcNow, either way.
        Assert.InRange((DateTime.UtcNow - got).TotalSeconds, -2, 2);
    }

    /// <summary>Steps at the clock's pace until done, so the time server's answer can arrive.</summary>
    private static void WaitForTime(Func<bool> done)
    {
        // The pace is saved and restored. Up to 100 steps of 0.1 seconds, i.e. 10 seconds, then
        // one more step after restoring.
        float pace = Host.pace;
        Host.pace = 1;
        for (int i = 0; i < 100 && !done(); i++)
        {
            Host.Wait(0.1f);
        }
        Host.pace = pace;
        Host.Wait(0.1f);
    }

    [Fact]
    public void HourlyBonusPaysWithVipLightsALightAndTheSixthSpinsTheWheel()
    {
        GameReset.Boot();
        SceneManager.LoadScene(3);
        // Two frames so the view shows its connecting text before the time arrives.
        UnityHost.Frame(Host.FrameSeconds);
        UnityHost.Frame(Host.FrameSeconds);
        Assert.Contains("text timeText: CONNETTING", GameReset.Screen());
        var view = Host.Find("HourBonusView").Single().GetComponent<HourBonusView>();
        WaitForTime(() => view.isReady);
        Assert.True(view.isReady);

        // VIP level 1: hourly bet 1.2 on 1000 + level 1 x 100.
        VipData.Instance.AddVipExp(200);
        Assert.True(Host.Click("bonusButton"));
        WaitForTime(() => GetCreditsView.instance != null);
        // The +1,100 base and the +220 VIP part together add 1320, the balance reaching 21320.
        Assert.Equal(21320f, GameData.Instance.totalCoins.data);
        string screen = GameReset.Screen();
        Assert.Contains("text creditsText: + 1,100 COINS", screen);
        Assert.Contains("VIP BONUS / +220 COINS", screen);
        // The timer shows a full hour, or a few seconds under one.
        Assert.Matches("text timeText: IN (1:0:0|0:59:5)", screen);
        // One light per collect, so only the first light is on.
        Assert.True(view.lightParent.Find("0").gameObject.activeSelf);
        Assert.False(view.lightParent.Find("1").gameObject.activeSelf);
        Assert.True(Host.Click("okButton"));

        // After five collects the next ready bonus opens the wheel and the lights start again.
        // A trailing comma in the wheel's config text is skipped.
        HourBonusData.Instance.collectTimes.data = 5;
        // Five collects done and a last collect at time 0 leave the bonus ready for the sixth.
        HourBonusData.Instance.lastCollectTime.data = 0;
        HourBonusData.Instance.bigBonusValue += ",";
        Host.Wait(1);
        Assert.Contains("text spinText: SPIN", GameReset.Screen());
        Assert.True(Host.Click("bonusButton"));
        WaitForTime(() => Turntable.instance != null);
        // The sixth collect resets the count to 0 and turns the lights off.
        Assert.Equal(0, HourBonusData.Instance.collectTimes.data);
        Assert.False(view.lightParent.Find("0").gameObject.activeSelf);
        SpinTheWheel(HourBonusData.Instance.bigBonusValue, 1.2f);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>Spins the open wheel and checks it pays the slot it stopped on times bet.</summary>
    private static void SpinTheWheel(string config, float bet)
    {
        // Slot values from the config's "tableValue" list; their count is the number of slots.
        var table = UnityRemoteConfig.Instance.GetConfigDic("", config).GetFloats("tableValue", "");
        var wheel = Turntable.instance.wheel;
        float before = GameData.Instance.totalCoins.data;
        Assert.True(Host.Click("spinButton"));
        Host.Wait(5);
        Assert.True(Turntable.instance == null);
        // Rounds the wheel angle to the nearest slot, e.g. 8 slots and 95 degrees give 95 / 45 =
        // 2.1, slot 2. The final % maps 350 degrees (7.8, rounded to 8) back to slot 0.
        int slot = Mathf.RoundToInt(wheel.localEulerAngles.z % 360 / (360f / table.Count)) % table.Count;
        float won = GameData.Instance.totalCoins.data - before;
        // Equal within 0.5 coins.
        Assert.Equal(table[slot] * bet, won, 0.5f);
        Assert.NotEmpty(Host.Find("GetCreditsView"));
    }

    [Fact]
    public void DailyBonusGoesOnWithTheStreakOncePerDayAndAMissedDayStartsAgain()
    {
        GameReset.Boot();
        int today = DateTime.UtcNow.DayOfYear;
        var data = DailyBonusData.Instance;
        // A collect yesterday at index 4, so today's collect continues the streak.
        data.lastCollectDay.data = today - 1;
        data.lastCollectIndex.data = 4;

        Assert.True(Host.Click("DailyBonusButton"));
        Assert.NotEmpty(Host.Find("NetTimeView"));
        WaitForTime(() => DailyBonusView.instance != null);
        Assert.Empty(Host.Find("NetTimeView"));
        var view = DailyBonusView.instance;
        Assert.True(view.curEffect.activeSelf);
        // The highlight sits over button 5, the next step of the streak.
        Assert.Equal(view.transform.Find("btns/5").position.x, view.curEffect.transform.position.x);
        Assert.True(Host.Click("collectButton"));
        Assert.Equal(today, data.lastCollectDay.data);
        Assert.Equal(5, data.lastCollectIndex.data);
        // The daily wheel pays with a bet of 5.
        SpinTheWheel(data.bigBonusValue, 5);
        Assert.True(Host.Click("okButton"));

        float coins = GameData.Instance.totalCoins.data;
        Assert.True(Host.Click("DailyBonusButton"));
        WaitForTime(() => DailyBonusView.instance != null);
        // A second visit the same day shows no highlight; collecting opens no wheel and pays
        // nothing.
        Assert.False(DailyBonusView.instance.curEffect.activeSelf);
        Assert.True(Host.Click("collectButton"));
        Host.Wait(1);
        Assert.True(Turntable.instance == null);
        Assert.Equal(coins, GameData.Instance.totalCoins.data);

        data.lastCollectDay.data = today - 2;
        // A gap of two days restarts the streak at index 1.
        Assert.Equal(1, data.GetBonusIndex());
        data.lastCollectDay.data = today - 1;
        data.lastCollectIndex.data = 7;
        // After index 7, yesterday's streak stays at 7.
        Assert.Equal(7, data.GetBonusIndex());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AnAdFromTheLobbyOrItsViewPaysExactlyTheShownParts()
    {
        GameReset.Boot();
        // VIP level 2: ads pay 1.5 times the base.
        VipData.Instance.AddVipExp(1000);
        // The lobby's ad button shows its ad logo.
        Assert.True(LobbyView.instance.adsButton.GetComponent<AdsViewButton>().hasAdsLogo.activeSelf);
        AssertAdPays(() => Host.Click("AdsViewButton"));

        AdsView.ShowView();
        Host.Wait(0.5f);
        Assert.Contains("text creditsBonusText: 2,000 COINS", GameReset.Screen());
        float coins = GameData.Instance.totalCoins.data;
        Assert.True(Host.Click("AdsView/closeButton"));
        Host.Wait(0.5f);
        Assert.Empty(Host.Find("AdsView"));
        // Closing the ad view pays nothing.
        Assert.Equal(coins, GameData.Instance.totalCoins.data);
        AdsView.ShowView();
        Host.Wait(0.5f);
        AssertAdPays(() => Host.Click("watchButton"));
        Assert.Empty(UnityHost.Errors);
    }

    private static void AssertAdPays(Func<bool> watch)
    {
        float coins = GameData.Instance.totalCoins.data;
        Assert.True(watch());
        Host.Wait(0.5f);
        var view = AdsRewardView.instance;
        // Each text's first word, with any leading "+" and commas removed, e.g. "2,000 COINS"
        // gives 2000.
        float[] parts = new[] { view.creditsText, view.vipBonusText, view.luckyBonusText }.Select(Number).ToArray();
        // The credits and VIP parts are fixed; the lucky part is not.
        Assert.Equal(new[] { 2000f, 1000f }, parts.Take(2));
        // The balance grows by exactly the sum of the three shown parts.
        Assert.Equal(coins + parts.Sum(), GameData.Instance.totalCoins.data);
        Assert.True(Host.Click("AdsRewardView/collectButton"));
    }

    private static float Number(Text text)
    {
        return float.Parse(text.text.Split(' ')[0].TrimStart('+').Replace(",", ""), CultureInfo.InvariantCulture);
    }

    [Fact]
    public void TheLobbyBallPaysCoinsPiggyBankAnAdOrUnlocksALevelAndWaitsForMasks()
    {
        GameReset.Boot();
        var ball = Host.Find("MiniGame_ClickFootBall").Single().GetComponent<MiniGame_ClickFootBall>();
        // The ball's default chances and coin values.
        Assert.Equal(new[] { 0.15f, 500f, 0.02f, 10000f }, new[] { ball.adProbty, ball.coinsValue, ball.bigCoinsProbty, ball.bigCoinsValue });
        // With every chance at 0, a tap pays plain coins.
        ball.coinProbty = ball.adProbty = ball.piggyBankProbty = ball.unlockProbty = 0;

        // The third tap still pays coins.
        ball.clickTimes.data = 2;
        float coins = TapTheBall(ball);
        // The tap pays from 500 to 699 coins.
        Assert.InRange(GameData.Instance.totalCoins.data - coins, 500, 699);

        ball.piggyBankProbty = 1;
        TapTheBall(ball);
        // With the piggy bank chance at 1, the tap saves 10000 into the piggy bank.
        Assert.Equal(10000f, PiggyBankData.Instance.savedCredits.data);

        // The ad adds 1000 to its base; its view's mask keeps the next ball away.
        ball.piggyBankProbty = 0;
        ball.adProbty = 1;
        coins = TapTheBall(ball);
        // The ad reward is 3000 credits, and the balance grows by at least 3200.
        Assert.Equal(3000f, AdsRewardView.instance.credits);
        Assert.True(GameData.Instance.totalCoins.data - coins >= 3200);
        Host.Wait(ball.flyDeltaTime);
        // After a full fly interval no ball has come while the ad view is open.
        Assert.False(ball.hasFootBall);
        Assert.True(Host.Click("collectButton"));

        ball.adProbty = 0;
        ball.unlockProbty = 1;
        // Only level 20's icon is marked isInGame, so the unlock picks it.
        foreach (var icon in ball.levelIcons) icon.isInGame = icon.levelIndex == 20;
        var level20 = ball.levelIcons.Single(i => i.levelIndex == 20);
        TapTheBall(ball);
        // The unlock hides the lock by scaling it to width 0.
        Assert.Equal(0f, level20.lockLogo.transform.localScale.x);
        Assert.True(Host.Click("Level20"));
        Host.Wait(3);
        Assert.IsType<SlotLevel20>(BaseLevel.instance);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>Waits for the next ball, taps it and lets it land; returns the coins before.</summary>
    private static float TapTheBall(MiniGame_ClickFootBall ball)
    {
        // Waits the rest of the fly interval plus half a second, so a ball is on screen.
        Host.Wait(ball.flyDeltaTime - ball.curTime + 0.5f);
        Assert.True(ball.hasFootBall);
        float coins = GameData.Instance.totalCoins.data;
        Assert.True(Host.Tap("footBallButton"));
        // Five seconds for the ball to land and its reward to be paid.
        Host.Wait(5);
        return coins;
    }

    [Fact]
    public void UnlockingALevelHidesItsLockForGood()
    {
        GameReset.Boot();
        var icon = Host.Find("Level20").Single().GetComponent<ALevelIcon>();
        Assert.True(icon.lockLogo.activeSelf);
        // The icon's lock must stay hidden after the lobby scene is loaded again.
        icon.UnLockThisLevel();
        SceneManager.LoadScene(3);
        Host.Wait(1);
        Assert.False(Host.Find("Level20").Single().GetComponent<ALevelIcon>().lockLogo.activeSelf);
        Assert.True(Host.Click("Level20"));
        Host.Wait(3);
        Assert.IsType<SlotLevel20>(BaseLevel.instance);
    }
}
