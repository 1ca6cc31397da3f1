// Stand-in for the multiplayer room service: there is no room server here.
using UnityEngine;

public class MutiPlayRoom
{
    public void QuickStartGame()
    {
        Debug.Log("Quick start: no room service is there");
    }
}
