/*
 * A map's id, name and prefab, with missions in an int-keyed dictionary.
 */
using System.Collections.Generic;

public class MapModel
{
	public int id;

	public string name;

	public string prefab;

	public Dictionary<int, MapMissionModel> dataMission = new Dictionary<int, MapMissionModel>();
}
