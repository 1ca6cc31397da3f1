/*
 * Tests a set of smaller game parts in the test host: the power cube lottery tickets, the debug
 * panels, the mini-game and bonus views, the touch-only treasure boxes, the audio spectrum bars,
 * the gradient mesh effect, the button groups and the lifetime helpers. Each test first resets the
 * engine, the prefs and the singletons through GameReset.Run or GameReset.Boot. It then builds its
 * objects with GameReset.Make or Templates and drives them with Host clicks, taps and waits.
 * Several tests end by checking that UnityHost.Errors stayed empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Power cube tickets, the debug panels, the mini-game views, the spectrum and gradient effects.
/// </summary>
public class ExtraTests
{
    /// <summary>
    /// Points UnityHost.log at a new list so later log lines can be asserted. GameReset.Run also
    /// replaces the sink, so call this after the reset.
    /// </summary>
    private static List<string> Logs()
    {
        var lines = new List<string>();
        UnityHost.log = lines.Add;
        return lines;
    }

    [Fact]
    public void PowerCubeTicketsAreDrawnBoughtWithDiamondsSavedAndRemoved()
    {
        GameReset.Run();
        GameReset.Make<Main>();
        var cube = PowerCubeData.Instance;
        var first = cube.GetATicket();
        // The first ball must lie in 1..26, and the next five must be distinct and lie within
        // 1..69.
        Assert.InRange(first.balls[0], 1, 26);
        Assert.Equal(5, first.balls.Skip(1).Distinct().Count(b => b >= 1 && b <= 69));
        Assert.Equal(PowerCubeData.GetCurTime(), first.ticketBuyTime);

        // Six tickets are asked for, but five come back and the diamonds end at zero, so a fresh
        // save's diamonds cover exactly five.
        var bought = cube.BuyTickets(6);
        Assert.Equal(5, bought.Count);
        Assert.Equal(bought, cube.PlayerTickets);
        Assert.Equal(0, GameData.Instance.totalDiamonds.data);
        // Each drawn ticket takes the next uid, the one from GetATicket included, so the fifth
        // bought ticket has first+5.
        Assert.Equal(first.ticketUid + 5, cube.PlayerTickets.Last().ticketUid);
        var winning = cube.GetTodayWinningTicket();

        // Clearing the private static instance makes the next Instance access build a new object
        // that has to read everything back from PlayerPrefs.
        typeof(PowerCubeData).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        var read = PowerCubeData.Instance;
        // Tickets are compared as "uid:balls" strings, so the reload must keep both the uids and
        // the ball order.
        Assert.Equal(cube.PlayerTickets.Select(t => t.ticketUid + ":" + string.Join(",", t.balls)), read.PlayerTickets.Select(t => t.ticketUid + ":" + string.Join(",", t.balls)));
        Assert.Equal(winning.balls, read.GetTodayWinningTicket().balls);
        // The uid counter survives the reload. The last bought ticket had first+5 and the next
        // draw gets first+7, so one uid was used in between.
        Assert.Equal(first.ticketUid + 7, read.GetATicket().ticketUid);

        read.RemoveAPlayerTicket(read.PlayerTickets[1]);
        // Removing one of the five tickets rewrites the saved string, which CoverStringToTickets
        // parses back into four tickets.
        Assert.Equal(4, PowerCubeData.Instance.CoverStringToTickets(PlayerPrefs.GetString("PowerCubeData_TicketNumberString")).Count);
        read.ReMoveAllTicket();
        Assert.Empty(read.CoverStringToTickets(PlayerPrefs.GetString("PowerCubeData_TicketNumberString")));
    }

    [Fact]
    public void DebugPanelsSetTheSpeedOpenGamesAndViewsAndCallTheServices()
    {
        GameReset.Boot();
        // The object is built inactive so that Templates.Fill and the named child buttons are in
        // place before its Awake and OnEnable run on SetActive(true).
        RunTimeTest Panel(string bonus, string module)
        {
            var go = new GameObject("RunTimeTest");
            go.SetActive(false);
            var made = go.AddComponent<RunTimeTest>();
            Templates.Fill(made);
            Templates.Child<Button>(made.bonusTestButtons, bonus);
            Templates.Child<Button>(made.modulesButtonsParent, module);
            go.SetActive(true);
            return made;
        }
        var panel = Panel("BonusGame_JackpotTurnTable", "BoxBonusView");
        Host.Wait(0.1f);
        Host.Click("speed10AddButton");
        Host.Click("spedd1AddButton");
        // Starting from a time scale of 1, one +10 click and one +1 click give 12, and the text
        // shows two decimals.
        Assert.Equal(12f, Time.timeScale);
        Assert.Equal("12.00", panel.speedText.text);
        Host.Click("speedResetButton");
        Assert.Equal(1f, Time.timeScale);

        Assert.True(Host.Click("BonusGame_JackpotTurnTable"));
        var wheel = GameReset.Live<BonusGame_JackpotTurnTable>().FirstOrDefault();
        Assert.Equal(100f, wheel.startBet);
        Assert.Equal(3, wheel.bonusCount);
        // Opening a game destroys the panel, and Unity's == on a destroyed object gives true
        // against null.
        Assert.True(panel == null);

        panel = Panel("BonusGame_ChooseApple", "BoxBonusView");
        Host.Wait(0.1f);
        Assert.True(Host.Click("BoxBonusView"));
        Assert.NotNull(GameReset.Live<BoxBonusView>().FirstOrDefault());
        Assert.True(panel == null);

        var lines = Logs();
        var game = GameReset.Make<GameTestView>();
        Templates.Fill(game);
        Host.Wait(0.1f);
        Host.Click("speed10AddButton");
        // The time scale was reset to 1 above, so one +10 click on this view gives 11.
        Assert.Equal("11.00", game.speedText.text);

        var tester = GameReset.Make<TestButton>();
        // The Button has to be on the object before Templates.Fill so the test button can be
        // clicked by its name.
        tester.gameObject.AddComponent<Button>();
        Templates.Fill(tester);
        Host.Wait(0.1f);
        Host.Click("TestButton");
        Assert.Contains("Quick start: no room service is there", lines);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MiniGameChooseViewOpensTheChestsOrEndsTheBonusStep()
    {
        GameReset.Boot();
        Host.Click("Level1");
        Host.Wait(3);
        Host.Click("spinButton");
        Host.Wait(10);
        int ends = 0;
        // Counts BonusGameEnd steps, so the test can tell which choices end the bonus at once.
        BaseLevel.instance.AddStepListen(LevelSteps.BonusGameEnd, () => ends++);

        MiniGameChooseView.ShowView(2);
        Host.Wait(0.1f);
        Assert.True(Host.Click("classicalBonusGameButton"));
        // The classical choice ends the bonus step right away and closes the chooser.
        Assert.Equal(1, ends);
        Assert.Null(GameReset.Live<MiniGameChooseView>().FirstOrDefault());

        MiniGameChooseView.ShowView(3);
        Host.Wait(0.1f);
        Assert.True(Host.Click("quickBonusGameButton"));
        Assert.Null(GameReset.Live<MiniGameChooseView>().FirstOrDefault());
        Assert.Equal(3, GameReset.Live<QuickBonus_BaoXiang>().FirstOrDefault().maxBoxCount);
        // The quick bonus has only opened its boxes, so the end count stays at one until the boxes
        // finish.
        Assert.Equal(1, ends);

        // A box clicked after the third opens nothing and the game ends once.
        Host.Wait(0.1f);
        float coins = GameData.Instance.totalCoins.data;
        for (int i = 1; i <= 3; i++) Assert.True(Host.Click("box" + i));
        // The coins gained from the three allowed boxes are paid; the fourth click must add
        // nothing on top.
        float paid = GameData.Instance.totalCoins.data - coins;
        Assert.True(Host.Click("box4"));
        Assert.Equal(coins + paid, GameData.Instance.totalCoins.data);
        Host.Wait(6);
        // Six seconds after the last box the quick bonus sends its own BonusGameEnd, giving two in
        // all.
        Assert.Equal(2, ends);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void BoxBonusPicksABoxAndPaysItByWinTypeOnClose()
    {
        GameReset.Boot();
        var data = GameData.Instance;
        // Nine table values from 10 to 90, each with the same weight 1.
        const string def = "tableValue=10|20|30|40|50|60|70|80|90,probty=1|1|1|1|1|1|1|1|1";
        // Win type 0 pays in coins and 10 pays in diamonds, as the paid amount chosen below shows.
        foreach (int winType in new[] { 0, 10 })
        {
            var view = BoxBonusView.Show("BoxTest", def, 1, 1).SetWinType(winType);
            Host.Wait(0.1f);
            Assert.True(Host.Click("startButton"));
            Host.Wait(3.2f);
            // The picked box is the one whose position the chooser logo stopped on. Index 4, for
            // example, is the fifth box.
            int picked = Array.FindIndex(view.chooseItems, item => item.position == view.chooseLogo.transform.position);
            float coins = data.totalCoins.data;
            int diamonds = data.totalDiamonds.data;

            Assert.True(Host.Click("closeButton"));
            float paid = winType == 0 ? data.totalCoins.data - coins : data.totalDiamonds.data - diamonds;
            // Pay follows table order: index 4 pays (4+1)*10 = 50, in coins or diamonds.
            Assert.Equal((picked + 1) * 10, paid);
            Assert.True(view == null);
            Assert.False(TopUI.instance.mask.gameObject.activeSelf);
        }
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void BonusGameWheelAndApplesPayAndEndThroughGameOver()
    {
        GameReset.Boot();
        var data = GameData.Instance;
        // -1 marks that the wheel's finish callback has not fired yet.
        float ended = -1;
        var wheel = BonusGame_JackpotTurnTable.Show(50, 1, win => ended = win);
        Host.Wait(0.1f);
        float coins = data.totalCoins.data;
        Assert.True(Host.Click("spinButton"));
        Host.Wait(9.5f);
        // After 9.5 seconds the wheel is still running; the callback fires within the next second.
        Assert.Equal(-1, ended);
        Host.Wait(1f);
        Assert.Contains(wheel.resultsTexts, text => text.text == wheel.resultValue.ToString());
        // The win is the wheel's result times the bet of 50 passed to Show. A result of 4 would
        // pay 200.
        Assert.Equal(wheel.resultValue * 50, ended);
        Assert.Equal(coins + ended, data.totalCoins.data);
        Assert.True(wheel == null);

        BonusGame_ChooseApple.Show(40, 1, win => ended = win);
        Host.Wait(0.1f);
        Assert.True(Host.Click("apple1"));
        Assert.Equal(200, ended);
        // The wheel's object is destroyed, but its C# field still holds its win, so the total is
        // the wheel's pay plus the apple's 200.
        Assert.Equal(coins + wheel.totalWinCoins + 200, data.totalCoins.data);
        Assert.Null(GameReset.Live<BonusGame_ChooseApple>().FirstOrDefault());
        // Ending the apple game also hides the mini-game mask.
        Assert.False(MiniGameView.instance.mask.gameObject.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SecretTreasuresLogsOnlyATouchedNumberedBox()
    {
        GameReset.Run();
        GameReset.Make<Camera>();
        GameReset.Make<SecretTreasuresView>();
        foreach (var name in new[] { "7", "lid" })
        {
            var box = GameReset.Make<CircleCollider2D>(name);
            // Radius 20 at x = 100 and x = -100 keeps the two colliders apart, so each tap hits
            // one box only.
            box.radius = 20;
            box.transform.position = new Vector3(name == "7" ? 100 : -100, 0, 0);
        }
        var lines = Logs();
        Host.Tap("lid");
        Assert.Empty(lines);
        Host.Tap("7");
        // Tapping "lid" logs nothing, while tapping "7" logs its name.
        Assert.Equal(new[] { "7" }, lines);
    }

    [Fact]
    public void AudioSpectrueMakesItsBarsAndMovesThemOnSilenceInBothSampleTypes()
    {
        GameReset.Boot();
        var shape = GameReset.Make<AAudioShape>("bar");
        shape.spi = shape.gameObject.AddComponent<SpriteRenderer>();
        // The same checks run for every AnmSampleType value.
        foreach (AnmSampleType type in Enum.GetValues(typeof(AnmSampleType)))
        {
            var go = new GameObject("Spectrum" + type);
            // Inactive while its fields are set, so the spectrum starts with the template bar and
            // sample type already in place.
            go.SetActive(false);
            var spectrum = go.AddComponent<AudioSpectrue>();
            spectrum.aAudioShape = shape;
            spectrum.anmSampleType = type;
            go.SetActive(true);
            // With no source given, the spectrum uses the background sound's AudioSource.
            Assert.Same(Sound.instances.m_bgSound, spectrum.myAudioSource);
            Host.Wait(0.5f);

            var bars = go.GetComponentsInChildren<AAudioShape>();
            Assert.Equal(31, bars.Length);
            Assert.Equal(-16f, bars[0].transform.localPosition.x);
            // 31 bars one unit apart run from x = -16 to -16 + 30 = 14.
            Assert.Equal(14f, bars[30].transform.localPosition.x);
            // With nothing playing, every bar settles at a y scale of -2, checked to three
            // decimals.
            Assert.All(bars, bar => Assert.Equal(-2f, bar.transform.localScale.y, 3));
        }
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void GradientColoursFromBottomToTopWhileActive()
    {
        GameReset.Run();
        var gradient = GameReset.Make<Gradient>();
        gradient.topColor = new Color32(255, 0, 0, 255);
        gradient.bottomColor = new Color32(0, 0, 255, 255);
        var vh = new VertexHelper();
        // One triangle whose vertices sit at y = 10, 0 and 5: the top, the bottom and the middle.
        vh.AddUIVertexTriangleStream(new[] { 10f, 0f, 5f }.Select(y => new UIVertex { position = new Vector3(0, y, 0) }).ToList());
        var stream = new List<UIVertex>();

        gradient.enabled = false;
        gradient.ModifyMesh(vh);
        vh.GetUIVertexStream(stream);
        // While disabled, ModifyMesh leaves the colours at their default of all zeros.
        Assert.Equal(default(Color32), stream[0].color);

        gradient.enabled = true;
        gradient.ModifyMesh(vh);
        vh.GetUIVertexStream(stream);
        Assert.Equal(gradient.topColor, stream[0].color);
        Assert.Equal(gradient.bottomColor, stream[1].color);
        // The middle vertex is half way between red and blue, and half of 255 comes out as 128.
        Assert.Equal(new Color32(128, 0, 128, 255), stream[2].color);
    }

    [Fact]
    public void ButtonGroupsAndPointerButtonsCallTheirListeners()
    {
        GameReset.Run();
        var go = new GameObject("Group");
        // The three child buttons are added while the group is inactive, so it finds them when it
        // wakes.
        go.SetActive(false);
        var group = go.AddComponent<Buttons>();
        for (int i = 0; i < 3; i++)
        {
            Templates.Child<Button>(group, "b" + i);
        }
        go.SetActive(true);
        int picked = -1;
        group.AddListeners(index => picked = index);
        group.buttons[2].Press();
        // The listener gets the button's index in the group, so the third button gives 2.
        Assert.Equal(2, picked);
        group.CanClick = false;
        // CanClick and IsEnable act on separate flags: interactable and the component's enabled.
        Assert.All(group.buttons, b => Assert.False(b.interactable));
        group.IsEnable = false;
        Assert.All(group.buttons, b => Assert.False(b.enabled));

        int downs = 0;
        var down = GameReset.Make<ClickDownButton>();
        down.AddOnClickDownListener(() => downs++);
        down.AddOnClickDownListener(() => downs += 10);
        Assert.True(Host.Click("ClickDownButton"));
        // Both listeners run once on one click: 1 + 10 = 11.
        Assert.Equal(11, downs);
        down.canClick = false;
        Host.Click("ClickDownButton");
        // With canClick off, the click reaches the button but no listener runs.
        Assert.Equal(11, downs);
    }

    [Fact]
    public void LifetimeHelpersKeepDelayAndLoadEffects()
    {
        GameReset.Boot();
        var kept = GameReset.Make<DoNotDestory>();
        var lobby = LobbyView.instance;
        SceneManager.LoadScene(3);
        Host.Wait(0.1f);
        Assert.False(kept == null);
        // Loading scene 3 destroys the lobby but keeps the DoNotDestory object.
        Assert.True(lobby == null);

        int calls = 0;
        LevelTools.Instance.DelayAction(() => calls++, 1f);
        UnityHost.Step(0.9f);
        Assert.Equal(0, calls);
        UnityHost.Step(0.2f);
        // A one-second delay has not fired after 0.9 s and has fired exactly once after 1.1 s.
        Assert.Equal(1, calls);

        var effect = ResourcesMansger.Instance.LoadEffect(EffectConst.StarExplandPart, kept.transform, new Vector3(1, 2, 0));
        Assert.Same(kept.transform, effect.parent);
        Assert.Equal("StarExplandPart(Clone)", effect.name);
        // The effect is cloned under the given parent at the given local position.
        Assert.Equal(new Vector3(1, 2, 0), effect.localPosition);
        Assert.Empty(UnityHost.Errors);
    }

}
