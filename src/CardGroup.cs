/// <summary>
/// Reel column of a card.
/// </summary>
public enum CardGroup
{
    Group0,
    Group1,
    Group2,
    Group3,
    Group4,
    Group5,
    Group6,
    Group7
}
