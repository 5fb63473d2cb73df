/*
 * Declares an empty model class, with no fields or methods.
 */
namespace weldarel.model
{
	public class CardChargeModel
	{
	}
}
