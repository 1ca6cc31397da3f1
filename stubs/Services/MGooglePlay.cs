// Stand-in for the Google Play Games leaderboard: no sign-in or server here; it keeps the posted
// score and prints the board.
using UnityEngine;

public class MGooglePlay
{
    private static MGooglePlay instance;

    public static MGooglePlay Instance
    {
        get
        {
            if (instance == null) instance = new MGooglePlay();
            return instance;
        }
    }

    public float postedCoins;

    public void PostCoins(float coins)
    {
        postedCoins = coins;
    }

    public void ShowLeader()
    {
        Debug.Log("Leaderboard: 1. you " + postedCoins);
    }
}
