using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up showing the three parts of an ad reward. ShowView loads the prefab through TopUI, keeps
/// it in the static instance and formats each amount with thousands separators. The collect button
/// only closes the mask and destroys the view.
/// </summary>
public class AdsRewardView : MonoBehaviour
{
    public static AdsRewardView instance;

    public const string viewPath = "Modules/AdsView/AdsRewardView";

    public Button collectButton;

    public float credits;
    public float vipBonus;
    public float luckyBonus;

    public Text creditsText;
    public Text vipBonusText;
    public Text luckyBonusText;

    // Use this for initialization
    void Start()
    {
        // Collecting credits nothing here; AdsData.WatchSuccess pays the coins itself right after
        // showing this view.
        collectButton.onClick.AddListener(CloseView);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static void ShowView(float credits,float vipBonus,float luckyBonus)
    {
        Sound.instances.PlayEffect("formOpen");

        instance = TopUI.instance.LoadUI<AdsRewardView>(viewPath);
        instance.credits = credits;
        instance.vipBonus = vipBonus;

        instance.creditsText.text = credits.ToString("n0") + " COINS";
        instance.vipBonusText.text = "+" + vipBonus.ToString("n0") + " VIP BONUS COINS";
        instance.luckyBonusText.text = "+" + luckyBonus.ToString("n0") + " LUCKY BONUS COINS";
    }

    public void CloseView()
    {
        Sound.instances.PlayEffect("button");

        TopUI.instance.CloseMask();
        Destroy(this.gameObject);
    }
}
