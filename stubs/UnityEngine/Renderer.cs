// Stand-in for the Unity engine: Renderer (draws nothing; materials are per-renderer copies made on first access).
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
		public Material[] materials { get { Instance(); return sharedMaterials; } }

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
