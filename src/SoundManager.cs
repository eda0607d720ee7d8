using System;
using UnityEngine;

/// <summary>
/// Plays the background music and the sounds named by the views.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip[] clips;
    private AudioSource bgm;
    private AudioSource sound;

    public float BGMVolume { set { bgm.volume = value; } }

    void Awake()
    {
        Instance = this;
        bgm = gameObject.AddComponent<AudioSource>();
        sound = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        bgm.clip = Array.Find(clips, c => c.name == "bgm");
        bgm.loop = true;
        bgm.volume = SetManager.Instance.MusicVolume;
        bgm.Play();
    }

    /// <summary>
    /// Plays the clip once at the sound volume, unless the sound is muted.
    /// </summary>
    public void PlayAudio(string clipName)
    {
        if (!SetManager.Instance.SoundMute)
        {
            sound.PlayOneShot(Array.Find(clips, c => c.name == clipName), SetManager.Instance.SoundVolume);
        }
    }
}
