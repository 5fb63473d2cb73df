/// <summary>
/// Tells the screen that asked that something ended (a tween, a confirm).
/// </summary>
public delegate void OnPublicNoDataCallback();
