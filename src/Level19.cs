/*
 * Can force whole groups to one Win1–Win5 type after each spin. Any group from 2 up whose rows all
 * match turns wild with a rotation, and when a free spin is pending those wilds stay for later
 * spins. Start attaches a Card19 to each card. PlayGroupChangeAnm sets the Card19 isWildStay
 * flags, SetSame reads them and ARoundStart clears them.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Level19 : BaseLevel {
    bool hasSameCard;
    bool hasChangeAnm;

    public GameObject cardChangeAnm;
    public GameObject wildStayAnm;
    public float eachGroupSameProbty = 0.03f;
    public float minEachGroupSameProbty = 0.03f;
    public float maxEachGroupSameProbty = 0.2f;
    List<int> sameGroups = new List<int>();
    /// <summary>
    /// Maps each card to the Card19 added in Start; its isWildStay flag carries a wild card into
    /// the next spin.
    /// </summary>
    Dictionary<ACard, Card19> allCards = new Dictionary<ACard, Card19>(); 
    void Start () {
        base.Start();
        foreach (var item in Cards.instance.allCards)
        {
            allCards.Add(item,item.gameObject.AddComponent<Card19>());
        }
    }
	
	void Update () {
		
	}

    /// <summary>
    /// If coins cannot be paid, the shop opens and the round stops. Otherwise every card's sprite,
    /// WildStay animation and flag are reset, so kept wilds last for one round only.
    /// </summary>
    public override void ARoundStart()
    {
        if (isSpining)
            return;

        isSpining = true;
        SendMess(LevelSteps.ARoundStart);

        aRoundReuslt = new RoundResult();

        aSpinWinCredits = 0;
        aRoundWinCredits = 0;
        if (!GameData.Instance.CostCoins(GameData.Instance.GetCurBet()))
        {
            ShopView.ShowView();
            SetNone();
            return;
        }

        foreach (var item in Cards.instance.allCards)
        {
            item.cardSpiRender.enabled = true;
            item.ShowSpecailAnm("WildStay", wildStayAnm, false);
            allCards[item].isWildStay = false;
        }

        ARouondStartSuccess();
    }

    public override void SetASpinResult()
    {
        base.SetASpinResult();
        SetSame();
    }

    public void SetSame()
    {
        // Each group is rolled with chance eachGroupSameProbty, and a group whose row-1 card stays
        // wild is skipped. A chosen group gets one type on every row. A drawn type above Win5 is
        // redrawn from Win1 to Win5, where the +1 is needed because the integer Random.Range
        // excludes its upper bound.
        sameGroups = new List<int>();
        for (int i = 1; i <= Cards.instance.maxGroupInt; i++)
        {
            if (Extends.ToProbty(eachGroupSameProbty)&&!allCards[Cards.instance.cards[i,1]].isWildStay)
            {
                sameGroups.Add(i);
                CardType randomType = Extends.GetRandom<CardType>(CardData.instance.normalTypeList);
                if (randomType>CardType.Win5)
                {
                    randomType = (CardType)Random.Range((int)CardType.Win1, (int)CardType.Win5 + 1);
                }
                for (int j = 1; j <= Cards.instance.maxRowInt; j++)
                {
                    Cards.instance.cards[i, j].cardType = randomType;
                }
            }
        }

        // Runs after the forcing, so kept wild cards win over any type that was just set.
        foreach (var item in allCards.Values)
        {
            if (item.isWildStay)
            {
                item.myCard.cardType = CardType.Wild;
            }
        }
    }

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);

        // If a group changed, the result check waits 2 s so the 1 s rotation can finish first.
        PlayChangeAnm();
        if (hasChangeAnm)
        {
            Invoke("CheckResult", 2f);
        }
        else
        {
            CheckResult();
        }
    }

    public void CheckResult()
    {
        CheckASpinResult();
    }

    void PlayChangeAnm()
    {
        hasChangeAnm = false;
        // Starts at group 2, so group 1 never converts. A group counts only when every row matches
        // row 1 and that type is Win5 or lower.
        for (int i = 2; i <= Cards.instance.maxGroupInt; i++)
        {
            CardType firstCardType = Cards.instance.cards[i, 1].cardType;
            bool isSame = true;
            for (int j = 2; j <= Cards.instance.maxRowInt; j++)
            {

                if (Cards.instance.cards[i, j].cardType != firstCardType || firstCardType > CardType.Win5)
                {
                    isSame = false;
                    break;
                }
            }

            if (isSame)
            {
                PlayGroupChangeAnm(i);
                hasChangeAnm = true;
            }
        }

        if (hasChangeAnm)
        {
            Sound.instances.PlayEffect("sound_farm_change_wild");

        }
    }

    void PlayGroupChangeAnm(int group)
    {
        for (int i = 1; i <= Cards.instance.maxRowInt; i++)
        {
            int tempI = i;
            // The type becomes Wild at once, so the coming result check counts it, while the card
            // face changes only when the rotation completes.
            Cards.instance.cards[group, i].cardType = CardType.Wild;
            Cards.instance.cards[group, i].ShowSpecailAnm("WildChange",cardChangeAnm,true);
            // With a free spin pending, cards are flagged to stay wild, and after rotating their
            // sprite is hidden behind the WildStay animation.
            if (aRoundReuslt.nextFreeSpinTimes>=1)
            {
                allCards[Cards.instance.cards[group, i]].isWildStay = true;
            }


            // tempI is a per-iteration copy; a for loop variable is shared by all closures.
            Cards.instance.cards[group, tempI].transform.DORotate(new Vector3(360f, 360f, 360f), 1f,RotateMode.FastBeyond360)
                .OnComplete(()=> 
                {
                    Cards.instance.cards[group, tempI].CardShowType();
                    if (aRoundReuslt.nextFreeSpinTimes >= 1)
                    {
                        Cards.instance.cards[group, tempI].ShowSpecailAnm("WildStay", wildStayAnm,true);
                        Cards.instance.cards[group, tempI].cardSpiRender.enabled = false;
                    }
                }
                );
        }

        // During free spins the row-0 card of the group is hidden as well.
        if (isFreeSpining)
        {
            Cards.instance.cards[group, 0].cardSpiRender.enabled = false;
        }
    }

    #region winProbty
    public override void AddWinProbty()
    {
        base.AddWinProbty();
        // Each call moves the chance by 0.02 within the min and max. From 0.03, five raises give
        // 0.13, and the clamp stops it at 0.2.
        eachGroupSameProbty += 0.02f;
        eachGroupSameProbty = Mathf.Clamp(eachGroupSameProbty, minEachGroupSameProbty, maxEachGroupSameProbty);
    }

    public override void SubWinProbty()
    {
        base.SubWinProbty();
        eachGroupSameProbty -= 0.02f;
        eachGroupSameProbty = Mathf.Clamp(eachGroupSameProbty, minEachGroupSameProbty, maxEachGroupSameProbty);
    }
    #endregion
}
