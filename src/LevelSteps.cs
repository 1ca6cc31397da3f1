/// <summary>
/// Steps of a round in a level, in the order BaseLevel runs them. Each step is broadcast as
/// "LevelSteps_" plus its name.
/// </summary>
public enum LevelSteps
{
    None,
    ARoundStart,
    ARoundStartSuccess,
    ASpinStart,
    SetSpinResult,
    StartPlaySpinAnm,
    SpinAnmPlayEnd,
    CheckSpinResult,
    PlaySpinWinAnm,
    SpinWinAnmPlayEnd,
    StartBonusGame,
    BonusGameEnd,
    StartJackpotGame,
    JackpotGameEnd,
    StartCombo,
    ComboEnd,
    ASpinEnd,
    StartFreeSpin,
    FreeSpinComb,
    FristFreeSpin,
    AFreeSpinStart,
    FreeSpinEnd,
    PlayRoundWinAnm,
    RoundWinAnmPlayEnd,
    ARoundEnd
}
