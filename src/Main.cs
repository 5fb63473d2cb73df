/// <summary>
/// The host's part: hands over to the engine's player, which opens the first scene of
/// Resources/scenes.txt.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		UnityEngine.Player.Run(args);
	}
}
