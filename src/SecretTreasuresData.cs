/*
 * Singleton created on first access; Init has an empty body, so the first access only creates the
 * object.
 */
using UnityEngine;

public class SecretTreasuresData
{
    private static SecretTreasuresData _instance;
    public static SecretTreasuresData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SecretTreasuresData();
                _instance.Init();
            }

            return _instance;
        }
    }

    void Init()
    {

    }


}
