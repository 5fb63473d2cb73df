// Stand-in for Unity IAP (namespace UnityEngine.Purchasing). The game names the namespace in a
// `using` line only and buys nothing through it, so nothing is paid; the one type here only makes
// the namespace exist in the engine library (an empty namespace does not reach another assembly).
namespace UnityEngine.Purchasing
{
	internal static class PurchasingStandIn { }
}
