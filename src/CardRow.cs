/// <summary>
/// Row of a card in its reel.
/// </summary>
public enum CardRow
{
    Row0,
    Row1,
    Row2,
    Row3
}
