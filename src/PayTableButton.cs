/*
 * Opens the paytable view when the Button on the same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PayTableButton : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PayTableView.ShowView);
    }

    void Update()
    {

    }
}
