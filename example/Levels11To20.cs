using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the level prefabs 11 to 20 hold beyond the common reels, symbols, lines and jackpot.
/// </summary>
public static class Levels11To20
{
    public static void Apply(int index, BaseLevel level)
    {
        var data = level.transform.Find("CardData").GetComponent<CardData>();
        switch (index)
        {
            case 11:
                TurnTable();
                break;
            case 12:
                var level12 = (SlotLevel12)level;
                level12.wildCard = Templates.Child<ACard>(level, "wildCard");
                Templates.Add<SpriteRenderer>(level12.wildCard.gameObject);
                level12.moveGroup = 3;
                break;
            case 15:
                Level15((SlotLevel15)level, data);
                break;
            case 17:
                var level17 = (SlotLevel17)level;
                level17.changeWildAnm = Templates.Child(level, "changeWildAnm");
                Templates.Child<SpriteRenderer>(level17.changeWildAnm.transform, "type");
                LevelPrefabs.Symbol(data, CardType.Win1, false, 20, 0, 0, 0, 1.5f, 3.75f, 7.5f);
                LevelPrefabs.Symbol(data, CardType.Win2, false, 20, 0, 0, 0, 1.5f, 3.75f, 7.5f);
                break;
            case 18:
                LevelPrefabs.Symbol(data, CardType.LevelSpecailGame, true, 0);
                LevelPrefabs.Symbol(data, CardType.LevelSpecailGame2, true, 0);
                ChampUI((SlotLevel18)level);
                break;
            case 20:
                var level20 = (SlotLevel20)level;
                level20.aSetBall = Templates.Child<TrailRenderer>(level, "aSetBall").gameObject;
                level20.aSetBall.SetActive(false);
                ChooseFootBall();
                break;
        }
    }

    /// <summary>The six-slot wheel: the turntable its Start finds and its six slots.</summary>
    private static void TurnTable()
    {
        var view = Resources.Load<SixTurnTableView>(SixTurnTableView.viewPath);
        view.turntableTrans = Templates.Child<Transform>(view, "turntable");
        view.items = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            view.items[i] = Templates.Child(view.turntableTrans, "item" + (i + 1));
        }
    }

    /// <summary>Five eggs, each in its own box that dips when its reel turns wild; three FreeSpin
    /// symbols fill an egg instead of giving free spins, and none come in free spins.</summary>
    private static void Level15(SlotLevel15 level, CardData data)
    {
        for (int i = 1; i <= 5; i++)
        {
            var box = Templates.Child<Transform>(level, "eggBox" + i);
            level.eggs.Add(Templates.Child<SpriteRenderer>(box, "egg" + i).gameObject);
        }
        var freeSpin = data.transform.Find("FreeSpin").GetComponent<ACardProb>();
        freeSpin.cardValues = new float[6];
        freeSpin.freeSpinProbty = 0;
    }

    /// <summary>The team board: seven point marks and the win form with its collect button.</summary>
    private static void ChampUI(SlotLevel18 level)
    {
        var ui = Templates.Child<SlotLevel18UI>(level, "champUI");
        level.champUI = ui;
        ui.champWinForm = Templates.Child(ui, "champWinForm");
        ui.winCoinsText = Templates.Child<Text>(ui.champWinForm.transform, "winCoinsText");
        ui.winCollectButton = Templates.Child<Button>(ui.champWinForm.transform, "winCollectButton");
        ui.blueTeamWinTip = Templates.Child(ui.champWinForm.transform, "blueTeamWinTip");
        ui.greenTeamWinTip = Templates.Child(ui.champWinForm.transform, "greenTeamWinTip");
        ui.champWinForm.SetActive(false);
        Templates.Fill(ui);
        for (int i = 0; i <= 6; i++)
        {
            ui.pointsTransform.Add(Templates.Child<Transform>(ui.pointsTarnsParent, "point" + i));
        }
    }

    /// <summary>The football game: 16 balls to shoot at three goal and three miss doors, then
    /// three multiplier buttons (each with its fire), then the end panel.</summary>
    private static void ChooseFootBall()
    {
        var game = Resources.Load<MiniGame_ChooseFootBall>(MiniGame_ChooseFootBall.viewPath);
        game.valueButtons.transform.SetParent(game.valueChooseView, false);
        game.betButtons.transform.SetParent(game.betChooseView, false);
        game.endTotalWins.transform.SetParent(game.gameEndView, false);
        game.gameEndView.gameObject.SetActive(false);
        game.flyText.gameObject.SetActive(false);
        game.successLogo.SetActive(false);
        game.failLogo.SetActive(false);
        game.failDoors = new List<Transform>();
        game.successDoors = new List<Transform>();
        for (int i = 0; i < 16; i++)
        {
            Templates.Child<Button>(game.valueButtons, "ball" + i);
        }
        for (int i = 0; i < 3; i++)
        {
            var bet = Templates.Child<Button>(game.betButtons, "bet" + i);
            bet.image = Templates.Add<Image>(bet.gameObject);
            Templates.Child<_2dxFX_Fire>(bet, "fire");
            game.failDoors.Add(Templates.Child<Transform>(game, "failDoor" + i));
            game.successDoors.Add(Templates.Child<Transform>(game, "goalDoor" + i));
        }
    }
}
