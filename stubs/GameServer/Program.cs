// Stand-in for the game's server: a plain program that the server-link issue fills (it will answer
// the game's requests from a world file). For now it only starts and ends.
namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			System.Console.WriteLine("GameServer stand-in: no requests are answered yet.");
			return 0;
		}
	}
}
