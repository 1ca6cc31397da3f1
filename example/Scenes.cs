/*
 * Builds the scene objects in code: Register hands the builders of scenes 1, 3 and 4 to UnityHost,
 * while Boot builds scene 0 directly. Each builder adds components and uses Templates to give
 * serialized fields blank children. The root and lobby are built inactive and switched on at the
 * end, so no component wakes before its fields are set. Button names each button child after its
 * type, which the lobby's Find calls rely on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as Unity would load them: 0 the app root, 1 the loader, 3 the lobby,
/// 4 the game scene.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Scene 0 is not registered here; Boot builds it.
        UnityHost.RegisterScene(1, Loader);
        UnityHost.RegisterScene(3, Lobby);
        UnityHost.RegisterScene(4, Game);
    }

    /// <summary>Scene 0: the root kept across scenes; GameManager wakes last and loads scene 1.</summary>
    public static void Boot(bool testMode)
    {
        var root = new GameObject("Main");
        // Kept inactive while components are added and filled, so they wake only once everything
        // is in place at SetActive(true).
        root.SetActive(false);
        root.AddComponent<Main>().isTestMode = testMode;
        Templates.Fill(root.AddComponent<Sound>());
        root.AddComponent<GlobalTools>();
        root.AddComponent<MessengerHelper>();
        root.AddComponent<TimeManager>();
        root.AddComponent<AnmCoin>();
        Templates.Fill(Templates.Child<TopUI>(root.transform, "TopUI"));
        Templates.Fill(Templates.Child<TopestUI>(root.transform, "TopestUI"));
        Templates.Fill(Templates.Child<AnmView>(root.transform, "AnmView"));
        Templates.Fill(Templates.Child<MiniGameView>(root.transform, "MiniGameView"));
        root.AddComponent<GameManager>().screenSleepTime = 30f;
        Object.DontDestroyOnLoad(root);
        root.SetActive(true);
    }

    private static void Loader()
    {
        new GameObject("SceneLoader").AddComponent<SceneLoader>();
    }

    private static void Lobby()
    {
        var root = new GameObject("Lobby");
        root.SetActive(false);
        var lobby = root.AddComponent<LobbyView>();
        lobby.cam = Templates.Child<Camera>(lobby, "cam");
        lobby.totalCoinsTextTrans = Templates.Child<Text>(lobby, "totalCoins").transform;
        Button<ShopButton>(lobby);
        Button<DailyBonusButton>(lobby);
        Templates.Fill(Button<AdsViewButton>(lobby));
        Templates.Fill(Button<PiggyBankButton>(lobby));
        Button<RateUsButton>(lobby);
        Button<ComingSoonButton>(lobby);
        Button<MainMenuButton>(lobby);
        Button<LeaderBoardButton>(lobby);
        Button<OnSaleButton>(lobby);
        // These find the children that Button made, named after the types AdsViewButton,
        // RateUsButton and PiggyBankButton.
        lobby.adsButton = root.transform.Find("AdsViewButton");
        lobby.rateUsButton = root.transform.Find("RateUsButton");
        lobby.piggyBankButton = root.transform.Find("PiggyBankButton");
        for (int i = 1; i <= 20; i++)
        {
            var icon = Button<ALevelIcon>(lobby, "Level" + i);
            icon.levelIndex = i;
            // Only level 20 starts locked.
            icon.unlockedAtStart = i < 20;
            // Five icons a row, 250 apart, with rows 130 apart going down: level 7 sits at x =
            // -500 + 1*250 = -250 and y = 250 - 1*130 = 120.
            icon.transform.localPosition = new Vector3(-500 + (i - 1) % 5 * 250, 250 - (i - 1) / 5 * 130, 0);
            Templates.Fill(icon);
        }
        HourBonus(lobby);
        var ball = Templates.Child<MiniGame_ClickFootBall>(lobby, "MiniGame_ClickFootBall");
        Templates.Fill(ball);
        ball.mask.SetActive(false);
        // The ball's collider rides on the ball, which shows when it flies.
        ball.footBallButton.transform.SetParent(ball.aFootBall.transform, false);
        ball.aFootBall.SetActive(false);
        ball.footBallButton.radius = 60f;
        root.SetActive(true);
    }

    private static void HourBonus(Component lobby)
    {
        var view = Templates.Child<HourBonusView>(lobby, "HourBonusView");
        // Fill comes first so bonusButton and lightParent exist as parents; the lights are named 0
        // to lightCount - 1.
        Templates.Fill(view);
        Templates.Child<Text>(view.bonusButton, "Text").text = "COLLECT";
        Templates.Child<Text>(view.bonusButton, "value");
        Templates.Child<Text>(view.bonusButton, "spinText").text = "SPIN";
        Templates.Child<Text>(view, "credits");
        Templates.Child(view, "coinLogo");
        for (int i = 0; i < view.lightCount; i++)
        {
            Templates.Child<Image>(view.lightParent, i.ToString());
        }
    }

    private static void Game()
    {
        // The game scene holds just a camera and a LevelCreater object.
        new GameObject("cam").AddComponent<Camera>();
        new GameObject("LevelCreater").AddComponent<LevelCreater>();
    }

    /// <summary>A child named after T (or name) holding a Button and T.</summary>
    public static T Button<T>(Component parent, string name = null) where T : Component
    {
        var go = Templates.Child(parent, name ?? typeof(T).Name);
        // The Button is added before T, and the name defaults to T's type name.
        go.AddComponent<Button>();
        return go.AddComponent<T>();
    }
}
