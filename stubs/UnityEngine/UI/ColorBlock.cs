// Stand-in for the Unity engine: UI ColorBlock (a selectable's colours per state).
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, disabledColor;

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color(1f, 1f, 1f),
					highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f),
					disabledColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 0.5019608f)
				};
			}
		}
	}
}
