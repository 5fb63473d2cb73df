/*
 * Holds the item awards that make up one achievement award.
 */
using System.Collections.Generic;

public class AchievementAward
{
	public List<AchievementAwardItem> listAwardItem = new List<AchievementAwardItem>();
}
