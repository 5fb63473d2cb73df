/// <summary>
/// What kind of build this client is: one sent to a store's review (submitApple), or one handed
/// out directly (isTaiTrucTiep). This build is neither.
/// </summary>
public class ClientInfo
{
	public static bool submitApple = false;

	public static bool isTaiTrucTiep = false;
}
