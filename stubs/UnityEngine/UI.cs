// Stand-in for the engine's UI holders (UnityEngine.UI). Not the engine.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
