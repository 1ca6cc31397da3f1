using UnityEngine;

/// <summary>
/// The lobby reward views' templates: what their code finds by name or in lists.
/// </summary>
public static class LobbyRewardViews
{
    public static void Register()
    {
    }
}
