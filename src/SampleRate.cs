/// <summary>
/// Number of spectrum samples read by AudioSpectrue.
/// </summary>
public enum SampleRate
{
    S64 = 64
}
