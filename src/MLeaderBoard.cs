/// <summary>
/// Declares a plain class that has no fields, properties or methods.
/// </summary>
public class MLeaderBoard
{

}
