/*
 * Serializable pair of strings, key and value, both starting empty rather than null.
 */
using System;

/// <summary>
/// 标签
/// </summary>
[Serializable]
public class ATag
{
    public ATag() { }

    public string key = string.Empty;
    public string value = string.Empty;
}
