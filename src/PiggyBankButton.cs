/*
 * Opens the piggy bank view on click. It shows a dot while saved credits equal the maximum save,
 * checking once in Start and again each time total coins change.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiggyBankButton : MonoBehaviour
{
    public GameObject piggyBankDot;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PiggyBankView.ShowView);
        Messenger.AddListener("GameData_TotalCoinsChanged_Message", Check);
        Check();
    }


    void Update()
    {

    }

    void Check()
    {
        if (PiggyBankData.Instance.GetMaxSave() == PiggyBankData.Instance.savedCredits.data)
        {
            piggyBankDot.SetActive(true);
        }
        else
        {
            piggyBankDot.SetActive(false);
        }
    }
}
