/*
 * Each spin with three or more FreeSpin cards fills one of five egg slots. Filling the fifth slot
 * grants maxFreeSpinTimes free spins. After every spin, each column up to the number of filled
 * slots may turn fully Wild, with an egg bounce and a card-flip animation, and the result check
 * then waits 2.5 s. Timed Invoke calls order the trail, payout and free-spin start effects.
 * FreeSpinEnd resets the meter and restores the eggs only after a full meter.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SlotLevel15 : BaseLevel
{
    public int maxFreeSpinTimes=100;
    /// <summary>
    /// Counts filled egg slots from 0 to 5. It indexes eggs one-based and limits which columns may
    /// turn wild.
    /// </summary>
    public int curFreeSpinProgress;

    /// <summary>
    /// Read as five entries, one per column in order.
    /// </summary>
    public List<GameObject> eggs = new List<GameObject>();
    public GameObject freeSpinTrailAnm;
    public GameObject spinButtonAnm;
    public GameObject freeSpinFire;

    public float changeWildProbty = 0.1f;
    public float minChangeWildProbty= 0.05f;
    public float maxChangeWildProbty = 0.3f;

    /// <summary>
    /// Set by ChangeToWild and cleared at the end of SpinAnmPlayEnd, after it has chosen the delay.
    /// </summary>
    private bool hasChangeToWild;

    void Start()
    {
        base.Start();
    }

    void Update()
    {
    }

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);

        // ChangeToWild must run first, because it sets the flag that picks the 2.5 s delay.
        ChangeToWild();

        if(hasChangeToWild)
        {
            Invoke("CheckASpinResult", 2.5f);
        }
        else
        {
            CheckASpinResult();
        }
        hasChangeToWild = false;
    }

    public override void CheckASpinResult()
    {
        SendMess(LevelSteps.CheckSpinResult);
        aSpinResult = new SpinResult();

        aSpinResult.CheckResult();
        aSpinResult.CountWinCredits();
        aRoundReuslt.SetRoundData(aSpinResult);

        // This branch locks the bet and advances the meter. The win credits are then paid by a
        // delayed call from AddFreeSpinProgress, not here.
        if (aSpinResult.FreeSpinCardNum >= 3)
        {
            Messenger.Broadcast("BetLock");
            AddFreeSpinProgress(1);
        }
        else
        {
            GetWinCredits();
        }
    }

    public void ChangeToWild()
    {
        int maxRow = Cards.instance.maxRowInt;
        // Integer Random.Range excludes 6, so solidColumn is 1 to 5, and that column never turns
        // wild this spin. Example: with progress 3 and solidColumn 2, only columns 1 and 3 roll
        // changeWildProbty.
        int solidColumn = Random.Range(1, 6);

        for (int i = 1; i <= curFreeSpinProgress; i++)
        {
            if (changeWildProbty.ToProbty() && i!= solidColumn)
            {
                hasChangeToWild = true;

                // A for-loop variable is shared across iterations, so the tween callbacks need
                // this per-iteration copy to see their own column.
                int column = i;

                // The egg's parent drops to y -155 and grows to scale 1.25 over one second. It
                // then returns to y 246 and scale 1 over the next second.
                eggs[column - 1].transform.parent.DOMoveY(-155, 1).OnComplete(() =>
                {
                    eggs[column - 1].transform.parent.DOMoveY(246, 1).SetEase(Ease.Linear);

                }).SetEase(Ease.Linear);

                eggs[column - 1].transform.parent.DOScale(1.25f, 1).OnComplete(() =>
                {
                    eggs[column - 1].transform.parent.DOScale(1f, 1).SetEase(Ease.Linear);

                }).SetEase(Ease.Linear);

                for (int r = 1; r <= maxRow; r++)
                {
                    int row = r;
                    Cards.instance.cards[column, row].cardType = CardType.Wild;

                    // Cards shrink to zero one after another, with row r starting at (r-1)×0.33 s.
                    // Once a card has shrunk, it redraws itself as Wild.
                    Cards.instance.cards[column, row].transform.DOScale(0, 0.3f).OnComplete(() =>
                    {
                        Cards.instance.cards[column, row].CardShowType();


                    }).SetDelay(row * 0.33f -0.33f);

                }
                
                for (int r = 1; r <= maxRow; r++)
                {
                    int row = r;

                    // A delay of 2 - r×0.33 s makes cards grow back in reverse row order. Example
                    // with three rows: row 3 starts at 1.01 s and row 1 at 1.67 s, each with a
                    // sound.
                    Cards.instance.cards[column, row].transform.DOScale(1, 0.3f).OnComplete(() =>
                    {
                        
                    }).SetDelay(2 - row * 0.33f).OnStart(() =>
                    {
                        Sound.instances.PlayEffect("reelanticipation_dun_04", 0.5f);
                    });
                }
            }
        }


        if (hasChangeToWild)
        {
            Sound.instances.PlayEffect("sound_zodiac_roll_end", 1f);
        }
    }

    public void AddFreeSpinProgress(int value)
    {
        curFreeSpinProgress += value;

        // Fades the newly filled egg to transparent grey over 3 s. Slots are one-based, so
        // progress 1 fades eggs[0].
        eggs[curFreeSpinProgress - 1].GetComponent<SpriteRenderer>().DOColor(new Color(0.5f, 0.5f, 0.5f, 0), 3);

        // On the fifth fill, the round gets maxFreeSpinTimes free spins. The payout then waits 3.5
        // s instead of 1.5 s, which leaves room for the start effects at 2 s and 2.8 s.
        if (curFreeSpinProgress == 5)
        {
            aRoundReuslt.nextFreeSpinTimes = maxFreeSpinTimes;
            aRoundReuslt.totalFreeSpins = maxFreeSpinTimes;

            Invoke("PlayFreeSpinTrailAnm", 0.5f);
            Invoke("MPlaySpinWinAnm", 3.5f);
            Invoke("PlayFreeSpinStartAnm", 2);
            Invoke("PlayFreeSpinStartAnmSound", 2.8f);
        }
        else
        {
            Invoke("PlayFreeSpinTrailAnm", 0.5f);
            Invoke("MPlaySpinWinAnm", 1.5f);
        }
    }

    void MPlaySpinWinAnm()
    {
        GetWinCredits();
    }

    void PlayFreeSpinTrailAnm()
    {
        Sound.instances.PlayEffect("tokens_fly_to_meter", 1);

        // Each FreeSpin card shakes, pulses, spins through 720 degrees, and moves out along its
        // position vector and back. Meanwhile a trail copy flies from the card to the egg just
        // filled and is destroyed when it arrives.
        aSpinResult.specailGrids[CardType.FreeSpin].ForEach((card) =>
        {
            card.transform.DOShakePosition(1.2f, 30, 10, 90, false, true);
            card.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            card.transform.DOMove(card.transform.position * 1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);

            card.transform.DORotate(new Vector3(0, 0, 720), 1f, RotateMode.FastBeyond360);

            GameObject go = Instantiate(freeSpinTrailAnm);
            go.SetActive(true);
            go.transform.position = card.transform.position;

            go.transform.DOMove(eggs[curFreeSpinProgress - 1].transform.position, 0.8f).OnComplete(() =>
            {
                Destroy(go);
            });
        });

        eggs[curFreeSpinProgress - 1].SetActive(false);
        eggs[curFreeSpinProgress - 1].SetActive(true);
    }

    void PlayFreeSpinStartAnm()
    {
        Sound.instances.PlayEffect("tokens_fly_to_meter", 1);

        // One trail flies from each of the five eggs to the spin UI.
        for (int i = 0;i < 5;i++)
        {
            GameObject go = Instantiate(freeSpinTrailAnm);
            go.SetActive(true);
            go.transform.position = eggs[i].transform.position;

            go.transform.DOMove(UISpin.instance.transform.position, 1f).OnComplete(() =>
            {
                Destroy(go);
            });
        }
    }

    void PlayFreeSpinStartAnmSound()
    {
        spinButtonAnm.SetActive(false);
        spinButtonAnm.SetActive(true);

        Sound.instances.PlayEffect("tokens_fly_to_meter", 1);
    }

    public override void FreeSpinEnd()
    {
        SendMess(LevelSteps.FreeSpinEnd);

        // Puts the FreeSpin card chance back to its normal value.
        CardData.instance.cardProbs[CardType.FreeSpin].curSpinProbty = CardData.instance.cardProbs[CardType.FreeSpin].normalSpinProbty;
        if (FreeSpinAnmView.instance != null)
        {
            FreeSpinAnmView.instance.EndFreeSpin();
        }

        Sound.instances.PlayBg(bgm);

        // Only a full meter resets progress, unlocks the bet and fades all five eggs back to
        // opaque grey over 2 s.
        if (curFreeSpinProgress == 5)
        {
            curFreeSpinProgress = 0;
            Messenger.Broadcast("BetUnlock");

            for (int i = 0; i < 5;i++)
            {
                eggs[i].GetComponent<SpriteRenderer>().DOColor(new Color(0.5f, 0.5f, 0.5f, 1), 2);
            }
        }
        

        PlayRoundWinAnm();

    }

    public override void AddWinProbty()
    {
        base.AddWinProbty();

        // Example: 0.1 rises to 0.15. Repeated calls stop at maxChangeWildProbty, which is 0.3 by
        // default.
        changeWildProbty += 0.05f;
        changeWildProbty = Mathf.Clamp(changeWildProbty, minChangeWildProbty, maxChangeWildProbty);
    }

    public override void SubWinProbty()
    {
        base.SubWinProbty();

        changeWildProbty -= 0.05f;
        changeWildProbty = Mathf.Clamp(changeWildProbty, minChangeWildProbty, maxChangeWildProbty);
    }
}
