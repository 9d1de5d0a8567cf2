// Stand-in for the Unity engine: Renderer (draws nothing; material(s) are per-renderer copies made on first access).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] shared = new Material[0];
		int instancedBy;

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); instancedBy = 0; }
		}
		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { sharedMaterials = new[] { value }; }
		}
		public Material[] materials { get { Instance(); return sharedMaterials; } }
		public Material material { get { Instance(); return sharedMaterial; } }

		// Instantiate copies the fields; the copy's own id differs, so it makes its own copies.
		void Instance()
		{
			if (instancedBy == GetInstanceID())
				return;
			shared = System.Array.ConvertAll(shared, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
			instancedBy = GetInstanceID();
		}
	}
}
