// Stand-in for the Unity engine: Material (its shader, colours and texture offsets by property name).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		/// <summary>
		/// A new material here holds only _Color, set to white; Unity fills in every property from
		/// the shader's defaults.
		/// </summary>
		public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; offsets.TryGetValue(name, out v); return v; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}
}
