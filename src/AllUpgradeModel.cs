/*
 * Groups upgrade entries into eight lists, one for each stat named by the fields: attack, defence,
 * HP, crit, flee, accuracy, block and anger. Each list starts empty, never null.
 */
using System.Collections.Generic;

public class AllUpgradeModel
{
	public List<ItemUpgradeModel> listAtk = new List<ItemUpgradeModel>();

	public List<ItemUpgradeModel> listDef = new List<ItemUpgradeModel>();

	public List<ItemUpgradeModel> listHp = new List<ItemUpgradeModel>();

	public List<ItemUpgradeModel> listCrit = new List<ItemUpgradeModel>();

	public List<ItemUpgradeModel> listFlee = new List<ItemUpgradeModel>();

	public List<ItemUpgradeModel> listAccurate = new List<ItemUpgradeModel>();

	public List<ItemUpgradeModel> listBlock = new List<ItemUpgradeModel>();

	public List<ItemUpgradeModel> listAnger = new List<ItemUpgradeModel>();
}
