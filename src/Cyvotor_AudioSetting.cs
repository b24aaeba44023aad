/*
 * A serializable sound: the clip and how Cyvotor_AudioManager plays it.
 */
using UnityEngine;

[System.Serializable]
public class Cyvotor_AudioSetting
{
    public AudioClip clip;
    public bool loop;
    public bool isMusic; //muted by musiceOff instead of soundOff
    public float delay;
}
