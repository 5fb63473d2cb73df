/// <summary>
/// The shared identity of the things a player can hold or be given: what it is (id, resKey,
/// name, desc) and which kind it is (creatorType).
/// </summary>
public class Creator : AModel
{
	public int id;

	public int resKey;

	public string name;

	public string desc;

	public int creatorType;

	// The kind of material it is, -1 for a thing that is no material.
	public int typeMaterial = -1;
}
