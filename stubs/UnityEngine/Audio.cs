// Stand-in for Unity's Camera, AudioSource, AudioListener and ParticleEmitter: state only,
// no rendering, sound or particles.
namespace UnityEngine
{
	public class Camera : Component
	{
		// The Camera on the object tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindWithTag("MainCamera");
				return o ? o.GetComponent<Camera>() : null;
			}
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1.0f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1.0f;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}
}
