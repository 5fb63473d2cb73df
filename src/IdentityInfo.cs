/// <summary>
/// One appraisal entry of a piece of equipment: the bonus it gives (mIdentityType: 1 armour
/// break, 2 true damage, 3 immunity, 4 to 10 the common stats; 0 not appraised) and how much
/// (mPoint).
/// </summary>
public class IdentityInfo
{
	public int mIdentityType;

	public int mPoint;
}
