/*
 * A slot level that adds random FreeSpin cards and a gift mini game to the base round. Gift cards
 * on the grid start the mini game after the spin win animation; opening one spawned gift locks
 * them all, and once the gifts are destroyed the chain rejoins the base at StartBonusGame.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏关卡Level10,控制游戏的主流程
/// </summary>
public class SlotLevel10 : BaseLevel
{
    public static SlotLevel10 InstamceSlotLevel10;

    public Transform giftParent;
    public ALevel10Gift aGift;
    public float freeSpinProbty = 0.5f; //freespin的总体概率
    public float eachCardFreeSpinPaorbty = 0.1f; //freespin的每一张概率

    public float miniGameProbty = 0.1f;
    public float eachCardGiftProbty = 0.1f;
    public float bigBonusPorbty = 0.01f;
    private void Awake()
    {
        // Unity calls this Awake rather than the base one, so base.Awake must stay to set instance
        // and the step listeners.
        base.Awake();
        InstamceSlotLevel10 = this;
    }

    public override void SetASpinResult()
    {
        SendMess(LevelSteps.SetSpinResult);

        aSpinResult.SetAllChooseType();
        aSpinResult.SetResult();

        // The spin qualifies with freeSpinProbty, then each card rolls on its own, so at 0.5 and
        // 0.1 a card turns FreeSpin with chance 0.05.
        if (Extends.ToProbty(freeSpinProbty))
        {
            foreach (var item in Cards.instance.allCardsInGame)
            {
                if (Extends.ToProbty(eachCardFreeSpinPaorbty))
                {
                    item.cardType = CardType.FreeSpin;
                }
            }
        }
        // Gift cards are placed after FreeSpin ones and can overwrite them.
        if (Extends.ToProbty(miniGameProbty))
        {
            foreach (var item in Cards.instance.allCardsInGame)
            {
                if (Extends.ToProbty(eachCardGiftProbty))
                {
                    item.cardType = CardType.LevelSpecailGame;
                }
            }
        }
        StartPlaySpinAnm();
    }

    public override void SpinWinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinWinAnmPlayEnd);
        bool hasSpecailGame = false;
        foreach (var item in Cards.instance.allCardsInGame)
        {
            if (item.cardType == CardType.LevelSpecailGame)
            {
                item.NormalWinAnm();
                hasSpecailGame = true;
            }
        }
        if (hasSpecailGame)
        {
            Invoke("StartMiniGame", 1.5f);
        }
        else
        {
            MiniGameEnd();
        }
    }

    private void StartMiniGame()
    {
        foreach (var item in Cards.instance.allCardsInGame)
        {
            // One gift is made per card in the grid, not per gift card.
            Instantiate(aGift, giftParent).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opening a gift ends the gift game: the gifts close and the round goes on.
    /// </summary>
    public void GiftOpened()
    {
        foreach (var btn in giftParent.GetComponentsInChildren<Button>())
        {
            btn.interactable = false;
        }
        // Disabling every button keeps a second gift from being opened during the 1.5-second wait.
        Invoke("MiniGameEnd", 1.5f);
    }

    private void MiniGameEnd()
    {
        foreach (Transform gift in giftParent)
        {
            // Destroy takes effect at frame end, so removing children inside this loop does not
            // disturb it.
            Destroy(gift.gameObject);
        }
        StartBonusGame();
    }

    #region 重写
    public override void AddWinProbty()
    {
        base.AddWinProbty();

        // Each step moves the odds within fixed ranges: freeSpinProbty 0.2..0.8, per card
        // 0.05..0.3, big bonus 0..0.03.
        freeSpinProbty += 0.05f;
        eachCardFreeSpinPaorbty += 0.02f;
        bigBonusPorbty += 0.005f;

        freeSpinProbty = Mathf.Min(0.8f, freeSpinProbty);
        eachCardFreeSpinPaorbty = Mathf.Min(eachCardFreeSpinPaorbty, 0.3f);
        bigBonusPorbty = Mathf.Min(bigBonusPorbty, 0.03f);
    }
    public override void SubWinProbty()
    {
        base.SubWinProbty();

        freeSpinProbty -= 0.05f;
        eachCardFreeSpinPaorbty -= 0.02f;
        bigBonusPorbty -= 0.005f;

        freeSpinProbty = Mathf.Max(0.2f, freeSpinProbty);
        eachCardFreeSpinPaorbty = Mathf.Max(eachCardFreeSpinPaorbty, 0.05f);
        bigBonusPorbty = Mathf.Max(bigBonusPorbty, 0f);
    }
    #endregion
}
