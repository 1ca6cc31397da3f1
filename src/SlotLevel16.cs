/*
 * Multiplies a positive normal spin win by a random whole factor, plays the bet animation, and
 * pays the multiplied amount 1.5 s later. A zero win is paid at once, unchanged. Level16BetCard
 * has no behaviour.
 */
using UnityEngine;

public class Level16BetCard : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        
    }
}

public class SlotLevel16 : BaseLevel
{
    public GameObject betSpinAnm;

    public float betWinCredits;

    public float winBet =1f;

    void Start()
    {
        base.Start();
    }

    void Update()
    {
    }

    public override void GetWinCredits()
    {
        winBet = 1;

        aSpinWinCredits = aSpinResult.normalWinCredits;
        if (aSpinWinCredits > 0)
        {
            SetBet();
        }
        else
        {
            betWinCredits = aSpinWinCredits;
            PlayWinAnm();
        }
    }

    void SetBet()
    {
        // Integer Random.Range excludes 6, so the factor is 2 to 5. Example: a 40-credit win with
        // factor 3 pays 120.
        winBet = Random.Range(2, 6);
        betWinCredits = aSpinWinCredits * winBet;
        PlayBetWinAnm();
        Invoke("PlayWinAnm", 1.5f);
    }

    void PlayWinAnm()
    {
        aRoundWinCredits += betWinCredits;
        GameData.Instance.WinCoins(betWinCredits);
        PlaySpinWinAnm();
        Messenger.Broadcast(aSpinWinCreditsMessage);
    }

    void PlayBetWinAnm()
    {
        betSpinAnm.gameObject.SetActive(false);
        betSpinAnm.gameObject.SetActive(true);
    }
}
