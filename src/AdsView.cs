/*
 * Pre-ad prompt that previews the coin reward and the VIP extra from AdsData. Start wires the
 * buttons and fills the texts. WatchAd starts the rewarded video with a coin animation as its
 * success callback, then closes the prompt at once without waiting for the ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsView : MonoBehaviour
{
    public static AdsView instance;

    public const string viewPath = "Modules/AdsView/AdsView";

    public Button closeButton;
    public Button watchButton;

    public Text creditsBonusText;
    public Text vipBonusText;
    public Text luckyBonusText;

    // Use this for initialization
    void Awake()
    {
        
    }

    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Init()
    {
        watchButton.onClick.AddListener(WatchAd);
        closeButton.onClick.AddListener(CloseView);

        creditsBonusText.text = AdsData.Instance.GetCurCreditsReward().ToString("n0") + " COINS";
        vipBonusText.text = "+" + AdsData.Instance.GetVipBonusReward().ToString("N0") + " VIP BONUS COINS";
    }

    public static void ShowView()
    {
        Sound.instances.PlayEffect("button");

        instance = TopUI.instance.LoadUI<AdsView>(viewPath);

    }

    public void CloseView()
    {       
        Sound.instances.PlayEffect("button");

        TopUI.instance.CloseMask();
        Destroy(this.gameObject);
    }

    public void WatchAd()
    {
        // The callback outlives this view, so it refers only to LobbyView and never to this
        // object, which is destroyed a few lines below.
        AdsData.Instance.WatchAVideo(() =>
        {
            AnmCoin.ShowAnm(0, LobbyView.instance.adsButton, LobbyView.instance.totalCoinsTextTrans);
        });

        TopUI.instance.CloseMask();
        Destroy(this.gameObject);
    }
}
