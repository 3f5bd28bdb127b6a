/*
 * Plays sound effects through an AudioSource that it adds when Singleton's Awake calls OnAwake,
 * taking each clip from the sounds table; a second source is kept for a gun loop, which
 * StopSfxGunLoop stops.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects from the sounds table while the sound setting is on.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public Sound[] sounds = new Sound[0];

    private AudioSource m_SfxSource;
    private AudioSource m_GunLoopSource;

    protected override void OnAwake()
    {
        base.OnAwake();
        m_SfxSource = gameObject.AddComponent<AudioSource>();
        m_GunLoopSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayOneShot(SoundType type)
    {
        if (!Profile.Instance.Sound)
        {
            return;
        }
        // Only the first entry of a type plays; a type with no entry stays silent.
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].type == type)
            {
                m_SfxSource.PlayOneShot(sounds[i].clip);
                return;
            }
        }
    }

    public void StopSfxGunLoop()
    {
        m_GunLoopSource.Stop();
    }
}
