using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds by name. The clips are loaded from a Resources/Sounds folder.
/// </summary>
[RequireComponent (typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    public static bool Enabled = true;

    Dictionary<string, AudioClip> sounds;

    void Awake()
    {
        Instance = this;
        sounds = new Dictionary<string, AudioClip>();
        // Every asset under a Resources/Sounds folder is cast to AudioClip and keyed by its name.
        foreach (Object item in Resources.LoadAll("Sounds"))
        {
            sounds[item.name] = (AudioClip)item;
        }
    }

    public static void PlaySound(string name, bool loop)
    {
        // A name with no clip plays nothing.
        AudioClip clip;
        if (Enabled && Instance.sounds.TryGetValue(name, out clip))
        {
            AudioSource source = Instance.GetComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.Play();
        }
    }
}
