/*
 * Persistent singleton that initializes remote config and game data on startup. Each of its scene
 * changes loads scene 1 and records a value in loadScene: 3 after startup and for LoadLobby, 4 for
 * LoadLevel. curPlayLevel exposes that value, and needLoadLevel holds the requested level number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Class:GameManager
/// </summary>
public class GameManager : MonoBehaviour
{

    public static GameManager instance;
    [HideInInspector]
    public int needLoadLevel = 1;
    [HideInInspector]
    private int loadScene = 2;
    public int curPlayLevel { get { return loadScene; } }

    //screen Sleep
    public float myScreenSleepTime;
    public float screenSleepTime;

    void Awake()
    {
        instance = this;
        // Kept across the LoadScene calls below so instance and loadScene survive scene changes.
        DontDestroyOnLoad(this.gameObject);
        InitGame();
    }

    // Use this for initialization
    void Start () {
      }
	
	// Update is called once per frame
	void Update () {
        // Every screenSleepTime seconds keeps the screen from sleeping again.
        myScreenSleepTime -= Time.deltaTime;
        if (myScreenSleepTime < 0)
        {
            myScreenSleepTime = screenSleepTime;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }

    #region APP Functions
    void InitGame()
    {
        UnityRemoteConfig.Instance.Init();
        GameData.Instance.ToString();
        InitOver();
    }

    void InitOver()
    {
        loadScene = 3;
        SceneManager.LoadScene(1);
    }

    public void LoadLevel(int level)
    {

        needLoadLevel = level;
        loadScene = 4;
        SceneManager.LoadScene(1);
    }

    public void LoadLobby()
    {
        loadScene = 3;
        SceneManager.LoadScene(1);
    }
    #endregion

}
