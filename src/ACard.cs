/*
 * A single reel symbol on the slot grid. While isMoving is set, Update scrolls it down at
 * CardData's default speed; once it passes Cards' lower bound, it jumps to the upper bound with a
 * new random sprite, so the reel loops. Start and stop calls go to an ICardMoveAnm component on
 * the same object when there is one, otherwise to the built-in behavior. The built-in stop shows
 * the real sprite for cardType, drops the card onto startPos with a tween and plays type-specific
 * effects. Win and special effect objects are created on first use and cached for reuse.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ACard : MonoBehaviour
{
    // Public
    public Dictionary<string, GameObject> cardAnms = new Dictionary<string, GameObject>();
    public bool isInGame = true;
    [HideInInspector]
    public SpriteRenderer cardSpiRender;
    /// <summary>
    /// Created on demand by CardShowWinAnm or NormalWinAnm; StopAllAnm and Cards.ClearWinAnm only
    /// hide it, so the same instance is reused.
    /// </summary>
    public GameObject cardWinAnm;
    public CardGroup myGroup;

    /// <summary>
    /// The setter ignores values outside 0..maxGroup and leaves myGroup unchanged; with maxGroup at
    /// 4, setting 5 does nothing. It reads Cards.instance, so that must already be assigned.
    /// </summary>
    public int myGroupInt
    {
        get { return (int)myGroup; }
        set
        {
            if (value >= 0 && value <= (int)Cards.instance.maxGroup)
            {
                myGroup = (CardGroup)value;
            }
        }
    }

    public CardRow myRow;

    /// <summary>
    /// Same range rule as myGroupInt, bounded by Cards.instance.maxRow.
    /// </summary>
    public int myRowInt
    {
        get { return (int)myRow; }
        set
        {
            if (value >= 0 && value <= (int)Cards.instance.maxRow)
            {
                myRow = (CardRow)value;
            }
        }
    }

    public CardType cardType;
    public List<ATag> tags = new List<ATag>();
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public Vector3 startScale;
    [HideInInspector]
    public bool isMoving;
    public bool IsWin;

    //Private
    private bool isAnmStoped;
    private ICardMoveAnm cardMoveAnm;
    private ICardShowType cardShowType;


    public ACardProb myCardProb { get { return CardData.instance.cardProbs[cardType]; } }

    private void Awake()
    {
        // Awake runs before any Start, so the interface components are cached before Cards can
        // call CardStartMove.
        InitCardInterface();
    }

    private void Start()
    {
        InitACard();
    }

    private void Update()
    {
        CardDefMove();
    }

    private void InitCardInterface()
    {
        // When no component implements the interface, the field stays null and every call takes
        // the built-in path.
        if (GetComponent<ICardMoveAnm>() != null)
        {
            cardMoveAnm = GetComponent<ICardMoveAnm>();
        }
        if (GetComponent<ICardShowType>() != null)
        {
            cardShowType = GetComponent<ICardShowType>();
        }
    }

    public void InitACard()
    {
        cardSpiRender = GetComponent<SpriteRenderer>();
        // The position held at Start becomes the rest position, so moving the card in the scene
        // before play changes where it lands.
        startPos = transform.localPosition;
        cardSpiRender.sprite = CardData.GetRandomSprite();
    }

    public void ResetACard()
    {
        IsWin = false;
    }

    public void CardStartMove()
    {
        // Resets scale because stop effects can leave a card scaled, for example Bonus and Jackpot
        // cards start at 0.1.
        transform.localScale = Vector3.one;
        isAnmStoped = false;
        if (cardMoveAnm != null)
        {
            cardMoveAnm.CardStartMove();
        }
        else
        {
            // Invoked by method name, so renaming StartMove silently stops the default scroll.
            Invoke("StartMove", 0.2f);
        }
    }

    private void StartMove()
    {
        isMoving = true;
    }

    public void CardStopMove()
    {
        if (cardMoveAnm != null)
        {
            cardMoveAnm.CardStopMove();
        }
        else
        {
            CardDefStopMove();
        }
    }

    /// <summary>
    /// Used as the OnComplete callback of the default stop tween; it forwards only when a custom
    /// move component exists.
    /// </summary>
    public void OnCardMoveAnmEnd()
    {
        if (cardMoveAnm != null)
        {
            cardMoveAnm.OnMoveAnmEnd();
        }
    }

    public void CardShowType()
    {
        if (cardShowType != null)
        {
            cardShowType.CardShowType();
        }
        else
        {
            cardSpiRender.sprite = CardData.instance.cardProbs[cardType].cardSprite;
        }
    }

    public void CardShowWinAnm()
    {
        // Only a winning card gets an effect, and only while none exists yet; once created, later
        // calls do nothing.
        if (IsWin && cardWinAnm == null)
        {
            cardWinAnm = GameObject.Instantiate(CardData.instance.cardWinAnm.gameObject);
            cardWinAnm.transform.position = this.transform.position;
        }
    }

    public void ShowSpecailAnm(string key, GameObject go, bool show = true)
    {
        // Turning the object off and on makes its components receive OnDisable and OnEnable, so
        // the effect replays even if it was already active.
        if (cardAnms.ContainsKey(key))
        {
            cardAnms[key].SetActive(false);
            cardAnms[key].SetActive(show);
        }
        else
        {
            // With show false and no cached entry, nothing is created.
            if (show)
            {
                cardAnms.Add(key, GameObject.Instantiate(go));
                cardAnms[key].transform.position = this.transform.position;
                cardAnms[key].SetActive(false);
                cardAnms[key].SetActive(show);
            }
        }
    }

    /// <summary>
    /// Unlike the other overload, this one always shows the effect and places it at pos.
    /// </summary>
    public void ShowSpecailAnm(string key, GameObject go, Vector3 pos)
    {
        if (cardAnms.ContainsKey(key))
        {
            cardAnms[key].SetActive(false);
            cardAnms[key].transform.position = pos;
            cardAnms[key].SetActive(true);
        }
        else
        {
            cardAnms.Add(key, GameObject.Instantiate(go));
            cardAnms[key].transform.position = pos;
            cardAnms[key].SetActive(false);
            cardAnms[key].SetActive(true);
        }
    }

    private void CardDefMove()
    {
        if (isMoving)
        {
            // Speed is in units per second; at a speed of 2000 and 60 fps, the card moves about
            // 33.3 units per frame.
            transform.localPosition += new Vector3(0, -CardData.instance.cardDefMoveSpeed, 0) * Time.deltaTime;
            if (transform.localPosition.y <= Cards.instance.transMinPosY)
            {
                // Snaps exactly to transMaxPosY, so any overshoot below the minimum is dropped.
                transform.localPosition = new Vector3(transform.localPosition.x, Cards.instance.transMaxPosY, transform.localPosition.z);
                cardSpiRender.sprite = CardData.GetRandomSprite();
                ClearLoacalAnm();
            }
        }
    }

    private void CardDefStopMove()
    {
        // Only the row 0 card of each column after column 0 plays ReelStop, giving one stop sound
        // per reel.
        if (myRow == CardRow.Row0 && myGroupInt != 0)
        {
            Sound.instances.PlayEffect("ReelStop", 0.8f);
        }
        isMoving = false;
        CardShowType();
        // Starts 30 units above the rest position and tweens down over 0.25 seconds; the default
        // OutBack ease overshoots before settling.
        transform.localPosition = startPos + new Vector3(0f, 30f, 0f);
        transform.DOLocalMove(startPos, 0.25f, false).SetEase(Cards.instance.cardStopEase).OnComplete(OnCardMoveAnmEnd);

        // Cards with isInGame false skip all three type effects.
        if (cardType == CardType.Bonus && isInGame)
        {
            this.transform.localScale = Vector3.one * 0.1f;
            transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);       
            Sound.instances.PlayEffect("reelanticipation_dun_02", 1);
        }

        if (cardType == CardType.FreeSpin && isInGame)
        {
            // Grows to 1.2, shrinks back to 1, then forces scale to exactly one.
            transform.DOScale(1.2f, 0.25f).SetEase(Ease.OutBack).OnComplete(() => { transform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).OnComplete(() => { transform.localScale = Vector3.one; }); });
            Sound.instances.PlayEffect("reelanticipation_dun_01", 1);
        }

        if (cardType == CardType.Jackpot && isInGame)
        {
            this.transform.localScale = Vector3.one * 0.1f;           
            transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);      
            // FastBeyond360 makes the -360 target a full turn instead of no rotation.
            transform.DORotate(new Vector3(0, 0, -360), 0.2f, RotateMode.FastBeyond360);
            Sound.instances.PlayEffect("reelanticipation_dun_03", 1.0f);
        }
    }

    public void StopAllAnm()
    {
        if (cardWinAnm)
        {
            cardWinAnm.SetActive(false);
        }
        ClearLoacalAnm();
        // Kills running tweens before the reset, otherwise they would keep writing position and
        // scale afterward.
        transform.DOKill();
        transform.localPosition = startPos;
        transform.localScale = Vector3.one;
    }

    public void ClearLoacalAnm()
    {
        if (!isAnmStoped)
        {
            isAnmStoped = true;
        }
    }

    public void NormalWinAnm()
    {
        // This z offset stays until StopAllAnm or Cards.PlayNormalWinAnm puts localPosition back
        // to startPos.
        transform.localPosition += new Vector3(0f, 0f, -20f);
        // A random duration per card keeps the winning cards from bouncing in sync.
        float dur = Random.Range(0.4f, 0.7f);
        transform.DORotate(new Vector3(0f, -360f, 0f), 0.35f, RotateMode.FastBeyond360);
        // Two yoyo loops go out and back, so the card ends at its starting scale; a dur of 0.5
        // takes 1 second in total.
        transform.DOScale(1.2f, dur).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutBack);
        // The target is the world position times 1.2, so cards farther from the world origin move
        // farther.
        transform.DOMove(transform.position * 1.2f, dur, false).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutBack);

        // The effect also requires hasWinAnm on this type's ACardProb.
        if (IsWin && myCardProb.hasWinAnm)
        {
            if (cardWinAnm == null)
            {
                cardWinAnm = GameObject.Instantiate(CardData.instance.cardWinAnm.gameObject);
                cardWinAnm.name = this.gameObject.name + "_WinAnm";
            }

            cardWinAnm.transform.position = this.transform.position;
            cardWinAnm.SetActive(false);
            cardWinAnm.SetActive(true);
        }
    }


}
