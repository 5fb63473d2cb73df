public class ScrollModel : Creator
{
	public int m_RequireFragment;
}
