/// <summary>
/// Messenger listener without an argument.
/// </summary>
public delegate void Callback();

/// <summary>
/// Messenger listener with one argument.
/// </summary>
public delegate void Callback<T>(T arg1);
