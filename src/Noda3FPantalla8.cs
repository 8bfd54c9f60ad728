/*
 * Runs screen "8" as a drag-and-drop task: the player drags an object onto the lid ("Tapa"), and
 * dropping one whose name contains "Madera" counts as right. Inicio caches transforms, hooks the
 * pop-up buttons and starts a coroutine that waits for the menu's route. The coroutine then
 * enables the lid children that match that route. Dragging is polled from Update only while
 * actividad is true. The Pop1 button turns it on, and any drop near the lid turns it off and shows
 * the route's right or wrong pop-up. Closing that pop-up moves to the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Noda3FPantalla8 : MonoBehaviour, Noda3Pantalla
{
    /// <summary>
    /// dragging stays true from a press that hit a collider until the release; actividad gates all
    /// pointer handling.
    /// </summary>
    private bool dragging, actividad;
    private int ruta;
    private Transform obj, nivel, pops, tapa;
    private Vector3 posInicial;
    private ANoda3Menu menu;
    /// <summary>
    /// Filled from this GameObject's AudioSources; reproducirSonido uses index 1, so at least two
    /// must be present.
    /// </summary>
    public AudioSource[] audios;

    void Start()
    {

    }
    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("8");
        pops = nivel.Find("Pops");
        tapa = nivel.Find("Actividad").Find("Tapa");
        menu = GetComponent<ANoda3Menu>();
        audios = GetComponents<AudioSource>();

        AgregarMetodos();
        StartCoroutine(obtenerRuta());
    }

    private IEnumerator obtenerRuta()
    {
        yield return new WaitWhile(() => menu.menu.ruta == -1);
        ruta = menu.ruta;

        // Includes inactive children. On route 0 every child whose name contains "A" is enabled;
        // otherwise every child containing "B" is. The match is a case-sensitive substring test.
        foreach (Transform item in tapa.GetComponentsInChildren<Transform>(true))
        {
            if (ruta == 0)
            {
                if (item.name.Contains("A"))
                    item.gameObject.SetActive(true);
            }
            else
            {
                if (item.name.Contains("B"))
                    item.gameObject.SetActive(true);
            }
        }
    }

    void Update()
    {
        if (actividad)
            touchSelector();
    }

    private void AgregarMetodos()
    {
        foreach (Button item in pops.GetComponentsInChildren<Button>(true))
        {
            // Each lambda captures its own copy of the button.
            Button btn = item;
            // Pop-ups are told apart by the parent's name. Pop1 starts the activity; any other
            // pop-up hides itself, advances the level and stops input.
            if (btn.transform.parent.name == "Pop1")
            {
                btn.onClick.AddListener(() =>
                {
                    btn.transform.parent.gameObject.SetActive(false);
                    actividad = true;
                });
            }
            else if (btn.transform.parent.name.Contains("Incorrecto"))
            {
                btn.onClick.AddListener(() =>
                {
                    btn.transform.parent.gameObject.SetActive(false);
                    menu.SiguienteNivel();
                    actividad = false;
                });
            }
            else
            {
                btn.onClick.AddListener(() =>
                {
                    btn.transform.parent.gameObject.SetActive(false);
                    menu.SiguienteNivel();
                    actividad = false;
                });
            }
        }
    }

    private void reproducirSonido(string sonido)
    {
        // Sound effects play at 0.7 volume on the second AudioSource.
        audios[1].volume = 0.7f;
        playSound(sonido, audios[1]);
    }

    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // In the macOS editor sounds are read from StreamingAssets; on every other platform they
        // come from persistentDataPath, so the files must already exist there.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }
        // Spaces become underscores and ".ogg" is appended, so "Error" loads "<path>/Error.ogg".
        string newName = soundName.Replace(" ", "_");
        print("path: " + pathToDownload);
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Yielding the WWW resumes once the file is loaded. The clip is then created as streamed
        // 3D Ogg Vorbis and played.
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);

        audioSource.Play();
    }


    private void touchSelector()
    {

        // A far-off default point, so the raycast hits nothing when there is neither a touch nor a
        // mouse.
        Vector3 m = new Vector3(-100000f, -100000f, 0f);

        if (Input.touchCount > 0)
        {
            // The first touch takes priority over the mouse.
            m = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        else if (Input.mousePresent)
        {
            m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        // A zero-length ray at the pointer returns the collider under it, if any.
        RaycastHit2D hit = Physics2D.Raycast(m, Vector2.zero);

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            // A press on empty space leaves hit.collider null; the resulting exception is
            // swallowed and dragging stays unchanged.
            try
            {
                obj = hit.collider.transform;
                // The start position is kept so a drop away from the lid can snap back.
                posInicial = obj.position;
                dragging = true;
            }
            catch (System.Exception)
            {

            }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (dragging)
            {
                // On touch, the object is drawn 0.5 units above the finger so it stays visible; z
                // is forced to 0.
                obj.position = new Vector3(m.x, m.y + ((Input.touchCount > 0) ? 0.5f : 0.0f), 0.0f);
            }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || (Input.GetMouseButtonUp(0)))
        {
            if (dragging)
            {
                dragging = false;
                // A drop within 1.5 world units of the lid counts as a placement, right or wrong.
                // For example, a drop 1.2 units away is judged, while one 2 units away snaps back.
                if (Vector2.Distance(obj.position, this.tapa.position) < 1.5f)
                {
                    // Input stops after any placement; the shown pop-up's button later advances
                    // the level.
                    actividad = false;
                    if (obj.name.Contains("Madera"))
                    {
                        if (ruta == 0)
                            pops.Find("PopCorrectoA").gameObject.SetActive(true);
                        else
                            pops.Find("PopCorrectoB").gameObject.SetActive(true);
                        menu.marcador.AgregarEstrellas();
                    }
                    else
                    {
                        reproducirSonido("Error");
                        if (ruta == 0)
                            pops.Find("PopIncorrectoA").gameObject.SetActive(true);
                        else
                            pops.Find("PopIncorrectoB").gameObject.SetActive(true);
                    }
                }
                else
                {
                    obj.position = posInicial;
                }
            }
        }
    }
}
