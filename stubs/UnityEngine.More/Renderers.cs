// Stand-in for the Unity engine's scene renderers: Renderer, SpriteRenderer, MeshRenderer and
// TextMesh. They hold what the scripts set (sprite, colour, sorting, text) and draw nothing; the
// player's `show` prints a SpriteRenderer's sprite and a TextMesh's text.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		internal override string Describe() { return "SpriteRenderer: " + (sprite != null ? sprite.name : "none"); }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class TextMesh : Component
	{
		string value = "";
		public string text { get { return value; } set { this.value = value ?? ""; } }
		internal override string Describe() { return "TextMesh: \"" + value.Replace("\n", " ") + "\""; }
	}
}
