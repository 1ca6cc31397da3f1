/*
 * Level that may turn random cards into Wilds after the reels stop and before results are checked.
 * ToBeWild rolls toBeWildProbty once, then rolls eachCardWildProbty for each card. Chosen cards
 * become Wild with a flying effect, and CheckASpinResult runs three seconds later, or at once if
 * no card was chosen. Win-chance adjustments also move toBeWildProbty by 0.05, keeping it within
 * 0.05 to 0.25.
 */
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using System.Linq;
using UnityEngine;

public class SlotLevel7 : BaseLevel
{

    /// <summary>
    /// Chance per spin that any conversion happens at all.
    /// </summary>
    public float toBeWildProbty;//是浅绵的握银
    /// <summary>
    /// Chance for each card to be converted once a conversion is triggered.
    /// </summary>
    public float eachCardWildProbty;//撇苯的偶酶乒该率

    public GameObject toBeWildAnm;//统晌永回

    private List<ACard> toBeWildCards = new List<ACard>();//页惭禄投利白卡

    /// <summary>
    /// One effect object per card, created on first use and reused on later spins.
    /// </summary>
    private Dictionary<ACard, GameObject> wildAnms = new Dictionary<ACard, GameObject>();//锐哼滓

    public override void SpinAnmPlayEnd()
    {
        ToBeWild();
    }

    //庶苯缅鹅
    public override void AddWinProbty()
    {
        base.AddWinProbty();
        toBeWildProbty += 0.05f;
        toBeWildProbty = Mathf.Min(toBeWildProbty, 0.25f);
    }

    //庶苯么鹅
    public override void SubWinProbty()
    {
        base.SubWinProbty();
        toBeWildProbty -= 0.05f;
        toBeWildProbty = Mathf.Max(toBeWildProbty, 0.05f);
    }

    //页惭禄池椎鹅
    private void ToBeWild()
    {
        toBeWildCards.Clear();

        int freeSpinCardNum = 0;
        foreach (var item in Cards.instance.allCardsInGame)
        {
            if (item.cardType == CardType.FreeSpin)
            {
                freeSpinCardNum++;
            }
        }

        // Skipped when three or more FreeSpin cards are on the board.
        if (toBeWildProbty.ToProbty() && freeSpinCardNum < 3)
        {
            //页惭禄鹅
            foreach (var item in Cards.instance.allCardsInGame)
            {
                if (eachCardWildProbty.ToProbty())
                {
                    toBeWildCards.Add(item);
                }
            }
            if (toBeWildCards.Count > 0)
            {
                PlayToBeCardAnm();//锐哼滓
            }
            else
            {
                ToBeWildEnd();
            }
        }
        else
        {
            ToBeWildEnd();
        }


    }

    //撇纲永回
    private void PlayToBeCardAnm()
    {
        Sound.instances.PlayEffect(SoundList.luckyclover_wild_in_show);
        for (int i = 0; i < toBeWildCards.Count; i++)
        {
            // A copy of i is needed because the tween callbacks run after the loop has finished.
            int index = i;
            toBeWildCards[index].cardType = CardType.Wild;
            if (!wildAnms.ContainsKey(toBeWildCards[index]))
            {
                wildAnms.Add(toBeWildCards[index], null);
            }
            if (wildAnms[toBeWildCards[index]]==null)
            {
                // Created with no parent and placed at the world origin. It then flies to the card
                // over one second, scaling to 1.35, while spinning two full turns over two
                // seconds.
                wildAnms[toBeWildCards[index]] = Instantiate(toBeWildAnm);
            }
            wildAnms[toBeWildCards[index]].SetActive(false);
            wildAnms[toBeWildCards[index]].SetActive(true);
            wildAnms[toBeWildCards[index]].transform.position = Vector3.zero;
            wildAnms[toBeWildCards[index]].transform.localScale = Vector3.one;
            wildAnms[toBeWildCards[index]].transform.DOMove(toBeWildCards[index].transform.position,1.0f).OnComplete(delegate ()
            {
                // On arrival the card shows its new type. After a one-second delay, the effect
                // scales back to 1 over 0.35 s and is hidden.
                toBeWildCards[index].CardShowType();
                wildAnms[toBeWildCards[index]].transform.DOScale(1.0f,0.35f).SetEase(Ease.InOutBack).OnComplete(delegate ()
                {
                    wildAnms[toBeWildCards[index]].SetActive(false);
                }).SetDelay(1.0f);


            });
            wildAnms[toBeWildCards[index]].transform.DOScale(1.35f,1.0f);
            wildAnms[toBeWildCards[index]].transform.DORotate(new Vector3(0,0,720),2.0f,RotateMode.FastBeyond360);
        }
        // A fixed 3 s wait covers the 1 s flight, the 1 s delay and the 0.35 s shrink, as well as
        // the 2 s spin, before results are checked.
        Invoke("ToBeWildEnd", 3.0f);
    }

    //页惭禄池椎
    private void ToBeWildEnd()
    {
        CheckASpinResult();
    }
}
