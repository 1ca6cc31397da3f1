/*
 * Loads its view through LoadPrefab into the static instance, passing an empty path.
 */
using UnityEngine;

public class BonusAnmView : MonoBehaviour
{

    public static BonusAnmView instance;

    private const string viewPath = "";

    public static void ShowView()
    {
        LoadPrefab.LoadView<BonusAnmView>(string.Empty, ref instance);
    }
}
