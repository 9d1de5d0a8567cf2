/*
 * Scrolls a track texture on one material of this renderer while the vehicle moves. It scrolls
 * forward when speed is above 0.5 and backward when speed is below −0.5, so the tracks stand still
 * near zero speed.
 */
using UnityEngine;

public class TankTracks : MonoBehaviour {

	public int materialIndex;
	public EVP.VehicleController vc;
	public Vector2 uvAnimationRateForward = new Vector2( 1.0f, 0.0f );
	public Vector2 uvAnimationRateBackward = new Vector2( -1.0f, 0.0f );
	public string textureName = "_MainTex";
	public float animationSpeed = 0.1f;
	private Vector2 uvOffset = Vector2.zero;
	
	void LateUpdate() 
	{
		if (GetComponent<Renderer> ().enabled && vc.speed > 0.5f) {
			// The offset grows by rate × deltaTime × animationSpeed; at the defaults, one second
			// forward adds 0.1 to U.
			uvOffset += (uvAnimationRateForward * Time.deltaTime*animationSpeed);
			// Renderer.materials returns per-renderer material instances, so the offset affects
			// only this object.
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}

		if (GetComponent<Renderer> ().enabled && vc.speed < -0.5f) {
			uvOffset += (uvAnimationRateBackward * Time.deltaTime*animationSpeed);
			GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}
}
