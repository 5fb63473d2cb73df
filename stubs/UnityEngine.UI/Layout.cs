// Stand-in for the layout components of Unity's UI (UnityEngine.UI.LayoutElement): it holds its
// settings; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		public float preferredWidth { get; set; } = -1f;
	}
}
