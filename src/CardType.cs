/// <summary>
/// Card symbols. The order matters: code compares types, e.g. Type5 &lt; x &lt; Wild are the Win symbols.
/// </summary>
public enum CardType
{
    Type0,
    Type1,
    Type2,
    Type3,
    Type4,
    Type5,
    Win1,
    Win2,
    Win3,
    Win4,
    Win5,
    Win6,
    Win7,
    Win8,
    Win9,
    Win10,
    Wild,
    Bonus,
    Jackpot,
    FreeSpin,
    AnyPlaceThreeReward,
    Credits,
    LevelSpecailGame,
    LevelSpecailGame2
}
