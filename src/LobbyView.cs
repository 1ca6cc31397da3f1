using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby: its camera, the places coins fly from and to, and the total coins text.
/// </summary>
public class LobbyView : MonoBehaviour
{
    public static LobbyView instance;

    public Camera cam;
    public Transform adsButton;
    public Transform rateUsButton;
    public Transform piggyBankButton;
    /// <summary>
    /// Carries (or holds as a child) the Text showing the total coins.
    /// </summary>
    public Transform totalCoinsTextTrans;

    private Text totalCoinsText;

    void Awake()
    {
        instance = this;
        totalCoinsText = totalCoinsTextTrans.GetComponentInChildren<Text>(true);
        // Removed in OnDestroy.
        Messenger.AddListener(GameData.totalCoinsChangedMessage, RefreshCoins);
        RefreshCoins();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener(GameData.totalCoinsChangedMessage, RefreshCoins);
    }

    void RefreshCoins()
    {
        if (totalCoinsText != null)
        {
            totalCoinsText.text = GameData.Instance.totalCoins.data.ToString("n0");
        }
    }
}
