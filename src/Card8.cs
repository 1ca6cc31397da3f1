/*
 * Tracks a fire or frozen state on a Wild card, along with a multiplier, winBet, that depends on
 * that state. BeFrozen on a Wild card adds one to winBet per hit, starting from zero when the card
 * was not already frozen. BeFired acts only on a Wild card frozen more than once: it clears the
 * frozen state and draws a fresh winBet. Each state has one effect object, created on first use,
 * which the Play methods restart and the Clean methods hide.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class Card8 : MonoBehaviour
{


    public ACard myCard;

    public GameObject fireAnm;//锥蚊汕级匪牵褙偻倌塬等ㄌ
    public GameObject frozenAnm;//锥蚊沮级匪殚毂

    public int curFrozenTimes;//哼滓锥蚊沮级匪
    public float winBet;

    public bool isBeFrozen;//彻撙充晌碌沮
    public bool isBeFIre;//彻撙充晌碌锥

    // Use this for initialization
    void Start()
    {
        myCard = GetComponent<ACard>();

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Init()
    {

    }

    public void CleanFire()
    {

    }

    //锥
    public void BeFired(GameObject anm)
    {
        // Needs at least two freezes first: curFrozenTimes 2 passes, 1 does not.
        if (curFrozenTimes > 1&& myCard.cardType == CardType.Wild)
        {
            CleanFrozenAnm();
            isBeFIre = true;
            isBeFrozen = false;
            curFrozenTimes = 0;
            PlayFireAnm(anm);
            // The int overload of Random.Range excludes the maximum, so winBet becomes 1, 2 or 3.
            winBet = UnityEngine.Random.Range(1, 4);
        }
    }

    //沮
    public void BeFrozen(GameObject anm)
    {
        if (myCard.cardType == CardType.Wild)
        {
            isBeFIre = false;
            CleanFireAnm();
            // A card that was not frozen starts from zero, so after the increment below the first
            // freeze gives winBet 1 and the second gives 2.
            if (!isBeFrozen)
            {
                winBet = 0;
            }
            isBeFrozen = true;
            curFrozenTimes++;
            PlayFrozenAnm(anm);
            winBet++;
        }
    }

    public void PlayFrozenAnm(GameObject anm)
    {
        if (frozenAnm == null)
        {
            // Created once as a child at the card's local origin; later calls reuse the same
            // object.
            frozenAnm = Instantiate(anm, transform, false);
            frozenAnm.transform.localPosition = Vector3.zero;
        }
        // Deactivating and then activating again makes Unity rerun the object's disable and enable
        // steps, so a repeat hit replays an effect that is already showing.
        frozenAnm.SetActive(false);
        frozenAnm.SetActive(true);
    }

    public void CleanFrozenAnm()
    {
        if (frozenAnm != null)
        {
            frozenAnm.SetActive(false);
        }
    }

    public void PlayFireAnm(GameObject anm)
    {
        if (fireAnm == null)
        {
            fireAnm = Instantiate(anm, transform, false);
            fireAnm.transform.localPosition = Vector3.zero;
        }
        fireAnm.SetActive(false);
        fireAnm.SetActive(true);
    }

    public void CleanFireAnm()
    {
        if (fireAnm != null)
        {
            fireAnm.SetActive(false);
        }
    }
    

}
