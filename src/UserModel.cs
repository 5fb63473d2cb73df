/// <summary>
/// The settings below come from db_config (GXMLParser.parseConfig).
/// </summary>
public class UserModel
{
	public static float baseExpHero;

	public static float percentExpHero;

	public static int theme;

	public static int maxVip;

	public static int battleBG;
}
