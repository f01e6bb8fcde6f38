/*
 * Plays one-shot effects on a separate audio source and background music on the main camera's
 * audio source, picking a random track whenever none is playing and fading it in. Effect
 * notifications are ignored while muted, and the two click notifications switch muting and set
 * both volumes. Start needs a main camera that carries an AudioSource.
 */
using UnityEngine;
using System.Collections;

public class VW_SoundEffectController : MonoBehaviour
{
    public AudioClip[] music;
    public AudioClip bubble;
    public AudioClip hit;
    public AudioClip dead;
    AudioSource _source;
    AudioSource _musicSource;
    bool muted;
    public float musicVolume = 0.5f;

    void Start()
    {
        _source = new GameObject("SoundEffects").AddComponent<AudioSource>();
        _musicSource = Camera.main.GetComponent<AudioSource>();
        _source.transform.position = Camera.main.transform.position;
        _source.playOnAwake = false;
        _source.loop = false;
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.sfx_bubble);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.sfx_dead);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.sfx_hit);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_sound_off_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_sound_on_click);
    }

    void Update()
    {
        if (_musicSource.isPlaying == false)
        {
            // Runs on every frame the music is stopped; the coroutine calls Play before its first
            // yield, so isPlaying is normally true by the next frame and only one fade starts per
            // track.
            StartCoroutine(StartPlayingMusic());
        }
    }
	
    IEnumerator StartPlayingMusic()
    {
        //pick random clip
        _musicSource.clip = GetRandomMusic();
        _musicSource.volume = 0;
        _musicSource.Play();
        //from silence to loud
        while (!muted && _musicSource.volume < musicVolume)
        {
            _musicSource.volume = _musicSource.volume + 0.1f * Time.deltaTime;
            yield return null;
        }

        yield break;
    }

    public void sfx_bubble(VW_Notification notification)
    {
        if (muted) return;
        // Each effect sets the shared source's volume before playing, because all three effects
        // use that one source.
        _source.volume = 1;
        _source.PlayOneShot(bubble);
    }

    public void sfx_hit(VW_Notification notification)
    {
        if (muted) return;
        _source.volume = 0.7f;
        _source.PlayOneShot(hit);
    }

    public void sfx_dead(VW_Notification notification)
    {
        if (muted) return;
        _source.volume = 0.7f;
        _source.PlayOneShot(dead);
    }

    public void on_sound_off_click(VW_Notification notification)
    {
        muted = false;
        _source.volume = 1;
        _musicSource.volume = musicVolume;
    }

    public void on_sound_on_click(VW_Notification notification)
    {
        muted = true;
        _source.volume = 0;
        _musicSource.volume = 0;
    }

    AudioClip GetRandomMusic()
    {
        // Returns null when the array is empty.
        return music.Length > 0 ? music[Random.Range(0, music.Length)] : null;
    }
}
