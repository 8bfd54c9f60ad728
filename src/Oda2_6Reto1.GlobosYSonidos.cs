/*
 * Runs the "pantalla3" scene: it shows a speech bubble's sentence, plays OGG sounds read from disk
 * and blinks a hand hint. IniciarGlobo either starts the typing animation through animateString or
 * shows the whole sentence at once, and both paths schedule "mono". SpawnObjects blinks the hand
 * while ciclo is true, and IniciarGlobo sets ciclo to false to stop it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class Oda2_6Reto1 : MonoBehaviour
{
    private void IniciarGlobo()
    {
        // When the full sentence is already shown, the call changes nothing and reschedules
        // nothing.
        if (reto1.transform.Find("pantalla3").Find("globo").GetChild(0).GetComponent<Text>().text == "¡Mira quién le echa crema a sus tacos!")
        {
            return;
        }
        // Empty text means this is the first call, so the text is typed over 3 seconds and "mono"
        // runs after 4.
        if (reto1.transform.Find("pantalla3").Find("globo").GetChild(0).GetComponent<Text>().text == string.Empty)
        {
            ciclo = false;
            reto1.transform.Find("pantalla3").Find("mano").gameObject.SetActive(false);
            label = reto1.transform.Find("pantalla3").Find("globo").GetChild(0).GetComponent<Text>();
            animateString(3, "¡Mira quién le echa crema a sus tacos!");
            Invoke("mono", 4);
        }
        else
        {
            // Partial text means typing is still running, so the call stops it and shows the whole
            // sentence. CancelInvoke drops the pending 4-second "mono" so it runs only once, after
            // 1 second.
            animationStarted = false;
            reto1.transform.Find("pantalla3").Find("globo").GetChild(0).GetComponent<Text>().text = "¡Mira quién le echa crema a sus tacos!";
            CancelInvoke("mono");
            Invoke("mono", 1);
        }
    }

    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }

    private void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }
		// Spaces become underscores, so "gato feliz" loads gato_feliz.ogg.
		string newName = soundName.Replace (" ", "_");
        var audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // The clip is assigned only after the file has finished loading.
        yield return audio;

        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }

    IEnumerator SpawnObjects()
    {
        while (ciclo)
        {
            if (!reto1.transform.Find("pantalla3").Find("mano").gameObject.activeInHierarchy)
            {
                reto1.transform.Find("pantalla3").Find("mano").gameObject.SetActive(true);
            }
            else
            {
                reto1.transform.Find("pantalla3").Find("mano").gameObject.SetActive(false);
            }
            // ciclo is checked only once each pass, so clearing it stops the loop after the
            // current wait.
            yield return new WaitForSeconds(0.8f);
        }
    }
}
