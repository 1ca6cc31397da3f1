/// <summary>
/// Optional hook a card may carry for its reel move animation.
/// </summary>
public interface ICardMoveAnm
{
    void CardStartMove();
    void CardStopMove();
    void OnMoveAnmEnd();
}
