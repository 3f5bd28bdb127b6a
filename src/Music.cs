/*
 * Serializable pair that binds a music category to a Unity audio clip.
 */
using System;
using UnityEngine;


[Serializable]
public struct Music
{
    public MusicType type;
    public AudioClip clip;
}
