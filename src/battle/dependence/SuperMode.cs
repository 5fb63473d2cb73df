/*
 * Base type whose only state is a protected teamWin integer.
 */
namespace battle.dependence
{
    public class SuperMode
    {
        protected int teamWin;

        public SuperMode()
        {
        }
    }
}
