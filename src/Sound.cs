/*
 * Serializable pair that binds a sound category to a Unity audio clip.
 */
using System;
using UnityEngine;


[Serializable]
public struct Sound
{
    public SoundType type;
    public AudioClip clip;
}
