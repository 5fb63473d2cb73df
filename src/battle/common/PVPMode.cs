namespace battle.common
{
	/// <summary>
	/// A battle between two players' line-ups, played as DefaultMode plays it.
	/// </summary>
	public class PVPMode : DefaultMode
	{
		public PVPMode()
		{
		}
	}
}
