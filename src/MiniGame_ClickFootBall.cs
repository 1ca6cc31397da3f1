/*
 * A lobby event in which a football crosses the screen every flyDeltaTime seconds; tapping it
 * during the flight kicks it at a reward. Update builds up time, launches flights and polls new
 * single touches. CheckTouch and CheckClick raycast at the pointer and call ClickAFootBall when
 * the ball's collider is hit. The outcome is picked by chained conditional chances between coins,
 * an ad, the piggy bank, unlocking a visible level or a stray kick, and the first three clicks
 * always give coins. Start loads the chances and amounts from remote config with fallback
 * defaults.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_ClickFootBall : MonoBehaviour
{
    public GameObject mask;
    public GameObject aFootBall;
    public GameObject clickedPart;
    public CircleCollider2D footBallButton;

    /// <summary>
    /// The inspector values below are overwritten by GetConfig in Start.
    /// </summary>
    public float flyDeltaTime = 10;
    public float coinProbty = 0.25f;
    public float adProbty = 0.15f;
    public float unlockProbty = 0.1f;
    public float piggyBankProbty = 0.2f;
    public float bigCoinsProbty = 0.02f;
    public float bigCoinsValue = 10000;
    public float coinsValue = 1000;
    

    public float curTime;
    public List<ALevelIcon> levelIcons = new List<ALevelIcon>();
    public bool hasFootBall;
    public const string configKey = "MiniGame_ClickFootBall";
    /// <summary>
    /// Comma-separated key=value pairs; the keys must match the names GetConfig reads.
    /// </summary>
    private const string defConfigStr = "flyDeltaTime=10," +
                                        "coinProbty=0.25," +
                                        "adProbty=0.15," +
                                        "unlockProbty=0.1," +
                                        "piggyBankProbty=0.2," +
                                        "coinsValue=500," +
                                        "bigCoinsProbty=0.02," +
                                        "bigCoinsValue=10000";
    private Dictionary<string,string> clickFootBallConfig = new Dictionary<string,string>();
    public SInt clickTimes ;

    // Use this for initialization
    void Start ()
    {
        // The icon list is captured once, so level icons created later in the lobby are never
        // candidates for unlocking.
        levelIcons = new List<ALevelIcon>(LobbyView.instance.GetComponentsInChildren<ALevelIcon>());
        GetConfig();
        // This counts kicks across calls and drives the rule that early clicks always give coins.
        clickTimes = new SInt("MiniGame_ClickFootBall_ClickTimes",0,false);
    }
	
    // Update is called once per frame
	void Update ()
    {
        curTime += Time.deltaTime;
        // curTime is reset inside FlyAFootBall, so one flight starts per interval.
        if (curTime > flyDeltaTime)
        {
            FlyAFootBall();
        }

        // Only a single finger on the frame it touches down counts as a tap.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            CheckTouch();
        }
    }

    public void CheckClick()
    {
        Vector3 pos = LobbyView.instance.cam.ScreenToWorldPoint(Input.mousePosition);
        Vector2 pos2 = new Vector2(pos.x,pos.y);
        // A ray with zero direction tests only the colliders under the point; when nothing is hit,
        // transform is null and the comparison fails.
        Transform clickedTransform = Physics2D.Raycast(pos2,Vector2.zero).transform;
        if (clickedTransform == footBallButton.transform)
        {
            ClickAFootBall();
        }
    }

    public void CheckTouch()
    {
        Vector3 pos = LobbyView.instance.cam.ScreenToWorldPoint(Input.touches[0].position);
        Vector2 pos2 = new Vector2(pos.x,pos.y);
        Transform clickedTransform = Physics2D.Raycast(pos2,Vector2.zero).transform;
        if (clickedTransform == footBallButton.transform)
        {
            
            ClickAFootBall();
        }
    }

    void GetConfig()
    {
        clickFootBallConfig.Clear();
        // The cleared dictionary is replaced by the one returned, keyed by the names read below.
        clickFootBallConfig = UnityRemoteConfig.Instance.GetConfigDic(configKey,defConfigStr);
        flyDeltaTime = clickFootBallConfig.GetFloat("flyDeltaTime",10);
        coinProbty = clickFootBallConfig.GetFloat("coinProbty",0.3f);
        adProbty = clickFootBallConfig.GetFloat("adProbty",0.15f);
        piggyBankProbty = clickFootBallConfig.GetFloat("piggyBankProbty",0.2f);
        unlockProbty = clickFootBallConfig.GetFloat("unlockProbty",0.2f);
        bigCoinsProbty = clickFootBallConfig.GetFloat("bigCoinsProbty",0.05f);
        bigCoinsValue = clickFootBallConfig.GetFloat("bigCoinsValue",10000);
        coinsValue = clickFootBallConfig.GetFloat("coinsValue",500);
    }

    public void ClickAFootBall()
    {
        // Disabling the collider stops repeat kicks; the ball is hidden four seconds later.
        footBallButton.enabled = false;
        Invoke("HideFootBall",4);
        
        Sound.instances.PlayEffect("footBallShot",1);
        Sound.instances.PlayEffect("footBallShot",1);
        Sound.instances.PlayEffect("footBallShot",1);
        // The flight tweens are killed so they don't fight the kick tweens.
        aFootBall.transform.DOKill();

        float coinProbty = this.coinProbty;
        // Each later check runs only when the earlier ones failed, so it is divided by the
        // remaining chance. With 0.25, 0.15, 0.2 and 0.1: ad is 0.15/0.75 = 0.2, piggy is 0.2/0.6
        // ≈ 0.33 and unlock is 0.1/0.4 = 0.25. The overall odds come back to 0.25, 0.15, 0.2 and
        // 0.1, with 0.3 left for a stray kick.
        float adProbty = this.adProbty / (1-coinProbty);
        float piggyBankProbty = this.piggyBankProbty / (1 - coinProbty - this.adProbty);
        float unlockProbty = this.unlockProbty  / (1-coinProbty - this.adProbty - this.piggyBankProbty);
        clickTimes.data ++;

        // The counter is raised first, so clicks 1, 2 and 3 always give coins.
        if (clickTimes.data <4)
        {
            FlyToCoins();
        }
        else if (coinProbty.ToProbty())
        {
            FlyToCoins();
        }
        else if (adProbty.ToProbty())
        {
            FlyToAds();
        }
        else if (piggyBankProbty.ToProbty())
        {
            FlyToPiggyBank();
        }
        else if (unlockProbty.ToProbty())
        {
            FlyUnlockLevel();
        }
        else
        {
            FlyRandom();
        }
    }

    void FlyRandom()
    {
        // The stray kick gives no reward and sends the ball to a random x between -500 and 499 at
        // the top.
        footBallButton.transform.DOMove(new Vector3(Random.Range(-500,500),500,0),0.5f);
        footBallButton.transform.DOScale(0.8f, 0.8f).SetEase(Ease.InOutBack);
        aFootBall.transform.DORotate(new Vector3(0,0,-720),2,RotateMode.FastBeyond360);
    }

    void FlyToCoins()
    {
        // With the default 500 this gives 500–699. A big-coin roll replaces the amount entirely
        // rather than adding to it.
        float coins = Random.Range(0,200) + coinsValue;
        if (bigCoinsProbty.ToProbty())
        {
            coins = bigCoinsValue;
        }
        footBallButton.transform.DOMove(LobbyView.instance.totalCoinsTextTrans.position, 0.5f).SetEase(Ease.InOutBack)
            .OnComplete(delegate { if (coins > 3000)
                {
                    GetCreditsView.ShowGetCredits(coins,0,false);
                }
                GameData.Instance.GetCoins(coins); });
        footBallButton.transform.DOScale(0.5f, 0.35f).OnComplete(delegate
        {
            // Switching clickedPart off and on restarts its effect at the target.
            clickedPart.SetActive(false);
            clickedPart.SetActive(true);
            clickedPart.transform.position = LobbyView.instance.totalCoinsTextTrans.position;
            Sound.instances.PlayEffect("goal", 1);
        });
        aFootBall.transform.DORotate(new Vector3(0, 0, -720), 2, RotateMode.FastBeyond360);
    }

    void FlyToPiggyBank()
    {
        // The piggy bank gets a fixed 10000 at the moment of the kick, not on arrival, and this
        // amount is not configurable.
        PiggyBankData.Instance.AddCredits(10000);
        footBallButton.transform.DOMove(LobbyView.instance.piggyBankButton.position, 0.5f).SetEase(Ease.InOutBack)
            .OnComplete(delegate{ });
        footBallButton.transform.DOScale(0.5f, 0.35f).OnComplete(delegate
        {
            clickedPart.SetActive(false);
            clickedPart.SetActive(true);
            clickedPart.transform.position = LobbyView.instance.piggyBankButton.position;
            LobbyView.instance.piggyBankButton.transform.DOShakePosition(2, 10, 10, 90);
            Sound.instances.PlayEffect("goal", 1);
        });
        aFootBall.transform.DORotate(new Vector3(0, 0, -1080), 2.5f, RotateMode.FastBeyond360)
                .OnComplete(delegate {  });
    }

    void FlyToAds()
    {
        footBallButton.transform.DOMove(LobbyView.instance.adsButton.position, 0.5f).SetEase(Ease.InOutBack)
            .OnComplete(delegate { });
        footBallButton.transform.DOScale(0.5f, 0.35f).OnComplete(delegate
        {
            clickedPart.SetActive(false);
            clickedPart.SetActive(true);
            clickedPart.transform.position = LobbyView.instance.adsButton.position;
            LobbyView.instance.adsButton.transform.DOShakePosition(2, 10, 10, 90);
        });
        aFootBall.transform.DORotate(new Vector3(0, 0, -1080), 3, RotateMode.FastBeyond360)
            .OnComplete(delegate
            {
                // The ad is offered only after the three-second spin, and only if a video can be
                // watched.
                if (AdsData.Instance.CanWatchVedio())
                {
                    AdsData.Instance.WatchAVideo(delegate
                    {
                        AnmCoin.ShowAnm(0,LobbyView.instance.adsButton,LobbyView.instance.totalCoinsTextTrans);
                    },1000);
                }
            });
    }

    void FlyUnlockLevel()
    {
        List<ALevelIcon> canUnlockLevelIcons = new List<ALevelIcon>();
        ALevelIcon icon = null;
        foreach (var levelIcon in levelIcons)
        {
            // Candidates must be both in view and in the game. With none, the kick falls back to a
            // stray kick.
            if (levelIcon.IsInView() && levelIcon.isInGame)
            {
                canUnlockLevelIcons.Add(levelIcon);
            }
        }
        
        if (canUnlockLevelIcons.Count > 0)
        {
            icon = canUnlockLevelIcons.GetRandom();
        }

        if (icon != null)
        {
            footBallButton.transform.DOMove(icon.transform.position, 0.5f).SetEase(Ease.InOutBack)
                .OnComplete(delegate { });
            
            footBallButton.transform.DOScale(0.5f, 0.35f).OnComplete(delegate
            {
                clickedPart.SetActive(false);
                clickedPart.SetActive(true);
                clickedPart.transform.position = icon.transform.position;
                icon.transform.DOScale(0.8f,0.1f).SetLoops(2,LoopType.Yoyo);
                Sound.instances.PlayEffect("goal", 1);
            });
            aFootBall.transform.DORotate(new Vector3(0, 0, -1080), 3, RotateMode.FastBeyond360)
                .OnComplete(delegate
                {
                    // The level unlocks only after the three-second spin, and then the lock logo
                    // shakes and shrinks away.
                    icon.UnLockThisLevel();
                    icon.lockLogo.transform.DOShakePosition(1, 50, 10).OnComplete(delegate
                    {
                        icon.lockLogo.transform.DOScale(0, 0.35f);
                    });
                });
        }
        else
        {
            FlyRandom();
        }

        
    }

    public void FlyAFootBall()
    {
        // Resetting first means a flight skipped by a mask still waits a full interval before the
        // next try.
        curTime = 0;

        // Any active top mask skips the flight, leaving the ball as it was and hasFootBall
        // unchanged.
        if (TopestUI.instance.mask.IsActive())
        {
            return;
        }

        if (TopUI.instance.mask.IsActive())
        {
            return;
        }
        // The collider is switched back on here, because ClickAFootBall disabled it.
        aFootBall.SetActive(true);
        footBallButton.enabled = true;
        
        ShowMask();
        hasFootBall = true;
        aFootBall.SetActive(false);
        aFootBall.SetActive(true);
        // The previous flight's tweens are killed and the scale reset so a kicked, shrunken ball
        // starts the new flight normally.
        aFootBall.transform.DOKill();
        aFootBall.transform.localScale = Vector3.one;
        float startY = Random.Range(-150, -250);
        aFootBall.transform.position = new Vector3(-800,startY,0);
        // The ball takes 3 s to cross from x -800 to 800.
        aFootBall.transform.DOMoveX(800,3);
        aFootBall.transform.DORotate(new Vector3(0, 0, -360), 4, RotateMode.FastBeyond360);
        startY = Random.Range(100, 200);
        // Ten half-cycles of 0.35 s bob the ball toward y 150 and back for 3.5 s.
        aFootBall.transform.DOMoveY(150, 0.35f).SetLoops(10,LoopType.Yoyo);
        // FlyEnd is timed to match the 3-second horizontal crossing.
        Invoke("FlyEnd",3);
    }

    public void FlyEnd()
    {
        // This clears the flag and the mask but leaves the ball visible and its collider enabled.
        hasFootBall = false;
        CloseMask();

    }

    public void ShowMask()
    {
        mask.SetActive(true);
    }

    public void CloseMask()
    {
        mask.SetActive(false);
    }

    public void HideFootBall()
    {
        aFootBall.SetActive(false);
    }
}
