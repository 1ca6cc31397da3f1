using UnityEngine;

/// <summary>
/// The store and social views' templates: what their code finds by name or in lists.
/// </summary>
public static class StoreViews
{
    public static void Register()
    {
    }
}
