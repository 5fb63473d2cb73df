/*
 * Mini-game data holding item ids and prices in two separate lists.
 */
using System.Collections.Generic;

public class MiniThanhLy : MiniGame
{
	public List<int> listItem = new List<int>();

	public List<int> listPrice = new List<int>();
}
