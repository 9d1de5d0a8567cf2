/*
 * Names the three axes, X, Y and Z, for rotation.
 */
using UnityEngine;

namespace PicaVoxel
{
    public enum RotateAxis
    {
        X,
        Y,
        Z
    }
}
