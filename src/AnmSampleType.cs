/// <summary>
/// How AudioSpectrue turns spectrum samples into bar values.
/// </summary>
public enum AnmSampleType
{
    Average,
    Random
}
