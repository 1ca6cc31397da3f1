/*
 * Plays levels 1 to 10 through the UI host, checking each level's own rule over a whole round.
 * Open edits the level prefab loaded from Resources before the icon click opens the level, so a
 * test can raise chances or fix symbol pools. Helpers subscribe to level steps on the Messenger,
 * read the board, and recompute the line win. The tests compare what each step or win message
 * shows against that recount. Some tests check pays at the moment the level broadcasts
 * aSpinWinCreditsMessage, so LineWin reads the board as it stands at that message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Levels 1 to 10: each level's own rule through a whole round, from its icon and the spin button.
/// </summary>
public class Levels1To10Tests
{
    /// <summary>Boots, lets the level's prefab be changed, opens it; a return above the target
    /// makes the odds lower the level's chances a little each spin rather than cap them.</summary>
    private static T Open<T>(int index, Action<T, CardData> change = null, bool testMode = false) where T : BaseLevel
    {
        GameReset.Boot(testMode);
        // Prefab path, e.g. index 3 gives "Level/Level3/Level3"; the edits are made on the loaded
        // prefab before the click.
        var prefab = Resources.Load<GameObject>("Level/Level" + index + "/Level" + index);
        // The change gets the prefab's T component and the first CardData under it, inactive
        // objects included.
        change?.Invoke(prefab.GetComponent<T>(), prefab.GetComponentInChildren<CardData>(true));
        Assert.True(Host.Click("Level" + index));
        Host.Wait(3);
        // Set once the level is open, after boot and load.
        GameData.Instance.totalWinCoins.data = 1e9f;
        return Assert.IsType<T>(BaseLevel.instance);
    }

    /// <summary>A symbol's pool count, kept there by the odds.</summary>
    private static ACardProb Pool(CardData data, CardType type, int count)
    {
        // First pool entry of that type under the CardData; First throws if the prefab has none.
        var prob = data.GetComponentsInChildren<ACardProb>(true).First(p => p.cardType == type);
        // Count, minimum and maximum are made equal, so the odds cannot move the count away from
        // count.
        prob.cardNumInPool = prob.minNumInPool = prob.maxNumInPool = count;
        return prob;
    }

    /// <summary>Free spins on three or more free-spin cards, two of them, none in the free spins.</summary>
    private static void FreeSpins(CardData data)
    {
        var prob = Pool(data, CardType.FreeSpin, 300);
        prob.freeSpinProbty = 0;
        // The six values: 0 for the first three entries and 2 for the last three.
        prob.cardValues = new float[] { 0, 0, 0, 2, 2, 2 };
    }

    private static void Round()
    {
        Assert.True(Host.Click("spinButton"));
        RoundEnd();
    }

    private static void RoundEnd()
    {
        // Up to 240 half-second waits; the level must then be idle.
        for (float t = 0; t < 120 && BaseLevel.instance.isSpining; t += 0.5f) Host.Wait(0.5f);
        Assert.False(BaseLevel.instance.isSpining);
    }

    /// <summary>The spin button works again and nothing went wrong.</summary>
    private static void SpinsAgain()
    {
        // A click must start a new spin, and no Unity error may have been logged up to this point.
        Assert.True(Host.Click("spinButton"));
        Assert.True(BaseLevel.instance.isSpining);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>Calls then each time the level sends the step.</summary>
    private static void On(LevelSteps step, Action then)
    {
        // The message name is "LevelSteps_" plus the enum name, e.g. "LevelSteps_CheckSpinResult".
        // The listener stays subscribed for the rest of the test.
        Messenger.AddListener("LevelSteps_" + step, () => then());
    }

    private static CardType Type(int group, int row)
    {
        return Cards.GetCardType(group, row);
    }

    /// <summary>The in-game cards' symbols.</summary>
    private static List<CardType> Board()
    {
        return Cards.instance.allCardsInGame.Select(c => c.cardType).ToList();
    }

    /// <summary>"W" for each reel wild from row 1 to 3, else "-".</summary>
    private static string WildReels()
    {
        // For example, wild reels 2 to 4 give "-WWW-".
        return string.Concat(Enumerable.Range(1, 5).Select(g => Enumerable.Range(1, 3).All(r => Type(g, r) == CardType.Wild) ? "W" : "-"));
    }

    /// <summary>The reels 1 to 5 whose card in the row is wild.</summary>
    private static List<int> RowWilds(int row)
    {
        // For example, wilds on reels 2 and 4 of the row give [2, 4].
        return Enumerable.Range(1, 5).Where(g => Type(g, row) == CardType.Wild).ToList();
    }

    /// <summary>The spin's line win as the board stands now.</summary>
    private static float LineWin()
    {
        // A new SpinResult is computed from the current board, apart from the level's own result.
        // CheckResult runs before CountWinCredits.
        var result = new SpinResult();
        result.CheckResult();
        result.CountWinCredits();
        return result.normalWinCredits;
    }

    [Fact]
    public void Level1TwoWildsInARowTurnTheCardsBetweenWildBeforeTheCheck()
    {
        // A chance of 10 makes the double-wild rule fire on every row.
        var level = Open<SlotLevel1>(1, (l, d) => l.eachRowDoubleWildProbty = 10);
        var shifts = new List<float>();
        On(LevelSteps.CheckSpinResult, () =>
        {
            // The first wild of a filled row was brought forward once, by 11.
            for (int row = 1; row <= 3; row++)
            {
                var wilds = RowWilds(row);
                var first = Cards.GetCard(wilds.First(), row);
                // A row counts as filled when its outer wilds are at least two reels apart. For
                // such a row, the first wild's z offset from its start position is recorded.
                if (wilds.Last() - wilds.First() >= 2) shifts.Add(first.transform.localPosition.z - first.startPos.z);
            }
        });
        Round();
        int filled = 0;
        for (int row = 1; row <= 3; row++)
        {
            var wilds = RowWilds(row);
            Assert.NotEmpty(wilds);
            // Every reel between a row's first and last wild is wild too.
            Assert.All(Enumerable.Range(wilds.First(), wilds.Last() - wilds.First() + 1), g => Assert.Equal(CardType.Wild, Type(g, row)));
            if (wilds.Last() - wilds.First() >= 2) filled++;
        }
        Assert.True(filled > 0);
        // One -11 shift for each filled row, e.g. two filled rows give [-11, -11].
        Assert.Equal(Enumerable.Repeat(-11f, filled), shifts);
        // The spin pays exactly the line win of the board after the filling.
        Assert.Equal(LineWin(), level.aSpinWinCredits);
        SpinsAgain();
    }

    [Fact]
    public void Level2WildsStayUnderTheirMaskThroughTheFreeSpinsAndReel1ShowsNone()
    {
        // Free spins come from the pool set up by FreeSpins, and 40 wilds in the pool make wilds
        // likely.
        Open<SlotLevel2>(2, (l, d) => { FreeSpins(d); Pool(d, CardType.Wild, 40); });
        var freeSpinWilds = new List<List<ACard>>();
        bool reel1Wild = false;
        On(LevelSteps.CheckSpinResult, () =>
        {
            // Reel 1 is read from row 0 to row 3, and no wild may appear there at any check.
            reel1Wild |= Enumerable.Range(0, 4).Any(r => Type(1, r) == CardType.Wild);
            // Collects the wild cards of each free-spin check.
            if (BaseLevel.instance.isFreeSpining) freeSpinWilds.Add(Cards.GetCardNumInGame(CardType.Wild));
        });
        Round();
        Assert.Equal(2, freeSpinWilds.Count);
        Assert.NotEmpty(freeSpinWilds[0]);
        // Every wild of the first free spin is still among the wilds of the second.
        Assert.Empty(freeSpinWilds[0].Except(freeSpinWilds[1]));
        Assert.All(freeSpinWilds[1], c => Assert.True(c.GetComponent<Card02>().wildMask.activeSelf));
        Assert.False(reel1Wild);

        SpinsAgain();
        // After the next spin starts, no card keeps its stay flag. The masks of the last free
        // spin's wilds compare equal to null, as destroyed Unity objects do.
        Assert.All(Cards.instance.allCardsInGame, c => Assert.False(c.GetComponent<Card02>().isStayInWild));
        Assert.All(freeSpinWilds[1], c => Assert.True(c.GetComponent<Card02>().wildMask == null));
    }

    [Fact]
    public void Level3EachWinDropsNewCardsAndTheNextWinOfTheCascadePaysTwiceAsMuch()
    {
        // 300 Type0 cards in the pool make a chain of wins likely.
        var level = Open<SlotLevel3>(3, (l, d) => Pool(d, CardType.Type0, 300));
        var pays = new List<(float line, float bet, float paid)>();
        // Each win message records the recounted line win, the level's bonusBet and the spin's
        // pay.
        Messenger.AddListener(BaseLevel.aSpinWinCreditsMessage, () => pays.Add((LineWin(), level.bonusBet, level.aSpinWinCredits)));
        Round();
        Assert.True(pays.Count >= 2);
        for (int k = 0; k < pays.Count; k++)
        {
            // The k-th pay of the chain has a multiplier of 2^k: 1, 2, 4 and so on.
            Assert.Equal(Math.Pow(2, k), pays[k].bet);
            Assert.Equal(pays[k].line * pays[k].bet, pays[k].paid);
            // Every pay but the last has a line win, and the last has none; the chain ends on a
            // drop that does not win.
            Assert.Equal(k < pays.Count - 1, pays[k].line > 0);
        }
        // The round win is the sum of the chain's pays, and bonusBet is back to 1 afterwards.
        Assert.Equal(pays.Sum(p => p.paid), level.aRoundWinCredits);
        Assert.Equal(1, level.bonusBet);
        // All cards are back at their start positions after the drops.
        Assert.All(Cards.instance.allCardsInGame, c => Assert.Equal(c.startPos, c.transform.localPosition));
        SpinsAgain();
    }

    [Fact]
    public void Level4ReelsTwoToFourTurnWildInTheFreeSpinsAndStayWildUntilTheyEnd()
    {
        var level = Open<SlotLevel4>(4, (l, d) => { FreeSpins(d); l.freeSpinWildProbty = 10; });
        var wildReels = new List<string>();
        // Records which reels are wild at each free-spin check.
        On(LevelSteps.CheckSpinResult, () => { if (level.isFreeSpining) wildReels.Add(WildReels()); });
        Round();
        // Two free spins, both with reels 2 to 4 wild.
        Assert.Equal(new[] { "-WWW-", "-WWW-" }, wildReels);
        Assert.All(level.wildGroups, o => Assert.True(o.activeSelf));
        Assert.All(level.wildGroups, o => Assert.Equal(0, o.GetComponent<_2dxFX_DestroyedFX>().Destroyed));

        SpinsAgain();
        Host.Wait(1.5f);
        // 1.5 seconds into the next spin, the wild overlays are hidden and no reel is marked as
        // set.
        Assert.All(level.wildGroups, o => Assert.False(o.activeSelf));
        Assert.DoesNotContain(level.cardGroups, g => g.isSeted);
    }

    [Fact]
    public void Level5AWildTurnsItsReelWildAndRespinsWhileNewWildReelsComeWithTheLevelsBonusChest()
    {
        // The first reel surely turns wild; a sub rate of 0 then leaves the other reels of that spin
        // as they fell.
        var level = Open<SlotLevel5>(5, (l, d) => { l.wildProbtyEachGroup = 1.01f; l.wildProbtySubRate = 0; Pool(d, CardType.Bonus, 150); Pool(d, CardType.FreeSpin, 0); });
        var wildReels = new List<string>();
        var specials = new List<bool>();
        // Records, at each spin animation start, whether any card on the reels is a bonus or
        // free-spin card.
        On(LevelSteps.StartPlaySpinAnm, () => specials.Add(Cards.instance.allCards.Any(c => c.cardType == CardType.Bonus || c.cardType == CardType.FreeSpin)));
        On(LevelSteps.CheckSpinResult, () => wildReels.Add(WildReels()));
        Assert.True(Host.Click("spinButton"));
        QuickBonus_BaoXiang chest = null;
        // Polls up to 60 times for the gold box; the half-second wait sits in the loop's
        // increment, so it runs after each miss.
        for (int t = 0; t < 60 && chest == null; t++, Host.Wait(0.5f)) chest = Host.Find("BonusGame_GoldBox").FirstOrDefault()?.GetComponent<QuickBonus_BaoXiang>();
        Assert.NotNull(chest);
        Host.Wait(0.5f);
        // Every box image uses the level's bonus sprite.
        Assert.All(chest.boxs.GetComponentsInChildren<UnityEngine.UI.Image>(), i => Assert.Same(level.bonusSprite, i.sprite));
        // Opens each box so the chest ends and the round can go on.
        for (int i = 1; i <= InGameViews.BoxCount; i++) Host.Click("box" + i);
        RoundEnd();

        Assert.True(wildReels.Count >= 2);
        // The first check has reel 1 wild but not all five reels wild.
        Assert.Equal('W', wildReels[0][0]);
        Assert.NotEqual("WWWWW", wildReels[0]);
        for (int k = 1; k < wildReels.Count; k++)
        {
            // A reel that was wild stays wild at the next check.
            Assert.All(Enumerable.Range(0, 5), g => Assert.True(wildReels[k - 1][g] == '-' || wildReels[k][g] == 'W'));
            // Every respin except the last adds at least one wild reel.
            Assert.True(k == wildReels.Count - 1 || wildReels[k] != wildReels[k - 1]);
            // Only the first spin may show bonus or free-spin cards; respins never do.
            Assert.False(specials[k]);
        }
        Assert.True(specials[0]);
        // The chain ends when a respin adds no wild reel or all five are wild, e.g. "W----",
        // "W-W--", "W-W--".
        Assert.True(wildReels[^1] == wildReels[^2] || wildReels[^1] == "WWWWW");
        SpinsAgain();
    }

    [Fact]
    public void Level6AWildLineWinsAMultiplierShownBeforeThePayAndFreeSpinsOpenTheChooser()
    {
        var level = Open<SlotLevel6>(6, (l, d) => { l.wildBetProbty = 10; FreeSpins(d); Pool(d, CardType.Type0, 200); Pool(d, CardType.Wild, 40); });
        float checkedAt = 0;
        var pays = new List<(bool free, string shown, bool linesBet, float paid, float line, float after)>();
        // Time of the last result check, used to measure how long before the pay the multiplier
        // was shown.
        On(LevelSteps.CheckSpinResult, () => checkedAt = Time.time);
        Messenger.AddListener(BaseLevel.aSpinWinCreditsMessage, () =>
        {
            // "X1" when no multiplier animation is showing.
            string shown = level.wildBetAnm.activeSelf ? level.curWildBetText.text : "X1";
            // Lines containing a wild must carry the shown multiplier and all other lines must
            // carry X1; the comparison is made as text, e.g. "X30".
            bool linesBet = level.aSpinResult.winningLines.All(l => "X" + l.lineValueBet == (l.IsContainTypeInWinLine(CardType.Wild) ? shown : "X1"));
            pays.Add((level.isFreeSpining, shown, linesBet, level.aSpinWinCredits, LineWin(), Time.time - checkedAt));
        });
        Assert.True(Host.Click("spinButton"));
        // 12 seconds for the base spin to end and the free-spin chooser to open.
        Host.Wait(12);
        var chooser = Host.Find("FreeSpinChooseForm").Single().GetComponent<SlotLevel6FSChoose>();
        // The six chooser buttons, in order.
        Assert.Equal(new[] { "100", "50", "20", "10", "5", "30" }, chooser.chooseButtonsParent.GetComponentsInChildren<UnityEngine.UI.Button>().Select(b => b.name));
        // Choosing 50 gives 6 free spins with wild multipliers 30 and 50.
        Assert.True(Host.Click("50"));
        Assert.Equal(6, level.aRoundReuslt.totalFreeSpins);
        Assert.Equal(new[] { 30, 50 }, level.wildBets);
        RoundEnd();

        Assert.Equal(6, pays.Count(p => p.free));
        Assert.All(pays, p => Assert.True(p.linesBet));
        var boosted = pays.Where(p => p.shown != "X1").ToList();
        // At least one free spin paid a multiplier of 30 or 50.
        Assert.Contains(boosted, p => p.free && (p.shown == "X30" || p.shown == "X50"));
        // Multiplied pays exceed the line win and come at least one second after the check.
        Assert.All(boosted, p => Assert.True(p.paid > p.line && p.after >= 1));
        Assert.All(pays.Except(boosted), p => Assert.Equal(p.line, p.paid));
        // When the round ends, the level's multipliers are again the same list object as its
        // defaults.
        Assert.Same(level.defwildBets, level.wildBets);
        Assert.Empty(Host.Find("FreeSpinChooseForm"));
        Assert.Empty(GameReset.Live<FreeSpinAnmView>());
        SpinsAgain();
    }

    [Fact]
    public void Level6TestModeTakesTheChoosersFirstButton()
    {
        var level = Open<SlotLevel6>(6, (l, d) => FreeSpins(d), testMode: true);
        Assert.True(Host.Click("spinButton"));
        Host.Wait(12);
        // Test mode takes the first button, 100, which gives 3 free spins.
        Assert.Equal(new[] { 100 }, level.wildBets);
        Assert.Equal(3, level.aRoundReuslt.totalFreeSpins);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void Level7CardsMayTurnWildAfterTheReelsStopAndItsChanceStaysWithinItsBounds()
    {
        var level = Open<SlotLevel7>(7, (l, d) => { l.toBeWildProbty = 10; });
        List<CardType> stopped = null, checkedBoard = null;
        // Board as the reels stop, and the board at the result check, compared index by index
        // afterwards.
        On(LevelSteps.StartPlaySpinAnm, () => stopped = Board());
        On(LevelSteps.CheckSpinResult, () => checkedBoard = Board());
        Round();
        var changed = Enumerable.Range(0, stopped.Count).Where(i => stopped[i] != checkedBoard[i]).ToList();
        Assert.NotEmpty(changed);
        // Any card that changed between the two boards became wild.
        Assert.All(changed, i => Assert.Equal(CardType.Wild, checkedBoard[i]));
        Assert.Equal(LineWin(), level.aSpinWinCredits);
        // Still above 1 after the round.
        Assert.True(level.toBeWildProbty > 1);

        // Adding from above 1 gives exactly 0.25.
        level.AddWinProbty();
        Assert.Equal(0.25f, level.toBeWildProbty);
        level.toBeWildProbty = 0.07f;
        level.SubWinProbty();
        // Subtracting from 0.07 gives 0.05.
        Assert.Equal(0.05f, level.toBeWildProbty);
        SpinsAgain();
    }

    [Fact]
    public void Level8FrozenWildsStayAndRaiseTheMultiplierTwiceFrozenOnesCatchFire()
    {
        // A fire chance of -10 keeps fire off while freezing is forced.
        var level = Open<SlotLevel8>(8, (l, d) => { l.fireProbty = -10; l.frozenProbty = 10; l.wildProbty = 0.3f; });
        var pays = new List<(float line, float bets, float paid)>();
        // Each win message records the line win, the sum of winBet over the wild cards, and the
        // spin's pay.
        Messenger.AddListener(BaseLevel.aSpinWinCreditsMessage, () => pays.Add((LineWin(), level.allCard8Dic.Where(p => p.Key.cardType == CardType.Wild).Sum(p => p.Value.winBet), level.aSpinWinCredits)));
        Round();
        var frozen = level.allCard8Dic.Values.Where(c => c.isBeFrozen).ToList();
        Assert.NotEmpty(frozen);
        // After the first round, frozen wilds have a multiplier of 1 and carry the frozen
        // animation as a child.
        Assert.All(frozen, c => Assert.Equal(1, c.winBet));
        Assert.All(frozen, c => Assert.Same(c.transform, c.frozenAnm.transform.parent));

        Round();
        // Frozen wilds stay wild through the next round, and their multiplier rises to 2.
        Assert.All(frozen, c => Assert.Equal(CardType.Wild, c.myCard.cardType));
        Assert.All(frozen, c => Assert.Equal(2, c.winBet));

        level.fireProbty = 10;
        // Fire is forced and the return is set to 0, the opposite of the 1e9 set in Open.
        GameData.Instance.totalWinCoins.data = 0;
        Round();
        // Twice-frozen wilds are now on fire, no longer frozen, with a multiplier from 1 to 3 and
        // the fire animation as a child.
        Assert.All(frozen, c => Assert.True(c.isBeFIre && !c.isBeFrozen && c.winBet >= 1 && c.winBet <= 3));
        Assert.All(frozen, c => Assert.Same(c.transform, c.fireAnm.transform.parent));
        // Every pay is the line win times (1 + the sum of the wild multipliers), e.g. 10 x (1 + 1
        // + 2) = 40.
        Assert.All(pays, p => Assert.Equal(p.line * (1 + p.bets), p.paid));
        Assert.Contains(pays, p => p.paid > p.line);
        SpinsAgain();
    }

    [Fact]
    public void Level9RandomWildsCarryABetAndTheWinAddsTheWinTimesThisSpinsBets()
    {
        var level = Open<SlotLevel9>(9, (l, d) => { l.wildProbty = 0.3f; Pool(d, CardType.Type0, 200); });
        var pays = new List<(bool wild, float line, float bets, float total, float paid)>();
        Messenger.AddListener(BaseLevel.aSpinWinCreditsMessage, () =>
        {
            // Cards carrying a wild multiplier at the time of the pay.
            var bets = Cards.instance.allCardsInGame.Select(c => c.GetComponent<Card9>()).Where(c => c.curWildBet > 0).ToList();
            // All multiplied cards must be wild with a multiplier of at most 4.
            pays.Add((bets.All(c => c.myCard.cardType == CardType.Wild && c.curWildBet <= 4), LineWin(), bets.Sum(c => c.curWildBet), level.curTotalWildBet, level.aSpinWinCredits));
        });
        Round();
        Round();
        // Extra time so the second round's pay message arrives.
        Host.Wait(10);
        Assert.Equal(2, pays.Count);
        // Each pay has a multiplier sum above 0 that equals the level's total, and pays the line
        // win times (1 + that sum).
        Assert.All(pays, p => Assert.True(p.wild && p.bets > 0 && p.total == p.bets && p.paid == p.line * (1 + p.bets)));
        Assert.Contains(pays, p => p.paid > 0);
        Assert.Equal(pays[1].paid, level.aRoundWinCredits);
        // Cards with a multiplier still show their multiplier animation.
        Assert.All(Cards.instance.allCardsInGame.Where(c => c.GetComponent<Card9>().curWildBet > 0), c => Assert.True(c.cardAnms["WildBetAnm"].activeSelf));
        SpinsAgain();
    }

    [Fact]
    public void Level10GiftCardsShowGiftsAndOpeningOnePaysAndTheRoundGoesOn()
    {
        // The mini game is forced, and each card has a 0.3 gift chance.
        var level = Open<SlotLevel10>(10, (l, d) => { l.miniGameProbty = 10; l.eachCardGiftProbty = 0.3f; });
        List<CardType> board = null;
        On(LevelSteps.StartPlaySpinAnm, () => board = Board());
        Assert.True(Host.Click("spinButton"));
        Host.Wait(8);
        Assert.Contains(CardType.LevelSpecailGame, board);
        Assert.Equal(15, level.giftParent.childCount);
        var gift = Host.Find("aGift").First().GetComponent<ALevel10Gift>();
        var data = GameData.Instance;
        // Coins, diamonds and next free spins are recorded before the gift is opened.
        float coins = data.totalCoins.data, diamonds = data.totalDiamonds.data, spins = level.aRoundReuslt.nextFreeSpinTimes;
        level.miniGameProbty = 0;
        Assert.True(Host.Click("aGift/btn"));
        // Exactly one of the three grows by the gift's amount: type 0 adds credits, type 1
        // diamonds, type 2 free spins.
        Assert.Equal(coins + (gift.giftType == 0 ? gift.creditsBonus : 0), data.totalCoins.data);
        Assert.Equal(diamonds + (gift.giftType == 1 ? gift.diamondBonus : 0), data.totalDiamonds.data);
        Assert.Equal(spins + (gift.giftType == 2 ? gift.freeSpinTimes : 0), level.aRoundReuslt.nextFreeSpinTimes);
        Assert.True(gift.tips.gameObject.activeSelf);
        // The gift can be opened only once; a second click fails.
        Assert.False(Host.Click("aGift/btn"));
        RoundEnd();
        // The gifts are removed by the round's end.
        Assert.Equal(0, level.giftParent.childCount);
        SpinsAgain();
    }
}
