/*
 * Runs a slot round as a chain of virtual steps, each storing its LevelSteps value in curStep and
 * broadcasting "LevelSteps_" plus that name through Messenger. A round charges the bet, then each
 * spin runs result, spin animation, payout, bonus, jackpot, combo and free-spin check. Free spins
 * loop back into ASpinStart without another charge until none remain, and then the round closes
 * and may restart under auto spin. StartPlaySpinAnm and PlaySpinWinAnm only broadcast, so the
 * chain waits for SpinAnmPlayEnd and SpinWinAnmPlayEnd to be called.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// 游戏关卡的主流程类
/// </summary>
public class BaseLevel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last BaseLevel to wake is the one the bonus callback and ALevel10Gift
    /// reach.
    /// </summary>
    public static BaseLevel instance;

    /// <summary>
    /// 当前旋转结果
    /// </summary>
    [HideInInspector]
    public SpinResult aSpinResult;
    /// <summary>
    /// 当前回合轮盘结果
    /// </summary>
    [HideInInspector]
    public RoundResult aRoundReuslt;

    /// <summary>
    /// 一次旋转赢取金钱
    /// </summary>
    [HideInInspector]
    public float aSpinWinCredits;
    public const string aSpinWinCreditsMessage = "aSpinWinCreditsMessage";

    /// <summary>
    /// 整个回合赢取金钱
    /// </summary>
    [HideInInspector]
    public float aRoundWinCredits;
    public const string aRoundWinCreditsMessage = "aRoundWinCreditsMessage";

    public int sceneIndex = 1;
    public AudioClip bgm;
    public AudioClip freeSpinBgm;
    public float bgmVolum = 1;

    public GameObject specailGo;

    /// <summary>
    /// 是否在旋转中
    /// </summary>
    public bool isSpining = false;
    /// <summary>
    /// 是否正在自动旋转
    /// </summary>
    public bool isAutoSpining = false;
    /// <summary>
    /// 自由旋转
    /// </summary>
    public bool isFreeSpining = false;
    public LevelSteps curStep;

    public virtual void Awake()
    {
        instance = this;
        // Every LevelSteps value gets LogState, so each step broadcast also logs curStep.
        AddAllListeners();
    }
    public virtual void Start()
    {
        Sound.instances.PlayBg(bgm);
    }

    public virtual void ASpinWinCredits(float credits) { }
    public virtual void ARoundWinCredits(float credits) { }

    #region 消息机制
    public void SetCurStateType(LevelSteps stateType)
    {
        curStep = stateType;
        Messenger.Broadcast("LevelSteps_" + stateType);
    }

    public void SendMess(LevelSteps step)
    {
        curStep = step;
        Messenger.Broadcast("LevelSteps_" + step);
    }
    public void AddStepListen(LevelSteps step, Callback action)
    {
        Messenger.AddListener("LevelSteps_" + step, action);
    }
    public void RemoveStepListen(LevelSteps step, Callback action)
    {
        Messenger.RemoveListener("LevelSteps_" + step, action);
    }
    private void AddAllListeners()
    {
        foreach (LevelSteps step in Enum.GetValues(typeof(LevelSteps)))
        {
            AddStepListen(step, LogState);
        }
    }
    private void LogState()
    {
        Debug.Log(curStep);
    }
    #endregion

    public virtual void ClickSpin()
    {
        if (isSpining) return;

        ARoundStart();
    }
    public virtual void SetNone()
    {
        SendMess(LevelSteps.None);
        isFreeSpining = false;
        isSpining = false;
    }

    /// <summary>
    /// 一个游戏回合中第一次的起始节点
    /// </summary>
    public virtual void ARoundStart()
    {
        // isSpining blocks a second round, whether from a click or auto spin, until SetNone clears
        // it.
        if (isSpining) return;

        isSpining = true;
        SendMess(LevelSteps.ARoundStart);

        // Each round starts from a new RoundResult, which holds the free-spin counters
        // StartFreeSpin reads.
        aRoundReuslt = new RoundResult();
        aSpinWinCredits = 0;
        aRoundWinCredits = 0;

        //首先减去一个玩家所选择的Bet数
        if (!GameData.Instance.CostCoins(GameData.Instance.GetCurBet()))
        {
            // When the bet can't be paid, the shop opens and SetNone releases the spin lock, so
            // nothing else of the round runs.
            ShopView.ShowView();
            SetNone();
            return;
        }

        ARouondStartSuccess();
    }
    public void ARouondStartSuccess()
    {
        SendMess(LevelSteps.ARoundStartSuccess);
        // Only a paid round start feeds the piggy bank and gives 1 experience; free spins enter at
        // ASpinStart and skip this.
        PiggyBankData.Instance.AddCredits(GameData.Instance.GetCurBet());
        GameData.Instance.WinExp(1);
        Sound.instances.PlayBgmFade(bgmVolum, 2f);
        ASpinStart();
    }
    public virtual void ASpinStart()
    {
        Sound.instances.PlayEffect("button_spin");
        SendMess(LevelSteps.ASpinStart);
        aSpinResult = new SpinResult();
        aSpinWinCredits = 0;

        SetASpinResult();
    }

    public virtual void AFreeSpinStart()
    {
        isFreeSpining = true;
        // One pending free spin is used up here, and no bet is charged on this path.
        aRoundReuslt.nextFreeSpinTimes--;
        ASpinStart();
    }

    /// <summary>
    /// 根据当前概率去得到Slot Card 的结果,待子类去重写
    /// </summary>
    public virtual void SetASpinResult()
    {
        SendMess(LevelSteps.SetSpinResult);
        // Subclasses either call this base and then change cards, or repeat these steps with their
        // own before starting the animation.
        aSpinResult.SetAllChooseType();
        aSpinResult.SetResult();

        StartPlaySpinAnm();
    }

    /// <summary>
    /// 得到Slot Card 的结果之后开始播放旋转动画,带子类去重写
    /// </summary>
    public virtual void StartPlaySpinAnm()
    {
        // Only broadcasts; the round stays here until SpinAnmPlayEnd is called.
        SendMess(LevelSteps.StartPlaySpinAnm);
    }

    public virtual void ReadyToPalyStopAnm()
    {

    }

    /// <summary>
    /// 旋转动画播放完毕
    /// </summary>
    public virtual void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);
        //开始检查旋转结果
        CheckASpinResult();
    }

    public virtual void CheckASpinResult()
    {
        SendMess(LevelSteps.CheckSpinResult);
        // The result that gets checked and paid is a new SpinResult filled by CheckResult and
        // CountWinCredits, not the one made in ASpinStart.
        aSpinResult = new SpinResult();
        //检查
        aSpinResult.CheckResult();
        //计算
        aSpinResult.CountWinCredits();

        aRoundReuslt.SetRoundData(aSpinResult);
        GetWinCredits();
    }
    public virtual void GetWinCredits()
    {
        // Only normalWinCredits is paid here and added to aRoundWinCredits; bonus and jackpot
        // coins are paid in their own steps and are not counted in the round total.
        aSpinWinCredits = aSpinResult.normalWinCredits;
        aRoundWinCredits += aSpinWinCredits;
        GameData.Instance.WinCoins(aSpinWinCredits);
        PlaySpinWinAnm();

        Messenger.Broadcast(aSpinWinCreditsMessage);
    }

    /// <summary>
    /// 播放旋转获得Credits的动画
    /// </summary>
    public virtual void PlaySpinWinAnm()
    {
        // Only broadcasts; SpinWinAnmPlayEnd must be called to continue.
        SendMess(LevelSteps.PlaySpinWinAnm);
    }

    /// <summary>
    /// 播放旋转获得Credits的动画结束
    /// </summary>
    public virtual void SpinWinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinWinAnmPlayEnd);

        StartBonusGame();
    }

    public virtual void StartBonusGame()
    {
        SendMess(LevelSteps.StartBonusGame);

        // Three or more bonus cards start the bonus game; two or fewer go straight to
        // BonusGameEnd.
        if (aSpinResult.BonusCardNum >= 3)
        {
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffect("meter_stops");
            Sound.instances.PlayEffectDelay("bonus", 0.5f);

            Cards.instance.cardsMask.gameObject.SetActive(true);
            var cardList = aSpinResult.specailGrids[CardType.Bonus];
            foreach (var item in cardList)
            {
                item.NormalWinAnm();
            }
            // After 1.5 seconds of card animation, test mode pays 20 times the bet at once (1,000
            // at a bet of 50); otherwise the bonus view gets the bet and card count and calls
            // BonusGameEnd when done.
            Extends.DelayMethod(GlobalGameOject.Instance, () =>
            {
                if (Main.instance.isTestMode)
                {
                    GameData.Instance.WinCoins(GameData.Instance.GetCurBet() * 20);
                    instance.BonusGameEnd();
                }
                else
                {
                    QuickBonus_BaoXiang.Show(GameData.Instance.GetCurBet(), aSpinResult.BonusCardNum, instance.BonusGameEnd);
                }
            }, 1.5f);


        }
        else
        {
            BonusGameEnd();
        }
    }

    public virtual void BonusGameEnd()
    {
        SendMess(LevelSteps.BonusGameEnd);

        StartJackpotGame();
    }
    public virtual void StartJackpotGame()
    {
        SendMess(LevelSteps.StartJackpotGame);

        // A level without a JackpotView skips the jackpot.
        if (JackpotView.instance == null)
        {
            JackpotGameEnd();
        }
        else
        {
            // The amount depends on the spin's jackpot card count; zero or less means no jackpot
            // this spin.
            var jp = JackpotData.Instance.GetJackpot(aSpinResult.JackpotCardNum);

            if (jp > 0)
            {
                Cards.instance.cardsMask.gameObject.SetActive(true);
                var cardList = aSpinResult.specailGrids[CardType.Jackpot];
                foreach (var item in cardList)
                {
                    item.NormalWinAnm();
                }

                // Coins are paid after the 1.5-second animation, and the round goes on only when
                // the big-win view calls back.
                Extends.DelayMethod(GlobalGameOject.Instance, () =>
                {
                    GameData.Instance.WinCoins(jp);
                    BigWinAnm.ShowView(jp, () => { JackpotGameEnd(); });

                }, 1.5f);
            }
            else
            {
                JackpotGameEnd();
            }
        }
    }

    public virtual void JackpotGameEnd()
    {
        SendMess(LevelSteps.JackpotGameEnd);
        StartCombo();
    }
    public virtual void StartCombo()
    {
        SendMess(LevelSteps.StartCombo);
        ComboEnd();
    }

    public virtual void ComboEnd()
    {
        SendMess(LevelSteps.ComboEnd);
        ASpinEnd();
    }

    public virtual void ASpinEnd()
    {
        SendMess(LevelSteps.ASpinEnd);
        StartFreeSpin();
    }
    public virtual void StartFreeSpin()
    {
        SendMess(LevelSteps.StartFreeSpin);

        // Reached after every spin; with no pending free spins the round goes to FreeSpinEnd.
        if (aRoundReuslt.nextFreeSpinTimes > 0)
        {
            //开始前
            if (!aRoundReuslt.isFreeSpinStart)
            {
                // The first time a round has free spins, its triggering FreeSpin cards animate and
                // FristFreeSpin switches the round into free-spin mode.
                if (aSpinResult.specailGrids.ContainsKey(CardType.FreeSpin) && aSpinResult.specailGrids.Count > 0)
                {
                    foreach (var item in aSpinResult.specailGrids[CardType.FreeSpin])
                    {
                        item.NormalWinAnm();
                    }
                }
                FristFreeSpin();
            }
            //中间Combo
            else if (CardData.instance.freeSpinCombTimes > 0 & aRoundReuslt.FreeSpinCardNum >= CardData.instance.freeSpinCombNum)
            {
                // During free spins, once the round's FreeSpin card count reaches freeSpinCombNum
                // and freeSpinCombTimes is above zero, the combo adds spins.
                var cardList = aSpinResult.specailGrids[CardType.FreeSpin];
                foreach (var item in cardList)
                {
                    item.NormalWinAnm();
                }
                FreeSpinCombo();
            }
            else
            {
                // Invoke looks the method up by name, so renaming AFreeSpinStart stops this call;
                // the 1-second pause spaces later free spins.
                Invoke("AFreeSpinStart", 1f);
            }
        }
        else
        {
            FreeSpinEnd();
        }
    }

    public virtual void FreeSpinCombo()
    {
        // Both the total and the spins still to play grow, e.g. 2 left plus 5 gives 7; the next
        // spin starts only when FreeSpinComboAnmEnd is called.
        aRoundReuslt.totalFreeSpins += CardData.instance.freeSpinCombTimes;
        aRoundReuslt.nextFreeSpinTimes += CardData.instance.freeSpinCombTimes;

        FreeSpinComboAnmView.ShowView();
        SetCurStateType(LevelSteps.FreeSpinComb);
    }
    public virtual void FreeSpinComboAnmEnd()
    {
        Invoke("AFreeSpinStart", 1f);
    }

    public virtual void FristFreeSpin()
    {
        SendMess(LevelSteps.FristFreeSpin);

        // Keeps later passes through StartFreeSpin out of the first-free-spin branch for the rest
        // of the round.
        aRoundReuslt.isFreeSpinStart = true;

        CardData.instance.cardProbs[CardType.FreeSpin].curSpinProbty = CardData.instance.cardProbs[CardType.FreeSpin].freeSpinProbty;
        // The first free spin waits 4 seconds, against 1 second for later ones, while the
        // free-spin views play.
        Invoke("AFreeSpinStart", 4f);

        FreeSpinAnmView.ShowView(aRoundReuslt.totalFreeSpins);
        FreeSpinTipView.ShowView();

        Sound.instances.PlayBg(freeSpinBgm);
    }
    public virtual void FreeSpinEnd()
    {
        SendMess(LevelSteps.FreeSpinEnd);

        // Runs at the end of every round, with or without free spins, so the FreeSpin probability
        // and music reset each time.
        CardData.instance.cardProbs[CardType.FreeSpin].curSpinProbty = CardData.instance.cardProbs[CardType.FreeSpin].normalSpinProbty;
        if (FreeSpinAnmView.instance != null)
        {
            FreeSpinAnmView.instance.EndFreeSpin();
        }
        Sound.instances.PlayBg(bgm);
        PlayRoundWinAnm();
    }
    public virtual void PlayRoundWinAnm()
    {
        SendMess(LevelSteps.PlayRoundWinAnm);
        RoundWinAnmPlayEnd();
    }

    public virtual void RoundWinAnmPlayEnd()
    {
        SendMess(LevelSteps.RoundWinAnmPlayEnd);

        ARoundEnd();
    }
    public virtual void ARoundEnd()
    {
        Sound.instances.StopBgmFade(2.5f);
        isSpining = false;
        isFreeSpining = false;

        // A round win above 15 times the bet switches the auto-spin toggle off outside test mode,
        // e.g. 1,600 at a bet of 100.
        if (aRoundWinCredits > GameData.Instance.GetCurBet() * 15)
        {
            if (!Main.instance.isTestMode)
            {
                UISpin.instance.autoSpinToggle.isOn = false;
            }
        }

        // ARoundNone clears the spin flags before ARoundEnd is broadcast, so curStep ends on
        // ARoundEnd and its listeners see isSpining false.
        ARoundNone();
        SendMess(LevelSteps.ARoundEnd);

        LegendsData.Instance.RandomAddLegendsBox();

        // Auto-spin starts the next round once this one has ended.
        if (isAutoSpining)
        {
            // This works only because SetNone has already cleared isSpining; otherwise ARoundStart
            // would return at once.
            ARoundStart();
        }
    }
    public virtual void ARoundNone()
    {
        SendMess(LevelSteps.None);
        Sound.instances.PlayBg(bgm);
        SetNone();
    }
    /// <summary>
    /// Subclasses extend these to move their own level odds after the shared ProbtyManager change.
    /// </summary>
    public virtual void SubWinProbty()
    {
        ProbtyManager.UniSubWInProbty();
    }
    public virtual void AddWinProbty()
    {
        ProbtyManager.UniAddWinProbty();
    }
}
