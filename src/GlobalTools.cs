/*
 * Each Awake overwrites the static Instance field, so the most recently awakened component is the
 * one exposed.
 */
using UnityEngine;

public class GlobalTools : MonoBehaviour
{
    public static GlobalTools Instance;

    public GlobalTools()
    {

    }

    void Awake()
    {
        Instance = this;
    }

    void Init()
    {
        DontDestroyOnLoad(gameObject);
    }
}
