/*
 * Applies the saved soundValue flag as an on/off global AudioListener volume, and builds
 * configured AudioSources. NewAudioSource creates a child object at go's position and rotation
 * that holds a 2D source. It optionally plays the source and schedules its destruction, then moves
 * it under an "All Audio Sources" child of go when one exists.
 */
using UnityEngine;

public class SoundManager : SingletonPrefab<SoundManager>
{
    public void UpdateSoundStats()
    {
        AudioListener.volume = PlayerPrefsX.GetBool("soundValue", true) ? 1 : 0;
    }

    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool playOnAwake, bool destroyAfterFinished)
    {
        GameObject audioObject = new GameObject(audioName);
        audioObject.transform.position = go.transform.position;
        audioObject.transform.rotation = go.transform.rotation;
        audioObject.transform.parent = go.transform;
        AudioSource newAudioSource = audioObject.AddComponent<AudioSource>();
        newAudioSource.minDistance = minDistance;
        newAudioSource.maxDistance = maxDistance;
        newAudioSource.volume = volume;
        newAudioSource.clip = audioClip;
        newAudioSource.loop = loop;
        newAudioSource.playOnAwake = playOnAwake;
        // Blend 0 plays the source fully 2D, whatever its distance settings.
        newAudioSource.spatialBlend = 0f;
        if (playNow)
        {
            newAudioSource.Play();
        }
        if (destroyAfterFinished)
        {
            if (audioClip)
            {
                // With a clip, the object lives as long as one play of that clip; without a clip
                // it is destroyed at the end of the frame.
                Destroy(audioObject, audioClip.length);
            }
            else
            {
                Destroy(audioObject);
            }
        }
        if (go.transform.FindChild("All Audio Sources"))
        {
            audioObject.transform.SetParent(go.transform.FindChild("All Audio Sources"));
        }
        else
        {
            audioObject.transform.SetParent(go.transform, false);
        }

        return newAudioSource;
    }
}
