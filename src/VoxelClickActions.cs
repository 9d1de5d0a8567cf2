using UnityEngine;
using PicaVoxel;

/// <summary>
/// Applies the editor's click actions to the edited volume.
/// </summary>
public class VoxelClickActions : MonoBehaviour {

	public VoxelEditorManager vem;
	public float rayLength = 100f;

	/// <summary>
	/// Walks the ray in quarter-voxel steps to the first solid voxel of the edited volume. Remove
	/// clears that voxel; Add fills the empty voxel the ray passed just before it. A ray that meets
	/// no solid voxel changes nothing.
	/// </summary>
	public void AddVoxelToPosition(Ray ray, int action) {
		Volume volume = vem.editedVolume;
		// Starts outside the volume, where setting a voxel does nothing.
		Vector3 emptyPos = ray.origin;

		for(float d = 0; d < rayLength; d += volume.VoxelSize / 4f) {
			Vector3 pos = ray.GetPoint(d);
			Voxel? voxel = volume.GetVoxelAtWorldPosition(pos);
			if(voxel == null) {
				continue;
			}
			if(voxel.Value.State != VoxelState.Active) {
				emptyPos = pos;
				continue;
			}

			if((VoxelEditorManager.ClickAction)action == VoxelEditorManager.ClickAction.Remove) {
				volume.SetVoxelAtWorldPosition(pos, new Voxel { State = VoxelState.Inactive, Color = voxel.Value.Color });
			}
			else {
				volume.SetVoxelAtWorldPosition(emptyPos, new Voxel { State = VoxelState.Active, Color = Color.white });
			}
			return;
		}
	}
}
