/*
 * Declares voxel volume settings for fill, collision and meshing modes, and a one-byte voxel state
 * where 0 is inactive, 1 active and 2 hidden.
 */
using UnityEngine;

namespace PicaVoxel
{
    public enum FillMode
    {
        AllVoxels,
        BaseOnly,
        None,
    }

    public enum CollisionMode
    {
        None,
        MeshColliderConvex,
        MeshColliderConcave
    }

    public enum VoxelState : byte
    {
        Inactive = 0,
        Active = 1,
        Hidden = 2
    }

    public enum MeshingMode
    {
        Greedy,
        Culled,
        Marching
    }
}
