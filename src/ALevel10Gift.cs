/*
 * One gift of the level 10 gift game: on Start it rolls a reward type and amounts from the current
 * bet, and a click pays that reward, shows its text and the opened art, then calls
 * SlotLevel10.GiftOpened, which locks every gift and ends the game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ALevel10Gift : MonoBehaviour
{
    public Button btn;
    public int giftType; //0金钱 1钻石 2免费

    public int freeSpinTimes;
    public int diamondBonus;
    public float creditsBonus;

    public Text tips;

    public GameObject openPart;

    private bool isBigBonus;
    private void Start()
    {
        btn.onClick.AddListener(OpenTheGift);
        Init();
    }

    private void Update()
    {

    }

    private void Init()
    {
        tips.gameObject.SetActive(false);
        openPart.SetActive(false);
        giftType = Random.Range(0, 3);

        // Free games need a 10% roll and more than two free spins already pending; otherwise 20%
        // gives diamonds and the rest coins.
        if (Extends.ToProbty(0.1f) & BaseLevel.instance.aRoundReuslt.nextFreeSpinTimes > 2)
        {
            giftType = 2;
        }
        else if (Extends.ToProbty(0.2f))
        {
            giftType = 1;
        }
        else
        {
            giftType = 0;
        }

        freeSpinTimes = Random.Range(3, 10);
        // The int Random.Range excludes 10, so this is 1 to 9 times the bet; a big bonus replaces
        // it with 100 times the bet.
        creditsBonus = Random.Range(1, 10) * GameData.Instance.GetCurBet();
        if (Extends.ToProbty(SlotLevel10.InstamceSlotLevel10.bigBonusPorbty))
        {
            creditsBonus = GameData.Instance.GetCurBet() * 100;
            isBigBonus = true;
        }
        // At a bet of 100, 0.1..1 times 100 over 10 truncates to 1..10 diamonds.
        diamondBonus = (int)(Random.Range(0.1f, 1) * GameData.Instance.GetCurBet() / 10);
    }
    private void OpenTheGift()
    {
        if (giftType == 0)
        {
            GameData.Instance.WinCoins(creditsBonus);
            tips.text = "+" + creditsBonus.ToString("n0") + " COINS";
            if (isBigBonus)
                BigWinAnm.ShowView(creditsBonus, null);
        }
        if (giftType == 1)
        {
            GameData.Instance.WinDiamonds(diamondBonus);
            tips.text = "+" + diamondBonus.ToString("n0") + " DIAMONDS";
        }
        if (giftType == 2)
        {
            BaseLevel.instance.aRoundReuslt.nextFreeSpinTimes += freeSpinTimes;
            tips.text = "+" + freeSpinTimes.ToString() + " FREE GAMES";
        }

        tips.gameObject.SetActive(true);
        openPart.gameObject.SetActive(true);
        SlotLevel10.InstamceSlotLevel10.GiftOpened();
    }
}
