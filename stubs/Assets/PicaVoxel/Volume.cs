// Stand-in for the PicaVoxel asset: a volume of XSize x YSize x ZSize voxels, each VoxelSize wide,
// centred on the transform.
using UnityEngine;

namespace PicaVoxel
{
	public class Volume : MonoBehaviour
	{
		public int XSize = 8;
		public int YSize = 4;
		public int ZSize = 16;
		public float VoxelSize = 0.25f;
		public Voxel[] Voxels;

		void Awake() {
			Rebuild();
		}

		/// <summary>
		/// Restores every voxel.
		/// </summary>
		public void Rebuild() {
			Voxels = new Voxel[XSize * YSize * ZSize];
			for(int i = 0; i < Voxels.Length; i++) {
				Voxels[i].State = VoxelState.Active;
				Voxels[i].Color = Color.white;
			}
		}

		/// <summary>
		/// The world position of the centre of the voxel at this index (x fastest, then y, then z).
		/// </summary>
		public Vector3 GetVoxelWorldPosition(int index) {
			int x = index % XSize;
			int y = (index / XSize) % YSize;
			int z = index / (XSize * YSize);
			return transform.TransformPoint(new Vector3(x + 0.5f - XSize / 2f, y + 0.5f - YSize / 2f, z + 0.5f - ZSize / 2f) * VoxelSize);
		}

		public Voxel? GetVoxelAtWorldPosition(Vector3 position) {
			int i = GetVoxelIndex(position);
			if(i < 0) {
				return null;
			}
			return Voxels[i];
		}

		public void SetVoxelAtWorldPosition(Vector3 position, Voxel voxel) {
			int i = GetVoxelIndex(position);
			if(i >= 0) {
				Voxels[i] = voxel;
			}
		}

		/// <summary>
		/// The index of the voxel holding this world position, or -1 outside the volume.
		/// </summary>
		int GetVoxelIndex(Vector3 position) {
			Vector3 p = transform.InverseTransformPoint(position) / VoxelSize;
			int x = Mathf.FloorToInt(p.x + XSize / 2f);
			int y = Mathf.FloorToInt(p.y + YSize / 2f);
			int z = Mathf.FloorToInt(p.z + ZSize / 2f);
			if(x < 0 || y < 0 || z < 0 || x >= XSize || y >= YSize || z >= ZSize) {
				return -1;
			}
			return x + XSize * (y + YSize * z);
		}
	}
}
