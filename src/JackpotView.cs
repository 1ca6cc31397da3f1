/*
 * Jackpot panel in a level. It refreshes its child AJackpotItemViews when the bet changes and when
 * a round starts, and on round start it first adds that bet's share to every pool. The close
 * button toggles the panel, moving the body up 100 units to hide and back down to show, with the
 * button turned 180 degrees while hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JackpotView : MonoBehaviour
{
    public static JackpotView instance;

    public GameObject body;
    public Button closeButton;

    private bool isHide = false;
    public List<AJackpotItemView> jackpotItemViewList = new List<AJackpotItemView>();

    void Awake()
    {
        instance = this;
        AddListener();
    }

    void AddListener()
    {
        BaseLevel.instance.AddStepListen(LevelSteps.ARoundStartSuccess, ARoundStartSuccess);
        // The message name is the bet value's key followed by "Changed".
        Messenger.AddListener(GameData.Instance.curBetId.GetKey() + "Changed", OnBetChanged);
    }

    void OnBetChanged()
    {
        UpdateJackpotViews();
    }

    // Use this for initialization
    void Start()
    {
        Init();
        closeButton.onClick.AddListener(ClickCloseButton);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ClickCloseButton()
    {
        // isHide flips on every click, so hide and show alternate and the body's offsets cancel
        // out.
        if(isHide)
        {
            isHide = false;
            ShowView();
        }
        else
        {
            isHide = true;
            HideView();
        }
    }

    void ShowView()
    {
        body.transform.position += new Vector3(0, -100, 0);
        closeButton.transform.localEulerAngles = new Vector3(0, 0, 0);
        Sound.instances.PlayEffect("menuOpen");
    }

    void HideView()
    {
        body.transform.position += new Vector3(0, 100, 0);
        closeButton.transform.localEulerAngles = new Vector3(0, 0, 180);
        Sound.instances.PlayEffect("menuClose");
    }

    void Init()
    {
        jackpotItemViewList.Clear();
        // Item views are gathered from children before the first refresh.
        jackpotItemViewList.AddRange(GetComponentsInChildren<AJackpotItemView>());

        JackpotData.Instance.Init();
        UpdateJackpotViews();
    }

    void UpdateJackpotViews()
    {
        foreach(var item in jackpotItemViewList)
        {
            item.UpdateItemView();
        }
    }

    void ARoundStartSuccess()
    {
        // Pools grow before the refresh so the shown amounts include this round's bet.
        JackpotData.Instance.SetAllJackpot(GameData.Instance.GetCurBet());
        UpdateJackpotViews();
    }
}
