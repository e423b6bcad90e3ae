// Stand-in for the Unity engine's UI: a Text keeps its string and colour; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}
}
