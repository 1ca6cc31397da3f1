using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the level prefabs 1 to 10 hold beyond the common reels, symbols, lines and jackpot.
/// </summary>
public static class Levels1To10
{
    public static void Apply(int index, BaseLevel level)
    {
        switch (index)
        {
            case 4:
                Level4((SlotLevel4)level);
                break;
            case 5:
                ((SlotLevel5)level).bonusSprite = new Sprite { name = "Level5Bonus" };
                break;
            case 6:
                Level6();
                break;
            case 7:
                ((SlotLevel7)level).eachCardWildProbty = 0.3f;
                break;
            case 10:
                Level10((SlotLevel10)level);
                break;
        }
    }

    /// <summary>The overlays of reels 2 to 4 that turn wild in free spins.</summary>
    private static void Level4(SlotLevel4 level)
    {
        level.wildGroups = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            level.wildGroups[i] = Templates.Child<_2dxFX_DestroyedFX>(level, "wildGroup" + (i + 2)).gameObject;
            level.wildGroups[i].SetActive(false);
        }
    }

    /// <summary>The free-spin chooser: a button per choice, named after its multiplier.</summary>
    private static void Level6()
    {
        var choose = Templates.Prefab<SlotLevel6FSChoose>("Level/Level6/FreeSpinChooseForm");
        foreach (var name in new[] { "100", "50", "20", "10", "5", "30" })
        {
            Templates.Child<Button>(choose.chooseButtonsParent.transform, name);
        }
    }

    /// <summary>The gift card symbol and the gift template, kept hidden.</summary>
    private static void Level10(SlotLevel10 level)
    {
        LevelPrefabs.Symbol(level.GetComponentInChildren<CardData>(true), CardType.LevelSpecailGame, true, 0);
        level.aGift = Templates.Child<ALevel10Gift>(level, "aGift");
        Templates.Fill(level.aGift);
        level.aGift.gameObject.SetActive(false);
    }
}
