/*
 * Defines a static ShowView and a CloseView, both with empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using CYBEREL.Game;

public class HourBigBonusView : MonoBehaviour
{
    public static void ShowView()
    {
    }

    public void CloseView()
    {
    }
}
