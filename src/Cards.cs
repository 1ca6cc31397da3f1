/*
 * Singleton that owns the reel grid. In Awake it gathers ACard children into a [group,row] array
 * sized by maxGroup and maxRow and records their world start positions. In Start it registers on
 * BaseLevel steps: spin starts reset all cards, StartPlaySpinAnm starts every card moving and
 * after 1.5 seconds stops the columns one by one in a coroutine, and PlaySpinWinAnm plays win
 * animations. Free-spin symbols counted during the stop drive an anticipation effect and its
 * sounds. Static helpers give other code access to grid lookups.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Cards : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; every static helper and ACard's bound checks read it.
    /// </summary>
    public static Cards instance;

    public List<ACard> allCards = new List<ACard>();
    public List<ACard> allCardsInGame = new List<ACard>();
    public CardGroup maxGroup;
    public int maxGroupInt { get { return (int)maxGroup; } }
    public CardRow maxRow;
    public int maxRowInt { get { return (int)maxRow; } }
    public float transMinPosY;
    public float transMaxPosY;
    /// <summary>
    /// Indexed [group,row] with sizes maxGroupInt+1 by maxRowInt+1, so maxGroup and maxRow are
    /// inclusive indices.
    /// </summary>
    public ACard[,] cards;
    /// <summary>
    /// World positions, unlike ACard.startPos which is local.
    /// </summary>
    public Vector3[,] cardsStartPos;
    public Ease cardStopEase = Ease.OutBack;
    public SpriteRenderer cardsMask;
    public AudioClip normalWinSound;
    public GameObject slotFireAnm;
    public GameObject freeSpinAppearAnm;

    private void Awake()
    {
        instance = this;
        // Gathered in Awake so the levels' Start, which may run first, finds the grid.
        InitCards();
    }

    private void Start()
    {
        // Registering needs BaseLevel.instance to be assigned by the time Start runs.
        AddListeners();
    }

    private void Update()
    {
        
    }

    private void AddListeners()
    {
        BaseLevel.instance.AddStepListen(LevelSteps.ASpinStart, ASpinStart);
        BaseLevel.instance.AddStepListen(LevelSteps.AFreeSpinStart, ASpinStart);
        BaseLevel.instance.AddStepListen(LevelSteps.StartPlaySpinAnm, PlayAllCardMoveAnm);
        BaseLevel.instance.AddStepListen(LevelSteps.PlaySpinWinAnm, PlayNormalWinAnm);
    }

    private void InitCards()
    {
        allCards.Clear();
        cards = new ACard[maxGroupInt + 1, maxRowInt + 1];
        cardsStartPos = new Vector3[maxGroupInt + 1, maxRowInt + 1];
        // By default GetComponentsInChildren collects only cards on active objects.
        allCards.AddRange(GetComponentsInChildren<ACard>());
        GetCards();
        GetCardStartPos();
        cardsMask.gameObject.SetActive(false);
    }


    public void GetCards()
    {
        allCardsInGame.Clear();
        foreach (var card in allCards)
        {
            // If two cards share a group and row, the later one in child order takes the slot.
            cards[card.myGroupInt, card.myRowInt] = card;
            // allCardsInGame is the subset that GetCardNumInGame searches.
            if (card.isInGame)
            {
                allCardsInGame.Add(card);
            }
        }
    }

    public void GetCardStartPos()
    {
        foreach (var card in allCards)
        {
            cardsStartPos[card.myGroupInt, card.myRowInt] = card.transform.position;
        }
    }

    public void ASpinStart()
    {
        StopLastAnm();
    }

    public void StopLastAnm()
    {
        foreach (var card in allCards)
        {
            card.StopAllAnm();
            card.ResetACard();
        }
    }

    public void PlayAllCardMoveAnm()
    {          
        cardsMask.gameObject.SetActive(false);
        foreach (var acard in allCards)
        {
            acard.CardStartMove();
        }
        // Invoked by name after 1.5 seconds of spinning.
        Invoke("AllCardStopMove", 1.5f);        
    }

    public void AllCardStopMove()
    {
        // BaseLevel is notified before the first column stops.
        BaseLevel.instance.ReadyToPalyStopAnm();
        StartCoroutine(PlayCardGroupStop());
    }

    /// <summary>
    /// Each column waits 0.2 seconds after stopping, then 0.5 seconds more after the last column;
    /// with maxGroup 4 and no free spins, SpinAnmPlayEnd comes 1.5 seconds after the stop starts.
    /// </summary>
    IEnumerator PlayCardGroupStop()
    {

        int freeSpinCount = 0;
        bool isPlayFreeSpinSound = false;
        bool isPlayingFreeSpinSound = false;

        // Column 0 is stopped too, so no card is left moving; only in-game cards count below.
        for (int i = 0; i <= maxGroupInt; i++)
        {

            // The check runs before column i stops, so it counts only earlier columns, and it
            // fires only while the count is exactly 2. With free spins in columns 1 and 2, column
            // 3 waits 2.5 seconds, and column 4 waits too if column 3 had none.
            if (freeSpinCount == 2)
            {

                 // The Slotfire sound is started once per spin, not once per waiting column.
                 if(!isPlayingFreeSpinSound && !isPlayFreeSpinSound)
                {
                    Sound.instances.PlayEffect("Slotfire");
                    isPlayingFreeSpinSound = true;
                }

                if (slotFireAnm != null)
                {
                    slotFireAnm.SetActive(false);
                    // The effect is placed at the parent of the column's row 0 card.
                    slotFireAnm.transform.position = cards[i, 0].transform.parent.position;
                    slotFireAnm.SetActive(true);
                }

                yield return new WaitForSeconds(2.5f);
            }

            if (slotFireAnm != null)
            {
                slotFireAnm.SetActive(false);
            }

            for (int j = 0; j <= maxRowInt; j++)
            {
                // Column 0 and row 0 are excluded from the free-spin count.
                if (cards[i, j].cardType == CardType.FreeSpin && i > 0 && j > 0)
                {
                    freeSpinCount += 1;                    
                }


                cards[i, j].CardStopMove();
                if (cards[i, j].cardType == CardType.FreeSpin && i > 0 && j > 0)
                {
                    if (freeSpinAppearAnm != null)
                    {
                        cards[i, j].ShowSpecailAnm("FreeSpinApear", freeSpinAppearAnm, cardsStartPos[i, j]);
                    }
                }
            }

            // A third free spin stops the looping sound and plays the hit sound; the flags keep
            // this from happening twice.
            if (freeSpinCount >= 3 && !isPlayFreeSpinSound && isPlayingFreeSpinSound)
            {
                isPlayFreeSpinSound = true;
                 Sound.instances.m_effectSound.Stop();
                                isPlayingFreeSpinSound = false;
                Sound.instances.PlayEffect("reelanticipation_dun_05", 1.0f);
            }
            yield return new WaitForSeconds(0.2f);
        }

        // If the count reached 2 but never 3, the anticipation sound is stopped here.
        if (isPlayingFreeSpinSound)
        {
            Sound.instances.m_effectSound.Stop();
        }
        yield return new WaitForSeconds(0.5f);
        BaseLevel.instance.SpinAnmPlayEnd();
        yield return null;
    }

    public void PlaySpecailSpinWinAnm(CardType type)
    {
        cardsMask.gameObject.SetActive(true);

        foreach (var item in allCards)
        {
            // Only cards of the given type animate; the rest keep their place.
            if (item.cardType == type)
            {
                item.transform.localPosition += new Vector3(0f, 0f, -20f);
                item.transform.DOScale(1.2f, 0.4f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutBack);
                item.transform.DOMove(item.transform.position * 1.2f, 0.4f, false).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutBack);
            }
            else
            {
                item.transform.localPosition = item.transform.localPosition;
            }
        }
    }

    public void PlaySpinWinAnm()
    {
        // foreach over the 2D array visits every slot, group by group.
        foreach (var item in cards)
        {
            item.CardShowWinAnm();
        }
    }

    public void PlayNormalWinAnm()
    {
        // The mask and sound depend on the spin result, but positions below are reset for every
        // card.
        if (BaseLevel.instance.aSpinResult.isWin)
        {
            cardsMask.gameObject.SetActive(true);
            if (normalWinSound)
            {
                Sound.instances.PlayEffect(normalWinSound);
            }
        }

        foreach (var item in cards)
        {
            // Clears any z offset left by an earlier NormalWinAnm before deciding whether to
            // animate.
            item.transform.localPosition = item.startPos;
            if (item.IsWin)
            {
                // Special types skip the normal win animation, except Wild.
                if (!CardData.instance.cardProbs[item.cardType].isSpecail || item.cardType == CardType.Wild)
                {
                    item.NormalWinAnm();
                }
            }
        }
    }

    /// <summary>
    /// Indices outside the array throw IndexOutOfRangeException.
    /// </summary>
    public static ACard GetCard(int group, int row)
    {
        return instance.cards[group, row];
    }

    public static ACard GetCard(CardGroup group, CardRow row)
    {
        return instance.cards[(int)group, (int)row];
    }

    public static CardType GetCardType(int group, int row)
    {
        return instance.cards[group, row].cardType;
    }

    public static CardType GetCardType(CardGroup group, CardRow row)
    {
        return instance.cards[(int)group, (int)row].cardType;
    }

    /// <summary>
    /// Returns a new list of in-game cards of the given type, which is empty when none match.
    /// </summary>
    public static List<ACard> GetCardNumInGame(CardType type)
    {
        List<ACard> cards = new List<ACard>();
        cards.Clear();
        foreach (var item in instance.allCardsInGame)
        {
            if (item.cardType == type)
            {
                cards.Add(item);
            }
        }

        return cards;
    }

    public static void ShowCardType(float delayTime)
    {
        // Runs ShowCard by name on the instance after delayTime seconds.
        instance.Invoke("ShowCard", delayTime);
    }

    void ShowCard()
    {
        foreach (var item in instance.allCards)
        {
            item.CardShowType();
        }
    }

    /// <summary>
    /// Hides the win effects without destroying them, so ACard can reuse them.
    /// </summary>
    public static void ClearWinAnm()
    {
        instance.cardsMask.gameObject.SetActive(false);
        foreach (var item in Cards.instance.allCards)
        {
            if (item.cardWinAnm)
            {
                item.cardWinAnm.SetActive(false);
            }
        }
    }

}
