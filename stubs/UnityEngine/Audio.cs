// Stand-in for Unity's AudioSource and AudioClip (engine stand-in): no sound; the source records what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		bool playing;
		readonly List<string> played = new List<string>();

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = value; } }
		public bool isPlaying { get { return playing; } }

		// Names of the clips played, in order (for the host).
		public IList<string> Played { get { return played; } }

		public void Play()
		{
			playing = m_Clip != null;
			if (m_Clip != null)
				played.Add(m_Clip.name);
		}

		public void Stop() { playing = false; }
	}
}
