/*
 * Holds one named bonus: credit, diamond and experience amounts, each with a separate VIP value,
 * plus extra float bonuses keyed by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABonus
{
    public string bonusName = string.Empty;
    public float creditBonus;
    public float vipCreditBonus;
    public int diamondsBonus;
    public int vipDiamondsBonus;
    public float expBonus;
    public float vipExpBonus;

    public Dictionary<string, float> otherBonus = new Dictionary<string, float>();
}
