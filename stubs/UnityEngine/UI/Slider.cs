// Stand-in for the Unity engine: UI Slider (value kept within min..max, rounded when wholeNumbers).
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public RectTransform fillRect;
		float min, max = 1f, current;
		bool whole;

		public float minValue { get { return min; } set { min = value; Set(current); } }
		public float maxValue { get { return max; } set { max = value; Set(current); } }
		public bool wholeNumbers { get { return whole; } set { whole = value; Set(current); } }
		public float value { get { return current; } set { Set(value); } }

		void Set(float v)
		{
			v = Mathf.Clamp(v, min, max);
			current = whole ? Mathf.Round(v) : v;
		}
	}
}
