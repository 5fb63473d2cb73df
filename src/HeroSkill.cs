/// <summary>
/// Plain record of a hero skill's texts: name, description, file, image, data.
/// </summary>
public class HeroSkill
{
	public string name;

	public string desc;

	public string file;

	public string skillImage;

	public string data;
}
