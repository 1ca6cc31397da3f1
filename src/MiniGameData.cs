/*
 * Singleton created on first access; Init and StartBonusGame have empty bodies, so calling them
 * has no effect.
 */
using UnityEngine;

public class MiniGameData
{
    private static MiniGameData _instance;
    public static MiniGameData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MiniGameData();
                _instance.Init();
            }

            return _instance;
        }
    }
    public MiniGameData()
    {
    }

    void Init()
    {

    }

    public void StartBonusGame(float credits)
    {

    }
}
