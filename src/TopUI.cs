/// <summary>
/// Layer of the popup views.
/// </summary>
public class TopUI : AUILayer
{
    public static TopUI instance;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }
}
