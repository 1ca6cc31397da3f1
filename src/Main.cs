using UnityEngine;

/// <summary>
/// App entry object of scene 0: test mode and the remote config version.
/// </summary>
public class Main : MonoBehaviour
{
    public static Main instance;

    /// <summary>
    /// Skips mini games and long animations (set by the host's --test-mode).
    /// </summary>
    public bool isTestMode;
    /// <summary>
    /// Set by UnityRemoteConfig when remote settings arrive.
    /// </summary>
    public int remoteVersionUid;
    public string remoteVersionCode = string.Empty;

    /// <summary>
    /// True once remote settings with a version have arrived; until then the shop uses its local
    /// products.
    /// </summary>
    public bool HasNewConfig
    {
        get { return remoteVersionUid > 0; }
    }

    void Awake()
    {
        instance = this;
    }
}
