// Stand-in for the UnityEngine-namespace types of Unity's UI: Canvas and CanvasGroup (they hold
// their settings; nothing is drawn or raycast), RectTransformUtility (answers from the
// RectTransform's rect and position and the Camera stand-in), and Text's wrap modes.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
	public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		/// <summary>Nothing to lay out: the stand-in draws nothing.</summary>
		public static void ForceUpdateCanvases() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }

		/// <summary>A group faded out (alpha below 1) shows its alpha, since its objects are not seen.</summary>
		internal override string Describe()
		{
			return alpha < 1f ? "Alpha: " + alpha.ToString(System.Globalization.CultureInfo.InvariantCulture) : null;
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>The world point on the rect's plane under a screen point: through the camera, or the
		/// screen point itself when there is no camera (an overlay canvas).</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			float z = rect.position.z;
			worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, z) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, z));
			worldPoint.z = z;
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world);
			return rect.rect.Contains(rect.InverseTransformPoint(world));
		}
	}
}
