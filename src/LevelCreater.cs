/*
 * On Start, loads the level prefab numbered by GameManager.needLoadLevel, then the in-game UI,
 * keeping that number in curScene.
 */
using UnityEngine;
/// <summary>
/// 创建
/// </summary>
public class LevelCreater : MonoBehaviour
{
    public static LevelCreater instance;

    public int curScene = 1;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        CreatALevel();
    }
    private void CreatALevel()
    {
        curScene = GameManager.instance.needLoadLevel;
        LoadPrefab.LoadLevel(curScene);
        LoadPrefab.LoadGameObject("Modules/InGameUI/InGameUI");
    }
}
