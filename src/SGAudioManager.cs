using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music by resource path, one audio source a path.
/// </summary>
public class SGAudioManager : SingletonMono<SGAudioManager>
{
    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    private AudioSource GetSource(string path)
    {
        AudioSource source;
        if (!sources.TryGetValue(path, out source) || !source)
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = (AudioClip)Resources.Load(path, typeof(AudioClip));
            sources[path] = source;
        }
        return source;
    }

    public void PlaySound(string path)
    {
        GetSource(path).Play();
    }

    /// <summary>
    /// Loads the clip at that path if it is not loaded yet, then plays it.
    /// </summary>
    public void PlaySoundWithLoad(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            PlaySound(path);
        }
    }

    public void StopSound(string path)
    {
        AudioSource source;
        if (path != null && sources.TryGetValue(path, out source) && source)
        {
            source.Stop();
        }
    }

    public void PlayMusic(string path)
    {
        AudioSource source = GetSource(path);
        source.loop = true;
        source.Play();
    }

    public void StopMusic(string path)
    {
        StopSound(path);
    }
}
