// Stand-in for Unity's social platform API (namespace UnityEngine.SocialPlatforms). The game names
// the namespace in a `using` line only and calls nothing from it, so no one is signed in; the one
// type here only makes the namespace exist in the engine library (an empty namespace does not
// reach another assembly).
namespace UnityEngine.SocialPlatforms
{
	internal static class SocialStandIn { }
}
