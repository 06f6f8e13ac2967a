/*
 * Loads every asset in the Resources "Music" folder into a list on Start and plays a random one.
 * Update starts another random track whenever playback ends, and stops the AudioSource while the
 * static Enabled flag is false.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;
    public static bool Enabled = true;

    List<AudioClip> sounds;
    bool looped;

    void Start()
	{
        Instance = this;
        sounds = new List<AudioClip>();
        LoadSounds();
        PlayRandomTrack();
	}

    void LoadSounds()
    {
        Object[] load = Resources.LoadAll("Music");
        foreach (Object item in load)
        {
            AudioClip clip = (AudioClip)item;
            sounds.Add(clip);
        }
    }

    void Play(int i)
    {
        if (Enabled)
        {
            try
            {
                GetComponent<AudioSource>().clip = sounds[i];
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().Play();
            }
            catch
            {
            }
        }
    }

    void Update()
    {
        if (!Enabled)
        {
            GetComponent<AudioSource>().Stop();
        }
        else if (!GetComponent<AudioSource>().isPlaying)
                PlayRandomTrack();
    }

    void PlayRandomTrack()
    {
        // The int overload excludes the upper bound, so three clips give 0 to 2. With no clips r
        // is 0, and Play's empty catch absorbs the failed index.
        int r = Random.Range(0, sounds.Count);
        Play(r);
    }
}
