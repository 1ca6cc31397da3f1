/*
 * A chooser for an earned bonus, with two bobbing buttons. ShowView loads it and stores
 * bonusCount. The quick option forwards that count, the current bet and BaseLevel's BonusGameEnd
 * callback to QuickBonus_BaoXiang.Show. The classic option calls BonusGameEnd directly. Either
 * choice first closes the mask and destroys this view.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameChooseView : MonoBehaviour
{

    public static MiniGameChooseView Instance;

    private const string viewPath = "MiniGameChooseView/MiniGameChooseView";
    public GameObject quickGameObject;
    public GameObject classicalGameObject;

    public Button quickBonusGameButton;
    public Button classicalBonusGameButton;
    
    public int bonusCount;
    // Use this for initialization
    void Start ()
	{
	    quickBonusGameButton.onClick.AddListener(ChooseQuickBonusGame);
	    classicalBonusGameButton.onClick.AddListener(ChooseClassicalBonusGame);
	    // Each icon bobs 25 units up and back once a second, forever (-1 loops), until the view is
	    // destroyed.
	    quickGameObject.transform.DOMoveY(quickGameObject.transform.position.y + 25,1).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);
        classicalGameObject.transform.DOMoveY(classicalGameObject.transform.position.y + 25,1).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);
	    
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 打开这个界面并且记录当前选择小游戏的次数
    /// </summary>
    /// <param name="bonusCount"></param>
    public static void ShowView(int bonusCount)
    {
        MiniGameView.instance.LoadMiniGame<MiniGameChooseView>(viewPath,AUILayer.defMaskAlpha).bonusCount = bonusCount;
    }

    public void ChooseQuickBonusGame()
    {
        CloseView();
        QuickBonus_BaoXiang.Show(GameData.Instance.GetCurBet(),bonusCount,BaseLevel.instance.BonusGameEnd);
    }

    public void ChooseClassicalBonusGame()
    {
        CloseView();
        BaseLevel.instance.BonusGameEnd();
    }

    public void CloseView()
    {
        MiniGameView.instance.CloseMask(0,null);
        // CloseView runs before the next game opens, so the chooser's mask and object are gone
        // before the new view appears.
        Destroy(gameObject);
    }


}
