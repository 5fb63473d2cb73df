/*
 * Merchant mini-game cache: a wait flag, time text and an item list.
 */
using pbdson;

public class MiniThuongNhan : MiniGame
{
	public bool isWait;

	public string time;

	public ListCommonVector listItem;
}
