/*
 * Adds two AudioSources on Awake, one for background music that starts at once and one for
 * effects, and listens for PlaySound. Whether music is playing doubles as the sound switch: an
 * effect plays only then, loaded from Resources at "Sound/" plus the event's first value, a
 * string.
 */
using UnityEngine;

public class AudioManager : UIMaster
{
    public static AudioManager Instance = null;
    public AudioSource bgm;
    public AudioSource effect;

    public bool IsPlayingBGM
    {
        get { return bgm.isPlaying; }
        set
        {
            if (value)
                bgm.Play();
            else
                bgm.Stop();
        }
    }

    public override void Awake()
    {
        Instance = this;
        base.Awake();
        bgm = gameObject.AddComponent<AudioSource>();
        effect = gameObject.AddComponent<AudioSource>();
        bgm.Play();
        RegisterGameEvent(GameEventType.PlaySound);
    }

    // plays the named effect while sound is on
    public override void HandleGameEvent(GameEvent ge)
    {
        if (IsPlayingBGM)
            effect.PlayOneShot(Resources.Load<AudioClip>("Sound/" + ge.ReadString()));
    }
}
