using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game top bar: total coins and the way back to the lobby.
/// </summary>
public class LevelUIView : MonoBehaviour
{
    public static LevelUIView instance;

    /// <summary>
    /// Carries (or holds as a child) the Text showing the total coins; coins fly to it.
    /// </summary>
    public Transform topTotalCreditsPos;
    public Button lobbyButton;

    private Text totalCreditsText;

    void Awake()
    {
        instance = this;
        totalCreditsText = topTotalCreditsPos.GetComponentInChildren<Text>(true);
        // Removed in OnDestroy.
        Messenger.AddListener(GameData.totalCoinsChangedMessage, RefreshCoins);
        RefreshCoins();
    }

    void Start()
    {
        lobbyButton.onClick.AddListener(GoToLobby);
    }

    void Update()
    {
        // The lobby opens only between rounds, so no round is cut off halfway.
        lobbyButton.interactable = BaseLevel.instance == null || !BaseLevel.instance.isSpining;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener(GameData.totalCoinsChangedMessage, RefreshCoins);
    }

    void RefreshCoins()
    {
        if (totalCreditsText != null)
        {
            totalCreditsText.text = GameData.Instance.totalCoins.data.ToString("n0");
        }
    }

    void GoToLobby()
    {
        Sound.instances.PlayEffect("button");
        GameManager.instance.LoadLobby();
    }
}
