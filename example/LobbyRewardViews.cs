using UnityEngine;

/// <summary>
/// The lobby reward views' templates: what their code finds by name or in lists.
/// </summary>
public static class LobbyRewardViews
{
    public static void Register()
    {
        // The daily bonus finds its day buttons as btns/1..btns/7.
        var daily = Resources.Load<DailyBonusView>(DailyBonusView.viewPath);
        var days = Templates.Child(daily, "btns");
        for (int i = 1; i <= 7; i++)
        {
            Templates.Child(days.transform, i.ToString()).transform.localPosition = new Vector3(-300 + i * 75, 0, 0);
        }
    }
}
