/*
 * Shows one jackpot pool's amount as animated text; each UpdateItemView call reads the pool for
 * myJackpotCount and rolls the text from the previously shown amount to the new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AJackpotItemView : MonoBehaviour {

    public AnmTextUI myTextAnm;
    private float oldJackpotValue;
    private float jackpotValue;

    public int myJackpotCount = 3;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
    }

    public void UpdateItemView()
    {
        jackpotValue = JackpotData.Instance.GetJackpot(myJackpotCount);
        
        // oldJackpotValue starts at 0, so the first update rolls up from zero over half a second.
        myTextAnm.DoDeltaChange(jackpotValue, oldJackpotValue, 0.5f);
        oldJackpotValue = jackpotValue;
    }
}
