/// <summary>
/// Layer above TopUI (credits popups, net time).
/// </summary>
public class TopestUI : AUILayer
{
    public static TopestUI instance;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }
}
