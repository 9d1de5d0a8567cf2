// Stand-in for the Edy's Vehicle Physics asset: vehicle damage, reporting each hard enough impact to the game.
using UnityEngine;

namespace EVP
{
	public class VehicleDamage : MonoBehaviour
	{
		public float minVelocity = 1.0f;
		public MeshFilter[] meshes;
		public int damage;

		/// <summary>
		/// An impact at minVelocity or faster counts its relative speed, rounded up, as damage: on
		/// this car, on the car's DamageManager and on the scene's combo.
		/// </summary>
		void OnCollisionEnter(Collision collision) {
			float impact = collision.relativeVelocity.magnitude;
			if(impact < minVelocity) {
				return;
			}

			int amount = Mathf.CeilToInt(impact);
			damage += amount;
			GetComponent<DamageManager>().AddDamage(amount);

			ComboManager combo = FindObjectOfType<ComboManager>();
			if(combo != null) {
				combo.RecordDamage(amount);
			}
		}

		/// <summary>
		/// The asset restores the meshes over the given steps; nothing is deformed here, so the
		/// damage clears at once.
		/// </summary>
		public void RepairReset(int steps) {
			damage = 0;
		}
	}
}
