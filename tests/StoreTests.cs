/*
 * Drives the lobby through Host clicks and waits, then checks coins, diamonds, VIP points, piggy
 * bank savings and open views on the data singletons. Each test starts from GameReset.Boot and
 * routes UnityHost output into a list, so purchase and URL messages can be asserted. Purchases
 * stay unpaid until a test sets UnityIAPManager.paysForTests. The assertions take 20000 coins and
 * 500 diamonds as the starting balance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The store and social parts of the lobby: shop, on-sale offer, piggy bank, VIP, rate us,
/// leaderboard and coming soon. Billing pays only where a test says so.
/// </summary>
public class StoreTests
{
    /// <summary>
    /// Collects every line UnityHost writes during one test; xUnit creates a new instance per test,
    /// so the list starts empty each time.
    /// </summary>
    private readonly List<string> log = new List<string>();

    public StoreTests()
    {
        GameReset.Boot();
        UnityHost.log = log.Add;
    }


    [Fact]
    public void TheShopShowsItsProductsAndOnlyAPaidBuyCreditsVipCoinsDiamondsAndABox()
    {
        var data = GameData.Instance;
        Assert.True(Host.Click("ShopButton"));
        Host.Wait(0.1f);
        Assert.Equal(6, GameReset.Live<AShopItemView>().Count);
        Assert.Equal("$1.99", GameReset.Text("dollor1p99/priceText"));
        Assert.Equal("100,000", GameReset.Text("dollor1p99/creditsText"));
        Assert.Equal("0", GameReset.Text("dollor1p99/diamondText"));
        Assert.Equal("+200 VIP POINTS", GameReset.Text("dollor1p99/vipPointsText"));

        Assert.True(Host.Click("dollor1p99/button"));
        // An unpaid buy only logs; the shop stays open and coins and VIP points are unchanged.
        Assert.Contains("Purchase dollor1p99: no billing service, not paid", log);
        Assert.True(ShopView.instance != null);
        Assert.Equal(20000f, data.totalCoins.data);
        Assert.Equal(0, VipData.Instance.vipPoints.data);

        UnityIAPManager.paysForTests = true;
        Assert.True(Host.Click("dollor1p99/button"));
        Host.Wait(0.1f);
        Assert.True(ShopView.instance == null);
        Assert.Equal(200, VipData.Instance.vipPoints.data);
        // Worked number: 20000 + 100000 × 1.1 = 130000 coins, while the credits popup shows the
        // unscaled 100,000.
        Assert.Equal(20000f + 100000 * 1.1f, data.totalCoins.data);
        Assert.Equal(500 + 200, data.totalDiamonds.data);
        Assert.Equal("+ 100,000 COINS", GetCreditsView.instance.creditsText.text);
        // The paid product also adds legend boxes, and index 2 is expected to hold 2 after the
        // buy.
        Assert.Equal(2, LegendsData.Instance.legendBoxes[2].data);
        Assert.Equal(1, ShopData.Instance.totalBuyTimes.data);
        // A paid purchase from the shop closes it without raising the on-sale offer.
        Assert.Empty(GameReset.Live<OnSaleView>());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ClosingTheShopOffersTheFirstProductUntilItIsBoughtThenASaleKey()
    {
        Assert.True(Host.Click("ShopButton"));
        Assert.True(Host.Click("Shop/closeButton"));
        var offer = GameReset.Live<OnSaleView>().Single();
        Assert.Equal("$0.99", offer.priceText.text);
        // fristGo is active only while the first product has not been bought.
        Assert.True(offer.fristGo.activeSelf);

        // The unpaid click leaves coins unchanged and the offer still open.
        Assert.True(Host.Click("buyButton"));
        Assert.Equal(20000f, GameData.Instance.totalCoins.data);
        Assert.Single(GameReset.Live<OnSaleView>());

        UnityIAPManager.paysForTests = true;
        Assert.True(Host.Click("buyButton"));
        Host.Wait(0.1f);
        Assert.Empty(GameReset.Live<OnSaleView>());
        // The paid first product adds 1,000,000 coins and sets hasGetFrist, which switches later
        // offers to the other prices.
        Assert.Equal(20000f + 1000000, GameData.Instance.totalCoins.data);
        Assert.True(ShopData.Instance.hasGetFrist.data);

        Assert.True(Host.Click("okButton"));
        Assert.True(Host.Click("ShopButton"));
        Assert.True(Host.Click("Shop/closeButton"));
        offer = GameReset.Live<OnSaleView>().Single();
        Assert.Contains(offer.priceText.text, new[] { "$1.99", "$4.99", "$9.99", "$19.99" });
        Assert.False(offer.fristGo.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PaidRoundsFillThePiggyBankUpToItsMaxAndAPaidBuyEmptiesIt()
    {
        var bank = PiggyBankData.Instance;
        float max = bank.GetMaxSave();
        Assert.True(Host.Click("Level1"));
        Host.Wait(3);
        float bet = GameData.Instance.GetCurBet();
        // Savings start at max − bet − 50; each paid spin adds the bet, so spin 1 reaches max − 50
        // and spin 2, which would give max + bet − 50, is capped at max.
        bank.savedCredits.data = max - bet - 50;
        for (int spin = 1; spin <= 2; spin++)
        {
            Assert.True(Host.Click("spinButton"));
            Assert.Equal(spin == 1 ? max - 50 : max, bank.savedCredits.data);
            // Waits long enough for the spin to finish before the next click.
            Host.Wait(10);
        }
        Assert.True(Host.Click("lobbyButton"));
        Host.Wait(3);
        // The lobby button's dot shows once savings reach the maximum.
        Assert.True(GameReset.Live<PiggyBankButton>().Single().piggyBankDot.activeSelf);

        Assert.True(Host.Click("PiggyBankButton"));
        Host.Wait(0.1f);
        Assert.Equal(max.ToString("n0"), GameReset.Text("savedCreditsText"));
        float coins = GameData.Instance.totalCoins.data;
        Assert.True(Host.Click("PiggyBankView/buyButton"));
        // An unpaid buy leaves both the savings and the coin balance as they were.
        Assert.Equal(max, bank.savedCredits.data);
        Assert.Equal(coins, GameData.Instance.totalCoins.data);

        UnityIAPManager.paysForTests = true;
        Assert.True(Host.Click("PiggyBankView/buyButton"));
        // A paid buy moves the whole savings into coins, empties the bank, closes the view and
        // hides the dot.
        Assert.Equal(0f, bank.savedCredits.data);
        Assert.Equal(coins + max, GameData.Instance.totalCoins.data);
        Assert.Empty(GameReset.Live<PiggyBankView>());
        Assert.False(GameReset.Live<PiggyBankButton>().Single().piggyBankDot.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void VipPointsRaiseTheLevelAndTheMultipliersOfShopAdsBonusesAndMaxBet()
    {
        var vip = VipData.Instance;
        int maxBetId = GameData.Instance.GetCurMaxBetId();
        float hour = HourBonusData.Instance.GetCurNotVipCreditsValue();
        float ads = AdsData.Instance.GetCurCreditsReward();
        Assert.Equal(0, vip.GetCurVipInfo().level);
        Assert.Equal(0f, AdsData.Instance.GetVipBonusReward());
        Assert.Equal(hour, HourBonusData.Instance.GetCurBonusCreditsValue());

        // 999 points give level 1 and the 1000th point reaches level 2.
        vip.AddVipExp(999);
        Assert.Equal(1, vip.GetCurVipInfo().level);
        vip.AddVipExp(1);
        var info = vip.GetCurVipInfo();
        Assert.Equal(2, info.level);
        Assert.Equal(1.2f, info.coinsPurchaseBet);
        Assert.Equal(1.5f, info.dailyBonusBet);
        // At level 2 the highest bet id rises by 2, hourly bonus credits scale by 1.5 and the ads
        // VIP bonus is half the normal ad reward.
        Assert.Equal(maxBetId + 2, GameData.Instance.GetCurMaxBetId());
        Assert.Equal(hour * 1.5f, HourBonusData.Instance.GetCurBonusCreditsValue());
        Assert.Equal(ads * 0.5f, AdsData.Instance.GetVipBonusReward());
    }

    [Fact]
    public void RateUsPaysEachRatingOnceAndOpensTheStoreOnFiveStars()
    {
        const string url = "OpenURL " + RateUsView.appUrl;
        Assert.True(Host.Click("RateUsButton"));
        // Submit is expected to fail until a star is picked.
        Assert.False(Host.Click("submitButton"));
        Assert.True(Host.Click("star3"));
        Assert.True(Host.Click("submitButton"));
        Assert.Empty(GameReset.Live<RateUsView>());
        Assert.DoesNotContain(url, log);
        // A three-star rating pays 10000 coins and does not open the store page.
        Assert.Equal(30000f, GameData.Instance.totalCoins.data);

        Assert.True(Host.Click("RateUsButton"));
        Assert.True(Host.Click("star5"));
        Assert.True(Host.Click("submitButton"));
        // A five-star rating opens the store page, and coins stay at 30000, so a second rating
        // pays nothing.
        Assert.Single(log, url);

        // Both close buttons shut the view without paying.
        foreach (var close in new[] { "noThanks", "declineButton" })
        {
            Assert.True(Host.Click("RateUsButton"));
            Assert.True(Host.Click(close));
            Assert.Empty(GameReset.Live<RateUsView>());
        }
        Assert.Equal(30000f, GameData.Instance.totalCoins.data);

        Assert.True(Host.Click("RateUsButton"));
        Assert.True(Host.Click("rateInGooglePlayButton"));
        // The Google Play button pays 20000 once; afterwards RateUsButton opens no view and coins
        // stay at 50000.
        Assert.Equal(50000f, GameData.Instance.totalCoins.data);
        Assert.True(Host.Click("RateUsButton"));
        Assert.Empty(GameReset.Live<RateUsView>());
        Assert.Equal(3, log.Count(l => l == url));
        Assert.Equal(50000f, GameData.Instance.totalCoins.data);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheLeaderboardGetsTheCoinsAndComingSoonOpensAndCloses()
    {
        Assert.True(Host.Click("LeaderBoardButton"));
        // Opening the leaderboard posts the current 20000 coins and logs them as the player's rank
        // line.
        Assert.Equal(20000f, MGooglePlay.Instance.postedCoins);
        Assert.Contains("Leaderboard: 1. you 20000", log);

        Assert.True(Host.Click("ComingSoonButton"));
        Assert.Single(GameReset.Live<ComingSoonView>());
        Assert.True(Host.Click("ComingSoon/closeButton"));
        Assert.Empty(GameReset.Live<ComingSoonView>());
        Assert.Empty(UnityHost.Errors);
    }

}
