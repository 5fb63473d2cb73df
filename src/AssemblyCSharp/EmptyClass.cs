/*
 * Declares an empty class that has only a public parameterless constructor.
 */
namespace AssemblyCSharp
{
	public class EmptyClass
	{
		public EmptyClass ()
		{
		}
	}
}
