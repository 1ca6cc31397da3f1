/*
 * Bet selector panel that keeps the shown bet and button states in step with GameData. Init
 * subscribes to the bet-id change message, the lock and unlock messages, level-up and the level's
 * None step, and OnDestroy removes the same five, so the two lists must stay matched. Bet changes
 * go through GameData and come back as the change message to OnBetChanged. A max-bet choice is
 * remembered so that auto spin can raise the bet again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BetView : MonoBehaviour
{
    public Text betText;

    public Button addBetButton;
    public Button subBetButton;
    public Button maxBetButton;

    public GameObject maxBetLogo;
    public GameObject maxBetPart;

    public GameObject betLockLogo;

    //bet锁定状态
    private bool isLocked;

    //是否保持最大押注
    private bool isKepMaxBet;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnDestroy()
    {
        Messenger.RemoveListener(GameData.Instance.curBetId.GetKey() + "Changed", OnBetChanged);
        Messenger.RemoveListener("BetLock", LockTheBet);
        Messenger.RemoveListener("BetUnlock", UnLockTheBet);
        Messenger.RemoveListener("GameData_LevelUp_Message", OnLevelUp);
        BaseLevel.instance.RemoveStepListen(LevelSteps.None, AroundNone);
    }

    void Init()
    {
        Messenger.AddListener(GameData.Instance.curBetId.GetKey() + "Changed", OnBetChanged);

        //步骤
        Messenger.AddListener("BetLock", LockTheBet);
        Messenger.AddListener("BetUnlock", UnLockTheBet);

		BaseLevel.instance.AddStepListen(LevelSteps.None, AroundNone);

        Messenger.AddListener("GameData_LevelUp_Message",OnLevelUp);

        addBetButton.onClick.AddListener(AddBet);
        subBetButton.onClick.AddListener(SubBet);
        maxBetButton.onClick.AddListener(MaxBet);

        // Called once directly so the text and button states are right before any change message
        // arrives.
        OnBetChanged();
    }

    /// <summary>
    /// 等级提升检查maxbet
    /// </summary>
    private void OnLevelUp()
    {
        // A level-up can raise the max bet id, so a bet that was max may no longer be; this
        // re-enables the add button and hides the max logo.
        if (GameData.Instance.curBetId.data != GameData.Instance.GetCurMaxBetId())
        {
            addBetButton.interactable = true;
            maxBetLogo.gameObject.SetActive(false);
        }
    }

    //转动结束
    private void AroundNone()
    {
        // Raises the bet again only while the player chose max, auto spin is on and the max id has
        // moved, for example after a level-up during auto spin.
        if (isKepMaxBet == true && UISpin.instance.autoSpinToggle.isOn == true
            && GameData.Instance.curBetId.data != GameData.Instance.GetCurMaxBetId())
        {
            MaxBet();
        }
    }

   
    //锁定bet
    public void LockTheBet()
    {
        isLocked = true;
        betLockLogo.gameObject.SetActive(isLocked);
    }

    /// <summary>
    /// 解除bet锁定
    /// </summary>
    public void UnLockTheBet()
    {
        isLocked = false;
        betLockLogo.gameObject.SetActive(isLocked);
    }

    /// <summary>
    /// 增加bet
    /// </summary>
    private void AddBet()
    {
        // Spins are checked before the lock, so no lock animation plays while reels are turning.
        if (BaseLevel.instance.isSpining || BaseLevel.instance.isFreeSpining)
            return;

        //判断是否能否修改bet
        if (isLocked)
        {
            //提示表现
            PlayLockAnm();
            return;
        }

        Sound.instances.PlayEffect("button_rate_up");

        GameData.Instance.AddBetId();
    }

    /// <summary>
    /// 减少bet
    /// </summary>
    private void SubBet()
    {
        if (BaseLevel.instance.isSpining || BaseLevel.instance.isFreeSpining)
            return;

        if (isLocked)
        {
            PlayLockAnm();
            return;
        }

        Sound.instances.PlayEffect("button_rate_down");

        GameData.Instance.SubBetId();

        // Lowering the bet clears the keep-max choice; AddBet leaves it unchanged.
        isKepMaxBet = false;
    }

    /// <summary>
    /// 设置maxbet
    /// </summary>
    private void MaxBet()
    {
        if (BaseLevel.instance.isSpining || BaseLevel.instance.isFreeSpining)
            return;

        if (isLocked)
        {
            PlayLockAnm();
            return;
        }

        GameData.Instance.SetMaxBet();

        isKepMaxBet = true;
    }

    private void PlayLockAnm()
    {
        // Stops running tweens and resets the scale before toggling the object off and on, which
        // restarts whatever plays on enable.
        betLockLogo.transform.DOKill();
        betLockLogo.transform.localScale = Vector3.one;
        betLockLogo.SetActive(false);
        betLockLogo.SetActive(true);
    }

    /// <summary>
    /// bet变化
    /// </summary>
    private void OnBetChanged()
    {
        betText.text = GameData.Instance.GetCurBet().ToKilo();

        CheckMaxBet();
    }
    private void CheckMaxBet()
    {
        if (GameData.Instance.curBetId.data == GameData.Instance.GetCurMaxBetId())
        {
            // Toggling off then on replays the max-bet effect on every change that lands on max.
            maxBetPart.SetActive(false);
            maxBetPart.SetActive(true);
            maxBetLogo.gameObject.SetActive(true);
            Sound.instances.PlayEffect("global_max_bet");

            addBetButton.interactable = false;
        }
        else
        {
            addBetButton.interactable = true;
            maxBetLogo.gameObject.SetActive(false);
        }

        // Bet id 1 is treated as the lowest bet, so the sub button is disabled there.
        if (GameData.Instance.curBetId.data == 1)
        {
            subBetButton.interactable = false;
        }
        else
        {
            subBetButton.interactable = true;
        }
    }
}
