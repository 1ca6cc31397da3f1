/*
 * Extends templates that Prefabs.Register has already created through View, adding the named
 * children and list entries their view code looks up, then registers two blank effect templates.
 * Prefabs.Register calls this after its View calls, so each template loaded here already exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mini-game, debug and effect templates: what their code finds by name or in lists.
/// </summary>
public static class ExtraViews
{
    public static void Register()
    {
        var box = Resources.Load<BoxBonusView>(BoxBonusView.viewPath);
        box.chooseItems = new Transform[9];
        for (int i = 0; i < box.chooseItems.Length; i++)
        {
            box.chooseItems[i] = Templates.Child(box, "box" + i).transform;
            // Lays the nine boxes out as a 3 x 3 grid 200 apart, left to right then top to bottom:
            // box5 gets x = 2*200-200 = 200 and y = 200-1*200 = 0.
            box.chooseItems[i].localPosition = new Vector3(i % 3 * 200 - 200, 200 - i / 3 * 200, 0);
        }

        var wheel = Resources.Load<BonusGame_JackpotTurnTable>(BonusGame_JackpotTurnTable.viewPath);
        Templates.Child(wheel.turntableTrans, "spinPart1");
        Templates.Child(wheel.turntableTrans, "spinPart2");
        Templates.Child(wheel, "spinPart");
        foreach (var value in new[] { 2, 5, 3, 10, 4, 20, 6, 50 })
        {
            Templates.Child<Text>(wheel.resultsTrans, "slot" + value).text = value.ToString();
        }

        var apples = Resources.Load<BonusGame_ChooseApple>(BonusGame_ChooseApple.viewPath);
        apples.allBets.AddRange(new[] { 2f, 3f, 5f });
        for (int i = 0; i < 3; i++)
        {
            Templates.Child<Button>(apples, "apple" + i);
        }

        Templates.Blank(ResourcesMansger.effectPath + EffectConst.StarTraiPart);
        Templates.Blank(ResourcesMansger.effectPath + EffectConst.StarExplandPart);
    }
}
