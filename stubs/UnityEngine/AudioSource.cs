// Stand-in for the Unity engine: AudioSource (plays nothing; it is playing for the clip's length, or until disabled).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float spatialBlend;
		public bool loop;

		AudioClip playing;
		float startTime;

		public bool isPlaying { get { return playing != null && (loop || Time.time - startTime < playing.length); } }

		public override bool enabled
		{
			get { return base.enabled; }
			set
			{
				base.enabled = value;
				if (!value)
					playing = null;
			}
		}

		public void Play() { Begin(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Begin(clip); }

		void Begin(AudioClip c)
		{
			if (!enabled || !gameObject.activeInHierarchy || c == null)
				return;
			playing = c;
			startTime = Time.time;
		}
	}
}
