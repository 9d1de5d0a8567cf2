// Stand-in for the Unity engine: UI Slider (value kept within 0..maxValue, rounded when wholeNumbers).
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public RectTransform fillRect;
		float max = 1f, current;
		bool whole;

		public float maxValue { get { return max; } set { max = value; Set(current); } }
		public bool wholeNumbers { get { return whole; } set { whole = value; Set(current); } }
		public float value { get { return current; } set { Set(value); } }

		void Set(float v)
		{
			v = Mathf.Clamp(v, 0f, max);
			current = whole ? Mathf.Round(v) : v;
		}
	}
}
