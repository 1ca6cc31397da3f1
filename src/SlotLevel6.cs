/*
 * Runs a slot level that can attach a random multiplier to winning lines that contain a wild.
 * SetWildBet picks the multiplier while the result is set. CheckASpinResult applies it to the wild
 * lines, recounts the credits and shows it before paying. Free spins open a choice form, and their
 * end restores the default multiplier tables.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotLevel6 : BaseLevel
{
    public static SlotLevel6 instance;

    [HideInInspector]
    public int[] defwildBets = new int[] { 1, 2, 3, 5, 8, 10, 15, 20, 30, 50, 100 };

    [HideInInspector]    
    public float[] defwildBetsProbty = new float[] { 0, 0.5f, 0.333333333f, 0.2f, 0.125f, 0.1f, 0.066666666f, 0.05f, 0.033333333f, 0.02f, 0.01f };
    public Text curWildBetText;
    public GameObject wildBetAnm;
    public GameObject chooseFreeSpinUI;
    const string fsPath = "Level/Level6/FreeSpinChooseForm";
    int curWildBet = 1;
    [HideInInspector]
    public int[] wildBets;
    [HideInInspector]
    public float[] wildBetsProbty;
    public float wildBetProbty = 0.3f;
    private bool isBetWin = false;
    private void Awake()
    {
        base.Awake();
        instance = this;
    }

    private void Start()
    {
        base.Start();
        // Assigns the default arrays by reference, so a change to an element of wildBets also
        // changes defwildBets.
        wildBets = defwildBets;
        wildBetsProbty = defwildBetsProbty;
    }

    public override void SetASpinResult()
    {
        wildBetAnm.SetActive(false);
        SendMess(LevelSteps.SetSpinResult);
        aSpinResult.SetAllChooseType();
        aSpinResult.SetResult();
        SetWildBet();
        StartPlaySpinAnm();
    }

    public override void CheckASpinResult()
    {
        SendMess(LevelSteps.CheckSpinResult);
        aSpinResult.CheckResult();
        CheckWildBet();
        aRoundReuslt.SetRoundData(aSpinResult);
        ShowBet();
        // The payout waits one second when a multiplier applied, leaving time for its animation.
        if (isBetWin)
            GlobalTools.Instance.DelayMethod(GetWinCredits, 1f);
        else
            GetWinCredits();
    }

    public override void FristFreeSpin()
    {
        SendMess(LevelSteps.FristFreeSpin);
        aRoundReuslt.isFreeSpinStart = true;
        CardData.instance.cardProbs[CardType.FreeSpin].curSpinProbty = CardData.instance.cardProbs[CardType.FreeSpin].freeSpinProbty;
        FreeSpinAnmView.ShowView(aRoundReuslt.totalFreeSpins);
        FreeSpinTipView.ShowView();
        // The choice form opens four seconds after the free-spin views appear.
        this.Invoke("UniFristFreeSpinSpecail", 4f);
    }

    void UniFristFreeSpinSpecail()
    {
        chooseFreeSpinUI = TopUI.instance.LoadUI<SlotLevel6FSChoose>(fsPath, AUILayer.defMaskAlpha).gameObject;
    }

    public override void FreeSpinEnd()
    {
        CardData.instance.cardProbs[CardType.FreeSpin].curSpinProbty = CardData.instance.cardProbs[CardType.FreeSpin].normalSpinProbty;
        if (FreeSpinAnmView.instance != null)
        {
            FreeSpinAnmView.instance.EndFreeSpin();
        }
        Sound.instances.PlayBg(bgm);
        SendMess(LevelSteps.FreeSpinEnd);
        wildBets = defwildBets;
        wildBetsProbty = defwildBetsProbty;
        PlayRoundWinAnm();
    }

    public override void AddWinProbty()
    {
        base.AddWinProbty();
        // The gate grows by 10% per call up to 0.8; from 0.3 it gives 0.33 and then 0.363.
        wildBetProbty *= 1.1f;
        wildBetProbty = Mathf.Min(0.8f, wildBetProbty);
    }

    public override void SubWinProbty()
    {
        wildBetProbty *= 0.9f;
        wildBetProbty = Mathf.Max(0.3f, wildBetProbty);
        // Calls ProbtyManager in place of the base method.
        ProbtyManager.UniSubWInProbty();
    }

    void SetWildBet()
    {
        curWildBet = 1;
        isBetWin = false;
        int maxBetNum = wildBets.Length;
        // One gate roll and then a roll for every table entry; each hit overwrites the last, so
        // the highest index hit wins. If the rolls for 5 and 15 both pass, curWildBet is 15.
        if (wildBetProbty.ToProbty())
        {
            curWildBet = 1;
            for (int i = 0; i < maxBetNum; i++)
            {
                if (wildBetsProbty[i].ToProbty())
                {
                    curWildBet = wildBets[i];
                }
            }
        }
    }

    void CheckWildBet()
    {
        if (aSpinResult.isWin && curWildBet > 1)
        {
            foreach (var line in aSpinResult.winningLines)
            {
                if (line.IsContainTypeInWinLine(CardType.Wild))
                {
                    // Only lines containing a wild get the multiplier, and credits are recounted
                    // afterwards so the new line values count.
                    line.lineValueBet = curWildBet;
                    isBetWin = true;
                }
            }
        }
        aSpinResult.CountWinCredits();
    }

    void ShowBet()
    {
        if (isBetWin)
        {
            curWildBetText.text = "X" + curWildBet.ToString();
            // Turning the objects off and then on again restarts their show animations.
            curWildBetText.gameObject.SetActive(false);
            curWildBetText.gameObject.SetActive(true);
            wildBetAnm.SetActive(false);
            wildBetAnm.SetActive(true);
        }
    }

    public void OnOffMusicShow()
    {

    }
}
