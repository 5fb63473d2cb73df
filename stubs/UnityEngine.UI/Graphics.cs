// Stand-in for the graphics of Unity's UI (UnityEngine.UI.Graphic, MaskableGraphic, Text and
// Image): they hold what they would show (text, sprite, colour, fill) and draw nothing. Text and
// Image tell the renderer's stand-in (`show`) what they hold.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		internal static string OneLine(string s)
		{
			return s.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		string value = "";

		public string text { get { return value; } set { this.value = value ?? ""; } }
		public int fontSize { get; set; } = 14;
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }

		/// <summary>An estimate: half the font size for each character of the longest line.</summary>
		public float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in value.Split('\n')) if (line.Length > longest) longest = line.Length;
				return longest * fontSize * 0.5f;
			}
		}

		internal override string Describe() { return "Text: \"" + OneLine(value) + "\""; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

		float fill = 1f;

		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		/// <summary>Clamped to 0..1 as Unity does.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

		/// <summary>Sizes the object to its sprite's size.</summary>
		public void SetNativeSize()
		{
			if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
		}

		/// <summary>The sprite, and the fill where it is not full (a bar).</summary>
		internal override string Describe()
		{
			return "Image: " + (sprite != null ? sprite.name : "none")
				+ (fill < 1f ? " Fill: " + fill.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "");
		}
	}
}
