/*
 * Daily bonus panel. On start it asks DailyBonusData which day is due and moves the collect button
 * and highlight onto that day's slot. Collecting records today's day-of-year and index, closes the
 * panel, and opens Turntable with the big bonus table, the day multiplier and the VIP daily
 * multiplier.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyBonusView : MonoBehaviour
{
    public static DailyBonusView instance;
    public const string viewPath = "Modules/DailyBonusView/DailyBonusView";

    public Button closeButton;
    public Button collectButton;
    public GameObject curEffect;

    void Awake()
    {
    }


    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Init()
    {
        closeButton.onClick.AddListener(CloseView);
        var idx = DailyBonusData.Instance.GetBonusIndex();
        if (idx == 0)
        {
            curEffect.SetActive(false);
        }
        else
        {
            // Day slots are children of btns named 1 to 7, matching the bonus index.
            Transform btnTrans = transform.Find("btns/" + idx);
            collectButton.transform.position = btnTrans.position;      
            curEffect.SetActive(true);
            curEffect.transform.position = btnTrans.position;

            // The collect listener is only added when a day is due, so with index 0 the button
            // does nothing.
            collectButton.onClick.AddListener(CollectBonus);
        }
    }

    static public void ShowView()
    {
        Sound.instances.PlayEffect("button");
        instance = TopUI.instance.LoadUI<DailyBonusView>(viewPath, AUILayer.defMaskAlpha);
    }

    public void CloseView()
    {
        Sound.instances.PlayEffect("button");
        TopUI.instance.CloseMask();
        Destroy(gameObject);
    }

    public void CollectBonus()
    {
        var idx = DailyBonusData.Instance.GetBonusIndex();
        var bet = DailyBonusData.Instance.GetDayBet(idx);
        // The index is read again at click time; a 0 multiplier leaves the panel open with nothing
        // recorded.
        if (bet == 0)
            return;
        DailyBonusData.Instance.lastCollectDay.data = NTPTime.Instance.lastGetTime.DayOfYear;
        DailyBonusData.Instance.lastCollectIndex.data = idx;

        var vipBet = VipData.Instance.GetCurVipInfo().dailyBonusBet;

        TopUI.instance.CloseMask();
        Destroy(gameObject);
        Turntable.ShowView(DailyBonusData.Instance.bigBonusKey, DailyBonusData.Instance.bigBonusValue, bet, vipBet);
    }

}
