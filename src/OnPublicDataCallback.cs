/// <summary>
/// Hands one value back to the screen that asked (a tapped cell's data, a picked hero ...).
/// </summary>
public delegate void OnPublicDataCallback(object data);
