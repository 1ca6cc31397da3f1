/*
 * Lobby widget for the hourly bonus. Start looks up its child texts and lights, then retries a
 * network time fetch every 10 seconds until one succeeds. The offset between network and device
 * clocks is kept so Update can work out seconds since the last collection without refetching.
 * CheckBonus shows either a countdown or, once the wait has passed, the ready state with the
 * collect button. Clicking refetches time, then pays either the regular coins or, after five
 * regular collections, the Turntable big bonus, and stores the new collection time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HourBonusView : MonoBehaviour
{

    public Button bonusButton;
    public Text timeText;
    public Transform lightParent;

    public GameObject readyPart;
    public GameObject collectPart;
    GameObject coinLogo;

    public int lightCount = 5;

    bool isInit;
    public bool isReady;

    /// <summary>
    /// Seconds left until the bonus is ready; zero or below means ready.
    /// </summary>
    int remainTime;

    /// <summary>
    /// Network time minus device time in whole seconds, set once by the first successful fetch.
    /// </summary>
    private int netTimeWithSystemTime;

    /// <summary>
    /// Seconds since the last collection, corrected to network time.
    /// </summary>
    int waitTime;

    Text pCreditsText;
    Text collectText;
    Text collectCreditsValueText;
    Text spinText;
    Image[] lights;

    // Use this for initialization
    void Start()
    {
        collectText = bonusButton.transform.Find("Text").GetComponent<Text>();
        collectCreditsValueText = bonusButton.transform.Find("value").GetComponent<Text>();
        spinText = bonusButton.transform.Find("spinText").GetComponent<Text>();

        pCreditsText = transform.Find("credits").GetComponent<Text>();
        coinLogo = transform.Find("coinLogo").gameObject;

        lights = new Image[lightCount];
        for (int i = 0; i < lightCount; i++)
        {
            // Lights are children of lightParent named "0" up to lightCount minus 1.
            lights[i] = lightParent.Find(i.ToString()).GetComponent<Image>();
            lights[i].gameObject.SetActive(false);
        }
        bonusButton.gameObject.SetActive(false);

        Init();
        // ConnetInternet returns early once isInit is set, so the repeats stop doing work after
        // the first successful fetch.
        InvokeRepeating("ConnetInternet", 0.1f, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        // Once ready, recomputation stops so the ready state stays until a collection clears
        // isReady.
        if (isReady)
            return;
        if (isInit)
        {
            // Device elapsed time plus the stored offset; e.g. network 30 s ahead and 3500 s on
            // the device give 3530.
            waitTime = netTimeWithSystemTime + (int)(System.DateTime.UtcNow - DateTime.FromFileTimeUtc(HourBonusData.Instance.lastCollectTime.data)).TotalSeconds;
            CheckBonus(waitTime);
        }
        else
        {
            timeText.text = "CONNETTING";
        }
    }

    void Init()
    {
        bonusButton.onClick.AddListener(ClickButton);

        pCreditsText.text = HourBonusData.Instance.GetCurBonusCreditsValue().ToString("n0");
    }

    void ConnetInternet()
    {
        if (isInit)
            return;
        NTPTime.Instance.GetNetTime(
            delegate (DateTime time)
            {
                netTimeWithSystemTime = (int)(time - DateTime.UtcNow).TotalSeconds;
                waitTime = netTimeWithSystemTime + (int)(System.DateTime.UtcNow - DateTime.FromFileTimeUtc(HourBonusData.Instance.lastCollectTime.data)).TotalSeconds;
                isInit = true;
                CheckBonus(waitTime);
            },
            delegate ()
            {
            }
            );
    }

    void ClickButton()
    {
        // The waiting view covers the fetch; both outcomes below close or change it.
        NetTimeView.ShowView(0);

        Sound.instances.PlayEffect("TBD_sfx_pickring_allies_hover_01");

        NTPTime.Instance.GetNetTime(
           delegate (DateTime time)
           {
               TopestUI.instance.CloseMask();
               NetTimeView.instance.CloseView();
               // Checked against the freshly fetched time; if the wait has not passed, only the
               // waiting view closes.
               if (HourBonusData.Instance.IsCanCollectBonus())
               {
                   var times = HourBonusData.Instance.collectTimes.data;
                   // After five regular collections the next one opens the big bonus with bet 1
                   // and resets the count to 0, so it pays no coins directly.
                   if(times == 5)
                   {
                          var vipBet = VipData.Instance.GetCurVipInfo().hourBonusBet;
                          Turntable.ShowView(HourBonusData.Instance.bigBonusKey, HourBonusData.Instance.bigBonusValue, 1, vipBet);
                          HourBonusData.Instance.collectTimes.data = 0;
                   }
                   else
                   {
                       var value = HourBonusData.Instance.GetCurBonusCreditsValue();
                       GameData.Instance.GetCoins(value);
                       AnmCoin.ShowAnm(value, transform, LobbyView.instance.totalCoinsTextTrans, true);

                       //提示
                       GetCreditsView.ShowGetCredits(HourBonusData.Instance.GetCurNotVipCreditsValue(),
                       value-HourBonusData.Instance.GetCurNotVipCreditsValue());

                       HourBonusData.Instance.collectTimes.data += 1;
                   }
                   // The collection time is the network time just fetched, so the next wait is
                   // measured on the network clock.
                   HourBonusData.Instance.lastCollectTime.data = time.ToFileTimeUtc();

                   lightParent.gameObject.SetActive(true);
                   readyPart.SetActive(false);
                   collectPart.SetActive(false);
                   // Turned off and on so the collect part's enable-driven animation plays again.
                   collectPart.SetActive(true);
                   var idex = HourBonusData.Instance.collectTimes.data;
                   // The first collectTimes lights are lit; after a big bonus the count is 0, so
                   // all are off.
                   for(int i=0;i<lights.Length;i++)
                   {
                       if(i < idex)
                       {
                           lights[i].gameObject.SetActive(true);
                       }
                       else
                       {
                           lights[i].gameObject.SetActive(false);
                       }
                   }
                   // Clearing isReady lets Update resume the countdown from the new collection
                   // time.
                   isReady = false;
                   pCreditsText.gameObject.SetActive(true);
                   timeText.gameObject.SetActive(true);
                   bonusButton.gameObject.SetActive(false);
                   coinLogo.gameObject.SetActive(true);
              }
           },
           delegate ()
           {
               NetTimeView.instance.ShowTimeOutForm();
           });
    }

    void CheckBonus(int waitTime)
    {
        timeText.text = string.Empty;
        // bonusTimeDistance comes from HourBonusData; e.g. 3600 minus a 3000 s wait leaves 600.
        remainTime = HourBonusData.Instance.bonusTimeDistance - waitTime;
        if (remainTime <= 0)
        {
            isReady = true;
            bonusButton.gameObject.SetActive(true);
            pCreditsText.gameObject.SetActive(false);
            timeText.gameObject.SetActive(false);
            coinLogo.gameObject.SetActive(false);
            // At five collections the button shows the spin text instead of the coin amount,
            // matching the big bonus in ClickButton.
            if(HourBonusData.Instance.collectTimes.data == 5)
            {
                collectText.gameObject.SetActive(false);
                collectCreditsValueText.gameObject.SetActive(false);
                spinText.gameObject.SetActive(true);
            }
            else
            {
                collectText.gameObject.SetActive(true);
                collectCreditsValueText.gameObject.SetActive(true);
                spinText.gameObject.SetActive(false);
                collectCreditsValueText.text = HourBonusData.Instance.GetCurNotVipCreditsValue().ToString("n0");
            }
   
            readyPart.gameObject.SetActive(true);
        }
        else
        {
            timeText.text += "IN ";
            // Parts are not zero-padded; 3725 seconds shows as "IN 1:2:5".
            timeText.text += (remainTime / 3600).ToString() + ":";
            timeText.text += (remainTime % 3600 / 60).ToString() + ":";
            timeText.text += (remainTime % 3600 % 60).ToString();
        }
    }
}
