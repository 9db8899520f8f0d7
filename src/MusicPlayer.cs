/*
 * Plays one randomly chosen clip from clips through AudioManager, on Start if playOnStart is set;
 * nothing plays without an AudioManager.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public AudioClip[] clips;

	int currentIndex;
	public bool playOnStart = true;

    void Start()
    {
		if(playOnStart) PlayMusic();
    }
    
	public void PlayMusic()
	{
		if (AudioManager.instance)
        {
			currentIndex = UnityEngine.Random.Range(0, clips.Length);
            AudioManager.instance.PlayMusic(clips[currentIndex]);
        }
    }
}
