/*
 * Coin reward popup. ShowGetCredits loads it on the topmost UI layer behind a mask and fills in
 * the base coins and the VIP extra; the OK button closes the mask and destroys it. The amounts are
 * only displayed here, and coins are added by the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CYBEREL.Game;

public class GetCreditsView : MonoBehaviour
{

    public static GetCreditsView instance = null;

    public const string viewPath = "Modules/GetCreditsView/GetCreditsView";

    private float credits;
    private float vipBonus;

    public Button okButton;
    public Text creditsText;
    public Text vipBonusText;

    // Use this for initialization
    void Start()
    {
        okButton.onClick.AddListener(CollectCredits);
    }

    // Update is called once per frame
    void Update()
    {

    }

    static public void ShowGetCredits(float credits, float vipBonus, bool playAnm = false)
    {
        // In test mode nothing is shown.
        if (Main.instance.isTestMode)
            return;

        TopestUI.instance.ShowMask(AUILayer.defMaskAlpha);
        instance = TopestUI.instance.LoadUI<GetCreditsView>(viewPath, AUILayer.defMaskAlpha);
        instance.credits = credits;
        instance.vipBonus = vipBonus;
        // "n0" rounds to whole numbers with group separators, e.g. 1500.4 shows as "1,500" under a
        // comma-grouping culture.
        instance.creditsText.text = "+ "+ credits.ToString("n0") + " COINS";
        instance.vipBonusText.text = " VIP BONUS\n+" + vipBonus.ToString("n0") + " COINS";
    }

    void CollectCredits()
    {
        SoundList.PlayClose();
        TopestUI.instance.CloseMask();
        Destroy(gameObject);
    }
}
