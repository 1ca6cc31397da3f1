/*
 * Runs a two-stage football bonus round: each pick on the value buttons either fills a fail door,
 * fills a success door or adds coins, until one door list runs out; a cleared success list opens a
 * multiplier pick that scales the banked coins. Show seeds the banked amount from startBet times
 * bonusCount, and Start and InitButtons wire both button groups and build the outcome list. Each
 * delayed step runs through Invoke with a method name string, so ValueChooseContinue, ShowGameOver
 * and GameOver must keep their names. Both endings go through ShowGameOver and GameOver, which
 * credit totalWinCoinss to GameData before the base class finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
/// <summary>
/// 足球游戏
/// </summary>
public class MiniGame_ChooseFootBall : AMiniGame
{
    /// <summary>
    /// Prefab path handed to MiniGameView.ShowAMiniGame in Show.
    /// </summary>
    public static string viewPath = "BonusGame_ChooseFootBall/BonusGame_ChooseFootBall";
    /// <summary>
    /// 可能的选择 -1 代表失败 0 代表双倍 10 代表三倍
    /// </summary>
    public List<float> values = new List<float>();

    public Transform valueChooseView;
    public Transform betChooseView;
    public Transform gameEndView;


    /// <summary>
    /// Their listeners receive the clicked button's index, which indexes both the buttons list and
    /// values.
    /// </summary>
    public Buttons valueButtons;
    public Buttons betButtons;

    //btnView
    public GameObject failLogo;
    public GameObject successLogo;
    public Text totalWinCoinsText;
    public Text flyText;

    public Text endTotalWins;

    /// <summary>
    /// Each fail or success pick consumes the first door of its list, and an empty list ends the
    /// value stage, so the door counts set in the inspector decide how many picks of each kind end
    /// the round.
    /// </summary>
    public List<Transform> failDoors;
    public List<Transform> successDoors;

    public Transform coinsTransforn;

    /// <summary>
    /// Final payout credited in GameOver; set only by ValueChooseFailed or ClickABetChoose.
    /// </summary>
    private float totalWinCoinss;//赢的总钱
    /// <summary>
    /// Running total for the value stage: starts at startBet * bonusCount and grows in
    /// ChooseAValue.
    /// </summary>
    private float valueWInCoinss;//选择赢得钱

    public GameObject footballGoalPart;

    /// <summary>
    /// Cleared on each value click and restored by ValueChooseContinue only while both door lists
    /// still have entries, so no pick starts while another is animating.
    /// </summary>
    private bool canChooseValue = true;
    private bool canChooseBet = true;

    public static MiniGame_ChooseFootBall Show(float startBet, int bonusCount, Action<float> endAction)
    {
        MiniGame_ChooseFootBall view = MiniGameView.instance.ShowAMiniGame<MiniGame_ChooseFootBall>(viewPath, startBet, bonusCount, endAction);
        // Example: startBet 100 with bonusCount 3 gives 300; Start writes the same value to the
        // text again.
        view.valueWInCoinss = startBet * bonusCount;
        view.totalWinCoinsText.text = view.valueWInCoinss.ToString("n0");
        return view;
    }

    // Use this for initialization
    void Start()
    {
        totalWinCoinsText.text = valueWInCoinss.ToString("n0");
        // The multiplier stage stays hidden until ValueChooseSuccess.
        this.betChooseView.gameObject.SetActive(false);
        this.InitButtons();

    }

    public void InitButtons()
    {
        valueButtons.AddListeners(ClickAValueChoose);
        betButtons.AddListeners(ClickABetChoose);
        // Builds 16 entries, three -10, three 0 and ten 10; ClickAValueChoose sorts them by range,
        // not by exact value.
        values = new List<float>();
        for(int i=0;i<3;i++)
        {
            values.Add(-10);
            values.Add(0);
        }
        for (int i = 0; i < 10; i++)
        {
            values.Add(10);
        }
        // The returned list replaces values, and entry i decides value button i, so a button index
        // of 16 or more would be out of range.
        values = values.GetRandomNotRepeat(values.Count);
        totalWinCoinsText.text = valueWInCoinss.ToString("n0");
    }
    //ValueChoose
    //ValueChoose
    //ValueChoose
    #region value

    /// <summary>
    /// 点击一个选项
    /// </summary>
    /// <param name="index"></param>
    public void ClickAValueChoose(int index)
    {
        if (canChooseValue==false)
        {
            return;
        }
        this.PlayFootballShotSound();
        var btn = valueButtons.buttons[index];
        // Disabling the button keeps it from being picked twice.
        btn.interactable = false;
        canChooseValue = false;
        var value = values[index];
        // -10 is below -1 and counts as a fail, 0 lies between -1 and 0.1 and counts as a success,
        // and 10 goes to ChooseAValue.
        if (value < -1)
        {
            ChooseAFail(btn);
        }
        else if (value < 0.1)
        {
            ChooseASuccess(btn);
        }
        else
        {
            ChooseAValue(index);
        }
    }

    /// <summary>
    /// 选择了失败
    /// </summary>
    /// <param name="btn"></param>
    public void ChooseAFail(Button btn)
    {
        Transform door = failDoors[0];
        GameObject logo = Instantiate(this.successLogo, door.parent);
        logo.SetActive(true);
        logo.transform.position = btn.transform.position;
        logo.transform.DOMove(door.position, 0.35f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            this.PlayGoalPart(logo.transform.position);
        });
        // The door count is what ValueChooseContinue checks; the tween has already taken the
        // door's position.
        failDoors.RemoveAt(0);
        // The one-second delay lets the 0.35 s tween finish before the next pick or a stage
        // change.
        Invoke("ValueChooseContinue", 1);
    }
    /// <summary>
    /// 选择了成功
    /// </summary>
    /// <param name="btn"></param>
    public void ChooseASuccess(Button btn)
    {
        Transform door = successDoors[0];
        GameObject logo = Instantiate(this.successLogo, door.parent);
        logo.SetActive(true);
        logo.transform.position = btn.transform.position;
        logo.transform.DOMove(door.position, 0.35f).SetEase(Ease.InOutBack)
            .OnComplete(() =>
        {
            this.PlayGoalPart(logo.transform.position);
            Sound.instances.PlayEffect("goal");
        });
        successDoors.RemoveAt(0);
        Invoke("ValueChooseContinue", 1);
    }
    /// <summary>
    /// 选择了倍数
    /// </summary>
    /// <param name="index"></param>
    public void ChooseAValue(int index)
    {
        Button btn = valueButtons.buttons[index];
        // Example: startBet 100 adds 300, or 400 when Extends.ToProbty(0.2f) returns true; a
        // banked 300 then becomes 600 or 700.
        float value = startBet * 3;
        if(Extends.ToProbty(0.2f))
        {
            value = startBet * 4;
        }
        valueWInCoinss += value;
        // Unlike the door picks, this moves the single successLogo object itself and hides it
        // again on arrival.
        successLogo.gameObject.SetActive(true);
        successLogo.transform.position = btn.transform.position;
        successLogo.transform.DOMove(this.coinsTransforn.transform.position, 0.3f).SetEase(Ease.InOutBack)
            .OnComplete(() =>
            {
                successLogo.gameObject.SetActive(false);
                //资金飞过去效果
                DOTween.To(() => 0, (x) => { totalWinCoinsText.text = x.ToString("n0"); }, valueWInCoinss, 1);
                this.PlayGoalPart(this.coinsTransforn.transform.position);
                Sound.instances.PlayEffect("goal");
            });
        //选中的增加了多少 飞过去显示
        Text valueText = Instantiate(this.flyText, this.valueChooseView);
        valueText.gameObject.SetActive(true);
        valueText.transform.localScale = Vector3.one * 0.5f;
        valueText.transform.DOScale(1, 0.35f).SetEase(Ease.InOutBack);
        valueText.text = Extends.ToKilo(value);
        valueText.transform.position = btn.transform.position;
        Invoke("ValueChooseContinue", 1);
    }
    /// <summary>
    /// 选择一次之后的继续
    /// </summary>
    public void ValueChooseContinue()
    {
        // Success is checked first, so if both lists were empty the multiplier stage would open.
        if (successDoors.Count == 0)
        {
            ValueChooseSuccess();
        }
        else if (failDoors.Count == 0)
        {
            ValueChooseFailed();
        }
        else
        {
            canChooseValue = true;
        }
    }


    /// <summary>
    /// 倍数选择成功
    /// </summary>
    public void ValueChooseSuccess()
    {
        //切换到下一阶段
        this.betChooseView.gameObject.SetActive(true);
        valueChooseView.gameObject.SetActive(false);


    }
    /// <summary>
    /// 倍数 选择失败
    /// </summary>
    public void ValueChooseFailed()
    {
        valueChooseView.gameObject.SetActive(false);
        // Failing the value stage still pays the coins collected so far, with no multiplier.
        totalWinCoinss = valueWInCoinss;
        Invoke("ShowGameOver", 1);
    }


    #endregion


    //BetChoose
    //BetChoose
    //BetChoose
    #region Bet
    /// <summary>
    /// 点击了一个Bet选项
    /// </summary>
    /// <param name="index"></param>
    public void ClickABetChoose(int index) 
    {

        //播动画 
        //其他几个删除粒子播结果    
        var btn = betButtons.buttons[index];//选中的按钮

        // Integer Range excludes its upper bound, so the multiplier is 1, 2 or 3.
        int value = UnityEngine.Random.Range(1, 4);
        Text valueText = Instantiate(this.flyText, this.betChooseView);
        valueText.gameObject.SetActive(true);
        valueText.transform.localScale = Vector3.one * 0.5f;
        valueText.transform.DOScale(1, 0.35f).SetEase(Ease.InOutBack);
        valueText.text = "X" + value.ToString("n0");
        valueText.transform.position = btn.transform.position;
        valueText.fontSize = 50;

        // Disabling the group allows only one multiplier pick.
        betButtons.IsEnable = false;
        foreach (var button in betButtons.buttons)
        {
            // Strips each button's _2dxFX_Fire child and resets its tint before the values are
            // shown.
            GameObject.Destroy(button.GetComponentInChildren<_2dxFX_Fire>().gameObject);
            button.image.color = Color.white;
            if (button != btn)
            {
                // Values shown on the unchosen buttons are 2 or 3 and change nothing.
                int otherValue = UnityEngine.Random.Range(2, 4);
                Text otherValueText = Instantiate(this.flyText, this.betChooseView);
                otherValueText.gameObject.SetActive(true);
                otherValueText.transform.localScale = Vector3.one * 0.5f;
                otherValueText.transform.DOScale(1, 0.35f).SetEase(Ease.InOutBack);
                otherValueText.text = "X" + otherValue.ToString("n0");
                otherValueText.transform.position = button.transform.position;
                otherValueText.fontSize = 50;
            }
        }
        // Example: 600 banked times a multiplier of 2 pays 1200.
        this.totalWinCoinss = this.valueWInCoinss * value;

        this.endTotalWins.text = totalWinCoinss.ToString("n0") + " COINS";
        //资金飞过去效果
        DOTween.To(() => 0, (x) => { totalWinCoinsText.text = x.ToString("n0"); }, totalWinCoinss, 1);

       

        Invoke("ShowGameOver", 1);
    }
    /// <summary>
    /// 显示结束界面
    /// </summary>
    public void ShowGameOver()
    {
        this.betChooseView.gameObject.SetActive(false);
        this.endTotalWins.text = totalWinCoinss.ToString("n0") + " COINS";
        this.gameEndView.gameObject.SetActive(true);
        // The end screen stays up for two seconds before the payout is credited.
        Invoke("GameOver", 2);
    }
    public override void GameOver()
    {
        // Credits the payout before base.GameOver runs endAction, closes the mask and destroys
        // this object.
        GameData.Instance.WinCoins(totalWinCoinss);
        base.GameOver();
    }
    #endregion

    /// <summary>
    /// Plays the same effect three times in a row.
    /// </summary>
    public void PlayFootballShotSound()
    {
        Sound.instances.PlayEffect("footBallShot");
        Sound.instances.PlayEffect("footBallShot");
        Sound.instances.PlayEffect("footBallShot");
    }

    public void PlayGoalPart(Vector3 pos)
    {
        // The null check lets the view run without the effect; switching it off and on re-runs its
        // activation even when it is already active.
        if (footballGoalPart != null)
        {
            footballGoalPart.SetActive(false);
            footballGoalPart.SetActive(true);
            footballGoalPart.transform.position = pos;
        }
    }
}
