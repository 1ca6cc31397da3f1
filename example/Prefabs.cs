/*
 * Registers every prefab template at its Resources path, in the order the later steps need. The
 * View calls create and fill the view templates; then InGameViews, LobbyRewardViews, StoreViews
 * and ExtraViews load those same templates to add the children their code looks up; and the twenty
 * levels come last. InGameUI builds its template by hand from a blank root, filling each child
 * view it adds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefab templates that src loads from Resources: views, mini games, the in-game UI and the
/// levels.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        View<AdsRewardView>(AdsRewardView.viewPath);
        View<AdsView>(AdsView.viewPath);
        View<BoxBonusView>(BoxBonusView.viewPath);
        View<ComingSoonView>(ComingSoonView.viewPath);
        View<DailyBonusView>(DailyBonusView.viewPath);
        View<FreeSpinAnmView>(FreeSpinAnmView.viewPath);
        View<FreeSpinComboAnmView>(FreeSpinComboAnmView.viewPath);
        View<FreeSpinTipView>(FreeSpinTipView.viewPath);
        View<GetCreditsView>(GetCreditsView.viewPath);
        View<JackpotAnmView>(JackpotAnmView.viewPath);
        View<MainMenuView>(MainMenuView.viewPath);
        View<NetTimeView>(NetTimeView.viewPath);
        View<OnSaleView>(OnSaleView.viewPath);
        View<PayTableView>(PayTableView.viewPath);
        View<RateUsView>(RateUsView.viewPath);
        View<ShopView>(ShopView.viewPath);
        View<SixTurnTableView>(SixTurnTableView.viewPath);
        View<BigWinAnm>("Modules/BigWinAnm/BigWinAnm");
        View<Turntable>("Modules/Turntable/Turntable");
        View<PiggyBankView>("Modules/PiggyBankView/PiggyBankView");
        View<QuickBonus_BaoXiang>(QuickBonus_BaoXiang.viewPath);
        View<LuckyCards>(LuckyCards.viewPath);
        View<BonusGame_ChooseApple>(BonusGame_ChooseApple.viewPath);
        View<BonusGame_JackpotTurnTable>(BonusGame_JackpotTurnTable.viewPath);
        View<MiniGame_ChooseFootBall>(MiniGame_ChooseFootBall.viewPath);
        View<MiniGameChooseView>("MiniGameChooseView/MiniGameChooseView");
        InGameUI();
        InGameViews.Register();
        LobbyRewardViews.Register();
        StoreViews.Register();
        ExtraViews.Register();
        for (int i = 1; i <= 20; i++)
        {
            // Levels 1 to 20, each at Level/LevelN/LevelN.
            LevelPrefabs.Level(i);
        }
    }

    /// <summary>A view template; its own children are added by the caller where its code needs them.</summary>
    public static T View<T>(string path) where T : Component
    {
        return Templates.Prefab<T>(path);
    }

    private static void InGameUI()
    {
        // A blank root rather than Prefab, since the InGameUI children are built here one by one
        // and each is filled on its own.
        var root = Templates.Blank("Modules/InGameUI/InGameUI");
        var spin = Templates.Child<UISpin>(root.transform, "UISpin");
        Templates.Fill(spin);
        var bet = Templates.Child<BetView>(root.transform, "BetView");
        Templates.Fill(bet);
        bet.betLockLogo.SetActive(false);
        var exp = Templates.Child<ExpView>(root.transform, "ExpView");
        Templates.Fill(exp);
        // expText and expBar are the blank children Fill just made, so these animators need Fill
        // to run first.
        Templates.Add<AnmTextUI>(exp.expText.gameObject);
        Templates.Add<AnmImgFillAmount>(exp.expBar.gameObject);
        Templates.Fill(Templates.Child<LevelView>(root.transform, "LevelView"));
        Templates.Fill(Templates.Child<WinCreditsView>(root.transform, "WinCreditsView"));
        var top = Templates.Child<LevelUIView>(root.transform, "LevelUIView");
        // Set before Fill, which leaves non-null fields alone, so the top bar keeps this named
        // totalCoins text instead of a blank child.
        top.topTotalCreditsPos = Templates.Child<Text>(top, "totalCoins").transform;
        Templates.Fill(top);
        // Each button is a child named after its type, holding a Button and that type.
        Scenes.Button<MegaBetButton>(root.transform);
        Scenes.Button<PayTableButton>(root.transform);
        Scenes.Button<MainMenuButton>(root.transform);
    }
}
