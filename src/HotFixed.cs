/*
 * Lazily created singleton: the first read of Instance builds the object and runs its empty Init,
 * and later reads return that same object.
 */
using UnityEngine;

public class HotFixed
{
    private static HotFixed _instance;
    public static HotFixed Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new HotFixed();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init()
    {

    }
}
