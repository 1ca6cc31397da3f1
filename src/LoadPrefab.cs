using UnityEngine;
using System;

public class LoadPrefab
{

    /// <summary>
    /// 加载GameObject 对象到Resources
    /// </summary>
    /// <param name="path">Path.</param>
    ///
    public static void LoadGameObject(string path)
    {
        // The 'as' cast gives null when the path is missing or is not a GameObject, and
        // Instantiate then throws.
        GameObject obj = Resources.Load(path) as GameObject;
        UnityEngine.Object.Instantiate(obj);
    }


    /// <summary>
    /// 加载界面
    /// </summary>
    /// <param name="path">Path 路径名称 加载Resources下的路径</param>
    /// <param name="obj">Object  对象名称</param>
    /// <typeparam name="T">
    /// T必须是UnityEngine.Object的一个子类
    /// </typeparam>
    public static void LoadView<T>(string path, ref T obj) where T : MonoBehaviour
    {
        T resourceObj = Resources.Load<T>(path);
        obj = GameObject.Instantiate(resourceObj);
    }


    /// <summary>
    /// 加载level.
    /// </summary>
    public static void LoadLevel(int sceneIndex)
    {
        // For sceneIndex 3 the path is "Level/Level3/Level3", a prefab under Resources, not a
        // scene.
        string levelPath = "Level/Level" + sceneIndex.ToString() + "/Level" + sceneIndex.ToString();
        GameObject obj = Resources.Load(levelPath) as GameObject;
        UnityEngine.Object.Instantiate(obj);
    }

}
