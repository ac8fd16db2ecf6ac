// Stand-ins for Unity's audio: nothing is heard; an AudioSource keeps its clip and volume and plays for
// the clip's length (or until stopped when it loops), so isPlaying answers as the scripts expect.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_StartedAt, m_Offset;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		/// <summary>The last clip given to PlayOneShot (the host's `show` can report it).</summary>
		public AudioClip lastOneShot;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null) return false;
				if (!loop && Time.time - m_StartedAt + m_Offset >= clip.length) m_Playing = false;
				return m_Playing;
			}
		}
		public float time
		{
			get { return clip == null ? 0f : (m_Playing ? (Time.time - m_StartedAt + m_Offset) % Mathf.Max(clip.length, 1e-4f) : m_Offset); }
			set { m_Offset = value; m_StartedAt = Time.time; }
		}
		public void Play() { if (clip == null) return; m_Playing = true; m_StartedAt = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { m_Playing = false; m_Offset = 0f; }
		public void Pause() { if (m_Playing) { m_Offset = time; m_Playing = false; } }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
