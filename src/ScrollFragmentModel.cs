public class ScrollFragmentModel : Creator
{
}
