/*
 * Declares the callback invoked with a volume, its voxel and world position.
 */
using UnityEngine;

namespace PicaVoxel
{
    public delegate void OnVoxelCollision(
        Volume collisonObject,
        Voxel voxel,
        Vector3 worldPosition
    );
}
