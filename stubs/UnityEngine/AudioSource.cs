// Stand-in for the Unity engine: a speaker. Nothing is heard; each play is recorded in history and logged.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public List<AudioClip> history = new List<AudioClip>();

		public void Play()
		{
			history.Add(clip);
			Debug.Log(name + " plays " + (clip ? clip.name : "nothing"));
		}

		/// <summary>
		/// Plain: recorded at once.
		/// </summary>
		public void PlayDelayed(float delay)
		{
			Play();
		}
	}
}
