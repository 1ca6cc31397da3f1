/*
 * Shows a two-team score panel for SlotLevel18. ChangePoint counts the coin texts up over 3 s,
 * then fills the blue bar and moves jiangBeiTrans to a point slot. When a team has won, the win
 * form opens. Its button pays winCoins and resets the level and the panel before the result check
 * resumes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SlotLevel18UI : MonoBehaviour
{
    SlotLevel18 slotLevel18;

    public Image bluePointImage;
    public Text blueCreditsText;
    public Text greenCreditsText;

    public Transform blueEndZone;
    public Transform greenEndZone;


    /// <summary>
    /// Totals shown at the last ChangePoint; the next count-up starts from these.
    /// </summary>
    float team1Cions;
    float team2Cions;

    public Transform fire;

    public Transform jiangBeiTrans;
   public Transform pointsTarnsParent;
    public List<Transform> pointsTransform = new List<Transform>();

   



    public GameObject champWinForm;
    public GameObject blueTeamWinTip;
    public GameObject greenTeamWinTip;
    public Text winCoinsText;
    public Button winCollectButton;
    private void Awake()
    {
    }
    void Start()
    {
        slotLevel18 = BaseLevel.instance.GetComponent<SlotLevel18>();
        winCollectButton.onClick.AddListener(CollectWinCoins);
    }

    void Update()
    {
        
    }

    public void ChangePoint()
    {
        int team1Points = slotLevel18.team1Point;
        int team2Points = slotLevel18.team2Point;

        float oldTeam1Coins = team1Cions;
        float oldTeam2Coins = team2Cions;


        // Each text counts from the old total to the new one over 3 s, with thousands separators.
        DOTween.To(() => oldTeam1Coins, x => blueCreditsText.text = x.ToString("n0"), slotLevel18.team1Coins, 3f);
        DOTween.To(() => oldTeam2Coins, x => greenCreditsText.text = x.ToString("n0"), slotLevel18.team2Coins, 3f);

        team1Cions = slotLevel18.team1Coins;
        team2Cions = slotLevel18.team2Coins;

        // Blue's share of six points plus a small offset, and values under 0.1 snap to empty.
        // Example: 3 points give 0.5035, and 0 points give 0.
        float fillAmount = team1Points*1.0f / 6 + 0.0035f;
        if (fillAmount < 0.1f)
        {
            fillAmount = 0f;
        }
        // Starts after the 3 s count-up. The fire is switched off then on to restart it.
        // pointsTransform is indexed by team 2's points, so it needs team2Points+1 entries.
        bluePointImage.DOFillAmount(fillAmount, 3f)
            .SetDelay(3f)
            .OnStart(()=> 
        {
            fire.gameObject.SetActive(false);
            fire.gameObject.SetActive(true);
            jiangBeiTrans.transform.DOMoveX(pointsTransform[team2Points].position.x, 3f);

        }).OnComplete(()=> 
        {
            fire.gameObject.SetActive(false);
            // The form opens only once the bar has finished, and only when SlotLevel18 reports a
            // winner.
            if (slotLevel18.winTeam !=0)
            {
                ShowChampWinForm();
            }
        });
        Sound.instances.PlayEffectDelay("goal", 3f);
        Sound.instances.PlayEffect("tokens_fly_to_meter", 3f);
    }

    public void ReSetGame()
    {
        blueCreditsText.text = "0";
        greenCreditsText.text = "0";
        // Half fill equals 3 of 6 points, which matches slot 3 for jiangBeiTrans.
        bluePointImage.fillAmount = 0.5f;
        jiangBeiTrans.transform.DOMoveX(pointsTransform[3].position.x, 1);
    }

    public void ShowChampWinForm()
    {
       
        int winTeamValue = slotLevel18.winTeam;

        // Only values 1 and 2 show the form; any other value returns and leaves the panel
        // unchanged.
        if (winTeamValue == 1)
        {
            blueTeamWinTip.gameObject.SetActive(true);
            greenTeamWinTip.gameObject.SetActive(false);
        }
        else if (winTeamValue == 2)
        {
            blueTeamWinTip.gameObject.SetActive(false);
            greenTeamWinTip.gameObject.SetActive(true);
        }
        else
        {
            return;
        }

        winCoinsText.text = "YOU WIN " +slotLevel18.winCoins.ToString("n0") +" COINS!";
        champWinForm.gameObject.SetActive(true);
    }

    public void CollectWinCoins()
    {
        champWinForm.gameObject.SetActive(false);

        // The payout is read before slotLevel18.ReSetGame runs, and the result check resumes only
        // after both resets.
        float coins = slotLevel18.winCoins;
        GameData.Instance.WinCoins(coins);
        AnmCoin.ShowAnm(coins, winCollectButton.transform.position, LevelUIView.instance.topTotalCreditsPos);
        slotLevel18.ReSetGame();
        ReSetGame();
        slotLevel18.CheckASpinResult();
    }
   
}
