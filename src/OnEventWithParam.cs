/// <summary>
/// A delegate type for callbacks that take one bool and return nothing.
/// </summary>
public delegate void OnEventWithParam(bool value);
