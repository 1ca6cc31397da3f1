/// <summary>
/// One VIP level: the points it needs and its bonuses. Multipliers are 1 and maxBetIdAdd 0 for no
/// bonus.
/// </summary>
public class AVipInfo
{
    public int level;
    public int needPoints;
    /// <summary>
    /// Multiplier of the experience won.
    /// </summary>
    public float expBet = 1;
    /// <summary>
    /// Bet ids added above the level's highest bet.
    /// </summary>
    public int maxBetIdAdd;
    /// <summary>
    /// Multiplier of the coins of a shop purchase.
    /// </summary>
    public float coinsPurchaseBet = 1;
    /// <summary>
    /// Multiplier of the ad reward (the part above 1 is the VIP bonus).
    /// </summary>
    public float watchAdBonus = 1;
    public float dailyBonusBet = 1;
    public float hourBonusBet = 1;

    public AVipInfo()
    {
    }
}
