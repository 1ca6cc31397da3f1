/*
 * Shows progress toward the next level as a percentage text and a fill bar, both animated over one
 * second. It refreshes at Start and whenever the experience-changed message arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ExpView : MonoBehaviour
{
    public Text expText;
    public Image expBar;
    private AnmTextUI anmText;
    private AnmImgFillAmount expBar1Anm;

    private float oldExp;
    private float curExp;

    private float oldExpRate;
    private float curExpRate;

    // Use this for initialization
    void Awake()
    {
        // Components are fetched in Awake so they exist before Start's first OnExpChanged.
        anmText = expText.GetComponent<AnmTextUI>();
        expBar1Anm = expBar.GetComponent<AnmImgFillAmount>();
        AddListeners();
    }

    void Start()
    {
        OnExpChanged();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GameData_CurExpChanged_Message", OnExpChanged);
    }


    #region Event Methods

    void AddListeners()
    {
        Messenger.AddListener("GameData_CurExpChanged_Message", OnExpChanged);
    }

    void OnExpChanged()
    {
        oldExpRate = curExpRate;
        // Example: 50 exp of 200 needed gives 0.25, so the text rolls from the old percentage to
        // 25 and the bar fills to 0.25.
        curExpRate = GameData.Instance.curExp.data / GameData.Instance.GetCurLevelUpNeedExp();
        anmText.DoDeltaChange(curExpRate*100, oldExpRate*100, 1f);
        expBar1Anm.PlayAnm(curExpRate,1f,0);
    }
    #endregion
}
