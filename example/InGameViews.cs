using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game views' templates: what their code finds by name or in lists.
/// </summary>
public static class InGameViews
{
    /// <summary>Chests of the bonus game: one per in-game card, so every bonus count can be opened.</summary>
    public const int BoxCount = 15;

    public static void Register()
    {
        var chest = Resources.Load<QuickBonus_BaoXiang>(QuickBonus_BaoXiang.viewPath);
        chest.winText.gameObject.SetActive(false);
        for (int i = 1; i <= BoxCount; i++)
        {
            var box = Templates.Child<QuickBonus_ABox>(chest.boxs.transform, "box" + i);
            Templates.Add<Image>(box.gameObject);
            Templates.Add<Button>(box.gameObject);
        }

        var cards = Resources.Load<LuckyCards>(LuckyCards.viewPath);
        cards.curShowPoker = Templates.Child<SpriteRenderer>(cards.pokerParent, "curShowPoker");
        cards.hideTrans.SetParent(cards.pokerParent, false);
        Templates.Add<AnmTextUI>(cards.winCredtisText.gameObject);
        for (int i = 0; i <= 4; i++)
        {
            cards.pokerSpis.Add(new Sprite { name = "poker" + i });
        }
        // Types 1 and 3 are red, 2 and 4 black.
        foreach (var suit in new[] { "heartButton", "spadeButton", "diamondButton", "clubButton" })
        {
            cards.pokerTypeButtons.Add(Templates.Child<Button>(cards, suit));
        }
        cards.pokerColotButtons.Add(Templates.Child<Button>(cards, "redButton"));
        cards.pokerColotButtons.Add(Templates.Child<Button>(cards, "blackButton"));

        var payTable = Resources.Load<PayTableView>(PayTableView.viewPath);
        payTable.itemsParent = Templates.Add<RectTransform>(payTable.itemsParent.gameObject);
        payTable.aItem.gameObject.SetActive(false);
    }
}
