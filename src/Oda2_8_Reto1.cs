/*
 * Drives a Unity lesson made of a title screen, a challenge list, four challenges and an
 * evaluation. The first challenge runs as a chain of panels (pantalla2 to pantalla7), each shown
 * in one of two variants chosen by rand. Start caches every panel and button by its hierarchy path
 * and wires the click listeners. The handlers then show and hide child objects, and Invoke timers
 * link the steps: speech bubble, quiz popup, animation, drag-and-drop, next panel. Update
 * refreshes the bone counter, runs drag-and-drop while bandera is set, and advances the typewriter
 * text started by animateString. Sounds are loaded from .ogg files at play time by pSound, and the
 * bone score (huesos) is kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Expects these child objects: Index, Retos, Reto1 to Reto4 and Evaluacion, each with a Canvas
/// child, plus a menu canvas at child index 7. It also needs at least two AudioSource components on
/// the same object. If any name or path used in Start is missing, Find returns null and the chained
/// call throws, so nothing after that point is wired.
/// </summary>
public class Oda2_8_Reto1 : MonoBehaviour
{
    /// <summary>
    /// elem holds the piece picked by mouse or touch and becomes null after a successful snap. The
    /// other fields are the top-level panels found in Start.
    /// </summary>
    GameObject elem,
        index, retos, reto1, reto2, reto3, reto4, evaluacion, Menu;
    /// <summary>
    /// Each button is resolved once in Start from a fixed hierarchy path. aceptar and IniciarGlobo
    /// tell buttons apart by reference equality, so each field must point at its own distinct
    /// button.
    /// </summary>
    Button btnEntrar,
        btnReto1, btnReto2, btnReto3, btnReto4, btnProyecto,
            btnAceptar0, btnAceptar1, btnAceptar2, btnAceptar3, btnAceptar4, btnAceptar5, btnAceptar6, btnAceptar7, btnAceptar8,
            btnAceptar9, btnAceptar10, btnAceptar11, btnAceptar12, btnAceptar13, btnAceptar14, btnAceptar15, btnAceptar16, btnAceptar17, btnAceptar18,
            btnAceptar19, btnAceptar20,
            btnSiV1, btnNoV1, btnSiV2, btnNoV2,
            btnSiP5V1, btnNoP5V1, btnSiP5V2, btnNoP5V2,
            btnBienV1, btnMal1V1, btnMal2V1, btnBienV2, btnMal1V2, btnMal2V2,
            btnGlobo1, btnGlobo2, btnGlobo3, btnGlobo4,
            btnBienP5V1, btnMal1P5V1, btnMal2P5V1, btnBienP5V2, btnMal1P5V2, btnMal2P5V2,
            btnAceptarInicio;

    /// <summary>
    /// Typewriter state. timeAnimation counts down from timeTotal in Update. The share of time
    /// elapsed sets how many characters of text are shown in label.
    /// </summary>
    private float timeAnimation = 0;
    private float timeTotal = 0;
    private bool animationStarted = false;

    /// <summary>
    /// bandera turns on drag-and-drop in Update, and dragging is true between pick and release.
    /// entro is set by globo2. oportunidadV1 and oportunidadV2 become true when the player retries
    /// a pantalla3 question; after that, a right answer no longer pays bones.
    /// </summary>
    bool bandera = false, dragging = false, entro, oportunidadV1, oportunidadV2;
    /// <summary>
    /// The same retry flags for the pantalla5 questions, one per variant.
    /// </summary>
    bool oportunidad5V1, oportunidad5V2;

    /// <summary>
    /// While true, SpawnObjects keeps toggling the hand hint. Clearing it ends the loop after its
    /// current 0.8 s wait.
    /// </summary>
    bool ciclo = false;
    private Text label;
    /// <summary>
    /// adoquin and barda count the pieces snapped into slots on pantalla3 and pantalla5; each is
    /// reset to 0 when its done popup opens. huesos is the bone score shown on screen and saved to
    /// PlayerPrefs in NextLevel.
    /// </summary>
    int adoquin = 0, barda = 0, huesos = 0;
    /// <summary>
    /// Holds an inactive copy of this whole object. Every Reto method replaces it with a new copy.
    /// </summary>
    public GameObject Clon;

    /// <summary>
    /// Drop slots filled in Start: Adoquines for pantalla3 variant 2, posAdoquin for variant 1,
    /// bardas (8 slots) and bardas2 (10 slots) for the two pantalla5 variants. The order follows
    /// child order. A slot counts as free while it has no children.
    /// </summary>
    ArrayList Adoquines = new ArrayList();
    ArrayList posAdoquin = new ArrayList();
    /// <summary>
    /// World position of the piece when it was picked. A drop that reaches no slot sends the piece
    /// back here.
    /// </summary>
    Vector3 posIni;
    ArrayList bardas = new ArrayList();
    ArrayList bardas2 = new ArrayList();

    /// <summary>
    /// Filled from this object's AudioSource components in Start. Index 0 carries the background
    /// music and index 1 the short effects, so at least two sources are required.
    /// </summary>
    public AudioSource[] audios;
    string text;
    /// <summary>
    /// rand picks the variant, 0 or 1, for the first challenge and the evaluation. The
    /// oportunidades counters count wrong answers per question panel and per variant.
    /// </summary>
    int rand, oportunidades, oportunidadesV2, oportunidades5V1, oportunidades5V2;

    /// <summary>
    /// Reto5 fills these from PlayerPrefs and the clock when the evaluation opens.
    /// </summary>
    public string tiempoInicio, fecha, idOda, idMiembro;

    // Use this for initialization
    void Start ()
    {
        // Each panel's Canvas gets Camera.main as its world camera, the camera its UI is drawn and
        // clicked through in camera or world space modes.
        index = transform.Find("Index").gameObject;
        index.transform.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        retos = transform.Find("Retos").gameObject;
        retos.transform.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        reto1 = transform.Find("Reto1").gameObject;
        reto1.transform.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        reto2 = transform.Find("Reto2").gameObject;
        reto2.transform.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        reto3 = transform.Find("Reto3").gameObject;
        reto3.transform.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        reto4 = transform.Find("Reto4").gameObject;
        reto4.transform.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        evaluacion = transform.Find("Evaluacion").gameObject;
        evaluacion.transform.Find("Canvas").GetComponent<Canvas>().worldCamera = Camera.main;

        // The menu is taken by child position, not by name. Reordering the children under this
        // object changes which object it is.
        Menu = transform.GetChild(7).gameObject;
        Menu.GetComponent<Canvas>().worldCamera = Camera.main;

        // The array follows the component order on the object, so the first two sources become
        // audios[0] and audios[1].
        audios = GetComponents<AudioSource>();

        btnEntrar = index.transform.Find("Canvas").Find("entrar").GetComponent<Button>();

        btnReto1 = retos.transform.Find("Canvas").Find("Reto1").GetComponent<Button>();
        btnReto2 = retos.transform.Find("Canvas").Find("Reto2").GetComponent<Button>();
        btnReto3 = retos.transform.Find("Canvas").Find("Reto3").GetComponent<Button>();
        btnReto4 = retos.transform.Find("Canvas").Find("Reto4").GetComponent<Button>();
        btnProyecto = retos.transform.Find("Canvas").Find("Reto5").GetComponent<Button>();

        // Paths in reto1 follow Canvas/pantallaN/variant/popup/button. The variant child is named
        // '1' for rand 0 and '2' for rand 1. The pop, correcto, cansado, popListo and popNo popups
        // each hold an aceptar button handled by aceptar.
        btnAceptar1 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("pop").Find("aceptar").GetComponent<Button>();
        btnBienV1 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").Find("bien").GetComponent<Button>();
        btnMal1V1 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2V1 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").Find("mal2").GetComponent<Button>();
        btnBienV2 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").Find("bien").GetComponent<Button>();
        btnMal1V2 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2V2 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").Find("mal2").GetComponent<Button>();
        btnAceptar2 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnSiV1 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNoV1 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("Incorrecto").Find("no").GetComponent<Button>();
        btnAceptar3 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("cansado").Find("aceptar").GetComponent<Button>();
        btnAceptar4 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("popListo").Find("aceptar").GetComponent<Button>();
        btnSiV2 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNoV2 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("Incorrecto").Find("no").GetComponent<Button>();

        // The pantalla5 Incorrecto popups for both variants, each with a retry button (si) and a
        // give-up button (no).
        btnSiP5V1 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNoP5V1 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("Incorrecto").Find("no").GetComponent<Button>();
        btnSiP5V2 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNoP5V2 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("Incorrecto").Find("no").GetComponent<Button>();

        btnAceptar5 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptar6 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar7 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("cansado").Find("aceptar").GetComponent<Button>();
        btnAceptar8 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("popListo").Find("aceptar").GetComponent<Button>();

        btnAceptar0 = reto1.transform.Find("Canvas").Find("pantalla2").Find("pop").Find("aceptar").GetComponent<Button>();

        btnAceptar9 = reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar10 = reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("popNo").Find("aceptar").GetComponent<Button>();

        btnAceptar11 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptar12 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar13 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("cansado").Find("aceptar").GetComponent<Button>();
        btnAceptar14 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("popListo").Find("aceptar").GetComponent<Button>();
        btnAceptar15 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("popNo").Find("aceptar").GetComponent<Button>();

        btnAceptar16 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptar17 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar18 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("cansado").Find("aceptar").GetComponent<Button>();
        btnAceptar19 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("popListo").Find("aceptar").GetComponent<Button>();
        btnAceptar20 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("popNo").Find("aceptar").GetComponent<Button>();

        // Answer buttons for the pantalla5 question. Revisar2 treats only the object named 'bien'
        // as correct.
        btnMal1P5V1 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2P5V1 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("respuestas").Find("mal2").GetComponent<Button>();
        btnBienP5V1 = reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("respuestas").Find("bien").GetComponent<Button>();
        btnMal1P5V2 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2P5V2 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("respuestas").Find("mal2").GetComponent<Button>();
        btnBienP5V2 = reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("respuestas").Find("bien").GetComponent<Button>();

        btnAceptarInicio = retos.transform.Find("Canvas").Find("pop").Find("aceptar").GetComponent<Button>();

        // Closes the intro popup on the challenge list.
        btnAceptarInicio.onClick.AddListener(delegate ()
        {
            popRetos();
        });
        
        // One button per speech bubble: pantalla2, each pantalla4 variant, and pantalla7.
        // IniciarGlobo picks the text and the follow-up timers from the button that was pressed.
        btnGlobo1 = reto1.transform.Find("Canvas").Find("pantalla2").Find("globo").GetComponent<Button>();
        btnGlobo1.onClick.AddListener(delegate ()
        {
            IniciarGlobo(btnGlobo1);
        });
        btnGlobo2 = reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("globo").GetComponent<Button>();
        btnGlobo2.onClick.AddListener(delegate ()
        {
            IniciarGlobo(btnGlobo2);
        });
        btnGlobo3 = reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("globo").GetComponent<Button>();
        btnGlobo3.onClick.AddListener(delegate ()
        {
            IniciarGlobo(btnGlobo3);
        });
        btnGlobo4 = reto1.transform.Find("Canvas").Find("pantalla7").Find("globo").GetComponent<Button>();
        btnGlobo4.onClick.AddListener(delegate ()
        {
            IniciarGlobo(btnGlobo4);
        });

        // Menu navigation. Entrar shows the challenge list, each list button starts its challenge,
        // and the fifth opens the evaluation.
        btnEntrar.onClick.AddListener(delegate ()
        {
            Entrar();
        });

        btnReto1.onClick.AddListener(delegate ()
        {
            Reto1();
        });

        btnReto2.onClick.AddListener(delegate ()
        {
            Reto2();
        });

        btnReto3.onClick.AddListener(delegate ()
        {
            Reto3();
        });

        btnReto4.onClick.AddListener(delegate ()
        {
            Reto4();
        });

        btnProyecto.onClick.AddListener(delegate ()
        {
            Reto5();
        });

        // Every aceptar button goes through aceptar, which closes the popup that owns it and
        // starts the next step.
        btnAceptar1.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar1);
        });

        // The lambda reads the rand field when the click happens, not when the listener is added.
        // So the answer is graded against the variant that pop1Of picks later.
        btnBienV1.onClick.AddListener(delegate ()
        {
            Revisar1(btnBienV1, rand);
        });
        btnMal1V1.onClick.AddListener(delegate ()
        {
            Revisar1(btnMal1V1, rand);
        });
        btnMal2V1.onClick.AddListener(delegate ()
        {
            Revisar1(btnMal2V1, rand);
        });
        // The variant 2 answers pass the variant 1 button objects. Revisar1 grades only by the
        // button's name and the version argument, so the outcome depends on the name: 'bien' is
        // right, anything else is wrong.
        btnBienV2.onClick.AddListener(delegate ()
        {
            Revisar1(btnBienV1, rand);
        });
        btnMal1V2.onClick.AddListener(delegate ()
        {
            Revisar1(btnMal1V1, rand);
        });
        btnMal2V2.onClick.AddListener(delegate ()
        {
            Revisar1(btnMal2V1, rand);
        });

        btnAceptar2.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar2);
        });

        // The retry and give-up choices of the variant 1 Incorrecto popup on pantalla3.
        btnSiV1.onClick.AddListener(delegate ()
        {
            SiV1();
        });
        btnNoV1.onClick.AddListener(delegate ()
        {
            NoV1();
        });

        btnAceptar3.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar3);
        });

        btnAceptar4.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar4);
        });

        btnAceptar5.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar5);
        });

        btnAceptar6.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar6);
        });

        btnAceptar7.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar7);
        });

        btnAceptar8.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar8);
        });

        btnAceptar0.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar0);
        });

        btnAceptar9.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar9);
        });

        btnAceptar10.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar10);
        });

        btnAceptar11.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar11);
        });

        btnAceptar12.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar12);
        });

        btnAceptar13.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar13);
        });

        btnAceptar14.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar14);
        });

        btnAceptar15.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar15);
        });

        btnAceptar16.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar16);
        });

        btnAceptar17.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar17);
        });

        btnAceptar18.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar18);
        });

        btnAceptar19.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar19);
        });

        btnAceptar20.onClick.AddListener(delegate ()
        {
            aceptar(btnAceptar20);
        });

        btnSiV2.onClick.AddListener(delegate ()
        {
            SiV2();
        });

        // Besides running the give-up step, this listener hides the retry button of the same
        // popup. The variant 1 listener does not.
        btnNoV2.onClick.AddListener(delegate ()
        {
            NoV2();
            btnSiV2.gameObject.SetActive(false);
        });

        // pantalla5 answers go through Revisar2, using rand as it is at click time.
        btnBienP5V1.onClick.AddListener(delegate ()
        {
            Revisar2(btnBienP5V1, rand);
        });

        btnMal1P5V1.onClick.AddListener(delegate ()
        {
            Revisar2(btnMal1P5V1, rand);
        });
        btnMal2P5V1.onClick.AddListener(delegate ()
        {
            Revisar2(btnMal2P5V1, rand);
        });
        btnBienP5V2.onClick.AddListener(delegate ()
        {
            Revisar2(btnBienP5V2, rand);
        });
        // This listener passes btnMal2P5V2. Both objects are wrong answers by name, so Revisar2
        // treats them alike.
        btnMal1P5V2.onClick.AddListener(delegate ()
        {
            Revisar2(btnMal2P5V2, rand);
        });
        btnMal2P5V2.onClick.AddListener(delegate ()
        {
            Revisar2(btnMal2P5V2, rand);
        });

        btnSiP5V1.onClick.AddListener(delegate ()
        {
            SiP5V1();
        });
        btnSiP5V2.onClick.AddListener(delegate ()
        {
            SiP5V2();
        });
        btnNoP5V1.onClick.AddListener(delegate ()
        {
            NoP5V1();
        });
        btnNoP5V2.onClick.AddListener(delegate ()
        {
            NoP5V2();
        });

        // Each list takes the first children of its posAdoquines container, in order. The loop
        // bounds (8, 8, 8, 10) match the slot counts scanned in Update, and GetChild throws if a
        // container has fewer children.
        for (int i = 0; i <= 7; i++) //Para rellenar el arraylist de los adoquines blancos
        {
            Adoquines.Add(reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("posAdoquines").GetChild(i).transform);
        }
        for (int i = 0; i <= 7; i++) //Para rellenar el arraylist de los adoquines flor de barro
        {
            posAdoquin.Add(reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("posAdoquines").GetChild(i).transform);
        }

        for (int i = 0; i <= 7; i++) //Para rellenar el arraylist de las bardas cuadradas
        {
            bardas.Add(reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("posAdoquines").GetChild(i).transform);
        }

        for (int i = 0; i <= 9; i++) //Para rellenar el arraylist de las bardas triangulares
        {
            bardas2.Add(reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("posAdoquines").GetChild(i).transform);
        }

        // Starts the bird ambience on audios[0]. The volume set on the next line applies before
        // playback, because pSound calls Play only after the file has loaded in a later frame.
        playSound(audios[0], "Birds");
        audios[0].volume = 0.4f;

        print("Start");
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Only the first active screen in this chain gets its bone counter refreshed each frame.
        // For pantalla3 to pantalla5, rand picks the variant's counter. The counter text is the
        // first child of the screen's huesos object.
        if (reto1.transform.Find("Canvas").Find("pantalla2").gameObject.activeInHierarchy) //Actualizar # huesitos(Versión 0)
        {
            reto1.transform.Find("Canvas").Find("pantalla2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
        }
        else if (reto1.transform.Find("Canvas").Find("pantalla3").gameObject.activeInHierarchy) //Versión 0
        {
            if (rand == 0)
            {
                reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            }
        }
        else if (reto1.transform.Find("Canvas").Find("pantalla4").gameObject.activeInHierarchy) //Versión 0
        {
            if (rand == 0)
            {
                reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            }
        }
        else if (reto1.transform.Find("Canvas").Find("pantalla5").gameObject.activeInHierarchy) //Versión 0
        {
            if (rand == 0)
            {
                reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            }
        }
        else if (reto1.transform.Find("Canvas").Find("pantalla7").gameObject.activeInHierarchy)
        {
            reto1.transform.Find("Canvas").Find("pantalla7").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
        }

        // Drag-and-drop runs only after an aceptar handler has set bandera at the end of the slab
        // or fence animation. The completion checks come before the input handling, so the done
        // popup opens on the frame after the last snap.
        if (bandera) //Drag & drop
        {
            // Both pantalla3 variants have eight slots, so eight snaps finish the floor. Resetting
            // adoquin to 0 makes the popup and its sound fire only once.
            if (reto1.transform.Find("Canvas").Find("pantalla3").gameObject.activeInHierarchy && adoquin == 8) //Versión 0
            {
                if (rand == 0)
                {
                    audios[1].volume = 0.7f;
                    playSound(audios[1], "Sound_openPopUp");
                    reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("popListo").gameObject.SetActive(true);
                    reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("popListo").gameObject.SetActive(false);
                    adoquin = 0;
                }
                else
                {
                    audios[1].volume = 0.7f;
                    playSound(audios[1], "Sound_openPopUp");
                    reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("popListo").gameObject.SetActive(false);
                    reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("popListo").gameObject.SetActive(true);
                    adoquin = 0;
                }
            }

            if(reto1.transform.Find("Canvas").Find("pantalla5").gameObject.activeInHierarchy)
            {
                // Variant 1 has eight fence slots and variant 2 has ten. In variant 1, barda is
                // reset at 8 and cannot reach 10, so the barda == 10 branch only fires for the
                // ten-slot list.
                if (barda == 8 && rand == 0) //Versión 0
                {
                    audios[1].volume = 0.7f;
                    playSound(audios[1], "Sound_openPopUp");
                    reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("popListo").gameObject.SetActive(true);
                    barda = 0;
                }
                else if (barda == 10)
                {
                    audios[1].volume = 0.7f;
                    playSound(audios[1], "Sound_openPopUp");
                    reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("popListo").gameObject.SetActive(true);
                    barda = 0;
                }
            }

            // Mouse path. A ray with zero direction only tests the collider under the cursor's
            // world point. The hit object and its position are stored, and moving it to last
            // sibling draws it above the other pieces in its container.
            if (Input.GetMouseButtonDown(0)) // Touch
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    try
                    {
                        elem = hit.collider.gameObject;
                        posIni = elem.transform.position;
                        dragging = true;
                        elem.transform.SetAsLastSibling();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // While held, the piece follows the cursor in x and y but keeps its own z, so its
            // depth does not change.
            if (dragging)
            {
                Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                elem.transform.position = new Vector3(vector.x, vector.y, elem.transform.position.z);
            }
            // On release the screen is identified by the piece's great-grandparent name. Pieces
            // must therefore sit three levels under pantalla3, pantalla4 or pantalla5 (screen,
            // variant, container, piece), or the name checks fail.
            if (Input.GetMouseButtonUp(0) && dragging) // Release
            {
                bool cond = false;
                dragging = false;
                if (elem.transform.parent.parent.parent.name == "pantalla3")
                {
                    if(rand == 0) //Versión 0
                    {
                        // Scans the eight slots and snaps to the first free one closer than 0.5
                        // world units. After a snap elem is null, so the guard stops any later
                        // slot from taking the same piece. Destroying the collider keeps the piece
                        // from being picked again, and its new parent marks the slot as full.
                        for (int i = 0; i < 8; i++)
                        {
                            Transform tr = (Transform)posAdoquin[i];
                            if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                            {
                                elem.transform.position = tr.position;
                                elem.transform.SetParent(tr);
                                Destroy(elem.GetComponent<Collider2D>());
                                elem = null;
                                cond = true;
                                adoquin++;
                            }
                        }
                        // No free slot was in reach, so the piece returns to where it was picked.
                        if (!cond)
                        {
                            elem.transform.position = posIni;
                            dragging = false;
                        }
                    }
                    else
                    {
                        // The same snap rule, checked against the variant 2 slot list.
                        for (int i = 0; i < 8; i++)
                        {
                            Transform tr = (Transform)Adoquines[i];
                            if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                            {
                                elem.transform.position = tr.position;
                                elem.transform.SetParent(tr);
                                Destroy(elem.GetComponent<Collider2D>());
                                elem = null;
                                cond = true;
                                adoquin++;
                            }
                        }
                        if (!cond)
                        {
                            elem.transform.position = posIni;
                            dragging = false;
                        }
                    }
                }
                else if (elem.transform.parent.parent.parent.name == "pantalla4") //version 0 pero no importa porque hasta lo de cama en la casita apenas iba a poner a diferenciar los niveles
                {
                    // Variant 1 compares x only, since y is zeroed on both sides, with a reach of
                    // 1.2 units. For example, a piece at x = 3.0 with the marker at x = 2.0 is 1.0
                    // away and snaps at any height.
                    if(rand == 0)
                    {
                        if (Vector2.Distance(new Vector2(elem.transform.position.x, 0), new Vector2(reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("posicion").position.x, 0)) < 1.2f)
                        {
                            elem.transform.position = reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("posicion").position;
                            // The collider is disabled, not destroyed, so the placed piece stays
                            // on screen but can no longer be picked.
                            elem.transform.GetComponent<BoxCollider2D>().enabled = false;

                            // cond is never set on this path, so only the piece name matters.
                            // Placing '1' hides house '2' and placing '2' hides house '1'. Either
                            // way, globo2 shows the bubble two seconds later.
                            if (elem.name == "1" && cond == false)
                            {
                                reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("casas").Find("2").gameObject.SetActive(false);
                                Invoke("globo2", 2);
                                audios[1].volume = 0.7f;
                                playSound(audios[1], "completo");
                            }
                            else if (elem.name == "2" && cond == false)
                            {
                                audios[1].volume = 0.7f;
                                playSound(audios[1], "completo");
                                reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("casas").Find("1").gameObject.SetActive(false);
                                Invoke("globo2", 2);
                            }
                            dragging = false;
                        }
                        else
                        {
                            elem.transform.position = posIni;
                            dragging = false;
                        }
                    }
                    else
                    {
                        // Variant 2 measures the 2D distance to a point built from the x of
                        // posiciones/1 and the y of posiciones/2. A hit snaps the piece to
                        // posiciones/1 and hides house '2'.
                        if (Vector2.Distance(new Vector2(elem.transform.position.x, elem.transform.position.y), new Vector2(reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("1").position.x, reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position.y)) < 1.2f && cond == false)
                        {
                            elem.transform.position = reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("1").position;
                            reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("casas").Find("2").gameObject.SetActive(false);
                            elem.GetComponent<BoxCollider2D>().enabled = false;
                            audios[1].volume = 0.7f;
                            playSound(audios[1], "completo");
                            Invoke("globo2", 2);
                            dragging = false;
                        }
                        else if (Vector2.Distance(new Vector2(elem.transform.position.x, elem.transform.position.y), new Vector2(reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position.x, reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position.y)) < 1.2f && cond == false)
                        {
                            elem.transform.position = reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position;
                            reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("casas").Find("1").gameObject.SetActive(false);
                            elem.GetComponent<BoxCollider2D>().enabled = false;
                            audios[1].volume = 0.7f;
                            playSound(audios[1], "completo");
                            Invoke("globo2", 2);
                            dragging = false;
                        }
                        else
                        {
                            elem.transform.position = posIni;
                            dragging = false;
                        }
                    }
                }
                else if (elem.transform.parent.parent.parent.name == "pantalla5")
                {
                    // Fence pieces snap like the slabs, with the same 0.5 reach. They also take
                    // the slot's rotation, so an angled slot turns the piece to match.
                    if(rand == 0) //Versión 0
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            Transform tr = (Transform)bardas[i];
                            if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                            {
                                elem.transform.position = tr.position;
                                elem.transform.rotation = tr.rotation;
                                elem.transform.SetParent(tr);
                                Destroy(elem.GetComponent<Collider2D>());
                                elem = null;
                                cond = true;
                                barda++;
                            }
                        }
                        if (!cond)
                        {
                            elem.transform.position = posIni;
                            dragging = false;
                        }
                    }
                    else
                    {
                        // Variant 2 scans all ten slots of bardas2. barda counts up toward the 10
                        // checked above.
                        for (int i = 0; i < 10; i++)
                        {
                            Transform tr = (Transform)bardas2[i];
                            if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                            {
                                elem.transform.position = tr.position;
                                elem.transform.rotation = tr.rotation;
                                elem.transform.SetParent(tr);
                                Destroy(elem.GetComponent<Collider2D>());
                                elem = null;
                                cond = true;
                                barda++;
                            }
                        }
                        if (!cond)
                        {
                            elem.transform.position = posIni;
                            dragging = false;
                        }
                    }
                }
            }
            // Touch path. The ray uses the position of the last touch, while the phase checks read
            // touch 0; with one finger down these are the same touch.
            if (Input.touchCount > 0) // Touch
            {
                Vector3 ray = Camera.main.ScreenToWorldPoint(Input.GetTouch(Input.touchCount - 1).position);
                Vector2 v2 = new Vector2(ray.x, ray.y);
                RaycastHit2D hit = Physics2D.Raycast(v2, Vector2.zero);
                // If nothing is under the finger, hit.collider is null and the exception is
                // swallowed. elem and dragging then keep their previous values.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    try
                    {
                        elem = hit.collider.gameObject;
                        posIni = elem.transform.position;
                        dragging = true;
                        elem.transform.SetAsLastSibling();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved && dragging)
                {
                    // The dragged piece is drawn half a unit above the touch point, keeping its z.
                    elem.transform.position = new Vector3(v2.x, v2.y + .5f, elem.transform.position.z);
                }
                // Release handling repeats the mouse rules: the same screens, reaches, snap,
                // collider removal and return to posIni.
                if (Input.GetTouch(0).phase == TouchPhase.Ended && dragging)
                {
                    bool cond = false;
                    dragging = false;
                    if (elem.transform.parent.parent.parent.name == "pantalla3")
                    {
                        if (rand == 0) //Versión 0
                        {
                            for(int i = 0; i < 8; i++)
                            {
                                Transform tr = (Transform) posAdoquin[i];
                                if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                                {
                                    elem.transform.position = tr.position;
                                    elem.transform.SetParent(tr);
                                    Destroy(elem.GetComponent<Collider2D>());
                                    elem = null;
                                    cond = true;
                                    adoquin++;
                                }
                            }
                            if (!cond)
                            {
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                Transform tr = (Transform)Adoquines[i];
                                if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                                {
                                    elem.transform.position = tr.position;
                                    elem.transform.SetParent(tr);
                                    Destroy(elem.GetComponent<Collider2D>());
                                    elem = null;
                                    cond = true;
                                    adoquin++;
                                }
                            }
                            if (!cond)
                            {
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }    
                    }
                    else if (elem.transform.parent.parent.parent.name == "pantalla4") //version 0 pero no importa porque hasta lo de cama en la casita apenas iba a poner a diferenciar los niveles
                    {
                        if(rand == 0)
                        {
                            if (Vector2.Distance(new Vector2(elem.transform.position.x, 0), new Vector2(reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("posicion").position.x, 0)) < 1.2f)
                            {
                                elem.transform.position = reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("posicion").position;
                                elem.transform.GetComponent<BoxCollider2D>().enabled = false;

                                if (elem.name == "1" && cond == false)
                                {
                                    reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("casas").Find("2").gameObject.SetActive(false);
                                    Invoke("globo2", 2);
                                    audios[1].volume = 0.7f;
                                    playSound(audios[1], "completo");
                                }
                                else if (elem.name == "2" && cond == false)
                                {
                                    audios[1].volume = 0.7f;
                                    playSound(audios[1], "completo");
                                    reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("casas").Find("1").gameObject.SetActive(false);
                                    Invoke("globo2", 2);
                                }
                                dragging = false;
                            }
                            else
                            {
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }
                        else
                        {
                            if (Vector2.Distance(new Vector2(elem.transform.position.x, elem.transform.position.y), new Vector2(reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("1").position.x, reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position.y)) < 1.2f && cond == false)
                            {
                                elem.transform.position = reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("1").position;
                                reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("casas").Find("2").gameObject.SetActive(false);
                                elem.GetComponent<BoxCollider2D>().enabled = false;
                                audios[1].volume = 0.7f;
                                playSound(audios[1], "completo");
                                Invoke("globo2", 2);
                                dragging = false;
                            }
                            else if (Vector2.Distance(new Vector2(elem.transform.position.x, elem.transform.position.y), new Vector2(reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position.x, reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position.y)) < 1.2f && cond == false)
                            {
                                elem.transform.position = reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("posiciones").Find("2").position;
                                reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("casas").Find("1").gameObject.SetActive(false);
                                elem.GetComponent<BoxCollider2D>().enabled = false;
                                audios[1].volume = 0.7f;
                                playSound(audios[1], "completo");
                                Invoke("globo2", 2);
                                dragging = false;
                            }
                            else
                            {
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }   
                    }
                    else if (elem.transform.parent.parent.parent.name == "pantalla5")
                    {
                        if(rand == 0) //Versión 0
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                Transform tr = (Transform)bardas[i];
                                if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                                {
                                    elem.transform.position = tr.position;
                                    elem.transform.rotation = tr.rotation;
                                    elem.transform.SetParent(tr);
                                    Destroy(elem.GetComponent<Collider2D>());
                                    elem = null;
                                    cond = true;
                                    barda++;
                                }
                            }
                            if (!cond)
                            {
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                Transform tr = (Transform)bardas2[i];
                                if (elem != null && Vector2.Distance(elem.transform.position, tr.position) < .5f && tr.childCount == 0)
                                {
                                    elem.transform.position = tr.position;
                                    elem.transform.rotation = tr.rotation;
                                    elem.transform.SetParent(tr);
                                    Destroy(elem.GetComponent<Collider2D>());
                                    elem = null;
                                    cond = true;
                                    barda++;
                                }
                            }
                            if (!cond)
                            {
                                elem.transform.position = posIni;
                                dragging = false;
                            }
                        }
                    }
                }
            }
        }

        // Typewriter step: the shown prefix grows with elapsed time. For a 40-character text over
        // 8 s, after 2 s timeAnimation is 6, and (8 - 6) * 40 / 8 = 10 characters show. Clamping
        // at 0 makes the last frame show the whole text.
        if (animationStarted)
        {
            timeAnimation -= Time.deltaTime;

            if (timeAnimation <= 0)
            {
                timeAnimation = 0;
            }
            // animationStarted is not cleared here, so the full text keeps being written each
            // frame. That lasts until IniciarGlobo's skip branch stops it or animateString starts
            // a new text. label must point at the target Text first.
            label.text = text.Substring(0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal));
        }
    }

    /// <summary>
    /// Swaps the title screen for the challenge list.
    /// </summary>
    void Entrar()
    {
        index.SetActive(false);
        retos.SetActive(true);
    }

    /// <summary>
    /// Each challenge start keeps an inactive copy of this object in Clon, hides the list, switches
    /// the music and shows its panel. Reto1 then opens the first bubble one second later through
    /// globo1.
    /// </summary>
    void Reto1()
    {
        // Instantiate copies the object together with this component. Deactivating the copy at
        // once keeps it hidden and stops its Update from running.
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);

        playSound(audios[0],"Tropical_Jazz_Paradise");
        
        reto1.SetActive(true);

        Invoke("globo1", 1);
    }

    /// <summary>
    /// Reto2, Reto3 and Reto4 only open their panel with the jazz music and the popup sound.
    /// </summary>
    void Reto2()
    {
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);

        playSound(audios[0], "Tropical_Jazz_Paradise");
        reto2.SetActive(true);
        audios[1].volume = 0.7f;
        playSound(audios[1], "Sound_openPopUp");

    }

    void Reto3()
    {
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);

        playSound(audios[0], "Tropical_Jazz_Paradise");
        reto3.SetActive(true);
        audios[1].volume = 0.7f;
        playSound(audios[1], "Sound_openPopUp");

    }

    void Reto4()
    {
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);

        playSound(audios[0], "Tropical_Jazz_Paradise");
        reto4.SetActive(true);
        audios[1].volume = 0.7f;
        playSound(audios[1], "Sound_openPopUp");

    }

    /// <summary>
    /// Range(0, 2) with ints excludes the upper bound, so rand is 0 or 1. It is saved under
    /// oda2_oda8_random and shows evaluation variant '1' or '2' of pantalla24.
    /// </summary>
    void Reto5()
    {
        rand = UnityEngine.Random.Range(0, 2);
        PlayerPrefs.SetInt("oda2_oda8_random", rand);
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);

        // The evaluation uses its own background track instead of the challenge music.
        playSound(audios[0], "Fondo_evaluacion");
        evaluacion.SetActive(true);
        if (rand == 0)
        {
            evaluacion.transform.Find("Canvas").Find("pantalla24").Find("1").gameObject.SetActive(true);
        }
        else
        {
            evaluacion.transform.Find("Canvas").Find("pantalla24").Find("2").gameObject.SetActive(true);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so an absent id becomes "0".
        idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
        idOda = PlayerPrefs.GetInt("IdOda").ToString();

        // Start time in 24-hour hours:minutes, and the date as day-month-year with a four-digit
        // year, both from the local clock.
        tiempoInicio = DateTime.Now.ToString("HH:mm");
        fecha = DateTime.Now.ToString("dd-MM-yyyy");
    }

    /// <summary>
    /// Invoked one second after Reto1. It shows the first bubble, starts the blinking hand, and
    /// loads the saved bone count. On the first run it creates the key with 0, so the read always
    /// has a value.
    /// </summary>
    void globo1()
    {
        audios[1].volume = 0.7f;
        playSound(audios[1], "bubble");
        reto1.transform.Find("Canvas").Find("pantalla2").Find("globo").gameObject.SetActive(true);

        ciclo = true;
        StartCoroutine(SpawnObjects());

        if (!PlayerPrefs.HasKey("oda2_oda8_huesos"))
        {
            PlayerPrefs.SetInt("oda2_oda8_huesos", 0);
        }
        huesos = PlayerPrefs.GetInt("oda2_oda8_huesos");
    }

    /// <summary>
    /// Each bubble has three states, read from its label. Full text means typing finished, so the
    /// click is ignored. An empty label means nothing was typed yet, so typing starts and the
    /// follow-ups are scheduled. Anything else means typing is under way, so the full text is shown
    /// at once and the follow-ups move sooner. CancelInvoke before each reschedule keeps one
    /// pending call per method.
    /// </summary>
    void IniciarGlobo(Button boton)
    {
        
        if (boton == btnGlobo1)
        {
            if (reto1.transform.Find("Canvas").Find("pantalla2").Find("globo").GetChild(0).GetComponent<Text>().text == "Mira cachorro, este es tu nuevo hogar, ahora sólo tenemos que construirte una casa. ¡Espero que te guste!")
            {
                return;
            }
            else if (reto1.transform.Find("Canvas").Find("pantalla2").Find("globo").GetChild(0).GetComponent<Text>().text == "")
            {
                // Stops the hand blink loop and hides the hand before the text types. With 8 s of
                // typing, the bark comes as the text ends and pop1Of two seconds later.
                ciclo = false;
                reto1.transform.Find("Canvas").Find("pantalla2").Find("mano").gameObject.SetActive(false);
                label = reto1.transform.Find("Canvas").Find("pantalla2").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(8, "Mira cachorro, este es tu nuevo hogar, ahora sólo tenemos que construirte una casa. ¡Espero que te guste!");

                Invoke("ladrido", 8);
                Invoke("pop1Of", 10);
                print("Clicks");
            }
            else
            {
                // Clearing animationStarted keeps Update from overwriting the full text. The bark
                // and pop1Of move to 5 s and 7 s from now.
                animationStarted = false;
                reto1.transform.Find("Canvas").Find("pantalla2").Find("globo").GetChild(0).GetComponent<Text>().text = "Mira cachorro, este es tu nuevo hogar, ahora sólo tenemos que construirte una casa. ¡Espero que te guste!";
                CancelInvoke("ladrido");
                CancelInvoke("pop1Of");
                Invoke("ladrido", 5);
                Invoke("pop1Of", 7);
                print("no clicks");
            }
                
        }

        else if(boton == btnGlobo2)
        {
            if (reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("globo").GetChild(0).GetComponent<Text>().text == "Ahora hay que bardear el jardín.")
            {
                return;
            }
            else if (reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("globo").GetChild(0).GetComponent<Text>().text == "")
            {
                // The pantalla4 variant 1 bubble types in 3 s. The bark follows at 3 s and parte2
                // moves on to pantalla5 at 5 s, or at 1 s and 3 s after a skip.
                label = reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(3, "Ahora hay que bardear el jardín.");

                Invoke("ladrido", 3);
                Invoke("parte2", 5);
            }
            else
            {
                animationStarted = false;
                reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("globo").GetChild(0).GetComponent<Text>().text = "Ahora hay que bardear el jardín.";
                CancelInvoke("parte2");
                CancelInvoke("ladrido");
                Invoke("ladrido", 1);
                Invoke("parte2", 3);
            }
        }

        else if (boton == btnGlobo3)
        {
            if (reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("globo").GetChild(0).GetComponent<Text>().text == "Ahora hay que bardear el jardín.")
            {
                return;
            }
            else if (reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("globo").GetChild(0).GetComponent<Text>().text == "")
            {
                // The variant 2 bubble schedules no bark, only parte2.
                label = reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(3, "Ahora hay que bardear el jardín.");

                Invoke("parte2", 5);
            }
            else
            {
                animationStarted = false;
                reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("globo").GetChild(0).GetComponent<Text>().text = "Ahora hay que bardear el jardín.";
                CancelInvoke("parte2");
                Invoke("parte2", 3);
            }
        }

        else if (boton == btnGlobo4)
        {
            if (reto1.transform.Find("Canvas").Find("pantalla7").Find("globo").GetChild(0).GetComponent<Text>().text == "¡Muy bien! \nTu casa está lista. \nIré a comprarte un par de camas para cuando estés en mi habitación o viendo la tele conmigo.")
            {
                return;
            }
            else if (reto1.transform.Find("Canvas").Find("pantalla7").Find("globo").GetChild(0).GetComponent<Text>().text == "")
            {
                // Closing bubble on pantalla7. NextLevel comes two seconds after the 8 s of
                // typing, or five seconds after a skip.
                label = reto1.transform.Find("Canvas").Find("pantalla7").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(8, "¡Muy bien! \nTu casa está lista. \nIré a comprarte un par de camas para cuando estés en mi habitación o viendo la tele conmigo.");

                Invoke("ladrido", 8);
                Invoke("NextLevel", 10);
            }
            else
            {
                animationStarted = false;
                reto1.transform.Find("Canvas").Find("pantalla7").Find("globo").GetChild(0).GetComponent<Text>().text = "¡Muy bien! \nTu casa está lista. \nIré a comprarte un par de camas para cuando estés en mi habitación o viendo la tele conmigo.";
                CancelInvoke("NextLevel");
                CancelInvoke("ladrido");
                Invoke("ladrido", 3);
                Invoke("NextLevel", 5);
            }
        }
    }

    /// <summary>
    /// Invoked two seconds after a house piece is placed on pantalla4. It shows the current
    /// variant's bubble, whose click leads to parte2.
    /// </summary>
    void globo2()
    {
        if (rand == 0) //Versión 0
        {
            entro = true;
            reto1.transform.Find("Canvas").Find("pantalla4").Find("1").Find("globo").gameObject.SetActive(true);
        }
        else
        {
            entro = true;
            reto1.transform.Find("Canvas").Find("pantalla4").Find("2").Find("globo").gameObject.SetActive(true);
        }   
    }

    /// <summary>
    /// The puppy bark effect on audios[1].
    /// </summary>
    void ladrido()
    {
        audios[1].volume = 0.7f;
        playSound(audios[1], "happy_puppy");
    }

    /// <summary>
    /// Invoked one second after the fence popListo is accepted, to show the closing bubble.
    /// </summary>
    void globo3()
    {
        reto1.transform.Find("Canvas").Find("pantalla7").Find("globo").gameObject.SetActive(true);
    }

    /// <summary>
    /// Saves the bone score so the next globo1 reads it back. Then it closes the first challenge
    /// and opens reto2 at pantalla8 with the winning sound.
    /// </summary>
    void NextLevel()
    {
        PlayerPrefs.SetInt("oda2_oda8_huesos", huesos);
        reto1.transform.Find("Canvas").Find("pantalla7").gameObject.SetActive(false);
        reto1.gameObject.SetActive(false);
        reto2.gameObject.SetActive(true);
        audios[1].volume = 0.7f;
        playSound(audios[1], "winning");
        reto2.transform.Find("Canvas").Find("pantalla8").gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the pantalla2 popup with its sound.
    /// </summary>
    void pop1On()
    {
        audios[1].volume = 0.7f;
        playSound(audios[1], "Sound_openPopUp");
        reto1.transform.Find("Canvas").Find("pantalla2").Find("pop").gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves from pantalla4 to the fence screen of the current variant. Only pantalla4/1 is hidden
    /// directly, but hiding pantalla4 also hides both of its variants.
    /// </summary>
    void parte2()
    {
        audios[1].volume = 0.7f;
        playSound(audios[1], "Sound_openPopUp");
        reto1.transform.Find("Canvas").Find("pantalla4").Find("1").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla4").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla5").gameObject.SetActive(true);
        if (rand == 0) //Versión 0
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").gameObject.SetActive(true);
        }
        else
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs after the first bubble. It draws rand, 0 or 1, which decides the variant for pantalla3,
    /// pantalla4 and pantalla5 in this challenge. It then swaps pantalla2 for pantalla3 and shows
    /// only that variant's child.
    /// </summary>
    void pop1Of()
    {
        print("veces que entra ");

        audios[1].volume = 0.7f;
        playSound(audios[1], "Sound_openPopUp");

        rand = UnityEngine.Random.Range(0, 2);
        reto1.transform.Find("Canvas").Find("pantalla2").Find("pop").gameObject.SetActive(false);

        reto1.transform.Find("Canvas").Find("pantalla3").gameObject.SetActive(true);
        reto1.transform.Find("Canvas").Find("pantalla2").gameObject.SetActive(false);

        if (rand == 0) //Versión 0
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").gameObject.SetActive(false);
        }
        else
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Closes the popup that owns the pressed button and starts the next step. On the floor screen,
    /// pop closes the intro; correcto or popNo leads to the slab animation after 1 s; cansado shows
    /// the loose slabs and sets bandera; popListo moves to pantalla4. The fence screen follows the
    /// same order with animBarda, and its popListo opens pantalla7.
    /// </summary>
    void aceptar(Button boton)
    {
        if (boton == btnAceptar1)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("pop").gameObject.SetActive(false);
        }
        else if(boton == btnAceptar2)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("correcto").gameObject.SetActive(false);
            Invoke("animCuadro", 1);
        }
        else if (boton == btnAceptar3)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("cansado").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("animCuadro").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("piso2").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("adoquines").gameObject.SetActive(true);
            // From here Update accepts drags until all eight slabs are placed.
            bandera = true;
        }
        else if (boton == btnAceptar4)
        {
            // Leaves the floor: hides pantalla3 and its variant 1 child, then shows pantalla4 with
            // the matching variant child.
            reto1.transform.Find("Canvas").Find("pantalla3").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla4").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla4").Find("1").gameObject.SetActive(true);
        }
        else if(boton == btnAceptar5)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("pop").gameObject.SetActive(false);
        }
        else if(boton == btnAceptar6)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("correcto").gameObject.SetActive(false);
            Invoke("animCuadro", 1);
        }
        else if(boton == btnAceptar7)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("cansado").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("animTriangulo").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("piso2").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("adoquines").gameObject.SetActive(true);
            // The triangle variant enables dragging the same way, over the Adoquines slot list.
            bandera = true;
        }
        else if (boton == btnAceptar8)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla4").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla4").Find("2").gameObject.SetActive(true);
        }
        else if(boton == btnAceptar9)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("popNo").gameObject.SetActive(false);
            Invoke("animCuadro", 1);
        }
        else if(boton == btnAceptar10)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("popNo").gameObject.SetActive(false);
            Invoke("animCuadro", 1);
        }
        else if (boton == btnAceptar11)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == btnAceptar12)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("correcto").gameObject.SetActive(false);
            Invoke("animBarda", 1);
        }
        else if (boton == btnAceptar13)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("cansado").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("animCuadro").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("piso2").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("adoquines").gameObject.SetActive(true);
            // The fence pieces become draggable, and Update counts them into barda.
            bandera = true;
        }
        else if (boton == btnAceptar14)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla7").gameObject.SetActive(true);
            // globo3 shows the closing bubble one second later.
            Invoke("globo3", 1);
        }
        else if (boton == btnAceptar15)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("popNo").gameObject.SetActive(false);
            Invoke("animBarda", 1);
        }
        else if (boton == btnAceptar16)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == btnAceptar17)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("correcto").gameObject.SetActive(false);
            Invoke("animBarda", 1);
        }
        else if (boton == btnAceptar18)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("cansado").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("animCuadro").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("piso2").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("adoquines").gameObject.SetActive(true);
            bandera = true;
        }
        else if (boton == btnAceptar19)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla7").gameObject.SetActive(true);
            Invoke("globo3", 1);
        }
        else if (boton == btnAceptar20)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("popNo").gameObject.SetActive(false);
            Invoke("animBarda", 1);
        }

    }

    /// <summary>
    /// Grades a pantalla3 answer by button name. Wrong answers are counted in oportunidades, and
    /// each of the first two opens Incorrecto. A right answer pays 2 bones and opens correcto only
    /// if the player has not retried. After a retry, it skips to the slab animation with no bones.
    /// </summary>
    void Revisar1(Button boton,int version)
    {
        if (version == 0) //no hay porras de esta versión en módulo de adoquines(Versión 0)
        {
            // Example: wrong, then wrong again, brings the count to 2 with Incorrecto each time. A
            // third wrong answer takes this branch: it gives up through NoV1 and resets the count.
            if (oportunidades == 2 && boton.name != "bien")
            {
                NoV1();
                playSound(audios[1], "Sound_error");
                oportunidades = 0;
            }
            else if (boton.name == "bien")
            {
                if (oportunidadV1 == false)
                {
                    reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("correcto").gameObject.SetActive(true);
                    huesos = huesos + 2;
                }
                else
                {
                    Invoke("animCuadro", 1);
                }
                // Writes the counter at once instead of waiting for Update.
                reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_correcto");
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_error");
                oportunidades++;
            }
        }

        else
        {
            // Variant 2 keeps its own counter and retry flag, so misses in one variant never count
            // toward the other.
            if (oportunidadesV2 == 2 && boton.name != "bien")
            {
                NoV2();
                playSound(audios[1], "Sound_error");
                oportunidadesV2 = 0;
            }
            else if (boton.name == "bien")
            {
                if (oportunidadV2 == false)
                {
                    reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("correcto").gameObject.SetActive(true);
                    huesos = huesos + 2;
                }
                else
                {
                    Invoke("animCuadro", 1);
                }
                reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_correcto");
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_error");
                oportunidadesV2++;
            }
        }
    }

    /// <summary>
    /// The same grading for pantalla5. A right answer also clears the wrong-answer counter, and the
    /// retry path leads to animBarda.
    /// </summary>
    void Revisar2(Button boton, int version)
    {
        if(version == 0)
        {
            if (oportunidades5V1 == 2 && boton.name != "bien")
            {
                NoP5V1();
                playSound(audios[1], "Sound_error");
                oportunidades5V1 = 0;
            }
            else if (boton.name == "bien")
            {
                if (oportunidad5V1 == false)
                {
                    reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("correcto").gameObject.SetActive(true);
                    huesos = huesos + 2;
                    oportunidades5V1 = 0;
                }
                else
                {
                    Invoke("animBarda", 1);
                }
                reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_correcto");
                oportunidades5V1 = 0;
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_error");
                oportunidades5V1++;
            }
        }

        else
        {
            if (oportunidades5V2 == 2 && boton.name != "bien")
            {
                NoP5V2();
                playSound(audios[1], "Sound_error");
                oportunidades5V2 = 0;
            }
            else if (boton.name == "bien")
            {
                if (oportunidad5V2 == false)
                {
                    reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("correcto").gameObject.SetActive(true);
                    huesos = huesos + 2;
                    oportunidades5V2 = 0;
                }
                else
                {
                    Invoke("animBarda", 1);
                }
                reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_correcto");
                oportunidades5V2 = 0;
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound(audios[1], "Sound_error");
                oportunidades5V2++;
            }
        }
    }

    /// <summary>
    /// Retry: sets the flag that removes the bone reward in Revisar1 and closes Incorrecto. It
    /// re-enables the three answer buttons, which are the first three children of respuestas.
    /// </summary>
    void SiV1()
    {
        oportunidadV1 = true;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("Incorrecto").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").transform.GetChild(1).gameObject.GetComponent<Button>().enabled = true;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").transform.GetChild(2).gameObject.GetComponent<Button>().enabled = true;

    }

    /// <summary>
    /// Give up: swaps Incorrecto for popNo and disables the three answer buttons. popNo's aceptar
    /// then starts the slab animation.
    /// </summary>
    void NoV1()
    {
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("Incorrecto").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("popNo").gameObject.SetActive(true);
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").transform.GetChild(1).gameObject.GetComponent<Button>().enabled = false;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").transform.GetChild(2).gameObject.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// The variant 2 retry: same steps on the pantalla3/2 objects.
    /// </summary>
    void SiV2()
    {
        oportunidadV2 = true;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("Incorrecto").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").transform.GetChild(1).gameObject.GetComponent<Button>().enabled = true;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").transform.GetChild(2).gameObject.GetComponent<Button>().enabled = true;

    }

    void NoV2()
    {
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("Incorrecto").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("popNo").gameObject.SetActive(true);
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").transform.GetChild(1).gameObject.GetComponent<Button>().enabled = false;
        reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").transform.GetChild(2).gameObject.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// The pantalla5 retry only sets the flag and closes Incorrecto. Its give-up does not disable
    /// the answer buttons, so none need re-enabling.
    /// </summary>
    void SiP5V1()
    {
        oportunidad5V1 = true;
        reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("Incorrecto").gameObject.SetActive(false);
    }
    /// <summary>
    /// Give up on pantalla5. popNo's aceptar starts the fence animation after one second.
    /// </summary>
    void NoP5V1()
    {
        reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("Incorrecto").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("popNo").gameObject.SetActive(true);
    }
    void SiP5V2()
    {
        oportunidad5V2 = true;
        reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("Incorrecto").gameObject.SetActive(false);
    }
    void NoP5V2()
    {
        reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("Incorrecto").gameObject.SetActive(false);
        reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("popNo").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the floor and the answers and plays the current variant's slab animation with a
    /// looping sound. After 1.5 s, Cansado stops the loop and shows the next popup.
    /// </summary>
    void animCuadro() //Segunda parte versión 0
    {
        if(rand == 0)
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("piso").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("respuestas").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("animCuadro").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("animCuadro").gameObject.GetComponent<Animator>().Play("Cuadro");
            // loop belongs to the AudioSource, not the clip. It stays on for every later effect on
            // audios[1] until Cansado clears it.
            audios[1].loop = true;
            audios[1].volume = 0.7f;
            playSound(audios[1], "Sound_CerrarCortinilla");
            Invoke("Cansado", 1.5f);
        }
        else
        {
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("piso").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("respuestas").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("animTriangulo").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("animTriangulo").gameObject.GetComponent<Animator>().Play("animTriangulo");
            audios[1].loop = true;
            audios[1].volume = 0.7f;
            playSound(audios[1], "Sound_CerrarCortinilla");
            Invoke("Cansado", 1.5f);
        }
    }

    /// <summary>
    /// Fence version of animCuadro, ending in Cansado2. The two variants play Animator states named
    /// 'Barda' and 'barda'.
    /// </summary>
    void animBarda() //en segunda parte versión 0
    {
        if(rand == 0)
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("piso").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("respuestas").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("animCuadro").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("animCuadro").gameObject.GetComponent<Animator>().Play("Barda");
            audios[1].loop = true;
            audios[1].volume = 0.7f;
            playSound(audios[1], "Sound_CerrarCortinilla");
            Invoke("Cansado2", 1.5f);
        }
        else
        {
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("piso").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("respuestas").gameObject.SetActive(false);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("animCuadro").gameObject.SetActive(true);
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("animCuadro").gameObject.GetComponent<Animator>().Play("barda");
            audios[1].loop = true;
            audios[1].volume = 0.7f;
            playSound(audios[1], "Sound_CerrarCortinilla");
            Invoke("Cansado2", 1.5f);
        }
    }

    /// <summary>
    /// Clears the loop before the popup sound, so that sound plays once. Then it opens the cansado
    /// popup whose aceptar makes the slabs draggable.
    /// </summary>
    void Cansado() //en segunda parte versión 0
    {
        if(rand == 0)
        {
            audios[1].loop = false;
            audios[1].volume = 0.7f;
            reto1.transform.Find("Canvas").Find("pantalla3").Find("1").Find("cansado").gameObject.SetActive(true);
            playSound(audios[1], "Sound_openPopUp");
        }
        else
        {
            audios[1].loop = false;
            audios[1].volume = 0.7f;
            reto1.transform.Find("Canvas").Find("pantalla3").Find("2").Find("cansado").gameObject.SetActive(true);
            playSound(audios[1], "Sound_openPopUp");
        }
        
    }

    /// <summary>
    /// Fence version of Cansado, opening the pantalla5 cansado popup of the current variant.
    /// </summary>
    void Cansado2() //en segunda parte versión 0
    {
        if(rand == 0)
        {
            audios[1].loop = false;
            audios[1].volume = 0.7f;
            reto1.transform.Find("Canvas").Find("pantalla5").Find("1").Find("cansado").gameObject.SetActive(true);
            playSound(audios[1], "Sound_openPopUp");
        }
        else
        {
            audios[1].loop = false;
            audios[1].volume = 0.7f;
            reto1.transform.Find("Canvas").Find("pantalla5").Find("2").Find("cansado").gameObject.SetActive(true);
            playSound(audios[1], "Sound_openPopUp");
        }
        
    }

    /// <summary>
    /// Closes the intro popup on the challenge list.
    /// </summary>
    void popRetos()
    {
        retos.transform.Find("Canvas").Find("pop").gameObject.SetActive(false);
    }

    /// <summary>
    /// Only stores the text and its duration and starts the count. Update writes the growing prefix
    /// into label, so the caller must set label first.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }

    /// <summary>
    /// Returns at once. Loading and playback happen in pSound over later frames.
    /// </summary>
    void playSound(AudioSource audioSource, string soundName)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    /// <summary>
    /// Builds a file URL from the platform folder and the sound name, with spaces turned into
    /// underscores; for example 'Tropical Jazz' becomes Tropical_Jazz.ogg. It waits for WWW to load
    /// the file, then replaces the source's clip and plays it. Replacing the clip cuts whatever
    /// that source was playing, and when two loads overlap, the last to finish is heard.
    /// </summary>
    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // In the macOS editor the files are read from StreamingAssets. Everywhere else, other
        // editors included, they come from persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }

        string newName = soundName.Replace(" ", "_");
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");

        // Yielding the WWW object resumes the coroutine once the load has finished.
        yield return audio;

        // GetAudioClip(true, true, ...) asks for a 3D clip that streams while playing, decoded as
        // Ogg Vorbis.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);

        audioSource.Play();

    }

    /// <summary>
    /// Toggles the hand every 0.8 s while ciclo is true. The first toggle happens at once.
    /// </summary>
    IEnumerator SpawnObjects() //Loop del signo de admiración
    {
        while (ciclo) {
            if (reto1.transform.Find("Canvas").Find("pantalla2").Find("mano").gameObject.activeInHierarchy == false)
            {
                reto1.transform.Find("Canvas").Find("pantalla2").Find("mano").gameObject.SetActive(true);
            }
            else
            {
                reto1.transform.Find("Canvas").Find("pantalla2").Find("mano").gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.8f);
        }
    }

}
