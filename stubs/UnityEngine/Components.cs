// Stand-in for the Unity engine: built-in components (audio source, camera, colliders), holding the values the code sets.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private float m_volume = 1f;
		private bool m_playing;
		private bool m_paused;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }

		public float volume
		{
			get { return m_volume; }
			set { m_volume = Mathf.Clamp01(value); }
		}

		private float m_startTime;

		// Nothing is heard: a clip plays for its length (a blank clip has none), a looping one until stopped.
		public bool isPlaying
		{
			get { return m_playing && !m_paused && clip != null && (loop || Time.time - m_startTime < clip.m_length); }
		}

		public void Play()
		{
			m_playing = clip != null;
			m_paused = false;
			m_startTime = Time.time;
		}

		public void PlayScheduled(double time)
		{
			Play();
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Pause()
		{
			m_paused = true;
		}

		public void Stop()
		{
			m_playing = false;
			m_paused = false;
			time = 0f;
		}
	}

	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1
	}

	public sealed class Camera : Behaviour
	{
		private float? m_aspect;

		public DepthTextureMode depthTextureMode { get; set; }

		/// <summary>Width over height; the screen's unless set.</summary>
		public float aspect
		{
			get { return m_aspect ?? (float)Screen.width / Screen.height; }
			set { m_aspect = value; }
		}

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}
}
