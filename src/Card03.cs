/*
 * Moves a card to its new row after winning cards are cleared. SetCardFall must run first: it
 * works out the target row and position that CardFall tweens to and SetNewCard commits.
 */
using UnityEngine;
using DG.Tweening;
public class Card03 : MonoBehaviour {

    public int targetDis;
    public int cardFallDis;
    ACard card;
    public AudioClip clip;
    Vector3 targetPos;
    void Start () {
        card = GetComponent<ACard>();
        clip = SlotLevel3.InstanceLevel3.combSound;
    }

    /// <summary>
    /// isWin is indexed by row. A losing card moves down by the number of winning rows at or below
    /// its own. A winning card takes the slot equal to the count of winners above it. Example with
    /// {F,T,F,T}: a loser at row 0 goes to 2, and the winner at row 3 goes to 1.
    /// </summary>
    public void SetCardFall(bool[] isWin)
    {
        int winCount = isWin.Length;

        int addDis = 0;
        if (!card.IsWin)
        {
            for (int i = card.myRowInt; i < winCount; i++)
            {
                if (isWin[i])
                {
                    addDis++;
                }
            }
            targetDis = card.myRowInt + addDis;
        }
        else
        {
            for (int i = 0; i < card.myRowInt; i++)
            {
                if (isWin[i])
                {
                    addDis++;
                }
            }
            targetDis = addDis;
        }
        cardFallDis = addDis;
        targetPos = Cards.instance.cards[card.myGroupInt, targetDis].startPos;
    }

    public void SetNewCard()
    {
        card.startPos = targetPos;
        if (card.cardWinAnm!=null)
        {
            card.cardWinAnm.gameObject.SetActive(false);
        }
            
        card.myRowInt = targetDis;
    }

    public void CardFall()
    {
        // Time grows with the square root of the distance, so 1 row takes 0.5 s and 4 rows take 1
        // s.
        float moveTime = 0.5f * Mathf.Sqrt(cardFallDis);

        transform.DOLocalMove(targetPos, moveTime).SetEase(Ease.OutBounce);
        Sound.instances.PlayEffectDelay("audio_ui_pause_btn", moveTime * 0.5f);
    }
}
