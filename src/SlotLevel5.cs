/*
 * Runs a slot level in which random reels turn fully wild and trigger repeated re-spins. SetWild
 * rolls a wild chance for each reel; every newly hit reel is recorded and lowers the chance for
 * the rest. After the spin animation, SpinAnmPlayEnd fills the recorded reels with wilds and plays
 * a dissolve effect on them. ASpinEnd then spins again for as long as the last spin added a reel.
 * A new round or free-spin run resets the chance, clears the recorded reels and fades the effects
 * out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SlotLevel5 : BaseLevel
{
    public static SlotLevel5 instance;
    private float maxWildProbtyEachGroup = 0.2f;
    private float minWildProbtyEachGroup = 0.02f;

    public float wildProbtyEachGroup = 0.03f;

    public float curWildProbtyEachGroup = 0.2f;
    private float maxWildProbtySubRate = 0.6f;

    private float minWildProbtySubRate = 0.3f;
    public float wildProbtySubRate = 0.6f;
    bool hasWildChange;
    /// <summary>
    /// Reels made wild so far in this chain of re-spins; it is not cleared between re-spins, so
    /// those reels stay wild in every later spin.
    /// </summary>
    List<int> wildChangedGroup = new List<int>();
    /// <summary>
    /// Only the reels newly hit in the current spin, so each reel's effect plays once.
    /// </summary>
    List<int> playAnmGroup = new List<int>();
    bool isReSpinning;

    /// <summary>
    /// One lazily created effect per reel index, reused across rounds.
    /// </summary>
    Dictionary<int, _2dxFX_DestroyedFX> wildChangeAnms = null;
    public _2dxFX_DestroyedFX awildChangeAnm;
    public GameObject changePart;
    public GameObject reSpinTips;
    public Sprite bonusSprite;
    private void Awake()
    {
        base.Awake();
        instance = this;
    }

    public override void Start()
    {
        base.Start();
        wildChangeAnms = new Dictionary<int, _2dxFX_DestroyedFX>();
    }

    private void Update()
    {

    }

    public override void ARoundStart()
    {
        // Restores the decayed per-reel chance to its current base value before the first spin of
        // the round.
        curWildProbtyEachGroup = wildProbtyEachGroup;
        wildChangedGroup.Clear();
        foreach (var item in wildChangeAnms)
        {
            var anm = item.Value;
            // Tweens Destroyed from its current value to 1 over one second and then hides the
            // effect.
            DOTween.To(() => anm.Destroyed, x=> anm.Destroyed = x,1,1).OnComplete(()=> 
            {
                anm.gameObject.SetActive(false) ;
            });
        }

        ACard card;
        var cardList = Cards.instance.cards;
        var groupNum = cardList.GetLength(0);
        var rowNum = cardList.GetLength(1);
        for (int i = 0; i < groupNum; i++)
        {
            for (int j = 0; j < rowNum; j++)
            {
                card = cardList[i, j];
                // Shows the card sprites again, which PlayWildChangeAnm hid under the effect.
                card.cardSpiRender.enabled = true ;
            }
        }
        base.ARoundStart();
    }

    public override void AFreeSpinStart()
    {
        curWildProbtyEachGroup = wildProbtyEachGroup;
        wildChangedGroup.Clear();
        foreach (var item in wildChangeAnms)
        {
            var anm = item.Value;
            DOTween.To(() => anm.Destroyed, x => anm.Destroyed = x, 1, 1).OnComplete(() =>
            {
                anm.gameObject.SetActive(false);
            });
        }

        ACard card;
        var cardList = Cards.instance.cards;
        var groupNum = cardList.GetLength(0);
        var rowNum = cardList.GetLength(1);
        for (int i = 0; i < groupNum; i++)
        {
            for (int j = 0; j < rowNum; j++)
            {
                card = cardList[i, j];
                card.cardSpiRender.enabled = true ;
            }
        }
        base.AFreeSpinStart();
    }

    public override void SetASpinResult()
    {
        hasWildChange = false;
        playAnmGroup.Clear();
        SendMess(LevelSteps.SetSpinResult);
        aSpinResult.SetAllChooseType();
        aSpinResult.SetResult();
        SetWild();
        StartPlaySpinAnm();
    }

    void SetWild()
    {
        // Reels and rows start at index 1 here. A hit picks a random row in 1..maxRowInt, and
        // after 5 recorded reels no more hits are rolled.
        for (int i = 1; i <= Cards.instance.maxGroupInt; i++)
        {
            if (curWildProbtyEachGroup.ToProbty() && wildChangedGroup.Count < 5)
            {
                Cards.instance.cards[i, UnityEngine.Random.Range(1, Cards.instance.maxRowInt + 1)].cardType = CardType.Wild;
                if (!wildChangedGroup.Contains(i))
                {
                    wildChangedGroup.Add(i);
                    playAnmGroup.Add(i);
                    hasWildChange = true;
                    // Each new reel lowers the chance for the reels after it; with 0.03 and a rate
                    // of 0.6, the chance falls to 0.018 and then to 0.0108.
                    curWildProbtyEachGroup *= wildProbtySubRate;
                }
            }
        }

        // During a re-spin, free-spin and bonus symbols are swapped for random normal types, so
        // the re-spins cannot trigger those features.
        if (isReSpinning)
        {
            ACard card;
            var cardList = Cards.instance.cards;
            var groupNum = cardList.GetLength(0);
            var rowNum = cardList.GetLength(1);
            for (int i = 0; i < groupNum; i++)
            {
                for (int j = 0; j < rowNum; j++)
                {
                    card = cardList[i, j];
                    if (card.cardType == CardType.FreeSpin || card.cardType == CardType.Bonus)
                    {
                        card.cardType = CardData.instance.normalTypeList.GetRandom();
                    }
                }
            }
        }
    }

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);
        // With no wild reels the result is checked at once; otherwise the check waits for the
        // effect.
        if (wildChangedGroup.Count == 0)
        {
            WildChangeEnd();
        }
        else
        {
            foreach (var item in wildChangedGroup)
            {
                ChangeWild(item);
            }

            foreach (var item in playAnmGroup)
            {
                PlayWildChangeAnm(item);
            }
            if (playAnmGroup.Count != 0)
            {

                // Turning the objects off and then on again restarts their animations.
                if (reSpinTips)
                {
                    reSpinTips.gameObject.SetActive(false);
                    reSpinTips.gameObject.SetActive(true);
                    changePart.gameObject.SetActive(false);
                    changePart.gameObject.SetActive(true);
                }
                // The delay covers the 2-second dissolve tween plus the tips.
                this.Invoke("WildChangeEnd",4.5f);
            }
            else
            {
                WildChangeEnd();
            }
        }
    }

    void ChangeWild(int group)
    {
        for (int i = 1; i <= Cards.instance.maxRowInt; i++)
        {
            Cards.instance.cards[group, i].cardType = CardType.Wild;
        }
    }

    void PlayWildChangeAnm(int i)
    {
        if (!wildChangeAnms.ContainsKey(i))
        {
            // The effect is placed at the x position of the reel's row-0 card.
            wildChangeAnms.Add(i, Instantiate(awildChangeAnm, transform.parent));
            wildChangeAnms[i].transform.position = new Vector3(Cards.instance.cards[i, 0].transform.position.x,13, -9);
        }
        wildChangeAnms[i].gameObject.SetActive(true);
        wildChangeAnms[i].Destroyed = 1;
        // Destroyed goes from 1 to 0 over two seconds. When it ends, the sprites for rows
        // 0..maxRowInt are hidden, so only the effect shows on that reel.
        DOTween.To(() => wildChangeAnms[i].Destroyed, x => wildChangeAnms[i].Destroyed = x, 0, 2).OnComplete(() =>
          {
              for (int j = 0; j <= Cards.instance.maxRowInt; j++)
              {
                  Cards.instance.cards[i, j].cardSpiRender.enabled = false;
              }
          });    
    }

    void WildChangeEnd()
    {
        CheckASpinResult();
    }

    // 开始Bonus游戏
    public override void StartBonusGame()
    {
        SendMess(LevelSteps.StartBonusGame);
        // Three or more bonus cards open the chest bonus 1.5 seconds after their win animation
        // starts; with fewer, the bonus step ends at once.
        if (aSpinResult.BonusCardNum >= 3)
        {
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffectDelay("bonus",0.5f);
            Cards.instance.cardsMask.gameObject.SetActive(true);
            foreach (var card in aSpinResult.specailGrids[CardType.Bonus])
            {
                card.NormalWinAnm();
            }
            GlobalGameOject.Instance.DelayMethod(() =>
            {
                var show = QuickBonus_BaoXiang.Show(GameData.Instance.GetCurBet(), aSpinResult.BonusCardNum, BaseLevel.instance.BonusGameEnd);
                show.SetSkin("sound_juliet_kiss", bonusSprite, bonusSprite);
            }, 1.5f);
        }
        else
        {
            BonusGameEnd();
        }
    }

	public override void ASpinEnd()
    {
        SendMess(LevelSteps.ASpinEnd);
        // A spin that added a wild reel spins again with isReSpinning set. The first spin that
        // adds none ends the chain and moves on to free spins.
        if (hasWildChange)
        {
            isReSpinning = true;
            ASpinStart();
        }
        else
        {
            isReSpinning = false;
            ASpinEndEnd();
        }
    }

	void ASpinEndEnd()
    {
        StartFreeSpin();
    }

    public override void AddWinProbty()
    {
        base.AddWinProbty();
        // The base chance rises by 0.03, capped at 0.2, and the decay rate is capped at 0.6. The
        // rate starts at 0.6, so it only rises after a SubWinProbty call.
        wildProbtyEachGroup += 0.03f;
        wildProbtySubRate += 0.03f;
        wildProbtyEachGroup = Mathf.Min(wildProbtyEachGroup, maxWildProbtyEachGroup);
        wildProbtySubRate = Mathf.Min(wildProbtySubRate, maxWildProbtySubRate);
    }

    public override void SubWinProbty()
    {
        base.SubWinProbty();
        // From 0.03, one call gives 0.0; the floor then lifts it to 0.02. The decay rate cannot
        // fall below 0.3.
        wildProbtyEachGroup -= 0.03f;
        wildProbtySubRate -= 0.03f;
        wildProbtyEachGroup = Mathf.Max(wildProbtyEachGroup, minWildProbtyEachGroup);
        wildProbtySubRate = Mathf.Max(wildProbtySubRate, minWildProbtySubRate);
    }
}
