/*
 * Adds ball effects to the base level flow. After the spin animation, SetBall may turn random
 * cells Wild, flying a ball to each before the result check. At spin end a roll may start a respin
 * through ShotToSpin; otherwise free spins are checked. Three or more Bonus cards open the bonus
 * game. The win-probability methods tune the roll chances within their limits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class SlotLevel20 : BaseLevel
{
    public const string bonusGamePath = "BonusGame_";
    public Transform ballDoor;
    public GameObject aSetBall;
    public GameObject aShotBall;
    /// <summary>
    /// Cached from Cards.instance in Start; the loops index cells by group and row from 1.
    /// </summary>
    ACard[,] cards;
    List<ACard> cardsInGame;

    public GameObject goalPart;
    public MonoBehaviour bolt;

    public GameObject respinLogo;

    /// <summary>
    /// hasRespin is cleared in ASpinStart and rolled in ASpinEnd; isRespin keeps the last roll.
    /// </summary>
    public bool hasRespin;
    public bool isRespin;

    List<GameObject> setBalls = new List<GameObject>();

    /// <summary>
    /// hasSetBallProbty gates the ball feature for a spin, and setBallProbty is then rolled per
    /// cell.
    /// </summary>
    public float hasSetBallProbty = 0.2f;
    public float minHasSetBallProbty = 0.2f;
    public float maxHasSetBallProbty = 0.5f;

    public float setBallProbty = 0.1f;
    public float minSetBallProbty = 0.1f;
    public float maxSetBallProbty = 0.3f;

    public float shotBallProbty = 0.1f;
    public float minShotBallProbty = 0.1f;
    public float maxShotBallProbty = 0.3f;

    public float goalProbty = 0.5f;
    public float minGoalProbty = 0.5f;
    public float maxGoalProbty = 1f;

    List<ACard> setBallList = new List<ACard>();
    /// <summary>
    /// Gap between successive shots in SetBallAnm, and the wait after the last one.
    /// </summary>
    public float eachBallFlyTime = 0.7f;
    public override void Start()
    {
        base.Start();
        cards = Cards.instance.cards;
        cardsInGame = Cards.instance.allCardsInGame;

        // bolt stays disabled except while PlayShake runs.
        bolt.enabled = false;
    }

    void Update()
    {
       
    }

    public override void ASpinStart()
    {
        hasRespin = false;
        base.ASpinStart();
    }

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);
        SetBall();
    }

    public override void CheckASpinResult()
    {
        base.CheckASpinResult();
    }

    public override void ASpinEnd()
    {
        SendMess(LevelSteps.ASpinEnd);

        // A respin skips StartFreeSpin for now, and its own ASpinEnd rolls again, so respins can
        // chain. At 0.1, two in a row come with chance 0.01.
        hasRespin = Extends.ToProbty(shotBallProbty);
        if (hasRespin)
        {
            isRespin = true;
            ShotToSpin();
        }

        else
        {
            isRespin = false;
            ASpinEndEnd();
        }


    }

    void ASpinEndEnd()
    {

        StartFreeSpin();
    }


    public override void StartBonusGame()
    {
        SendMess(LevelSteps.StartBonusGame);

        // Three or more Bonus cards play win animations and open the bonus after 1.5 s. Test mode
        // pays 30 times the bet instead of the mini game. Fewer cards go straight to BonusGameEnd.
        if (aSpinResult.BonusCardNum >= 3)
        {
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffectDelay("bonus", 0.5f);
            Cards.instance.cardsMask.gameObject.SetActive(true);

            foreach (var item in aSpinResult.specailGrids[CardType.Bonus])
            {
                item.NormalWinAnm();
            }

            Extends.DelayMethod(GlobalGameOject.Instance, () =>
            {
                if (Main.instance.isTestMode)
                {
                    GameData.Instance.WinCoins(GameData.Instance.GetCurBet() * 30);
                    instance.BonusGameEnd();
                    return;
                }
                MiniGame_ChooseFootBall.Show(GameData.Instance.GetCurBet(),aSpinResult.BonusCardNum,(win)=> 
                {
                    BonusGameEnd();
                });
            }, 1.5f);

            return;
        }
        BonusGameEnd();
    }



    #region setBall
    public void SetBall()
    {
        setBallList.Clear();

        int maxGroup = Cards.instance.maxGroupInt;
        int maxRow = Cards.instance.maxRowInt;
        // Two-stage roll: one chance per spin, then one per cell. At 0.2 and 0.1 on a 5 by 3 grid,
        // a spin averages 0.2 × 1.5 = 0.3 balls.
        if (Extends.ToProbty(hasSetBallProbty))
        {
            for (int i = 1; i <= maxGroup; i++)
            {
                for (int j = 1; j <= maxRow; j++)
                {
                    // Only types below Win10 turn Wild. The type changes now so the check counts
                    // it, while the face updates when the ball lands.
                    if (Extends.ToProbty(setBallProbty) && cards[i, j].cardType < CardType.Win10)
                    {
                        setBallList.Add(cards[i, j]);
                        cards[i, j].cardType = CardType.Wild;
                    }
                }
            }
        }

        if (setBallList.Count > 0)
        {
            StartCoroutine(SetBallAnm());
        }
        else
        {
            SetBallEnd();
        }
    }

    /// <summary>
    /// Reuses the single aSetBall, one shot every eachBallFlyTime. The 0.4 s flight ends before the
    /// next shot at 0.7 s. With the final wait, n balls take (n+1) × 0.7 s before SetBallEnd.
    /// </summary>
    IEnumerator SetBallAnm()
    {
        for (int i = 0; i < setBallList.Count; i++)
        {
            int tempI = i;
            aSetBall.SetActive(true);
            aSetBall.transform.position = new Vector3(0, -400);
            // The trail is cleared so it does not streak from the previous landing spot.
            aSetBall.GetComponentInChildren<TrailRenderer>().Clear();
            PlayFootballShotSound(0.2f);
            Vector3 midPos = new Vector3(Random.Range(-500, 500), Random.Range(0, 300), 0);
            aSetBall.transform.DOPath(new Vector3[] { midPos, setBallList[tempI].transform.position }, 0.4f, PathType.CatmullRom).OnComplete(() =>
            {
                setBallList[tempI].CardShowType();

                // Switching goalPart off and on restarts its effect at the landing card.
                goalPart.SetActive(false);
                goalPart.SetActive(true);

                goalPart.transform.position = setBallList[tempI].transform.position;
                aSetBall.SetActive(false);
                PlayGoalSound();
                PlayShake();
            });


            yield return new WaitForSeconds(eachBallFlyTime);
        }

        yield return new WaitForSeconds(eachBallFlyTime);
        aSetBall.SetActive(false);
        SetBallEnd();
    }

    /// <summary>
    /// Fires all balls at once. The local aSetBall shadows the field, so this.aSetBall is the
    /// template being cloned. Each clone flies for 0.5 to 0.8 s and is destroyed on landing.
    /// SetBallEnd follows after 2 × eachBallFlyTime.
    /// </summary>
    IEnumerator SetBallsOnce()
    {
        for (int i = 0; i < setBallList.Count; i++)
        {
            int tempI = i;
            GameObject aSetBall = Instantiate(this.aSetBall, this.aSetBall.transform.parent);
            aSetBall.SetActive(true);
            aSetBall.transform.position = new Vector3(0, -400);
            aSetBall.GetComponentInChildren<TrailRenderer>().Clear();
            Vector3 midPos = new Vector3(Random.Range(-500, 500), Random.Range(0, 300), 0);
            aSetBall.transform.DOPath(new Vector3[] { midPos, setBallList[tempI].transform.position }, Random.Range(0.5f, 0.8f), PathType.CatmullRom).OnComplete(() =>
            {
                setBallList[tempI].CardShowType();

                GameObject goalPart = Instantiate(this.goalPart, this.goalPart.transform.parent);
                goalPart.SetActive(false);
                goalPart.SetActive(true);

                goalPart.transform.position = setBallList[tempI].transform.position;
                aSetBall.SetActive(false);
                PlayShake();
                Destroy(aSetBall);
            });
        }
        PlayFootballShotSound(0.2f);
        PlayGoalSound();
        yield return new WaitForSeconds(eachBallFlyTime * 2);
        SetBallEnd();
    }

    /// <summary>
    /// Flies the ball to the spin button and pulses the button to half scale and back in two 0.2 s
    /// yoyo loops. It also restarts respinLogo and starts the next spin 2 s later through
    /// ShotToSpinEnd.
    /// </summary>
    void ShotToSpin()
    {
        aSetBall.SetActive(true);
        aSetBall.transform.position = new Vector3(0, -400);
        aSetBall.GetComponentInChildren<TrailRenderer>().Clear();

        Vector3 midPos = new Vector3(Random.Range(-500, 500), Random.Range(0, 300), 0);
        Vector3 endPos = UISpin.instance.transform.position;
        PlayFootballShotSound(0.2f);

        aSetBall.transform.DOPath(new Vector3[] { midPos, endPos }, 0.4f, PathType.CatmullRom).OnComplete(() =>
        {
            goalPart.SetActive(false);
            goalPart.SetActive(true);

            goalPart.transform.position = endPos;
            aSetBall.SetActive(false);
            PlayGoalSound();
            PlayShake();
        });
        UISpin.instance.transform.DOScale(0.5f, 0.2f).SetLoops(2, LoopType.Yoyo);


        respinLogo.SetActive(false);
        respinLogo.SetActive(true);

        Invoke("ShotToSpinEnd", 2f);
    }

    void SetBallEnd()
    {
        // The result is checked only after the balls are placed, so the added wilds count.
        CheckASpinResult();
    }

    void ShotToSpinEnd()
    {
        ASpinStart();
    }
    #endregion

    #region winProbty

    /// <summary>
    /// Raises setBallProbty by 0.05, shotBallProbty by 0.01 and hasSetBallProbty by 0.02, each
    /// clamped. From 0.1, setBallProbty reaches its 0.3 cap after four calls.
    /// </summary>
    public override void AddWinProbty()
    {
        base.AddWinProbty();
        setBallProbty += 0.05f;
        setBallProbty = Mathf.Clamp(setBallProbty, minSetBallProbty, maxSetBallProbty);

        shotBallProbty += 0.01f;
        shotBallProbty = Mathf.Clamp(shotBallProbty, minShotBallProbty, maxShotBallProbty);

        hasSetBallProbty += 0.02f;
        hasSetBallProbty = Mathf.Clamp(hasSetBallProbty, minHasSetBallProbty, maxHasSetBallProbty);
    }

    public override void SubWinProbty()
    {
        base.SubWinProbty();
        setBallProbty -= 0.05f;
        setBallProbty = Mathf.Clamp(setBallProbty, minSetBallProbty, maxSetBallProbty);

        // Falls by 0.1 per call, so from 0.3 one call gives 0.2 and a second reaches the 0.1
        // floor.
        shotBallProbty -= 0.1f;
        shotBallProbty = Mathf.Clamp(shotBallProbty, minShotBallProbty, maxShotBallProbty);

        hasSetBallProbty -= 0.02f;
        hasSetBallProbty = Mathf.Clamp(hasSetBallProbty, minHasSetBallProbty, maxHasSetBallProbty);
    }
    #endregion
    #region sound

    public void PlayFootballShotSound(float delay)
    {
        // The same clip starts three times with the same delay, so the plays overlap.
        Sound.instances.PlayEffectDelay("footBallShot", delay);
        Sound.instances.PlayEffectDelay("footBallShot", delay);
        Sound.instances.PlayEffectDelay("footBallShot", delay);
    }


    public void PlayGoalSound()
    {
        Sound.instances.PlayEffect("goal", 0.5f);
    }

    /// <summary>
    /// Shakes the cards' parent for 0.5 s with bolt enabled. On completion bolt is disabled and the
    /// parent is put back at local (0, -15).
    /// </summary>
    public void PlayShake()
    {
        bolt.enabled = true;
        Cards.instance.transform.parent.DOShakePosition(0.5f, 10f, 10, 90, false, true).OnComplete(() =>
        {
            bolt.enabled = false;
            Cards.instance.transform.parent.localPosition = new Vector3(0, -15);
        });
    }

    #endregion
}
