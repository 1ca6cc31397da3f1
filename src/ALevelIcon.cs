using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level's icon in the lobby (on a Button): an unlocked icon opens its level, a locked one shows
/// its lock and does nothing. The unlocked flag is saved per level.
/// </summary>
public class ALevelIcon : MonoBehaviour
{
    public int levelIndex = 1;
    /// <summary>
    /// The level exists in the game (the lobby ball only unlocks these).
    /// </summary>
    public bool isInGame = true;
    public GameObject lockLogo;
    /// <summary>
    /// Unlocked before any save says otherwise.
    /// </summary>
    public bool unlockedAtStart = true;

    private SBool isUnlocked;

    void Awake()
    {
        isUnlocked = new SBool("ALevelIcon_Unlocked_" + levelIndex, unlockedAtStart);
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClickIcon);
        lockLogo.SetActive(!isUnlocked.data);
    }

    void ClickIcon()
    {
        if (!isUnlocked.data)
        {
            return;
        }
        Sound.instances.PlayEffect("button");
        GameManager.instance.LoadLevel(levelIndex);
    }

    /// <summary>
    /// Inside the lobby camera's view.
    /// </summary>
    public bool IsInView()
    {
        Vector3 pos = LobbyView.instance.cam.WorldToScreenPoint(transform.position);
        return pos.x >= 0 && pos.x <= Screen.width && pos.y >= 0 && pos.y <= Screen.height;
    }

    /// <summary>
    /// Saves the level as unlocked; the lock's own animation hides it.
    /// </summary>
    public void UnLockThisLevel()
    {
        isUnlocked.data = true;
    }
}
