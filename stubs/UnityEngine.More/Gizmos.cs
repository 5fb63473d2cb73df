// Stand-in for the Unity engine's Gizmos, the editor's scene-view drawing: it draws nothing (the
// player never calls OnDrawGizmos).
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
