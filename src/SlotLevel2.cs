/*
 * Makes wild cards stick during free spins. Init attaches a Card02 to each card. After each spin,
 * SetWildCard marks every Wild as staying and forces Wild back onto staying cards. The first spin
 * result after free spins end clears these marks and masks. Group 1 has any drawn Wild replaced.
 */
using System.Collections.Generic;
using UnityEngine;
public class SlotLevel2 : BaseLevel
{
    bool isFreeSpinEnd;
    bool hasNewWild;
    /// <summary>
    /// Group 1 cards, gathered once in Init.
    /// </summary>
    List<ACard> group01Cards = new List<ACard>();
    public override void Start()
    {
        base.Start();
        Init();
    }

    private void Init()
    {
        group01Cards.Clear();
        foreach (var item in Cards.instance.allCards)
        {
            item.gameObject.AddComponent<Card02>();
            if (item.myGroupInt == 1)
            {
                group01Cards.Add(item);
            }
        }
    }


    void SetWildCard()
    {
        
        // Runs only while the round result's nextFreeSpinTimes is above -1.
        if (BaseLevel.instance.aRoundReuslt.nextFreeSpinTimes > -1)
        {
         
            var allCardsInGameCount = Cards.instance.allCardsInGame.Count;
            for (int i = 0; i < allCardsInGameCount; i++)
            {
                ACard tempCard = Cards.instance.allCardsInGame[i];
                Card02 tempCard02 = Cards.instance.allCardsInGame[i].GetComponent<Card02>();
                // A Wild becomes sticky. Sticky cards then get Wild forced back and a mask, and
                // any newly made mask sets hasNewWild.
                if (tempCard.cardType == CardType.Wild)
                {
                    tempCard02.isStayInWild = true;
                }

                if (tempCard02.isStayInWild)
                {
                    tempCard.cardType = CardType.Wild;
                    if (tempCard02.SetWildStayIn())
                    {
                        if (!hasNewWild)
                        {
                            hasNewWild = true;
                        }
                    }
                }
            }
        }
    }

    public override void SetASpinResult()
    {
        hasNewWild = false;

        // FreeSpinEnd only sets isFreeSpinEnd, so staying wilds are cleared here at the next
        // result, not at once.
        if (isFreeSpinEnd)
        {
            foreach (var item in Cards.instance.allCardsInGame)
            {
                item.GetComponent<Card02>().isStayInWild = false;
                item.GetComponent<Card02>().DestroyWildMask();
            }
            isFreeSpinEnd = false;
        }

        // Restores the full alpha that SetWildStayIn faded to zero.
        foreach (ACard card in Cards.instance.allCardsInGame)
        {
            Extends.SetAlpha(card.cardSpiRender, 1f);
        }

        SendMess(LevelSteps.SetSpinResult);
        aSpinResult.SetAllChooseType();
        aSpinResult.SetResult();

        // Runs after SetResult, so a Wild drawn for group 1 is swapped for a normal type.
        foreach (var item in group01Cards)
        {
            if (item.cardType==CardType.Wild)
            {
                item.cardType = CardData.GetNormalTypeRandom();
            }
        }

        StartPlaySpinAnm();
    }

    public override void CheckASpinResult()
    {
        SetWildCard();
        // A new mask delays counting by 1 s, longer than the 0.5 s fade.
        if (hasNewWild)
        {
            Invoke("MyCheckSpinResult", 1f);
        }
        else
        {
            MyCheckSpinResult();
        }
    }

    private void MyCheckSpinResult()
    {
        SendMess(LevelSteps.CheckSpinResult);
        // A fresh SpinResult is built, so the counted wins include wilds forced by SetWildCard.
        aSpinResult = new SpinResult();
        aSpinResult.CheckResult();
        aSpinResult.CountWinCredits();

        aRoundReuslt.SetRoundData(aSpinResult);
        GetWinCredits();
    }

    public override void FreeSpinEnd()
    {
        isFreeSpinEnd = true;
        base.FreeSpinEnd();
    }
}
