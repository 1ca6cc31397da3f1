using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coins saved in the piggy bank; buying the bank pays them out and empties it.
/// </summary>
public class PiggyBankView : MonoBehaviour
{
    public const string viewPath = "Modules/PiggyBankView/PiggyBankView";
    public const string productId = "piggybank1p99";

    public Button buyButton;
    public Button closeButton;
    public Text savedCreditsText;

    void Start()
    {
        buyButton.onClick.AddListener(Buy);
        closeButton.onClick.AddListener(CloseView);
        savedCreditsText.text = PiggyBankData.Instance.savedCredits.data.ToString("n0");
    }

    public static void ShowView()
    {
        Sound.instances.PlayEffect("button");
        TopUI.instance.LoadUI<PiggyBankView>(viewPath, AUILayer.defMaskAlpha);
    }

    void Buy()
    {
        Sound.instances.PlayEffect("button");
        UnityIAPManager.BuyProducts(productId, BuySuccess, () => { });
    }

    /// <summary>
    /// The bank is emptied before the coins are paid, so listeners of the coins message see it
    /// empty.
    /// </summary>
    void BuySuccess(string id)
    {
        float credits = PiggyBankData.Instance.savedCredits.data;
        PiggyBankData.Instance.savedCredits.data = 0;
        GameData.Instance.GetCoins(credits);

        if (this != null)
        {
            CloseView();
        }
        GetCreditsView.ShowGetCredits(credits, 0);
    }

    public void CloseView()
    {
        Sound.instances.PlayEffect("button");
        TopUI.instance.CloseMask();
        Destroy(gameObject);
    }
}
