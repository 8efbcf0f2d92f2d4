// Stand-in for the engine's UI: components that hold what they show; nothing is drawn.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text;
	}
}
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}

	public class Image : Component
	{
		public Color color;
		public Sprite sprite;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}

	public class InputField : Component
	{
		public string text;
	}
}
