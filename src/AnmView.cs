/// <summary>
/// Layer of the win and free spin animations.
/// </summary>
public class AnmView : AUILayer
{
    public static AnmView instance;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }
}
