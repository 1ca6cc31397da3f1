/*
 * Plays levels 11 to 20 through the UI host. Each test boots the game and opens a level by
 * clicking its icon. It then forces that level's chance fields so its own rule fires, plays one or
 * more rounds, and checks the board, the payout and that a new spin can start. Open hooks a
 * round-end listener that bumps the shared roundEnds counter. Round clicks spin and polls until
 * that counter moves, so Open has to run before Round. AssertPaid checks the balance against the
 * start balance minus the bet, plus the round win and any extra paid outside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Levels 11 to 20: a round from the spin button to its end with the level's own rule triggered.
/// Chance fields are set after the spin's odds step (ProbtyManager moves them every spin).
/// </summary>
public class Levels11To20Tests
{
    /// <summary>
    /// Count of round-end steps seen since Open. Open's listener writes it and Round reads it.
    /// xUnit builds a new class instance for each test, so each test starts at 0.
    /// </summary>
    private int roundEnds;

    /// <summary>
    /// Boots the game, passing testMode on, clicks the level icon and waits 3 seconds for the load.
    /// It then requires BaseLevel.instance to be exactly T and hooks the round-end counter. Level
    /// 20's icon starts locked (the lobby tests assert its lock logo is shown after boot), so it is
    /// unlocked before the click.
    /// </summary>
    private T Open<T>(int index, bool testMode = false) where T : BaseLevel
    {
        GameReset.Boot(testMode);
        if (index == 20)
        {
            Host.Find("Level20").First().GetComponent<ALevelIcon>().UnLockThisLevel();
        }
        Assert.True(Host.Click("Level" + index));
        Host.Wait(3);
        var level = Assert.IsType<T>(BaseLevel.instance);
        level.AddStepListen(LevelSteps.ARoundEnd, () => roundEnds++);
        return level;
    }

    /// <summary>Spins; then, while the reels turn, runs during; waits for the round's end, doing
    /// step at each half second.</summary>
    private void Round(Action during = null, Action step = null, float seconds = 120)
    {
        // Snapshot of the counter; the loop stops as soon as it moves past this value.
        int ends = roundEnds;
        Assert.True(Host.Click("spinButton"));
        // during runs right after the click, while the reels turn, so any change it makes applies
        // to this spin.
        during?.Invoke();
        // Polls at most seconds / 0.5 times, e.g. 240 half-second waits for the default 120. step
        // runs before each wait, and the first run happens before any wait.
        for (float t = 0; t < seconds && roundEnds == ends; t += 0.5f)
        {
            step?.Invoke();
            Host.Wait(0.5f);
        }
        // Exactly one round must have ended: zero means the wait ran out, and two means more than
        // one round finished.
        Assert.Equal(ends + 1, roundEnds);
    }

    /// <summary>
    /// Requires the level to be idle, a new spin to start from the button, and no Unity error to
    /// have been logged during the whole test.
    /// </summary>
    private static void SpinsAgain(BaseLevel level)
    {
        Assert.False(level.isSpining);
        Assert.True(Host.Click("spinButton"));
        Assert.True(level.isSpining);
        Assert.Empty(UnityHost.Errors);
    }

    private static void AssertPaid(float coins, BaseLevel level, float extra = 0)
    {
        // Compared to 2 decimal places. For example, start 1000, bet 10, round win 25 and extra 0
        // give an expected 1015.
        Assert.Equal(coins - GameData.Instance.GetCurBet() + level.aRoundWinCredits + extra, GameData.Instance.totalCoins.data, 2);
    }

    private static IEnumerable<CardType> Reel(int group)
    {
        // The three card types of one reel, rows 1 to 3, used to check whole reels at once.
        return Enumerable.Range(1, 3).Select(row => Cards.GetCardType(group, row));
    }

    [Fact]
    public void Level11WheelStopsOnTheDrawnSlotClosesAndItsResultApplies()
    {
        var level = Open<SlotLevel11>(11);
        float bet = GameData.Instance.GetCurBet();
        int draw = 0;
        // Forces the six-slot wheel at the end of the spin animation: the wheel chance becomes 1
        // and only item draw - 1 has any weight. draw is read when the listener fires, so changing
        // it inside step redirects later wheels in the same round.
        level.AddStepListen(LevelSteps.SpinAnmPlayEnd, () =>
        {
            level.turnTableProbty = 1;
            level.turnTableItemProbty = new float[6];
            level.turnTableItemProbty[draw - 1] = 1;
        });
        // Each slot gets its own round, so a slot's result is checked on a fresh board.
        for (int slot = 1; slot <= 6; slot++)
        {
            float coins = GameData.Instance.totalCoins.data;
            int wheels = 0;
            draw = slot;
            Round(step: () =>
            {
                // The free spins that slot 2 gives each turn the wheel again: they draw slot 5.
                if (Host.Click("SixTurnTableView/spinButton"))
                {
                    // The six wheel items sit 60 degrees apart, in slot order, whenever the wheel
                    // is shown.
                    var items = GameReset.Live<SixTurnTableView>().Single().items;
                    Assert.Equal(new[] { 0f, 60, 120, 180, 240, 300 }, items.Select(i => i.transform.localEulerAngles.z));
                    // Only the first wheel of slot 2's round uses slot 2; every later wheel in
                    // that round draws slot 5.
                    if (++wheels == 1 && slot == 2) draw = 5;
                }
                // Box clicks are tried every half second so any box choice the round opens gets
                // answered; what they pay is not checked.
                Host.Click("box1"); Host.Click("box2"); Host.Click("box3");
            });
            // The wheel view must be gone once the round has ended.
            Assert.Empty(Host.Find("SixTurnTableView"));
            // Per-slot results. Slot 1 leaves at least three wilds. Slot 2 turns the wheel four
            // times in all. Slot 3 gives one type along row 2 of all five reels. Slot 5 doubles
            // the spin's line win. Slot 6 pays at least five bets.
            if (slot == 1) Assert.True(Cards.instance.allCardsInGame.Count(c => c.cardType == CardType.Wild) >= 3);
            if (slot == 2) Assert.Equal(4, wheels);
            if (slot == 3) Assert.Single(Enumerable.Range(1, 5).Select(group => Cards.GetCardType(group, 2)).Distinct());
            if (slot == 5) Assert.Equal(2 * level.aSpinResult.normalWinCredits, level.aSpinWinCredits);
            if (slot == 6) Assert.True(level.aRoundWinCredits >= 5 * bet);
            // Slot 4 is left out of the balance check; every other slot must pay exactly its round
            // win.
            if (slot != 4) AssertPaid(coins, level);
        }
        SpinsAgain(level);
    }

    [Fact]
    public void Level12BigWildDropsOnItsReel()
    {
        // A plain round, with no chance forced, must still drop the big wild. The reel it lands
        // on, moveGroup, becomes wild on all three rows and the big wild card ends at world y 0.
        var level = Open<SlotLevel12>(12);
        float coins = GameData.Instance.totalCoins.data;
        Round();
        Assert.All(Reel(level.moveGroup), type => Assert.Equal(CardType.Wild, type));
        Assert.Equal(0f, level.bigWildCard.transform.position.y);
        AssertPaid(coins, level);
        SpinsAgain(level);
    }

    [Fact]
    public void Level13MaskedReelsRevealOneSharedSymbol()
    {
        var level = Open<SlotLevel13>(13);
        // The mask and shared-symbol chances are forced at the start of the spin animation. At
        // round end every in-game card shares one type and no card mask is left active.
        level.AddStepListen(LevelSteps.StartPlaySpinAnm, () =>
        {
            level.eachGroupMaskProbty = 1;
            level.groupSameProbty = 1;
        });
        Round();
        Assert.Single(Cards.instance.allCardsInGame.Select(c => c.cardType).Distinct());
        Assert.All(Cards.instance.allCardsInGame, c => Assert.False(c.GetComponent<Card13>().cardMask.activeSelf));
        SpinsAgain(level);
    }

    [Fact]
    public void Level14AttackTurnsReels2To5WildAndChecksAgain()
    {
        var level = Open<SlotLevel14>(14);
        int checks = 0;
        // Counts result checks. Two means the board is checked once as it fell and once more after
        // the attack turns reels 2 to 5 wild.
        level.AddStepListen(LevelSteps.CheckSpinResult, () => checks++);
        float coins = GameData.Instance.totalCoins.data;
        Round(() => level.allWildProbty = 1);
        Assert.Equal(2, checks);
        for (int group = 2; group <= 5; group++)
        {
            Assert.All(Reel(group), type => Assert.Equal(CardType.Wild, type));
        }
        AssertPaid(coins, level);
        SpinsAgain(level);
    }

    [Fact]
    public void Level15FreeSpinSymbolsFillEggsLockTheBetAndTheFifthGivesFreeSpins()
    {
        var level = Open<SlotLevel15>(15);
        // Free-spin progress 2 with a wild-change chance of 1: reel 1 or reel 2 must end fully
        // wild.
        level.curFreeSpinProgress = 2;
        Round(() => level.changeWildProbty = 1);
        Assert.Contains(new[] { 1, 2 }, group => Reel(group).All(type => type == CardType.Wild));

        // Progress 4 plus three free-spin cards on row 1 of reels 3 to 5 reaches the fifth egg.
        // The step records whether, at progress 5, the bet lock logo was on screen.
        level.curFreeSpinProgress = 4;
        level.maxFreeSpinTimes = 2;
        bool locked = false;
        Round(() =>
        {
            // The wild change is turned off so the placed free-spin cards stay as set.
            level.changeWildProbty = 0;
            for (int group = 3; group <= 5; group++) Cards.GetCard(group, 1).cardType = CardType.FreeSpin;
        }, () => locked |= level.curFreeSpinProgress == 5 && Host.Find("betLockLogo").Any());
        Assert.True(locked);
        // The fifth egg gives maxFreeSpinTimes (2) free spins, resets progress to 0 and removes
        // the bet lock by the round's end.
        Assert.Equal(2, level.aRoundReuslt.totalFreeSpins);
        Assert.Equal(0, level.curFreeSpinProgress);
        Assert.Empty(Host.Find("betLockLogo"));
        SpinsAgain(level);
    }

    [Fact]
    public void Level16WinningSpinPaysItsBetMultiplier()
    {
        var level = Open<SlotLevel16>(16);
        float coins = GameData.Instance.totalCoins.data;
        Round(() =>
        {
            // Row 2 of all five reels set to Type0 so the spin surely has a line win.
            for (int group = 1; group <= 5; group++) Cards.GetCard(group, 2).cardType = CardType.Type0;
        });
        Assert.InRange(level.winBet, 2, 5);
        Assert.True(level.aSpinResult.normalWinCredits > 0);
        // The round win is the line win times the drawn multiplier, e.g. 40 x 3 = 120. The win
        // text shows it formatted with "n0", i.e. thousands separators and no decimals.
        Assert.Equal(level.aSpinResult.normalWinCredits * level.winBet, level.aRoundWinCredits, 2);
        Assert.Equal(level.aRoundWinCredits.ToString("n0"), WinCreditsView.instance.totalWinCreditsText.text);
        AssertPaid(coins, level);
        SpinsAgain(level);
    }

    [Fact]
    public void Level17MidSymbolsTurnWildAndInFreeSpinsTheChosenTypeStaysWild()
    {
        var level = Open<SlotLevel17>(17);
        Round(() =>
        {
            // Wild change forced to 1, and card (1,1) set to Win1, which must end as Wild.
            level.changeToWildProbty = 1;
            Cards.GetCard(1, 1).cardType = CardType.Win1;
        });
        Assert.Equal(CardType.Wild, Cards.GetCardType(1, 1));
        // No card type strictly between Type5 and Wild may remain; this relies on the order of the
        // CardType enum.
        Assert.DoesNotContain(Cards.instance.allCardsInGame, c => c.cardType > CardType.Type5 && c.cardType < CardType.Wild);

        var stayed = new HashSet<Card17>();
        bool kept = true;
        // At each free-spin result check, every card already seen staying wild must still be wild,
        // and no card may show the chosen type. Cards flagged isWildStay are added only after the
        // checks, so each spin's stayers are tested from the next spin on.
        level.AddStepListen(LevelSteps.CheckSpinResult, () =>
        {
            if (!level.isFreeSpining) return;
            kept &= stayed.All(c => c.myCard.cardType == CardType.Wild);
            kept &= !Cards.instance.allCardsInGame.Any(c => c.cardType == level.freeSpinChangeWildType);
            stayed.UnionWith(level.allCardsDic.Values.Where(c => c.isWildStay));
        });
        Round(() =>
        {
            // Three free-spin cards on row 1 of reels 1 to 3 start the free spins; the step clicks
            // the combo view's ok button whenever it is shown.
            for (int group = 1; group <= 3; group++) Cards.GetCard(group, 1).cardType = CardType.FreeSpin;
        }, () => Host.Click("FreeSpinComboAnmView/okButton"));
        Assert.True(kept);
        Assert.NotEmpty(stayed);
        Round();
        // After a further plain round, no card keeps the stay-wild flag.
        Assert.DoesNotContain(level.allCardsDic.Values, c => c.isWildStay);
        SpinsAgain(level);
    }

    [Fact]
    public void Level18ChampionCardPaysTheTeamAndSixPointsShowTheWinForm()
    {
        var level = Open<SlotLevel18>(18);
        float bet = GameData.Instance.GetCurBet();
        // Team 1 starts one point below six, so one champion card is enough to reach six.
        level.team1Point = 5;
        level.team2Point = 1;
        level.AddStepListen(LevelSteps.StartPlaySpinAnm, () => level.champCardProbty = 0);
        float coins = GameData.Instance.totalCoins.data;
        bool form = false;
        Round(() => Cards.GetCard(1, 1).cardType = CardType.LevelSpecailGame, () =>
        {
            // Recorded when the win form shows with winCoins of 3 bets and team 1 at 6 points; the
            // collect button is clicked every step.
            form |= level.champUI.champWinForm.activeSelf && level.winCoins == 3 * bet && level.team1Point == 6;
            Host.Click("winCollectButton");
        });
        Assert.True(form);
        Assert.Equal(CardType.Wild, Cards.GetCardType(1, 1));
        // After the form, both teams stand at 3 points, team 1's coins are 0, and the 3 bets count
        // as extra on top of the round win.
        Assert.Equal(new[] { 3, 3 }, new[] { level.team1Point, level.team2Point });
        Assert.Equal(0, level.team1Coins);
        AssertPaid(coins, level, 3 * bet);
        SpinsAgain(level);
    }

    [Fact]
    public void Level19ReelOfOneSymbolTurnsWildAndStaysInFreeSpins()
    {
        var level = Open<Level19>(19);
        int spins = 0;
        // Same-symbol reels are forced only on the first two spin starts: spins++ < 2 is true for
        // 0 and 1, then false. spins thus counts every spin start of the round.
        level.AddStepListen(LevelSteps.StartPlaySpinAnm, () => level.eachGroupSameProbty = spins++ < 2 ? 1 : 0);
        Round(() =>
        {
            // Reel 1 filled with free-spin cards starts the free spins.
            for (int row = 1; row <= 3; row++) Cards.GetCard(1, row).cardType = CardType.FreeSpin;
        });
        // One base spin plus each free spin, e.g. 1 + 5 = 6 spin starts for 5 free spins.
        Assert.Equal(1 + level.aRoundReuslt.totalFreeSpins, spins);
        for (int group = 2; group <= 5; group++)
        {
            // Reels 2 to 5 are all wild at the end of the free spins.
            Assert.All(Reel(group), type => Assert.Equal(CardType.Wild, type));
        }
        SpinsAgain(level);
    }

    [Fact]
    public void Level20BallsKickCardsWildAShotRespinsAndBonusOpensTheFootballGame()
    {
        var level = Open<SlotLevel20>(20);
        int respins = 0, spins = 0;
        level.AddStepListen(LevelSteps.ASpinStart, () => spins++);
        // The shot chance is 1 only after the first spin end (respins++ == 0), so exactly one
        // respin follows and spins ends at 2.
        level.AddStepListen(LevelSteps.ASpinEnd, () => level.shotBallProbty = respins++ == 0 ? 1 : 0);
        float coins = GameData.Instance.totalCoins.data;
        float won = 0;
        Round(() =>
        {
            // Ball chances are forced and three bonus cards go on row 1 of reels 1 to 3 to open
            // the football game.
            level.hasSetBallProbty = 1;
            level.setBallProbty = 1;
            for (int group = 1; group <= 3; group++) Cards.GetCard(group, 1).cardType = CardType.Bonus;
        }, () =>
        {
            // When the football game shows, coins are recorded, balls 0 to 15 are kicked until a
            // click fails, and bet0 is picked. won is the balance change over the game.
            if (Host.Find("ball0").Any())
            {
                won = GameData.Instance.totalCoins.data;
                for (int i = 0; i < 16 && Host.Click("ball" + i); i++) Host.Wait(1.2f);
                Host.Click("bet0");
                Host.Wait(4);
                won = GameData.Instance.totalCoins.data - won;
            }
        });
        Assert.Equal(2, spins);
        // The football game pays at least 3 bets, and that pay comes on top of the round win.
        Assert.True(won >= 3 * GameData.Instance.GetCurBet());
        AssertPaid(coins, level, won);
        SpinsAgain(level);
    }

    [Fact]
    public void Level20BonusInTestModePaysThirtyTimesTheBet()
    {
        var level = Open<SlotLevel20>(20, true);
        // No respin in this test; test mode pays the bonus without any clicks.
        level.AddStepListen(LevelSteps.ASpinEnd, () => level.shotBallProbty = 0);
        float coins = GameData.Instance.totalCoins.data;
        Round(() =>
        {
            for (int group = 1; group <= 3; group++) Cards.GetCard(group, 1).cardType = CardType.Bonus;
        });
        AssertPaid(coins, level, 30 * GameData.Instance.GetCurBet());
        SpinsAgain(level);
    }
}
