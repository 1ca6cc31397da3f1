/*
 * Plays level 1 in the test host and checks spins, bets, experience and levels, free spins, the
 * bonus chest, test-mode bonus pay, jackpots, the mega bet card game, the pay table and the main
 * menu. OpenLevel1 boots the host and can edit the CardData in the level prefab loaded from
 * Resources before the level icon is clicked, so symbol pools can be tuned per test. Pool and Prob
 * set those pools. WaitRoundEnd and SpinUntil poll in half-second waits until a round or a wanted
 * state ends, and Record collects the level's step events in the order they are sent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// In a level: spin, bet, exp, coins, free spins, bonus chest, jackpot, mega bet, pay table, menu.
/// </summary>
public class InGameTests
{
    /// <summary>
    /// Read anew on each use, so it follows the GameData instance that each reset creates.
    /// </summary>
    private static GameData Data => GameData.Instance;

    /// <summary>Boots, lets the prefab of level 1 be changed, then opens it.</summary>
    private static void OpenLevel1(bool testMode = false, System.Action<CardData> change = null)
    {
        GameReset.Boot(testMode);
        // The prefab asset is edited before the icon is clicked, so the level built from it starts
        // with the changed pools. The true also finds the CardData on an inactive child.
        var data = Resources.Load<GameObject>("Level/Level1/Level1").GetComponentInChildren<CardData>(true);
        change?.Invoke(data);
        Assert.True(Host.Click("Level1"));
        Host.Wait(3);
        Assert.IsType<SlotLevel1>(BaseLevel.instance);
    }

    private static ACardProb Prob(CardData data, CardType type)
    {
        // First throws if the prefab has no ACardProb for the type.
        return data.GetComponentsInChildren<ACardProb>(true).First(p => p.cardType == type);
    }

    /// <summary>Sets a symbol's pool count (and its bounds, which the odds keep it in).</summary>
    private static void Pool(CardData data, CardType type, int count)
    {
        var prob = Prob(data, type);
        // Count and maximum become the same value, and the minimum is lowered only if it was above
        // the count. A count of 0 with a minimum of 2 sets the minimum to 0.
        prob.cardNumInPool = prob.maxNumInPool = count;
        prob.minNumInPool = Mathf.Min(prob.minNumInPool, count);
    }

    private static void WaitRoundEnd(float limit = 120)
    {
        // Polls for up to limit seconds in half-second waits, then fails if the round is still
        // spinning.
        for (float t = 0; t < limit && BaseLevel.instance.isSpining; t += 0.5f) Host.Wait(0.5f);
        Assert.False(BaseLevel.instance.isSpining);
    }

    /// <summary>Spins rounds until found holds (checked while the round runs too), at most 40.</summary>
    private static void SpinUntil(System.Func<bool> found)
    {
        // Up to 40 rounds, each watched for up to 240 half-second waits (120 s). The loop returns
        // as soon as found holds, even in the middle of a round.
        for (int i = 0; i < 40; i++)
        {
            Assert.True(Host.Click("spinButton"));
            for (int t = 0; t < 240 && BaseLevel.instance.isSpining && !found(); t++) Host.Wait(0.5f);
            if (found()) return;
        }
        Assert.Fail("no such round");
    }

    /// <summary>The steps of those named, in the order the level sends them.</summary>
    private static List<LevelSteps> Record(params LevelSteps[] steps)
    {
        var sent = new List<LevelSteps>();
        // Each listener captures its own loop variable, so each one adds the step it was
        // registered for.
        foreach (var step in steps) BaseLevel.instance.AddStepListen(step, () => sent.Add(step));
        return sent;
    }

    [Fact]
    public void ASpinChargesPaysFillsPiggyAndExpAndEndsTheRound()
    {
        // With no free spin, bonus or jackpot symbols, every round is a plain paid spin.
        OpenLevel1(change: data =>
        {
            Pool(data, CardType.FreeSpin, 0);
            Pool(data, CardType.Bonus, 0);
            Pool(data, CardType.Jackpot, 0);
        });
        var steps = Record(LevelSteps.StartBonusGame, LevelSteps.StartJackpotGame, LevelSteps.StartFreeSpin, LevelSteps.ARoundEnd);
        float bet = Data.GetCurBet();
        float piggy = PiggyBankData.Instance.savedCredits.data;
        int wild = CardData.instance.cardProbs[CardType.Wild].cardNumInPool;
        for (int round = 1; round <= 3; round++)
        {
            float coins = Data.totalCoins.data;
            Assert.True(Host.Click("spinButton"));
            Assert.True(BaseLevel.instance.isSpining);
            // The bet is charged at the click, before the reels stop.
            Assert.Equal(coins - bet, Data.totalCoins.data);
            Assert.Equal((coins - bet).ToString("n0"), GameReset.Text("totalCoins"));
            WaitRoundEnd();
            Assert.DoesNotContain(Cards.instance.allCards, c => c.isMoving);
            var level = BaseLevel.instance;
            // With no features, the round's win is only the line win of the spin.
            Assert.Equal(level.aSpinResult.normalWinCredits, level.aRoundWinCredits);
            Assert.Equal(coins - bet + level.aRoundWinCredits, Data.totalCoins.data);
            Assert.Equal(level.aRoundWinCredits.ToString("n0"), GameReset.Text("totalWinCreditsText"));
            Assert.Contains("reels:", GameReset.Screen());
            Assert.Equal(Data.totalCoins.data.ToString("n0"), GameReset.Text("totalCoins"));
            // Even a plain round sends each of the four recorded steps once, so the count grows by
            // four per round.
            Assert.Equal(4 * round, steps.Count);
        }
        Assert.Equal(new[] { LevelSteps.StartBonusGame, LevelSteps.StartJackpotGame, LevelSteps.StartFreeSpin, LevelSteps.ARoundEnd }, steps.Take(4));
        Assert.Equal(piggy + 3 * bet, PiggyBankData.Instance.savedCredits.data);
        // Each round adds the bet to the piggy bank and to the experience. At bet 100, three
        // rounds give 300.
        Assert.Equal(3 * bet, Data.curExp.data);
        Host.Wait(1);
        Assert.Equal("10", GameReset.Text("expText"));
        // 300 experience fills a tenth of the bar, which matches the "10" shown in the text.
        Assert.Equal(0.1f, Host.Find("expBar").First().GetComponent<Image>().fillAmount, 3);
        // The wild pool count changes as rounds are played.
        Assert.NotEqual(wild, CardData.instance.cardProbs[CardType.Wild].cardNumInPool);

        // Fewer coins than the bet: the shop opens and nothing is charged.
        Data.totalCoins.data = bet - 1;
        Assert.True(Host.Click("spinButton"));
        Assert.NotNull(ShopView.instance);
        Assert.False(BaseLevel.instance.isSpining);
        Assert.Equal(bet - 1, Data.totalCoins.data);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AutoSpinRunsUntilSwitchedOffOrABigWin()
    {
        // No bonus chest, which waits for the player's pick.
        OpenLevel1(change: data => Pool(data, CardType.Bonus, 0));
        int rounds = 0;
        BaseLevel.instance.AddStepListen(LevelSteps.ARoundStartSuccess, () => rounds++);
        Assert.True(Host.Click("autoSpinToggle"));
        Host.Wait(40);
        Assert.True(rounds >= 3);
        Assert.True(Host.Click("autoSpinToggle"));
        WaitRoundEnd();
        int stopped = rounds;
        Host.Wait(10);
        // Switching the toggle off lets the current round end, after which no new round starts.
        Assert.Equal(stopped, rounds);

        // Every line pays 100 times more: the first win passes 15 times the bet and stops it.
        foreach (var prob in CardData.instance.normalProbList)
        {
            // Multiplying every pay by 100 makes the first winning round a big win.
            prob.cardValues = prob.cardValues.Select(v => v * 100).ToArray();
        }
        Assert.True(Host.Click("autoSpinToggle"));
        // Waits up to 300 s for auto spin to switch its own toggle off.
        for (int i = 0; i < 300 && UISpin.instance.autoSpinToggle.isOn; i++) Host.Wait(1);
        WaitRoundEnd();
        Assert.False(UISpin.instance.autoSpinToggle.isOn);
        Assert.True(BaseLevel.instance.aRoundWinCredits > 15 * Data.GetCurBet());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void BetButtonsMoveTheBetWithinTheLevelsMaxAndNotWhileSpinning()
    {
        OpenLevel1();
        Assert.Contains("bet: 100", GameReset.Screen());
        // Bet id 1 (100) is the lowest, so the minus button is refused.
        Assert.False(Host.Click("subBetButton"));
        Assert.True(Host.Click("addBetButton"));
        Assert.Equal(2, Data.curBetId.data);
        Assert.Equal("200", GameReset.Text("betText"));
        Assert.True(Host.Click("maxBetButton"));
        // At the starting player level, bet id 3 (300) is the highest allowed, so + is refused
        // after max.
        Assert.Equal(3, Data.GetCurMaxBetId());
        Assert.Equal(3, Data.curBetId.data);
        Assert.Equal(Data.GetCurMaxBet(), Data.GetCurBet());
        Assert.Contains("bet: 300", GameReset.Screen());
        Assert.False(Host.Click("addBetButton"));

        Assert.True(Host.Click("spinButton"));
        Assert.True(Host.Click("subBetButton"));
        // During a spin the minus click is taken, but the bet id does not change.
        Assert.Equal(3, Data.curBetId.data);
        WaitRoundEnd();
        Assert.True(Host.Click("subBetButton"));
        Assert.True(Host.Click("subBetButton"));
        Assert.Equal(1, Data.curBetId.data);
        Assert.Equal("100", GameReset.Text("betText"));
        Assert.False(Host.Click("subBetButton"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ALevelUpChangesTheLevelTextAndRaisesTheMaxBet()
    {
        GameReset.Boot();
        int levelUps = 0;
        Messenger.AddListener(GameData.levelUpMessage, () => levelUps++);
        Data.curLevel.data = 4;
        // Level 4 is set 100 experience short of the next level.
        Data.curExp.data = Data.GetCurLevelUpNeedExp() - 100;
        Assert.True(Host.Click("Level1"));
        Host.Wait(3);
        Assert.Equal("4", GameReset.Text("levelText"));
        Assert.True(Host.Click("maxBetButton"));
        // At bet id 3 a spin adds 300 experience: 100 completes level 4 and 200 carries into level
        // 5.
        Assert.Equal(3, Data.curBetId.data);
        Assert.True(Host.Click("spinButton"));
        WaitRoundEnd();
        Assert.Equal(5, Data.curLevel.data);
        Assert.Equal(1, levelUps);
        Assert.Equal("5", GameReset.Text("levelText"));
        Assert.Equal(200, Data.curExp.data);
        Assert.True(Host.Click("addBetButton"));
        // Level 5 raises the maximum bet, so id 4 is now allowed.
        Assert.Equal(4, Data.curBetId.data);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void FreeSpinsCountDownChargeNothingAndAComboAddsSpins()
    {
        OpenLevel1(change: data =>
        {
            // A large free spin pool with no bonus or jackpot symbols makes free spins, and a
            // combo during them, likely within 40 rounds.
            Pool(data, CardType.FreeSpin, 1000);
            Pool(data, CardType.Bonus, 0);
            Pool(data, CardType.Jackpot, 0);
            Prob(data, CardType.FreeSpin).cardValues = new float[] { 0, 0, 0, 2, 2, 2 };
        });
        var left = new List<int>();
        var shown = new List<string>();
        BaseLevel.instance.AddStepListen(LevelSteps.SpinAnmPlayEnd, () =>
        {
            left.Add(BaseLevel.instance.aRoundReuslt.nextFreeSpinTimes);
            // The remaining-times text exists only while the free spin view is up.
            if (FreeSpinAnmView.instance != null) shown.Add(GameReset.Text("remainTimesText"));
        });
        float coins = Data.totalCoins.data;
        SpinUntil(() => Host.Find("FreeSpinComboAnmView").Any());
        Assert.Equal(LevelSteps.FreeSpinComb, BaseLevel.instance.curStep);
        Assert.Equal(5, BaseLevel.instance.aRoundReuslt.totalFreeSpins);
        Assert.Equal("2", GameReset.Text("totalTimesText"));
        Assert.Equal("3", GameReset.Text("getFreeSpinTimesText"));

        // Setting freeSpinProbty to 0 before going on means no more spins are added, which the
        // countdown below shows.
        CardData.instance.cardProbs[CardType.FreeSpin].freeSpinProbty = 0;
        Assert.True(Host.Click("okButton"));
        WaitRoundEnd();
        // Six spin ends: the paid spin records -1, and the first free spin leaves 1. The combo of
        // 3 brings that to 4, and the rest count down 3, 2, 1, 0, five free spins in all.
        Assert.Equal(new[] { -1, 1, 3, 2, 1, 0 }, left);
        // The paid spin has no free spin view, so five texts are read for six spins.
        Assert.Equal(new[] { "1", "3", "2", "1", "0" }, shown);
        Assert.True(FreeSpinAnmView.instance == null);
        Assert.Empty(Host.Find("FreeSpinTipView"));
        // Only the first spin is charged, and the round's win covers the whole free spin run.
        Assert.Equal(coins - Data.GetCurBet() + BaseLevel.instance.aRoundWinCredits, Data.totalCoins.data);
        // The mega bet button appears only when the run won something.
        Assert.Equal(BaseLevel.instance.aRoundWinCredits > 0, Host.Find("MegaBetButton").Any());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheBonusChestPaysEachOpenedBoxThenShowsTheRestAndGoesOn()
    {
        OpenLevel1(change: data => Pool(data, CardType.Bonus, 25));
        float bet = Data.GetCurBet();
        SpinUntil(() => Host.Find("boxs").Any());
        int boxes = BaseLevel.instance.aSpinResult.BonusCardNum;
        // The chest only opens with at least three bonus symbols.
        Assert.True(boxes >= 3);
        for (int i = 1; i <= boxes; i++)
        {
            float coins = Data.totalCoins.data;
            Assert.True(Host.Click("box" + i));
            float pay = (Data.totalCoins.data - coins) / bet;
            // Each box pays a whole number of bets from 2 to 7, and an opened box cannot be
            // clicked again.
            Assert.True(pay >= 2 && pay <= 7 && pay == (int)pay, "box pays " + pay);
            Assert.False(Host.Click("box" + i));
        }
        Host.Wait(3);
        // After the picks, every box shows its win text, the unopened ones included.
        Assert.Equal(InGameViews.BoxCount, Host.Find("winText").Count());
        WaitRoundEnd();
        Assert.Empty(Host.Find("boxs"));
        Assert.Equal(LevelSteps.ARoundEnd, BaseLevel.instance.curStep);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void InTestModeTheBonusPaysTwentyBetsWithoutTheChest()
    {
        OpenLevel1(true, change: data =>
        {
            Pool(data, CardType.Bonus, 25);
            Pool(data, CardType.Jackpot, 0);
            Pool(data, CardType.FreeSpin, 0);
        });
        float coins = 0;
        // Takes a coin snapshot at each round start, so the check covers only the last round.
        BaseLevel.instance.AddStepListen(LevelSteps.ARoundStartSuccess, () => coins = Data.totalCoins.data);
        SpinUntil(() => !BaseLevel.instance.isSpining && BaseLevel.instance.aSpinResult.BonusCardNum >= 3);
        Assert.Empty(Host.Find("boxs"));
        // In test mode the bonus adds 20 bets to the round's win, with no chest shown.
        Assert.Equal(coins + BaseLevel.instance.aRoundWinCredits + 20 * Data.GetCurBet(), Data.totalCoins.data);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void JackpotPoolsGrowEachRoundAndThreeSymbolsPayThroughBigWin()
    {
        OpenLevel1(change: data => Pool(data, CardType.Jackpot, 25));
        float bet = Data.GetCurBet();
        var body = JackpotView.instance.body.transform;
        float y = body.position.y;
        Assert.True(Host.Click("JackpotView/closeButton"));
        // The close button moves the jackpot body up by 100, and a second click brings it back.
        Assert.Equal(y + 100, body.position.y);
        Assert.True(Host.Click("JackpotView/closeButton"));
        Assert.Equal(y, body.position.y);

        float pool = JackpotData.Instance.GetJackpot(3);
        float coins = 0;
        BaseLevel.instance.AddStepListen(LevelSteps.ARoundStartSuccess, () => coins = Data.totalCoins.data);
        SpinUntil(() => Host.Find("BigWinAnm").Any());
        int count = BaseLevel.instance.aSpinResult.JackpotCardNum;
        float jackpot = JackpotData.Instance.GetJackpot(count);
        Assert.True(count >= 3 && jackpot > 0);
        // Each round adds to the jackpot pools, so the three-symbol pool is larger than before the
        // spins.
        Assert.True(JackpotData.Instance.GetJackpot(3) > pool);
        Assert.Equal(JackpotData.Instance.GetJackpot(3).ToString("n0"), GameReset.Text("Jackpot3"));
        Assert.Equal(jackpot.ToString("n0"), GameReset.Text("winCreditsText"));
        // The big win display holds the round open until its OK button is clicked.
        Assert.True(BaseLevel.instance.isSpining);
        Assert.True(Host.Click("BigWinAnm/okButton"));
        WaitRoundEnd();
        Assert.Empty(Host.Find("BigWinAnm"));
        // The jackpot is paid on top of the round's win.
        Assert.Equal(coins + BaseLevel.instance.aRoundWinCredits + jackpot, Data.totalCoins.data);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>The card type the next Random.Range(1, 5) gives, after putting the seed back.</summary>
    private static int NextCard(int seed)
    {
        // The seed is set again after the draw, so the game's next Range(1, 5) call gives the same
        // value, one of 1..4.
        UnityEngine.Random.InitState(seed);
        int type = UnityEngine.Random.Range(1, 5);
        UnityEngine.Random.InitState(seed);
        return type;
    }

    private static void Guess(string button)
    {
        Assert.True(Host.Click(button));
        Host.Wait(2);
    }

    [Fact]
    public void AfterAWinMegaBetDoublesOnColourQuadruplesOnSuitAndAMissEndsWithNothing()
    {
        OpenLevel1();
        // Before any win there is no mega bet button to click.
        Assert.False(Host.Click("MegaBetButton"));
        SpinUntil(() => Host.Find("MegaBetButton").Any());
        float win = BaseLevel.instance.aRoundWinCredits;
        Assert.True(win > 0);
        Assert.True(Host.Click("MegaBetButton"));
        var cards = LuckyCards.instance;
        Assert.Equal(win.ToString("n0"), GameReset.Text("winCredtisText"));
        string[] suits = { "heartButton", "spadeButton", "diamondButton", "clubButton" };
        // The test takes an odd card as red. A right colour doubles the win.
        Guess(NextCard(5) % 2 == 1 ? "redButton" : "blackButton");
        Assert.Equal(2 * win, cards.TotalWinCredits);
        Guess(suits[NextCard(6) - 1]);
        // A right suit quadruples it, 2 × 4 = 8 times the first win, with the suit's button at
        // index type - 1.
        Assert.Equal(8 * win, cards.TotalWinCredits);
        Assert.Equal((8 * win).ToString("n0"), GameReset.Text("winCredtisText"));
        float coins = Data.totalCoins.data;
        Assert.True(Host.Click("takeWinButton"));
        Host.Wait(1);
        Assert.True(cards == null);
        Assert.Equal(coins + 8 * win, Data.totalCoins.data);
        Assert.Equal((8 * win).ToString("n0"), GameReset.Text("totalWinCreditsText"));

        SpinUntil(() => Host.Find("MegaBetButton").Any());
        Assert.True(Host.Click("MegaBetButton"));
        coins = Data.totalCoins.data;
        // Picking the other colour misses: the pot falls to 0, the view closes after 4 s and no
        // coins are added.
        Guess(NextCard(7) % 2 == 1 ? "blackButton" : "redButton");
        Assert.Equal(0, LuckyCards.instance.TotalWinCredits);
        Host.Wait(4);
        Assert.True(LuckyCards.instance == null);
        Assert.Equal(coins, Data.totalCoins.data);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PayTableListsTheLevelsSymbolsWithTheirPaysAndCloses()
    {
        OpenLevel1();
        Assert.True(Host.Click("PayTableButton"));
        var items = PayTableView.instance.payTableItemList;
        // The pay table has one visible item per level symbol, in the level's order.
        Assert.Equal(CardData.instance.cardProbList.Select(p => p.cardType), items.Select(i => i.cardProb.cardType));
        Assert.All(items, i => Assert.True(i.gameObject.activeInHierarchy));
        // The first symbol pays 0.20 bet for three of a kind and 1.00 for five.
        Assert.Contains("3X = 0.20 BET", items[0].itemText.text);
        Assert.Contains("5X = 1.00 BET", items[0].itemText.text);
        Assert.Contains("3X = 5 FREE SPINS", items.First(i => i.cardProb.cardType == CardType.FreeSpin).itemText.text);
        Assert.True(TopUI.instance.mask.gameObject.activeSelf);
        Assert.True(Host.Click("PayTableView/closeButton"));
        Assert.True(PayTableView.instance == null);
        Assert.False(TopUI.instance.mask.gameObject.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MainMenuOpensOnceMutesForTheNextRunOpensTheShopAndTheLobbyButtonLeaves()
    {
        OpenLevel1();
        Assert.True(Host.Click("MainMenuButton"));
        Assert.True(Host.Click("MainMenuButton"));
        // A second menu click does not open a second menu.
        Assert.Single(GameReset.Live<MainMenuView>());
        Assert.Contains("soundToggle=on", GameReset.Screen());
        Assert.True(Host.Click("soundToggle"));
        Assert.True(Host.Click("musicToggle"));
        Assert.True(Sound.instances.IsSoundOff && Sound.instances.IsMusicOff);
        Assert.Equal(1, PlayerPrefs.GetInt("IsSoundOff"));
        // Both mutes are saved to PlayerPrefs as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("IsMusicOff"));
        Assert.True(Host.Click("buyCredits"));
        // Buying credits closes the menu and opens the shop.
        Assert.True(MainMenuView.instance == null);
        Assert.NotNull(ShopView.instance);

        Assert.True(Host.Click("lobbyButton"));
        Host.Wait(3);
        Assert.NotNull(LobbyView.instance);
        Assert.True(BaseLevel.instance == null);

        // The next run: a fresh engine on the same saved prefs.
        UnityHost.Reset();
        // Only the engine and the messages are cleared, not PlayerPrefs, so the new boot reads the
        // saved mutes.
        Messenger.Cleanup();
        Host.Boot(false);
        Assert.True(Sound.instances.IsSoundOff && Sound.instances.IsMusicOff);
        Assert.True(Host.Click("MainMenuButton"));
        var menu = GameReset.Live<MainMenuView>().Single();
        // The reopened menu shows both toggles off, matching the saved mutes.
        Assert.False(menu.soundToggle.isOn || menu.musicToggle.isOn);
        Assert.Empty(UnityHost.Errors);
    }
}
