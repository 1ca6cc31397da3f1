/// <summary>
/// Layer of the mini games.
/// </summary>
public class MiniGameView : AUILayer
{
    public static MiniGameView instance;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }
}
