/*
 * A slot level with extra wilds: after the normal result each row may get up to two random wilds.
 * When the spin animation ends, any row whose first and last wilds have at least one card between
 * them gets those cards turned wild with an animation. The result check then waits 4 seconds so
 * the cards are wild before CheckASpinResult runs.
 */
using UnityEngine;
using DG.Tweening;

public class SlotLevel1 : BaseLevel
{
    public float eachRowDoubleWildProbty = 0.05f; //每行双层概率
    /// <summary>
    /// Reset in SetASpinResult each spin and set by SpinAnmPlayEnd when any row expands.
    /// </summary>
    private bool hasWildChange = false;

    public GameObject changeWildAnm;
    public GameObject soundAnm;

    public override void SetASpinResult()
    {
        base.SetASpinResult();
        hasWildChange = false;
        // Rows and columns are 1-based, and Random.Range(1, maxGroupInt + 1) picks any column
        // 1..maxGroupInt; the two picks are independent and may hit the same card, leaving one
        // wild.
        for (int i = 1; i <= Cards.instance.maxRowInt; i++)
        {
            if (Extends.ToProbty(eachRowDoubleWildProbty))
            {
                Cards.instance.cards[Random.Range(1, Cards.instance.maxGroupInt + 1), i].cardType = CardType.Wild;
                Cards.instance.cards[Random.Range(1, Cards.instance.maxGroupInt + 1), i].cardType = CardType.Wild;
            }
        }
    }

    /// <summary>
    /// Two wilds in a row with at least one card between them expand to fill the gap, once per row
    /// from its first wild to its last.
    /// </summary>
    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);

        var cards = Cards.instance.cards;
        for (int i = 1; i <= Cards.instance.maxRowInt; i++)
        {
            // Columns start at 1, so 0 means no wild was found in this row.
            int startWildIndex = 0;
            int endWildIndex = 0;
            for (int j = 1; j <= Cards.instance.maxGroupInt; j++)
            {
                if (startWildIndex == 0 & cards[j, i].cardType == CardType.Wild)
                {
                    startWildIndex = j;
                }
                if (cards[j, i].cardType == CardType.Wild)
                {
                    endWildIndex = j;
                }
            }
            // A gap is needed: wilds in columns 1 and 4 fill columns 2 and 3, while wilds in 2 and
            // 3 change nothing.
            if (startWildIndex > 0 & endWildIndex > startWildIndex + 1)
            {
                hasWildChange = true;
                PlayChangeWildAnm(i, startWildIndex, endWildIndex);
            }
        }

        if (hasWildChange)
        {
            // Invoke finds CheckSpinRes by name; the 4 seconds cover the expand animation, whose
            // last tween ends about 3.8 seconds in.
            Invoke("CheckSpinRes", 4);
        }
        else
        {

            //开始检查旋转结果
            CheckASpinResult();
        }
    }
    private void CheckSpinRes()
    {
        CheckASpinResult();
    }

    private void PlayChangeWildAnm(int raw, int start, int end)
    {
        var cards = Cards.instance.cards;

        soundAnm.SetActive(false);
        soundAnm.SetActive(true);

        cards[start, raw].ShowSpecailAnm("changeWildAnm", changeWildAnm, true);
        cards[end, raw].ShowSpecailAnm("changeWildAnm", changeWildAnm, true);

        cards[start, raw].transform.position += new Vector3(0, 0, -11);
        cards[end, raw].transform.position += new Vector3(0, 0, -11);

        cards[start, raw].transform.DOScale(1.3f, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            cards[start, raw].transform.DORotate(new Vector3(0, 360, 0), 0.3f, RotateMode.FastBeyond360).SetDelay(0.4f).OnComplete(() =>
            {
                cards[start, raw].transform.DOScale(1, 0.2f).SetDelay(0.4f).SetEase(Ease.OutBack);
            });
        });

        cards[end, raw].transform.DOScale(1.3f, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            cards[end, raw].transform.DORotate(new Vector3(0, 360, 0), 0.3f, RotateMode.FastBeyond360).SetDelay(0.4f).OnComplete(() =>
            {
                cards[end, raw].transform.DOScale(1, 0.2f).SetDelay(0.4f).SetEase(Ease.OutBack);
                // This 0.4 + 0.2-second tween also times the fill, so the middle cards turn wild
                // about 1.7 seconds after the start.
                soundAnm.transform.DOScale(1, 0.2f).SetDelay(0.4f).OnComplete(() =>
                {
                    for (int i = start + 1; i <= end - 1; i++)
                    {
                        // The copy j gives each callback its own column, since the for-loop
                        // variable i is shared across iterations.
                        int j = i;
                        cards[i, raw].ShowSpecailAnm("changeWildAnm", changeWildAnm, true);

                        cards[j, raw].cardType = CardType.Wild;
                        cards[j, raw].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        cards[j, raw].transform.position += new Vector3(0, 0, -15);
                        cards[j, raw].transform.DOScale(1.3f, 0.3f).SetEase(Ease.OutBack);
                        cards[j, raw].transform.DORotate(new Vector3(0, 90, 0), 0.25f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            cards[j, raw].CardShowType();
                            cards[j, raw].transform.DORotate(new Vector3(0, 720, 0), 1.25f, RotateMode.FastBeyond360);
                        });
                        cards[j, raw].transform.DOScale(1, 0.3f).SetDelay(1.8f).SetEase(Ease.InOutBack);
                    }
                });
            });
        });
    }

    #region 重写
    public override void AddWinProbty()
    {
        base.AddWinProbty();

        // Each step moves the per-row chance by 0.05 within 0.02..0.3, e.g. 0.28 rises to 0.3, and
        // 0.05 lowered gives 0, which is raised to 0.02.
        eachRowDoubleWildProbty += 0.05f;

        eachRowDoubleWildProbty = Mathf.Min(eachRowDoubleWildProbty, 0.3f);
    }
    public override void SubWinProbty()
    {
        base.SubWinProbty();

        eachRowDoubleWildProbty -= 0.05f;

        eachRowDoubleWildProbty = Mathf.Max(0.02f, eachRowDoubleWildProbty);
    }
    #endregion
}
