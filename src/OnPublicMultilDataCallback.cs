/// <summary>
/// Hands several values back to the screen that asked.
/// </summary>
public delegate void OnPublicMultilDataCallback(params object[] data);
