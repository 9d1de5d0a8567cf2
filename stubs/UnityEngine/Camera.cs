// Stand-in for the Unity engine: Camera (renders nothing; a 1280x720 perspective view for screen rays).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int pixelWidth { get { return 1280; } }
		public int pixelHeight { get { return 720; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = new Vector3((position.x / pixelWidth * 2f - 1f) * h * pixelWidth / pixelHeight, (position.y / pixelHeight * 2f - 1f) * h, 1f);
			Vector3 world = transform.rotation * d;
			return new Ray(transform.position + world * nearClipPlane, world);
		}
	}
}
