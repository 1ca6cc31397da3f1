/*
 * Shows this button when a round ends with a mega bet result and hides it when a round starts.
 * Clicking it opens the lucky cards view and starts that game with the round's win credits. Awake
 * needs BaseLevel.instance set already.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MegaBetButton : MonoBehaviour
{
    public static MegaBetButton instance;
    private void Awake() {
        instance = this;
        BaseLevel.instance.AddStepListen(LevelSteps.ARoundEnd, ()=>{
            if(BaseLevel.instance.aRoundReuslt.hasMegaBet){
                Show();
            }
        });
        BaseLevel.instance.AddStepListen(LevelSteps.ARoundStart, ()=>{
            Close();
        });
    }
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClickButton);
        // Starts hidden until a round-end event calls Show.
        Close();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void ClickButton(){
        LuckyCards.ShowView();
        // ShowView runs first so the view is open before the game starts.
        LuckyCards.instance.StartGame(BaseLevel.instance.aRoundWinCredits);
    }
    void Show(){
        gameObject.SetActive(true);
    }
    void Close(){
        gameObject.SetActive(false);
    }
}
