/*
 * SlotLevel17 attaches a Card17 to every card; it keeps per-card wild state and a reusable
 * change-to-wild effect. After each spin, one chance roll may turn every in-game card whose type
 * lies strictly between Type5 and Wild into Wild. These effects are staggered by group, and the
 * result is checked 3.5 s later. During free spins, cards of freeSpinChangeWildType become Wild
 * and stay Wild until free spins end. Outside free spins, ASpinStart clears that state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Card17 : MonoBehaviour
{
    public ACard myCard;
    /// <summary>
    /// Holds the card's type from before it turned Wild. The effect's "type" sprite shows it.
    /// </summary>
    public CardType myOldCardType = CardType.Type5;
    public bool isSetSame;
    public bool isChangeToWild;
    /// <summary>
    /// Set during free spins. While it holds, the card is forced to Wild on every later free spin.
    /// </summary>
    public bool isWildStay;

    GameObject changeWildAnm;
    SpriteRenderer anmSprite;

    void Start()
    {
        myCard = GetComponent<ACard>();
    }

    void Update()
    {
    }

    public void HideCardSprite()
    {
        myCard.cardSpiRender.enabled = false;
    }

    public void ShowCardSprite()
    {
        myCard.cardSpiRender.enabled = true;
    }

    /// <summary>
    /// Waits AnmDelay seconds, then hides the card sprite. It restarts an effect created once from
    /// anm, places it at the card, and sets the child named "type" to the old type's sprite.
    /// </summary>
    public IEnumerator ChangeToWild(GameObject anm,float AnmDelay)
    {
        yield return new WaitForSeconds(AnmDelay);

        HideCardSprite();

        if (changeWildAnm == null)
        {
            changeWildAnm = Instantiate(anm);
            anmSprite = changeWildAnm.transform.Find("type").GetComponent<SpriteRenderer>();
        }

        changeWildAnm.transform.position = transform.position;
        changeWildAnm.SetActive(false);

        anmSprite.sprite = CardData.instance.cardProbs[myOldCardType].cardSprite;
        changeWildAnm.SetActive(true);
    }

    public void HideAnm()
    {
        if(changeWildAnm != null)
        {
            changeWildAnm.SetActive(false);
        }

        ShowCardSprite();
    }

    /// <summary>
    /// Changes only the type and plays no effect.
    /// </summary>
    public void FreeSpinChangeToWild()
    {
        myCard.cardType = CardType.Wild;
    }

    public void ClearWildAnm()
    {
        if(changeWildAnm != null)
        {
            changeWildAnm.gameObject.SetActive(false);
        }
    }
}

public class SlotLevel17 : BaseLevel
{
    public Dictionary<ACard, Card17> allCardsDic = new Dictionary<ACard, Card17>();

    public CardType freeSpinChangeWildType;

    public GameObject changeWildAnm;
    public GameObject showAnm;

    public float eachGroupBigWildProbty = 0.1f;
    public float minBigWildProbty = 0.05f;
    public float maxBigWildProbty = 0.3f;

    public float changeToWildProbty = 0.1f;
    public float minChangeProbty = 0.05f;
    public float maxChangeProbty = 0.3f;

    public override void Start()
    {
        base.Start();
        Init();
    }

    void Update()
    {

    }
    void Init()
    {
        allCardsDic.Clear();

        foreach (var obj in Cards.instance.allCards)
        {
            Card17 card = obj.transform.gameObject.AddComponent<Card17>();
            // Keyed by ACard so the level can find each card's helper.
            allCardsDic.Add(obj,card);
        }
    }

    public override void ASpinStart()
    {
        base.ASpinStart();

        // During free spins, in-game cards that stay wild keep their sprite hidden and their
        // effect is left as it is. Every other card is reset.
        if (isFreeSpining)
        {
            foreach (var obj in allCardsDic)
            {
                if (obj.Key.isInGame && obj.Value.isWildStay)
                {
                    obj.Value.HideCardSprite();
                }
                else
                {
                    obj.Value.HideAnm();
                }
            }
        }
        else
        {
            foreach (var obj in allCardsDic)
            {
                obj.Value.HideAnm();
                obj.Value.isWildStay = false;
            }
        }
    }

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);

        // In free spins the stay-wild pass runs first. The chance roll runs on every spin.
        if (isFreeSpining)
        {
            FreeSpinChangeToWild();
        }
        NormalChangeToWild();
    }

    public void NormalChangeToWild()
    {
        if (changeToWildProbty.ToProbty())
        {
            ShowAnm();

            foreach (var obj in allCardsDic.Values)
            {
                // Compares types by enum order. Type5, Wild and cards not in game are skipped.
                if(obj.myCard.cardType>CardType.Type5
                    && obj.myCard.cardType < CardType.Wild
                    && obj.myCard.isInGame)
                {
                    obj.myOldCardType = obj.myCard.cardType;
                    obj.myCard.cardType = CardType.Wild;
                    // The delay is 3.3 - 0.5 × group: group 1 starts at 2.8 s and group 5 at 0.8
                    // s, so higher groups change first. The 3.5 s check comes after the latest of
                    // these.
                    StartCoroutine(obj.ChangeToWild(changeWildAnm, -obj.myCard.myGroupInt *0.5f+3.3f));
                }
            }
            Invoke("NormalChangeEnd", 3.5f);
        }
        else
        {
            NormalChangeEnd();
        }

    }

    public void NormalChangeEnd()
    {
        CheckASpinResult();
    }

    public void FreeSpinChangeToWild()
    {
        foreach (var obj in allCardsDic.Values)
        {
            // A card already staying wild is set back to Wild each spin, whatever type the new
            // spin gave it.
            if (obj.myCard.cardType == freeSpinChangeWildType || obj.isWildStay)
            {
                obj.FreeSpinChangeToWild();
                obj.isWildStay = true;
            }
        }
    }

    public void ClearWildAnm()
    {
    }

    public void ShowAnm()
    {
        showAnm.gameObject.SetActive(false);
        showAnm.gameObject.SetActive(true);
    }

    public void ShowChoosePixView()
    {
    }

    /// <summary>
    /// Each call moves both chances up by 0.01, clamped to their min and max. Example:
    /// changeToWildProbty goes from 0.1 to 0.11.
    /// </summary>
    public override void AddWinProbty()
    {
        base.AddWinProbty();

        eachGroupBigWildProbty += 0.01f;
        changeToWildProbty += 0.01f;

        eachGroupBigWildProbty = Mathf.Clamp(eachGroupBigWildProbty, minBigWildProbty, maxBigWildProbty);
        changeToWildProbty = Mathf.Clamp(changeToWildProbty, minChangeProbty, maxChangeProbty);
    }

    public override void SubWinProbty()
    {
        base.SubWinProbty();

        eachGroupBigWildProbty -= 0.01f;
        changeToWildProbty -= 0.01f;

        eachGroupBigWildProbty = Mathf.Clamp(eachGroupBigWildProbty, minBigWildProbty, maxBigWildProbty);
        changeToWildProbty = Mathf.Clamp(changeToWildProbty, minChangeProbty, maxChangeProbty);
    }
}
