/*
 * Keeps one looping music source, created in Awake as a child object and playing a random clip
 * from GameConstructor.Instance.musicMain; SetMainMusic makes it current. Its volume is 1 or 0
 * according to the saved musicValue flag. UpdateMusicStatus reapplies that flag, and FadeIn and
 * FadeOut ramp the volume over one second when the flag and the current volume disagree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : SingletonPrefab<MusicManager>
{
    AudioSource m_audioSourceMain;
    AudioSource currentAudioSourceMusic;

    enum Fade
    {
        In,
        Out
    }

    protected override void Awake()
    {
        base.Awake();

        int chooseRandomMusicMain = Random.Range(0, CyneVik.GameConstructor.GameConstructor.Instance.musicMain.Length);
        // These arguments give a non-spatial, looping source that plays at once and is kept after
        // its clip finishes.
        m_audioSourceMain = SoundManager.NewAudioSource(gameObject, "Music", 500, 500, 1, CyneVik.GameConstructor.GameConstructor.Instance.musicMain[chooseRandomMusicMain], true, true, true, false);
        m_audioSourceMain.enabled = true;
        SetMainMusic();
    }

    public void UpdateMusicStatus()
    {
        // Ignoring listener volume keeps the music apart from the sound toggle, which sets
        // AudioListener.volume.
        currentAudioSourceMusic.ignoreListenerVolume = true;
        currentAudioSourceMusic.volume = GetVolumeMusic();
    }

    float GetVolumeMusic()
    {
        return PlayerPrefsX.GetBool("musicValue", true) ? 1 : 0;
    }
    public void SetMainMusic()
    {
        currentAudioSourceMusic = m_audioSourceMain;
        currentAudioSourceMusic.enabled = true;
        UpdateMusicStatus();
    }
    public void FadeIn()
    {
        // Fades in only from silence while music is enabled; FadeOut mirrors this, fading only
        // from full volume while music is disabled.
        if (currentAudioSourceMusic.volume <= 0 && PlayerPrefsX.GetBool("musicValue", true))
        {
            StartCoroutine(FadeAudio(1f, Fade.In));
        }
    }

    public void FadeOut()
    {
        if (currentAudioSourceMusic.volume >= 1 && !PlayerPrefsX.GetBool("musicValue", true))
        {
            StartCoroutine(FadeAudio(1f, Fade.Out));
        }
    }

    IEnumerator FadeAudio(float time, Fade fadeType)
    {
        // Ramps from 0 to the saved music volume, or from the current volume back to 0. With time 1,
        // i grows by deltaTime each frame, so the ramp lasts about a second.
        float start = fadeType == Fade.In ? 0.0f : currentAudioSourceMusic.volume;
        float end = fadeType == Fade.In ? GetVolumeMusic() : 0.0f;
        float i = 0.0f;
        float step = 1.0f / time;
        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            currentAudioSourceMusic.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }
}
