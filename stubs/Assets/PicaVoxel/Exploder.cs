// Stand-in for the PicaVoxel asset: the exploder, which blows the voxels around it out of the volumes.
using UnityEngine;

namespace PicaVoxel
{
	public class Exploder : MonoBehaviour
	{
		public enum ExplodeTargets
		{
			All,
			SelfOnly
		}

		public float ExplosionRadius = 2f;
		public ExplodeTargets ExplodeTarget = ExplodeTargets.All;

		/// <summary>
		/// Removes the active voxels within ExplosionRadius of the exploder, from its own car's volumes
		/// with SelfOnly, else from every volume in the scene, and reports each volume hit to its car's
		/// VoxelDamageManager.UpdateChunks. additionalForce would push the flying chunks; none fly here.
		/// </summary>
		public void Explode(Vector3 additionalForce) {
			VoxelDamageManager car = GetComponentInParent<VoxelDamageManager>();
			Volume[] volumes = ExplodeTarget == ExplodeTargets.SelfOnly ? car.GetComponentsInChildren<Volume>() : FindObjectsOfType<Volume>();

			foreach(Volume v in volumes) {
				int removed = 0;
				for(int i = 0; i < v.Voxels.Length; i++) {
					if(v.Voxels[i].State == VoxelState.Active && Vector3.Distance(v.GetVoxelWorldPosition(i), transform.position) <= ExplosionRadius) {
						v.Voxels[i].State = VoxelState.Inactive;
						removed++;
					}
				}
				if(removed > 0) {
					car.UpdateChunks(removed, v.gameObject);
				}
			}
		}
	}
}
