/*
 * Card13 holds a cover object and a reveal effect for one card. SlotLevel13 attaches a Card13 to
 * every card. When a spin starts, SlotLevel13 randomly picks whole groups to cover and gives every
 * card in a covered group one shared type. Covers appear as the reels start stopping. After the
 * spin, the reveal effect plays and the result is checked 1.7 s later. The win-rate hooks raise or
 * lower the three chances and clamp them to fixed ranges.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// SlotLevel13 adds this component at runtime. Its Init must run before SetMask or PlayMoveMaskAnm,
/// because both read card.
/// </summary>
public class Card13 : MonoBehaviour
{
    public ACard card;

    public GameObject cardMask;
    public GameObject moveMaskAnm;

    /// <summary>
    /// The level clears this on every spin start and sets it for covered groups. SetMask and
    /// PlayMoveMaskAnm read it.
    /// </summary>
    public bool needMask;

    public void Init()
    {
        card = GetComponent<ACard>();
    }

    /// <summary>
    /// Makes the card sprite fully transparent, then shows a cover centred on the card. The cover
    /// is built once from the template as a child of the card; later calls reuse it.
    /// </summary>
    public void SetMask(GameObject mask)
    {
        card.cardSpiRender.SetAlpha(0);

        if(cardMask == null)
        {
            cardMask = Instantiate(mask, transform, false);
            cardMask.SetActive(true);
            cardMask.transform.localPosition = Vector3.zero;
        }

        cardMask.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the cover and restarts a reveal effect that is created once as a centred child. The
    /// card sprite fades back to full alpha over 0.5 s, starting after a 0.5 s delay.
    /// </summary>
    public void PlayMoveMaskAnm(GameObject anm)
    {
        if(cardMask != null)
        {
            cardMask.gameObject.SetActive(false);
        }

        if(moveMaskAnm == null)
        {
            moveMaskAnm = Instantiate(anm, transform, false);
            moveMaskAnm.transform.localPosition = Vector3.zero;
        }

        card.cardSpiRender.DOFade(1, 0.5f).SetDelay(0.5f);
        moveMaskAnm.gameObject.SetActive(false);
        moveMaskAnm.gameObject.SetActive(true);
    }
}



public class SlotLevel13 : BaseLevel
{
    public static SlotLevel13 instance;

    public GameObject cardMask;
    public GameObject moveMaskAnm;

    /// <summary>
    /// Indexed [group, row]. It is sized one larger than maxGroupInt and maxRowInt so those maximum
    /// indices fit.
    /// </summary>
    public Card13[,] allCards;

    /// <summary>
    /// The cover chance is rolled for each group. The wild chance applies only inside a covered
    /// group. The same-type chance is rolled once per spin for all covered groups.
    /// </summary>
    public float eachGroupMaskProbty = 0.3f;
    public float eachGroupWildProbty = 0.05f;
    public float groupSameProbty = 0.1f;

    private bool hasMask;

    public override void Start()
    {
        base.Start();
        Init();
    }

    private void Init()
    {
        allCards = new Card13[Cards.instance.maxGroupInt+1, Cards.instance.maxRowInt+1];
        foreach (var card in Cards.instance.cards)
        {
            allCards[card.myGroupInt, card.myRowInt] = card.transform.gameObject.AddComponent<Card13>();
            allCards[card.myGroupInt, card.myRowInt].Init();
        }
    }

    public override void StartPlaySpinAnm()
    {
        base.StartPlaySpinAnm();

        foreach(var card in allCards)
        {
            card.needMask = false;
        }

        hasMask = false;

        int maxGroup = Cards.instance.maxGroupInt;
        int maxRow = Cards.instance.maxRowInt;
        // curType is drawn once per spin. Every covered group uses it when isSameType holds.
        CardType curType = CardData.instance.normalTypeList.GetRandom();
        CardType everyMaskType = CardData.instance.normalTypeList.GetRandom();

        bool isSameType = groupSameProbty.ToProbty();

        for (int group = 1; group <= maxGroup; group++)
        {
            // Example: with maxGroup 5, each of the five groups rolls on its own. A covered group
            // gets a random normal type, then becomes Wild on a further wild roll. If isSameType
            // was rolled, curType then overwrites that choice, so the same-type rule beats wild.
            if (eachGroupMaskProbty.ToProbty())
            {
                hasMask = true;
                everyMaskType = CardData.instance.normalTypeList.GetRandom();
                if (eachGroupWildProbty.ToProbty())
                {
                    everyMaskType = CardType.Wild;
                }

                if(isSameType)
                {
                    everyMaskType = curType;
                }

                for (int row = 1; row <= maxRow; row++)
                {
                    allCards[group, row].needMask = true;
                    Cards.instance.cards[group, row].cardType = everyMaskType;
                }
            }
        }
    }

    public override void ReadyToPalyStopAnm()
    {
        base.ReadyToPalyStopAnm();
        // Covers go on only after StartPlaySpinAnm has already set the types and needMask flags.
        SetMask();
    }

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);

        if (hasMask)
        {
            PlayMoveMaskAnm();

            // The 1.7 s wait lets the reveal effect and sounds play before the result is checked.
            // Without covers, the result is checked at once.
            Invoke("AnmPlayEnd",1.7f);
        }

        else
        {
            AnmPlayEnd();
        }

    }

    private void AnmPlayEnd()
    {
        CheckASpinResult();
    }

    public void SetMask()
    {
        foreach (var card in allCards)
        {
            if (card.needMask)
            {
                card.SetMask(cardMask);
            }
        }
    }

    public void PlayMoveMaskAnm()
    {
        Sound.instances.PlayEffect("gravity_bullet_fire",1f);
        Sound.instances.PlayEffectDelay("sound_panning_boom", 0.4f, 1f);


        foreach (var card in allCards)
        {
            if (card.needMask)
            {
                card.PlayMoveMaskAnm(moveMaskAnm);
            }
        }
    }

    /// <summary>
    /// Example: eachGroupMaskProbty starts at 0.3, goes to 0.33, then is clamped up to 0.4.
    /// SubWinProbty also clamps 0.27 up to 0.4, so the first call either way lands on the lower
    /// bound.
    /// </summary>
    public override void AddWinProbty()
    {
        base.AddWinProbty();

        eachGroupMaskProbty += 0.03f;
        eachGroupWildProbty += 0.02f;
        groupSameProbty += 0.02f;

        eachGroupMaskProbty = Mathf.Clamp(eachGroupMaskProbty, 0.4f, 0.7f);
        eachGroupWildProbty = Mathf.Clamp(eachGroupWildProbty, 0.07f,0.35f);
        groupSameProbty = Mathf.Clamp(groupSameProbty, 0.1f, 0.7f);
    }

    public override void SubWinProbty()
    {
        base.SubWinProbty();

        eachGroupMaskProbty -= 0.03f;
        eachGroupWildProbty -= 0.02f;
        groupSameProbty -= 0.02f;

        eachGroupMaskProbty = Mathf.Clamp(eachGroupMaskProbty, 0.4f, 0.7f);
        eachGroupWildProbty = Mathf.Clamp(eachGroupWildProbty, 0.07f, 0.35f);
        groupSameProbty = Mathf.Clamp(groupSameProbty, 0.1f, 0.7f);
    }
}
