using UnityEngine;

/// <summary>
/// The in-game views' templates: what their code finds by name or in lists.
/// </summary>
public static class InGameViews
{
    public static void Register()
    {
    }
}
