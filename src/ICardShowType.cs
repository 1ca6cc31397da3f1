/// <summary>
/// Optional hook a card may carry to show its type.
/// </summary>
public interface ICardShowType
{
    void CardShowType();
}
