/*
 * Persistent component that keeps its GameObject across scene loads and calls Messenger.Cleanup
 * when it is destroyed.
 */
using UnityEngine;


public sealed class MessengerHelper : MonoBehaviour
{

    //Awake()中通过：DontDestroyOnLoad()将当前物体设置为无法关闭的游戏物体，当场景切换的时候它将保留下来。

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }


    public void OnDisable()
    {
    }

    public void OnDestroy()
    {
        Messenger.Cleanup();
    }
}
