using UnityEngine;

/// <summary>
/// The mini-game, debug and effect templates: what their code finds by name or in lists.
/// </summary>
public static class ExtraViews
{
    public static void Register()
    {
    }
}
