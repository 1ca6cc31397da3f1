/*
 * Builds one level template per call: a blank root at the level's path with the component type
 * Level names, then the shared reels, symbols, win lines and jackpot, then the extras from
 * Levels1To10 or Levels11To20, and last a Fill of the level. The extras look up CardData by name
 * under the root, so the common parts must come first; Fill runs last so only fields still null
 * get blank children.
 */
using System;
using UnityEngine;

/// <summary>
/// The level prefabs "Level/LevelN/LevelN": the level's BaseLevel subclass, Cards with a 6 x 4
/// grid (in game from group 1 and row 1), CardData with the symbols and their pays, the win lines
/// and the jackpot panel.
/// </summary>
public static class LevelPrefabs
{
    public const float CardSize = 150f;

    /// <summary>The win lines: the row on reels 1 to 5.</summary>
    public static readonly int[][] Lines =
    {
        new[] { 2, 2, 2, 2, 2 }, new[] { 1, 1, 1, 1, 1 }, new[] { 3, 3, 3, 3, 3 },
        new[] { 1, 2, 3, 2, 1 }, new[] { 3, 2, 1, 2, 3 }, new[] { 1, 1, 2, 1, 1 },
        new[] { 3, 3, 2, 3, 3 }, new[] { 2, 3, 3, 3, 2 }, new[] { 2, 1, 1, 1, 2 },
    };

    public static BaseLevel Level(int index)
    {
        string path = "Level/Level" + index + "/Level" + index;
        // Level 19's type is named Level19, the others SlotLevelN, all looked up in the Game
        // assembly.
        var type = Type.GetType(index == 19 ? "Level19, Game" : "SlotLevel" + index + ", Game");
        var root = Templates.Blank(path);
        var level = (BaseLevel)root.AddComponent(type);
        level.sceneIndex = index;
        Reels(root.transform);
        Symbols(root.transform);
        WinLines(root.transform);
        Jackpot(root.transform);
        if (index <= 10) Levels1To10.Apply(index, level);
        else Levels11To20.Apply(index, level);
        Templates.Fill(level);
        return level;
    }

    private static void Reels(Transform root)
    {
        var cards = Templates.Child<Cards>(root, "Cards");
        cards.maxGroup = CardGroup.Group5;
        cards.maxRow = CardRow.Row3;
        cards.transMinPosY = -2.5f * CardSize;
        cards.transMaxPosY = 2.5f * CardSize;
        for (int g = 0; g <= 5; g++)
        {
            var group = Templates.Child<Transform>(cards, "Group" + g);
            // Groups sit 150 apart with group 3 at x = 0, so group 0 is at -450 and group 5 at
            // 300; rows run downward, row 0 at y = 300 and row 3 at -150.
            group.localPosition = new Vector3((g - 3) * CardSize, 0, 0);
            for (int r = 0; r <= 3; r++)
            {
                var card = Templates.Child<ACard>(group, "Card" + g + "_" + r);
                Templates.Add<SpriteRenderer>(card.gameObject);
                card.myGroup = (CardGroup)g;
                card.myRow = (CardRow)r;
                // Group 0 and row 0 are built but kept out of play, leaving 5 x 3 in-game cards.
                card.isInGame = g >= 1 && r >= 1;
                card.transform.localPosition = new Vector3(0, (2 - r) * CardSize, 0);
            }
        }
        Templates.Fill(cards);
    }

    private static void Symbols(Transform root)
    {
        var data = Templates.Child<CardData>(root, "CardData");
        data.cardDefMoveSpeed = 3000f;
        for (int i = 0; i <= 5; i++)
        {
            // Plain symbols pay more as i rises: i = 2 gives 0.6, 1.5 and 3 at indexes 3, 4 and 5.
            float pay = 0.2f + 0.2f * i;
            Symbol(data, (CardType)i, false, 20, 0, 0, 0, pay, pay * 2.5f, pay * 5);
        }
        Symbol(data, CardType.Wild, true, 6);
        Symbol(data, CardType.FreeSpin, true, 3, 0, 0, 0, 5, 10, 20);
        Symbol(data, CardType.Bonus, true, 3);
        Symbol(data, CardType.Jackpot, true, 2);
        Templates.Fill(data);
    }

    /// <summary>Adds a symbol to CardData: its pool count and its pays by count of symbols.</summary>
    public static ACardProb Symbol(CardData data, CardType type, bool special, int numInPool, params float[] values)
    {
        var prob = Templates.Child<ACardProb>(data, type.ToString());
        prob.cardType = type;
        prob.isSpecail = special;
        prob.CardName = type.ToString();
        prob.cardNumInPool = numInPool;
        prob.cardValues = new float[6];
        // The values fill cardValues from index 0 and the rest stay 0, so Wild with no values pays
        // nothing and FreeSpin gets {0,0,0,5,10,20}.
        Array.Copy(values, prob.cardValues, values.Length);
        return prob;
    }

    private static void WinLines(Transform root)
    {
        var lines = Templates.Child<DataSaver_WinLinesOrder>(root, "WinLines");
        foreach (var line in Lines)
        {
            var order = new OneLineList();
            // Each order reads 0, the five rows, then 0 and 0: line {1,2,3,2,1} becomes
            // [0,1,2,3,2,1,0,0], so index g holds the row of group g.
            order.alineList.Add(0);
            order.alineList.AddRange(line);
            order.alineList.AddRange(new[] { 0, 0 });
            lines.lineOrders.Add(order);
        }
    }

    private static void Jackpot(Transform root)
    {
        var view = Templates.Child<JackpotView>(root, "JackpotView");
        // Fill runs first so view.body exists to hold the items for 3, 4 and 5 jackpot symbols.
        Templates.Fill(view);
        for (int count = 3; count <= 5; count++)
        {
            var item = Templates.Child<AJackpotItemView>(view.body.transform, "Jackpot" + count);
            item.myJackpotCount = count;
            item.myTextAnm = Templates.Add<AnmTextUI>(item.gameObject);
        }
    }
}
