// Stand-in for the PicaVoxel asset: one voxel of a volume.
using UnityEngine;

namespace PicaVoxel
{
	public struct Voxel
	{
		public VoxelState State;
		public Color Color;
	}
}
