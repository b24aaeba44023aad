/*
 * Plays sounds and music through one AudioSource, created on first use and kept across scenes.
 * soundOff and musiceOff mute them.
 */
using System.Collections;
using UnityEngine;

public class Cyvotor_AudioManager : MonoBehaviour
{
    private static Cyvotor_AudioManager _inter;

    /// <summary>
    /// Both flags are read only when Play is called, so turning one on does not stop a clip that is
    /// already playing or still waiting out its delay.
    /// </summary>
    public static bool soundOff;
    public static bool musiceOff;

    private AudioSource audioSource;

    /// <summary>
    /// The first call builds a new GameObject holding this component and an AudioSource, and
    /// DontDestroyOnLoad keeps that object through scene loads.
    /// </summary>
    public static Cyvotor_AudioManager inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject go = new GameObject();
                go.name = "Cyvotor_AudioManager";
                _inter = go.AddComponent<Cyvotor_AudioManager>();
                _inter.audioSource = go.AddComponent<AudioSource>();
                DontDestroyOnLoad(go);
            }
            return _inter;
        }
    }

    public void Play(Cyvotor_AudioSetting setting)
    {
        if (setting == null)
        {
            return;
        }
        Play(setting.clip, setting.loop, setting.isMusic, setting.delay);
    }

    public void Play(AudioClip clip, bool loop, bool isMusic, float delay)
    {
        if (clip == null || (isMusic ? musiceOff : soundOff))
        {
            return;
        }
        StartCoroutine(PlayClip(clip, loop, delay));
    }

    IEnumerator PlayClip(AudioClip clip, bool loop, float delay)
    {
        // With a delay of zero or less, the coroutine plays the clip in the same call as Play.
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        // A looping clip replaces the source's current clip and keeps loop set to true. A one-shot
        // plays on top of it without stopping it.
        if (loop)
        {
            audioSource.clip = clip;
            audioSource.loop = true;
            audioSource.Play();
        }
        else
        {
            audioSource.PlayOneShot(clip);
        }
    }
}
