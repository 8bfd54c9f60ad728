/*
 * Runs a numbered-screen activity. The canvas's direct children are kept in a dictionary by name
 * ("1", "2", "3" and so on), and SiguienteNivel hides the current screen and shows the next one or
 * a chosen one. From screen 3 on, it also calls Inicio on the matching Noda5Pantalla component and
 * shows the shared Interfaz bar. The challenge buttons on screen 2 clone this whole object before
 * jumping, and a later jump back to 2 activates that clone and destroys this object, so the run
 * restarts from a fresh copy. Update re-decides every frame which Interfaz parts are visible, and
 * all sounds are streamed from local .ogg files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Noda5RMenu : MonoBehaviour
{
    //Componentes

    public Noda5SMarcador marcador;

    /// <summary>
    /// Start sets this to this object's own Noda5RMenu, so every call made through it reaches this
    /// same instance.
    /// </summary>
    public Noda5RMenu menu;

    /// <summary>
    /// Inactive copy of this whole GameObject, made by each challenge button; each click replaces
    /// the reference. SiguienteNivel(2) activates it and destroys this object.
    /// </summary>
    public GameObject clon;

    //Variables
    private GameObject pantallaActual;

    public int ruta = -1;

    //Referencias
    private Transform canvas;

    private Transform retos;

    private Transform interfaz;

    private Transform Pops;

    private Transform btnEntrar;

    private Transform btnAceptar;

    private Noda5Pantalla pantallaScriptActual;

    //Lista
    private Dictionary<string, GameObject> pantallas = new Dictionary<string, GameObject>();

    /// <summary>
    /// Name of the visible screen as a number. Screen 1 is the starting screen, and both
    /// SiguienteNivel overloads move this value.
    /// </summary>
    public int nivelActual = 1;

    /// <summary>
    /// Filled in Start in hierarchy order. Index n serves screen n+3, so screen 3 uses element 0
    /// and screen 16 uses element 13; the order must line up with the screen numbers.
    /// </summary>
    private List<Noda5Pantalla> pantallasScript = new List<Noda5Pantalla>();

    /// <summary>
    /// Element 0 plays background music at 0.4 volume and element 1 plays effects at 0.7, so at
    /// least two AudioSources must sit on this object.
    /// </summary>
    public AudioSource[] audios;

    //Almacena el tiempo de inicio
    public string tiempoInicio;

    //Almacena la fecha
    public string fecha;

    //Solo oda 2 y 6
    public string idOda;
    public string idMiembro;
    // Use this for initialization
    private void Start()
    {
        // The first child must be the Canvas, which is given the main camera to render with.
        transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main.GetComponent<Camera>();
        foreach (var item in GetComponentsInChildren<Noda5Pantalla>())
        {
            pantallasScript.Add(item);
        }
        menu = GetComponent<Noda5RMenu>();
        // Random.Range with int arguments excludes the upper bound, so ruta is 0 or 1.
        ruta = UnityEngine.Random.Range(0, 2);
        /*Punto de inicio de la colección*/
        marcador = GetComponent<Noda5SMarcador>();


        canvas = transform.Find("Canvas");
        interfaz = canvas.Find("Interfaz");

        /*Cartas de reto antes de inicio*/

        Pops = canvas.Find("2").Find("Pops");
        btnEntrar = canvas.Find("1").Find("Entrar");
        btnAceptar = Pops.Find("pop").Find("Cerrar");


        retos = canvas.Find("2").Find("Retos");

        /*Guarda todos los hijos componentes del canvas*/
        foreach (Transform item in canvas.GetComponentsInChildren<Transform>(true))
        {
            /*Solo guarda los hijos directos del canvas*/
            if (item.parent == canvas && item.name != "Interfaz")
            {
                // Keys are the child names, so two direct children with the same name would make
                // Add throw.
                pantallas.Add(item.name, item.gameObject);
            }
        }

        // The listeners use btnEntrar, btnAceptar and retos, so this call has to follow the
        // lookups above.
        agregarMetodos();
        audios = GetComponents<AudioSource>();
        reproducirMusicaFondo("Sound_selva");
        // Defaults are written only when the key is missing, so values saved earlier are kept; the
        // final challenge reads these same keys.
        if (!PlayerPrefs.HasKey("IdMiembro"))
        {
            PlayerPrefs.SetInt("IdMiembro", 0);
        }

        if (!PlayerPrefs.HasKey("IdOda"))
        {
            PlayerPrefs.SetInt("IdOda", 5);
        }
    }

    IEnumerator obtenerRuta()
    {
        yield return new WaitWhile(() => menu.ruta == 0);
        ruta = menu.ruta;
    }

    private void agregarMetodos()
    {
        //En esta parte, solo se deben agregar metodos que condicionen el siguiente nivel
        //La transición de pantallas se hace en el metodoa [SiguienteNivel]
        Button btnEntrar_Nivel1 = btnEntrar.GetComponent<Button>();
        // Entrar moves from screen 1 to 2 and resets the saved star count to 0 for a new run.
        btnEntrar_Nivel1.onClick.AddListener(() =>
        {
            SiguienteNivel();
            PlayerPrefs.SetInt("od2_od5_estrellas", 0);
        });

        Button btnAceptar_Nivel2 = btnAceptar.GetComponent<Button>();
        btnAceptar_Nivel2.onClick.AddListener(() =>
        {
            Pops.gameObject.SetActive(false);
        });

        foreach (Button btn in retos.GetComponentsInChildren<Button>())
        {
            switch (btn.name)
            {
                case "Reto1":
                    btn.onClick.AddListener(() =>
                    {
                        reproducirMusicaFondo("Sound_aventuraviajereto"); //Agregado para sonido
                        // The clone is taken before SiguienteNivel hides screen 2, so the copied
                        // hierarchy still has screen 2 visible when the clone is reactivated.
                        clon = Instantiate(gameObject);
                        clon.SetActive(false);
                        // Challenge 1 starts at screen 3; the buttons below jump to 8, 11, 16, 20
                        // and 19.
                        SiguienteNivel(3);
                    });
                    break;

                case "Reto2":
                    btn.onClick.AddListener(() =>
                    {
                        clon = Instantiate(gameObject);
                        clon.SetActive(false);
                        menu.reproducirMusicaFondo("Sound_aventuraviajereto");//Agregado para sonido
                        SiguienteNivel(8);
                    });
                    break;

                case "Reto3":
                    btn.onClick.AddListener(() =>
                    {
                        clon = Instantiate(gameObject);
                        clon.SetActive(false);
                        SiguienteNivel(11);
                    });
                    break;

                case "Reto4":
                    btn.onClick.AddListener(() =>
                    {
                        clon = Instantiate(gameObject);
                        clon.SetActive(false);
                        menu.reproducirMusicaFondo("Sound_aventuraviajereto"); //Agregado para sonido
                        SiguienteNivel(16);
                    });
                    break;
                case "Proyecto":
                    btn.onClick.AddListener(() =>
                    {
                        clon = Instantiate(gameObject);
                        clon.SetActive(false);
                        SiguienteNivel(20);
                        menu.reproducirMusicaFondo("Fondoevaluacion");
                    });
                    break;
                case "RetoFinal":
                    btn.onClick.AddListener(() =>
                    {
                        clon = Instantiate(gameObject);
                        clon.SetActive(false);
                        SiguienteNivel(19);
                        menu.reproducirMusicaFondo("Fondoevaluacion");
                        
                        //Traemos la información del usuario
                        if (!PlayerPrefs.HasKey("IdMiembro"))
                        {
                            PlayerPrefs.SetInt("IdMiembro", 0);
                        }

                        if (!PlayerPrefs.HasKey("IdOda"))
                        {
                            PlayerPrefs.SetInt("IdOda", 5);
                        }
                        
                        idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
                        idOda = PlayerPrefs.GetInt("IdOda").ToString();
                        //Obtenemos la hora en que fuera iniciada
                        tiempoInicio = DateTime.Now.ToString("HH:mm");
                        
                        //AGREGAMOS LA FECHA
                        fecha  = DateTime.Now.ToString("dd-MM-yyyy");
                    });
                    break;

                default:
                    // Any other button under Retos gets no listener.
                    print("notDefined");
                    break;
            }
        }
    }

    /// <summary>
    /// Advances one screen, e.g. from 1 to 2, by hiding the screen named by nivelActual and showing
    /// the next. Screens 1 and 2 stop there. From 3 on, the script at index nivelActual−3 is
    /// resolved, started with Inicio and kept as the current one. A screen name missing from the
    /// dictionary leaves aux null, and SetActive then throws.
    /// </summary>
    public void SiguienteNivel()
    {
        GameObject aux;
        pantallas.TryGetValue(nivelActual.ToString(), out aux);
        aux.SetActive(false);
        nivelActual++;
        pantallas.TryGetValue(nivelActual.ToString(), out aux);
        aux.SetActive(true);
        int a = int.Parse(nivelActual.ToString());
        if (a < 3)
            return;
        Noda5Pantalla script = pantallasScript[a - 3];
        // The listed instance may sit on a child; this looks up the component of the same type on
        // this GameObject, and that is the one that gets started.
        script = gameObject.GetComponent(script.GetType()) as Noda5Pantalla;
        script.Inicio();
        pantallaScriptActual = script;
        if (a > 2)
        {
            interfaz.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Jumps straight to any screen, e.g. from 2 to 16, which runs pantallasScript[13]. A jump to 2
    /// hands control over to the clone instead of starting a script.
    /// </summary>
    public void SiguienteNivel(int siguienteNivel)
    {
        GameObject aux;
        pantallas.TryGetValue(nivelActual.ToString(), out aux);
        aux.SetActive(false);
        nivelActual = siguienteNivel;
        pantallas.TryGetValue(nivelActual.ToString(), out aux);
        aux.SetActive(true);
        int a = int.Parse(nivelActual.ToString());
        if (a < 3)
        {
            if (a == 2)
            {
                // Relies on clon having been made by a challenge button on this instance.
                clon.SetActive(true);
                // Destroying this object stops its Update and coroutines; the clone then runs its
                // own Start and takes over.
                Destroy(gameObject);
            }
            return;
        }
        Noda5Pantalla script = pantallasScript[a - 3];
        script = gameObject.GetComponent(script.GetType()) as Noda5Pantalla;
        script.Inicio();
        pantallaScriptActual = script;
        // Always true here, because a is at least 3.
        if (a > 2)
        {
            interfaz.gameObject.SetActive(true);
        }
        // A jump reloads the saved stars, as the menu copy swapped in at screen 2 starts with none.
        marcador.CargarEstrellas();
    }

    //Reproduce el sonido de fondo desde un archivo ogg local
    public void reproducirMusicaFondo(string sonido)
    {
        audios[0].volume = 0.4f;
        playSound(sonido, audios[0]);
    }
    //Reproduce sonidos dentro de los retos desde un archivo ogg local
    public void ReproducirSonido(string sonido)
    {
        audios[1].volume = 0.7f;
        playSound(sonido, audios[1]);
    }

    /// <summary>
    /// Each sound loads in its own coroutine, so several loads can overlap, and whichever finishes
    /// last leaves its clip on the shared source.
    /// </summary>
    private void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }
	IEnumerator pSound(string soundName, AudioSource audioSource)
{
    string pathToDownload = string.Empty;
    // In the macOS editor sounds come from StreamingAssets; on every other platform they come from
    // the persistent data folder.
    if(Application.platform == RuntimePlatform.OSXEditor)
        pathToDownload = Application.streamingAssetsPath;
    else
        pathToDownload = Application.persistentDataPath;

    // Spaces become underscores, so "Sound selva" loads Sound_selva.ogg.
    string newName = soundName.Replace(" ", "_");
    print("path: " + pathToDownload);
    WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");   
    yield return audio;
    // The clip is streamed as OGG Vorbis. Play restarts the source with the new clip, cutting off
    // whatever it was playing.
    audioSource.clip = audio.GetAudioClip (true, true, AudioType.OGGVORBIS);
    audioSource.Play ();
}

    /// <summary>
    /// Finds every child by name on each frame, so renaming any of these objects breaks this only
    /// at run time.
    /// </summary>
    private void Update()
    {
        /*Mientras exista la interfaz de menú, se desactiva (No la destruyo porque ya pague :( y es necesaria)*/
        if (transform.Find("Canvas").Find("2").gameObject.activeInHierarchy)

        {
            // On screen 2 only Salir shows; on every other screen Inicio and the marker show
            // instead.
            interfaz.Find("Botones").Find("Inicio").GetComponent<Button>().enabled = false;
            interfaz.Find("Botones").Find("Inicio").GetComponent<Image>().enabled = false;
            interfaz.Find("Botones").Find("Inicio").GetChild(0).gameObject.SetActive(false);
            interfaz.Find("Marcador").gameObject.SetActive(false);
            interfaz.Find("Botones").Find("Salir").GetComponent<Button>().enabled = true;
            interfaz.Find("Botones").Find("Salir").GetComponent<Image>().enabled = true;
            interfaz.Find("Botones").Find("Salir").GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            interfaz.Find("Botones").Find("Inicio").GetComponent<Button>().enabled = true;
            interfaz.Find("Botones").Find("Inicio").GetComponent<Image>().enabled = true;
            interfaz.Find("Botones").Find("Inicio").GetChild(0).gameObject.SetActive(true);
            interfaz.Find("Marcador").gameObject.SetActive(true);
            interfaz.Find("Botones").Find("Salir").GetChild(0).gameObject.SetActive(false);
            interfaz.Find("Botones").Find("Salir").GetComponent<Button>().enabled = false;
            interfaz.Find("Botones").Find("Salir").GetComponent<Image>().enabled = false;
        }

        // The Interfaz is hidden on screens 1 and 19, overriding what SiguienteNivel set.
        if (transform.Find("Canvas").Find("1").gameObject.activeInHierarchy || transform.Find("Canvas").Find("19").gameObject.activeInHierarchy)
            interfaz.gameObject.SetActive(false);
        else
            interfaz.gameObject.SetActive(true);

        // This block runs last, so its choice for the marker is the one that stands at the end of
        // the frame; e.g. on screen 19 the marker ends hidden even though the block above showed
        // it.
        if (transform.Find("Canvas").Find("19").gameObject.activeInHierarchy || transform.Find("Canvas").Find("20").gameObject.activeInHierarchy)
            interfaz.Find("Marcador").gameObject.SetActive(false);
        else
            interfaz.Find("Marcador").gameObject.SetActive(true);
    }
}
