/*
 * Plays named .ogg files from local storage on the AudioSource components of this GameObject.
 * Source 0 is looping background audio at half volume and source 1 is at full volume. Each
 * playSound call loads the file asynchronously, then stops the chosen source, swaps its clip and
 * plays it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Oda1_7_SoundManager : MonoBehaviour
{
    [HideInInspector]
    AudioSource[] audios;

    /// <summary>
    /// Requires at least two AudioSource components on the same GameObject.
    /// </summary>
    void Start()
    {
        audios = GetComponents<AudioSource>();
        audios[0].volume = 0.5F;
        audios[0].loop = true;
        audios[1].volume = 1.0F;
    }

    public void playSound(string soundName, int audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, int audioSource)
    {
        string pathToDownload = string.Empty;
        // Files are read from streamingAssetsPath only in the macOS editor, and from
        // persistentDataPath everywhere else.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }

        // Spaces in the name become underscores, so "a b" loads "a_b.ogg".
        string newName = soundName.Replace(" ", "_");
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        yield return audio;
        // Failures here, such as a bad source index or an undecodable file, are logged and not
        // thrown.
        try
        {
            audios[audioSource].Stop();
            audios[audioSource].clip = audio.GetAudioClip(true,true, AudioType.OGGVORBIS);
            audios[audioSource].Play();
        }
        catch
        {
            Debug.Log("Fallo al reproducir el sonido");
        }
    }
}
