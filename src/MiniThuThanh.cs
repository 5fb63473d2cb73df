/*
 * Tower mini-game cache. Free counts and fees start at -1, and three-slot arrays hold timeDef,
 * silverDef and finishGoldDef values.
 */
using System;
using System.Collections.Generic;
using pbdson;

public class MiniThuThanh : MiniGame
{
	public Tower conquestList;

	public CommonVector phanthuong;

	public int countDefFree = -1;

	public int countAtkFree = -1;

	public int feeDef = -1;

	public int feeAtk = -1;

	public int[] timeDef = new int[3];

	public int[] silverDef = new int[3];

	public int[] finishGoldDef = new int[3];

	public DateTime lastTimeDef = DateTime.Now;

	public List<Tower> protectList = new List<Tower>();
}
