using UnityEngine;

/// <summary>
/// Serializable, so each part's joint settings appear and save in the inspector as plain data.
/// </summary>
[System.Serializable]
public class PartJointAI {
// 			o		o	hinge axis
//			|				(all joints values are local to part)
// 		----o----	hinge anchor
//			|				(used for positioning)
// 			o		o

public Vector3 hingeAnchor;
// associated with each part
//		used for the 'hinge' point
//		used for 'normal velocity' calculations

public bool useLimits;
public float minLimit;
public float maxLimit;
/// <summary>
/// Defaults give a right-axis hinge and full bounciness.
/// </summary>
public Vector3 hingeAxis = Vector3.right;
// used in Hinge Joint - all hinge joints either on
// part[0] or all hinge joints on non part[0]

public float bounciness = 1.0f;
// will use sqrt of bounciness to dampen off at low impact
//		set higher for tank armor type objects

public bool useSpring = true;
/// <summary>
/// The spring is on by default, with target, force and damper all set to 1.
/// </summary>
public float springTargetPosition = 1f;
public float springForce = 1f;
public float springDamper = 1f;
// used in Spring Joint - instead of severing hard limit

public PartJointAI()
{
}
} // close PartJointAI
