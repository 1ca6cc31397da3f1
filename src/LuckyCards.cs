/*
 * A double-or-nothing card gamble on the credits handed to StartGame. A guessed card type (1–4)
 * pays ×4 and a guessed colour pays ×2; a miss drops the pending win to zero. Each guess flips the
 * current face-down card, clones a fresh one at hideTrans and slides the row right. When the flip
 * finishes, AnmShowEnd lets CountWin commit the pending tempWin into totalWinCredits. Take Win, or
 * a loss after three seconds, runs GameOver, which pays out totalWinCredits and destroys the view.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LuckyCards : MonoBehaviour
{
    public static LuckyCards instance;
    public const string viewPath = "MiniGame_LuckyCards/MiniGame_LuckyCards";
    public List<SpriteRenderer> allPokers = new List<SpriteRenderer>();
    public Transform pokerParent;
    public List<Sprite> pokerSpis = new List<Sprite>();
    public Sprite pokerFrontSpi;
    public List<Button> pokerTypeButtons = new List<Button>();
    public List<Button> pokerColotButtons = new List<Button>();
    public Button takeWinButton;
    public Text winCredtisText;
    public int maxBetCount = 100;
    private float tempWin;
    private float totalWinCredits;
    public int curType;
    public Transform hideTrans;
    public SpriteRenderer curShowPoker;
    private int betCount;
    private float startCredits;

	// Use this for initialization
	void Awake ()
	{
	    // Cards cloned during play are appended to this list later, so every card slides with the
	    // row.
	    allPokers.Clear();
	    allPokers.AddRange(pokerParent.GetComponentsInChildren<SpriteRenderer>());
	}
	
    public float TotalWinCredits
    {
        get { return totalWinCredits; }
        // Resetting tempWin to the committed value makes the next guess compound from the current
        // total.
        set
        {
            totalWinCredits = value;
            tempWin = value;
            
        }
    }

	void Start ()
	{
	    IntiGame();

	}

    void OnEnable()
    {
    }

    public static void ShowView()
    {
        // Loading only stores the instance; StartGame must still be called to stake credits.
        instance = MiniGameView.instance.LoadMiniGame<LuckyCards>(viewPath, AUILayer.defMaskAlpha);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="credits">传入当前累计赢取先前多少积分</param>
    public void StartGame(float credits)
    {
        startCredits = credits;
        gameObject.SetActive(true);
        TotalWinCredits = credits;
        winCredtisText.text = totalWinCredits.ToString("n0");
        // Every card except curShowPoker gets a random face; curShowPoker stays face-down as the
        // next card to flip.
        foreach (var poker in allPokers)
        {
            if (poker != curShowPoker)
            {
                poker.sprite = pokerSpis.GetRandom();
            }
        }
        SetButton(true);
    }
    /// <summary>
    /// 初始化小游戏
    /// </summary>
    private void IntiGame()
    {
        // Each button gets its own copy of type (i+1) so the closures bind types 1–4 rather than
        // sharing the loop variable. The list needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            int type = i + 1;
            pokerTypeButtons[i].onClick.AddListener(delegate
            {
                ShowPokerType(type);
            });
        }

        pokerColotButtons[0].onClick.AddListener(delegate
        {
            ShowPokerColor(1);
        });
        pokerColotButtons[1].onClick.AddListener(delegate
        {
            ShowPokerColor(2);
        });

        takeWinButton.onClick.AddListener(GameOver);
    }
    /// <summary>
    /// 显示卡牌的类型
    /// </summary>
    /// <param name="type"></param>
    public void ShowPokerType(int type)
    {
        // With nothing staked there is nothing to gamble, so the guess is ignored.
        if (totalWinCredits == 0)
        {
            return;
        }
        // The check runs before the increment, so a maxBetCount of 100 allows 101 guesses (counts
        // 0 through 100).
        if (betCount > maxBetCount)
        {
            return;
        }
        betCount++;
        SetButton(false);
        // The integer Random.Range excludes its upper bound, giving 1–4 with equal odds; a type
        // guess therefore wins one time in four.
        curType = UnityEngine.Random.Range(1, 5);
        PlayShowAnm(curType);
        bool isWin = curType == type;
        if (isWin)
        {
            // For example, a pending 500 becomes 2000. It stays pending until CountWin commits it
            // after the animation.
            tempWin = tempWin * 4;
        }
        else
        {
            tempWin = 0;
        }
    }
    /// <summary>
    /// 显示卡牌颜色
    /// </summary>
    /// <param name="color">1 红 2 黑</param>
    public void ShowPokerColor(int color)
    {
        if (totalWinCredits == 0)
        {
            return;
        }
        if (betCount > maxBetCount)
        {
            return;
        }
        betCount++;
        SetButton(false);
        curType = UnityEngine.Random.Range(1, 5);
        PlayShowAnm(curType);
        // Types 1 and 3 count as red (1) and 2 and 4 as black (2), so each colour has a
        // two-in-four chance, matching the ×2 payout.
        bool isWin = (color == 1 && (curType == 1 || curType == 3)) || (color == 2 && (curType == 2 || curType == 4));
        if (isWin)
        {
            tempWin = tempWin * 2;
        }
        else
        {
            tempWin = 0;
        }
    }

    public void PlayShowAnm(int type)
    {
        // The card turns to 90°, edge-on, before its sprite is swapped, so the change is hidden;
        // it then continues to 180°. Indexing pokerSpis with 1–4 needs at least five entries.
        SpriteRenderer backPoker = curShowPoker;
        Sound.instances.PlayEffect(SoundList.EF_fanpai , 1);
        backPoker.transform.DORotate(new Vector3(0, 90, 0), 0.2f)
            .SetEase(Ease.Linear)
            .OnComplete(delegate
            {
                backPoker.sprite = pokerSpis[type];
                backPoker.transform.DORotate(new Vector3(0,180,0),0.2f)
                .OnComplete(delegate
                {
                    // Only this card's slide calls AnmShowEnd, so the end handler runs once per
                    // guess.
                    backPoker.transform.DOMoveX(backPoker.transform.position.x + 130, 0.3f).OnComplete(AnmShowEnd);
                    foreach (var poker in allPokers)
                    {
                        if (poker != backPoker)
                        {
                            poker.transform.DOMoveX(poker.transform.position.x + 130, 0.3f);
                        }
                    }

                });
        });
        // The clone is made straight away and becomes the next face-down card at hideTrans, while
        // the flip tweens keep acting on backPoker.
        SpriteRenderer frontPoker = Instantiate(backPoker);
        curShowPoker = frontPoker;
        allPokers.Add(frontPoker);
        frontPoker.transform.SetParent(hideTrans.parent,false);
        frontPoker.transform.position = hideTrans.position;
    }

    public void AnmShowEnd()
    {

        SetButton(true);
        CountWin();
    }
    /// <summary>
    /// 按钮区可用性
    /// </summary>
    /// <param name="able"></param>
    public void SetButton(bool able)
    {
        // This covers every button under the view, including Take Win, so nothing can be pressed
        // mid-flip.
        foreach (var button in GetComponentsInChildren<Button>())
        {
            button.enabled = able;
        }
    }

    /// <summary>
    /// 原本以为是结算后的具体赢取数值
    /// 现在结算数值已经在类外写好了 这里只有动画计算了
    /// </summary>
    public void CountWin()
    {
        // Called before TotalWinCredits is overwritten, so it receives both the new value and the
        // old total.
        winCredtisText.GetComponent<AnmTextUI>().DoDeltaChange(tempWin,TotalWinCredits,1);
        {
            // This is the gain before committing; for example, 500 to 2000 gives 1500. It is only
            // used when the result is non-zero.
            float value = tempWin - totalWinCredits;
            // The setter also copies the value into tempWin.
            TotalWinCredits = tempWin;
            
            if (TotalWinCredits == 0)
            {
                Sound.instances.PlayEffect(SoundList.sound_double_fail,1);
                // A loss pays out zero after a three-second delay.
                Invoke("GameOver",3);
            }
            else
            {
                // One of four voice clips plays once the total reaches four times the stake, for
                // example 2000 or more on a start of 500.
                if (TotalWinCredits >= startCredits * 4)
                {
                    int i = Random.Range(0, 4);
                    if (i==0)
                    {
                        Sound.instances.PlayEffect("bw_amazing",1);
                    }
                    if (i==1)
                    {
                        Sound.instances.PlayEffect("bw_great",1);
                    }
                    if (i==2)
                    {
                        Sound.instances.PlayEffect("bw_inconcievable",1);
                        
                    }
                    if (i==3)
                    {
                        Sound.instances.PlayEffect("bw_incredible",1);
                        
                    }
                }
                
                // The coins fly from just right of the new card, the same 130-unit offset as the
                // slide, to the credits text.
                AnmCoin.ShowAnm(value, curShowPoker.transform.position + new Vector3(130, 0, 0), winCredtisText.transform,
                    true);
                SetButton(true);
            }
        }
       

    }

    public void NextPoker()
    {
    }

    public void GameOver()
    {
        Debug.Log("totalCoins:"+GameData.Instance.totalCoins.data);
        // The payout is the whole total, including the credits passed into StartGame.
        GameData.Instance.WinCoins(totalWinCredits);
        Debug.Log("totalWinCredits:"+totalWinCredits);
        Debug.Log("totalCoins:"+GameData.Instance.totalCoins.data);
        if (totalWinCredits > 0)
        {

            AnmCoin.ShowAnm(totalWinCredits, winCredtisText.transform, LevelUIView.instance.topTotalCreditsPos, true);
        }
        // The result is copied into the level state and the win display before the view closes.
        BaseLevel.instance.aRoundWinCredits = totalWinCredits;
        WinCreditsView.instance.totalWinCreditsText.text = totalWinCredits.ToString("n0");
        Sound.instances.PlayEffect("button",1);
        MiniGameView.instance.CloseMask(0.2f,null);
        // The view collapses vertically over 0.2 s and is destroyed only after the tween
        // completes.
        transform.DOScale(new Vector3(1,0,0), 0.2f).OnComplete(delegate
        {
            Destroy(gameObject);
        });
            
    }

}
