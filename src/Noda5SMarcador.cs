/*
 * Keeps the activity's star count and mirrors it into the Text under Canvas/Interfaz/Marcador. It
 * plays a win or lose sound on each change and saves or loads the count under the PlayerPrefs key
 * that Noda5RMenu's Entrar button resets. Every change goes through the Estrellas property, which
 * starts a coroutine that waits for Start to find the Text and also writes the Text directly once
 * it is known.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Noda5SMarcador : MonoBehaviour
{
    private int estrellas;

    public int Estrellas
    {
        get
        {
            return this.estrellas;
        }
        // If the value is set before Start has found the Text, only the coroutine updates it;
        // the coroutine on its own waits for the Text.
        set
        {
            estrellas = value;
            StartCoroutine(actualizarMarcador());
            if (marcador != null)
                marcador.text = estrellas.ToString();
        }
    }

    private Text marcador;
    public AudioSource[] audios;

    /// <summary>
    /// Polls once per frame until Start has found the Text, then shows the count as it stands at
    /// that moment, so values set several times before that still end with the latest one.
    /// </summary>
    IEnumerator actualizarMarcador()
    {
        while (marcador == null)
            yield return null;
        marcador.text = estrellas.ToString();
    }

    // Use this for initialization
    private void Start()
    {
        print("incio marcador");
        marcador = transform.Find("Canvas").Find("Interfaz").Find("Marcador").GetComponentInChildren<Text>();
        audios = GetComponents<AudioSource>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// The default award is 2 stars, e.g. 5 becomes 7.
    /// </summary>
    public void AgregarEstrellas()
    {
        Estrellas += 2;
        reproducirSonido("GanarEstrella");
    }

    public void AgregarEstrellas(int numero)
    {
        Estrellas += numero;
        reproducirSonido("GanarEstrella");
    }

    public void GuardarEstrellas()
    {
        PlayerPrefs.SetInt("od2_od5_estrellas", Estrellas);
    }

    public void CargarEstrellas()
    {
        // GetInt returns 0 when the key was never saved.
        Estrellas = PlayerPrefs.GetInt("od2_od5_estrellas");
    }

    public void PerderEstrella(int estrellas)
    {
        // Nothing clamps the count, so it can go below zero.
        Estrellas -= estrellas;
        reproducirSonido("PerderEstrella");
    }

    private void reproducirSonido(string sonido)
    {
        // Uses this object's second AudioSource at 0.7 volume, the same source Noda5RMenu uses for
        // its effects.
        audios[1].volume = 0.7f;
        playSound(sonido, audios[1]);
    }

    private void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }
	/// <summary>
	/// Loads the same way as in Noda5RMenu: spaces become underscores, and the .ogg is streamed
	/// from StreamingAssets in the macOS editor or from the persistent data folder elsewhere.
	/// </summary>
	IEnumerator pSound(string soundName, AudioSource audioSource)
{
    string pathToDownload = string.Empty;
    if(Application.platform == RuntimePlatform.OSXEditor)
        pathToDownload = Application.streamingAssetsPath;
    else
        pathToDownload = Application.persistentDataPath;

    string newName = soundName.Replace(" ", "_");
    print("path: " + pathToDownload);
    WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");   
    yield return audio;
    audioSource.clip = audio.GetAudioClip (true, true, AudioType.OGGVORBIS);
    audioSource.Play ();
}
}
