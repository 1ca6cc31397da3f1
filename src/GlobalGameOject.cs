/*
 * Provides a lazily created singleton component that is built on a new GameObject the first time
 * Instance is read without one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalGameOject : MonoBehaviour
{
    private static GlobalGameOject _instance;
    public static GlobalGameOject Instance
    {
        get
        {

            // Unity's overloaded null check also reports a destroyed component as null, so a
            // replacement is created then.
            if (_instance == null)
            {
                _instance = new GameObject("GlobalGameObject").AddComponent<GlobalGameOject>();
            }
            return _instance;
        }
    }

    void Awake()
    {
    }
}
