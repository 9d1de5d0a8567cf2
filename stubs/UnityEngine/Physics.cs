// Stand-in for the Unity engine: colliders, Rigidbody and collisions. Nothing moves by itself; the host reports contacts.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class WheelCollider : Collider
	{
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool detectCollisions = true;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// The velocity changes at once, by what one fixed step would give; Unity accumulates the
		/// force and applies it during the next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
		public void AddRelativeTorque(Vector3 torque) { AddRelativeTorque(torque, ForceMode.Force); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { angularVelocity += Change(transform.rotation * torque, mode); }
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius) { AddExplosionForce(force, explosionPosition, radius, 0f, ForceMode.Force); }
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier) { AddExplosionForce(force, explosionPosition, radius, upwardsModifier, ForceMode.Force); }
		/// <summary>
		/// The push acts on the centre and never adds spin; Unity applies the explosion force at a
		/// point on the body, which can also make it rotate.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = transform.position - from;
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (radius > 0f && distance > radius) return;
			float falloff = radius > 0f ? 1f - distance / radius : 1f;
			AddForce((d == Vector3.zero ? Vector3.up : d.normalized) * force * falloff, mode);
		}

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			if (isKinematic) return Vector3.zero;
			switch (mode)
			{
				case ForceMode.Force: return f * Time.fixedDeltaTime / mass;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}
}
