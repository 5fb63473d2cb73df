// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity). The game names the namespace
// in `using` lines only and calls nothing from it, so there is nothing to sign in to; the one
// type here only makes the namespace exist in the engine library (an empty namespace does not
// reach another assembly).
namespace Facebook.Unity
{
	internal static class FacebookStandIn { }
}
