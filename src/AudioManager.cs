using UnityEngine;

/// <summary>
/// Plays sounds and music at the volumes saved in GameKeys.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	[SerializeField] private AudioSource m_soundSource;
	[SerializeField] private AudioSource m_musicSource;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Plays through source, or, when it is null, through the manager's sound or music source.
	/// </summary>
	public void PlaySound(GameObject caller, AudioSource source, AudioClip clip, float delay, bool loop, bool music)
	{
		if (source == null)
		{
			source = music ? m_musicSource : m_soundSource;
		}
		source.clip = clip;
		source.loop = loop;
		source.volume = GameKeys.GetVolumeMaster();
		source.PlayDelayed(delay);
	}

	public void PlayMusic(AudioClip clip)
	{
		m_musicSource.clip = clip;
		m_musicSource.loop = true;
		m_musicSource.volume = GameKeys.GetVolumeMaster() * GameKeys.GetVolumeMusic();
		m_musicSource.Play();
	}
}
