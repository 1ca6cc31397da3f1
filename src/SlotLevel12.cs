/*
 * A slot level whose spin end turns every card in column moveGroup wild, drops the big wild card
 * from y 300 to 0 over half a second, and checks the result 3 seconds later.
 */
using UnityEngine;
using DG.Tweening;

public class SlotLevel12 : BaseLevel
{
    public int moveGroup;
    public GameObject bigWildCard;
    public GameObject bigWildChangeAnm;

    public ACard wildCard;

    public float wildProty = 0.5f; //下落的概率

    public float moveProbty = 0.3f;//一行所有图标变成wild

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);

        //中间检查
        SetWild();
        PlayMoveDownAnm();
    }

    public void SetWild()
    {
        for (int i = 1; i <= Cards.instance.maxRowInt; i++)
        {
            // Rows start at 1, and moveGroup is used as a 1-based column index.
            Cards.instance.cards[moveGroup, i].cardType = CardType.Wild;
        }
    }

    public void PlayMoveDownAnm()
    {
        bigWildChangeAnm.gameObject.SetActive(false);
        bigWildChangeAnm.gameObject.SetActive(true);

        bigWildChangeAnm.transform.SetPositionX(Cards.instance.cards[moveGroup, 1].transform.position.x);
        bigWildCard.transform.SetPositionY(300);
        bigWildCard.transform.DOMoveY(0, 0.5f);

        // Invoke finds CheckResult by name; the cards are already wild, so the delay only leaves
        // time for the animation.
        Invoke("CheckResult", 3);

    }
    private void CheckResult()
    {
        //开始检查旋转结果
        CheckASpinResult();
    }

    public override void AddWinProbty()
    {
        base.AddWinProbty();

    }
    public override void SubWinProbty()
    {
        base.SubWinProbty();

    }
}
