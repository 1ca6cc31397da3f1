/*
 * Holds one card's Wild multiplier and plays that card's multiplier effect through its ACard.
 */
using UnityEngine;
using DG.Tweening;

public class Card9 : MonoBehaviour
{

    public ACard myCard;

    public int curWildBet=1;

    void Start()
    {
        myCard = GetComponent<ACard>();
    }


    public void PlayWildAnm(GameObject go)
    {
        myCard.ShowSpecailAnm("WildBetAnm", go, true);
    }

}
