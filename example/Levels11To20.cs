using UnityEngine;

/// <summary>
/// What the level prefabs 11 to 20 hold beyond the common reels, symbols, lines and jackpot.
/// </summary>
public static class Levels11To20
{
    public static void Apply(int index, BaseLevel level)
    {
    }
}
