using UnityEngine;

/// <summary>
/// What the level prefabs 1 to 10 hold beyond the common reels, symbols, lines and jackpot.
/// </summary>
public static class Levels1To10
{
    public static void Apply(int index, BaseLevel level)
    {
    }
}
