using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Use this class for sound control
/// </summary>
public class Oda1_1ASoundManager : MonoBehaviour
{
    /*Atributos*/
    [HideInInspector]
    AudioSource[] audios;

    /*Métodos*/
    void Start()
    {
        // Expects at least two AudioSource components on this object: index 0 carries looping
        // music at half volume, index 1 carries one-shot effects at full volume.
        audios = GetComponents<AudioSource>();
        audios[0].volume = 0.5f;
        audios[0].loop = true;
        audios[1].volume = 1.0f;
    }

    /// <summary>
    /// Use this function to stop playing music
    /// </summary>
    /// <param name="audioSource">Index of the source where the sound is playing</param>
    public void stopSound(int audioSource)
    {
        audios[audioSource].Stop();
    }

    /// <summary>
    /// Use this function to play music
    /// </summary>
    /// <param name="soundName">Sound name</param>
    /// <param name="audioSource">Index of the source where the sound is playing</param>
    public void playSound(String soundName, int audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    /// <summary>
    /// Loads the clip from a local file, then swaps it into the chosen source; any earlier clip on
    /// that source is stopped first.
    /// </summary>
    IEnumerator pSound(String soundName, int audioSource)
    {
        String pathToDownload = String.Empty;

        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }

        // Spaces become underscores, so "Sound Cerrar 3" loads "Sound_Cerrar_3.ogg".
        String newName = soundName.Replace(" ", "_");
        WWW audio =
            new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        yield return audio;

        // A failed load or an index outside the array is only logged; the coroutine ends without
        // playing anything.
        try
        {
            audios[audioSource].Stop();
            audios[audioSource].clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
            audios[audioSource].Play();
        }
        catch (Exception e)
        {
            Debug.Log("Fallo al reproducir el sonido" + e.Message);
        }
    }

}
