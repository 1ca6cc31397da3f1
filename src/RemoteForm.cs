/*
 * Lazily created singleton: the first read of Instance builds the object and runs its empty Init,
 * and later reads return the same object.
 */
using UnityEngine;

public class RemoteForm
{
    private static RemoteForm _instance;
    public static RemoteForm Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RemoteForm();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init()
    {

    }
}
