using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene 1: loads the scene GameManager asks for (3 lobby, 4 game).
/// </summary>
public class SceneLoader : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(GameManager.instance.curPlayLevel);
    }
}
