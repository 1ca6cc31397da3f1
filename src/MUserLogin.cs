/*
 * Lazily creates one shared instance on the first read of Instance and runs Init right after
 * construction; Init has an empty body.
 */
using UnityEngine;

public class MUserLogin
{
    private static MUserLogin _instance;

    public MUserLogin()
	{

	}

    public static MUserLogin Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MUserLogin();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init()
    {

    }
}
