/*
 * Runs one challenge as a fixed sequence of screens: speech bubbles that type out their text, a
 * timed phase where eggs are dragged into a pen for stars, a screen where those stars are spent on
 * counters, and a door and turtle animation before control passes to RetoFinalObj. Start finds
 * every object by child index under this GameObject and wires all button listeners, so the scene
 * hierarchy order must match these indices. Update polls for activation, handles pointer dragging,
 * advances the typewriter text and runs the countdown. Stars are carried between phases through a
 * PlayerPrefs key, and sound effects are loaded from .ogg files at runtime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oda2_1_Reto4 : MonoBehaviour
{
    /// <summary>
    /// Countdown in seconds for the egg phase. It only runs once cerrarPopIni sets reloj, and it is
    /// forced to 0.5 when all eleven slots are filled so the phase ends half a second later.
    /// </summary>
    float cronometro = 16f;
    /// <summary>
    /// animationStarted drives the typewriter in Update, dragging is true while an egg follows the
    /// pointer, reloj runs the countdown, and pops becomes true once the result popup shows, which
    /// stops all pointer handling.
    /// </summary>
    private bool animationStarted, dragging, reloj, pops;
    private GameObject popGrande, popChico, pantalla1, Reto4Obj, elem, corral, estrellasObj, crono, popIni, huevos, popRetro, pantalla2, titulo, popFinP2, pantalla3, tortuga1, tortuga2, tortuga3, RetoFinalObj, Menu;

    /// <summary>
    /// Local positions that placed eggs snap to, in the order they are filled. Start pushes them
    /// into miArr so that index p selects the next free slot.
    /// </summary>
    Vector3 pos1 = new Vector3(136f, -166f, 0f);
    Vector3 pos2 = new Vector3(298f, -166f, 0f);
    Vector3 pos3 = new Vector3(400f, -166f, 0f);
    Vector3 pos4 = new Vector3(549f, -166f, 0f);

    Vector3 pos5 = new Vector3(130f, -309f, 0f);
    Vector3 pos6 = new Vector3(247f, -309f, 0f);
    Vector3 pos7 = new Vector3(415f, -309f, 0f);

    Vector3 pos8 = new Vector3(350f, -166f, 0f);
    Vector3 pos9 = new Vector3(290f, -309f, 0f);
    Vector3 pos10 = new Vector3(380f, -309f, 0f);
    Vector3 pos11 = new Vector3(480f, -309f, 0f);

    /// <summary>
    /// Holds boxed Vector3 values, so they are cast back when read in Update.
    /// </summary>
    System.Collections.ArrayList miArr = new System.Collections.ArrayList();
    /// <summary>
    /// Eggs already counted. An egg taken from its slot and dropped again near the pen fails the
    /// Contains test and returns to posIni, its slot position, so it is never scored twice.
    /// </summary>
    List<GameObject> colocados = new List<GameObject>();
    /// <summary>
    /// One-shot guard so the first bubble is scheduled only once after Reto4Obj becomes active.
    /// </summary>
    bool b;
    float timeAnimation, timeTotal;
    bool m;
    int num, total;
    Vector3 posIni;
    private Button btnPopIni, btnPopRetro, btn1, btn2, btn3, btn4, btn5, btn6, btn7, btn8, btn9, btn10, btnPop2, btnPuerta, btnFinal, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnInicio, btnGlobo1, btnGlobo2, btnAcepPop2;
    Button btnG3;
    /// <summary>
    /// Number of eggs placed so far. It is the index into miArr and also the count shown in the
    /// result text.
    /// </summary>
    int p;
    /// <summary>
    /// Loaded from PlayerPrefs in globo1, raised by 2 per placed egg, and saved back in
    /// cerrarPopRetro.
    /// </summary>
    int estrellas;
    string text, cronomet;
    Text label;
    /// <summary>
    /// Index 0 plays the closing music and index 1 plays the effects. At least two AudioSource
    /// components must be on this GameObject.
    /// </summary>
    AudioSource[] audios;

    // Use this for initialization
    void Start()
    {

        // Every reference below is a fixed child-index path, so reordering children in the scene
        // silently points these fields at different objects.
        Reto4Obj = transform.GetChild(5).gameObject;
        RetoFinalObj = transform.GetChild(6).gameObject;

        Menu = Reto4Obj.transform.GetChild(0).GetChild(3).gameObject;
        btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();

        pantalla1 = Reto4Obj.transform.GetChild(0).GetChild(0).gameObject;
        popGrande = pantalla1.transform.GetChild(1).GetChild(1).gameObject;
        popChico = pantalla1.transform.GetChild(1).GetChild(2).gameObject;

        btnGlobo1 = popChico.GetComponent<Button>();
        btnGlobo2 = popGrande.GetComponent<Button>();

        corral = pantalla1.transform.GetChild(2).GetChild(11).gameObject;
        estrellasObj = pantalla1.transform.GetChild(3).gameObject;
        crono = pantalla1.transform.GetChild(4).gameObject;
        popIni = pantalla1.transform.GetChild(6).gameObject;
        btnPopIni = popIni.transform.GetChild(3).GetComponent<Button>();
        huevos = pantalla1.transform.GetChild(2).gameObject;
        popRetro = pantalla1.transform.GetChild(7).gameObject;
        btnPopRetro = popRetro.transform.GetChild(3).GetComponent<Button>();

        pantalla2 = Reto4Obj.transform.GetChild(0).GetChild(1).gameObject;
        pantalla3 = Reto4Obj.transform.GetChild(0).GetChild(2).gameObject;

        titulo = pantalla2.transform.GetChild(2).GetChild(10).gameObject;

        popFinP2 = pantalla2.transform.GetChild(4).gameObject;
        btnPop2 = popFinP2.transform.GetChild(3).GetComponent<Button>();

        btn1 = pantalla2.transform.GetChild(2).GetChild(0).GetComponent<Button>();
        btn2 = pantalla2.transform.GetChild(2).GetChild(1).GetComponent<Button>();
        btn3 = pantalla2.transform.GetChild(2).GetChild(2).GetComponent<Button>();
        btn4 = pantalla2.transform.GetChild(2).GetChild(3).GetComponent<Button>();
        btn5 = pantalla2.transform.GetChild(2).GetChild(4).GetComponent<Button>();
        btn6 = pantalla2.transform.GetChild(2).GetChild(5).GetComponent<Button>();
        btn7 = pantalla2.transform.GetChild(2).GetChild(6).GetComponent<Button>();
        btn8 = pantalla2.transform.GetChild(2).GetChild(7).GetComponent<Button>();
        btn9 = pantalla2.transform.GetChild(2).GetChild(8).GetComponent<Button>();
        btn10 = pantalla2.transform.GetChild(2).GetChild(9).GetComponent<Button>();

        btnPuerta = pantalla3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Button>();
        tortuga1 = pantalla3.transform.GetChild(1).GetChild(1).gameObject;
        tortuga2 = pantalla3.transform.GetChild(1).GetChild(2).gameObject;
        tortuga3 = pantalla3.transform.GetChild(1).GetChild(3).gameObject;
        btnFinal = pantalla3.transform.GetChild(4).GetChild(3).GetComponent<Button>();

        btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();
        btnInicio = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();

        // Insertion order defines the fill order. The eleven entries match the p == 11 check in
        // Update.
        miArr.Add(pos1);
        miArr.Add(pos2);
        miArr.Add(pos3);
        miArr.Add(pos4);
        miArr.Add(pos5);
        miArr.Add(pos6);
        miArr.Add(pos7);
        miArr.Add(pos8);
        miArr.Add(pos9);
        miArr.Add(pos10);
        miArr.Add(pos11);

        audios = GetComponents<AudioSource>();

        btnPopIni.onClick.AddListener(delegate {
            cerrarPopIni();
        });
        btnPopRetro.onClick.AddListener(delegate {
            cerrarPopRetro();
        });
        // Each counter button passes itself, so rescatarAnimal reads and updates that button's own
        // label.
        btn1.onClick.AddListener(delegate {
            rescatarAnimal(btn1);
        });
        btn2.onClick.AddListener(delegate {
            rescatarAnimal(btn2);
        });
        btn3.onClick.AddListener(delegate {
            rescatarAnimal(btn3);
        });
        btn4.onClick.AddListener(delegate {
            rescatarAnimal(btn4);
        });
        btn5.onClick.AddListener(delegate {
            rescatarAnimal(btn5);
        });
        btn6.onClick.AddListener(delegate {
            rescatarAnimal(btn6);
        });
        btn7.onClick.AddListener(delegate {
            rescatarAnimal(btn7);
        });
        btn8.onClick.AddListener(delegate {
            rescatarAnimal(btn8);
        });
        btn9.onClick.AddListener(delegate {
            rescatarAnimal(btn9);
        });
        btn10.onClick.AddListener(delegate {
            rescatarAnimal(btn10);
        });
        btnPop2.onClick.AddListener(delegate {
            avanzarDeCompras();
        });
        btnPuerta.onClick.AddListener(delegate {
            puerta(btnPuerta);
        });
        btnFinal.onClick.AddListener(delegate {
            cerrarPopFinal();
        });
        btnMenu.onClick.AddListener(delegate {
            AbrirMenu();
        });
        btnFicha.onClick.AddListener(delegate {
            abrirExtras(btnFicha);
        });
        btnGlosario.onClick.AddListener(delegate {
            abrirExtras(btnGlosario);
        });
        btnCreditos.onClick.AddListener(delegate {
            abrirExtras(btnCreditos);
        });
        zonaFicha.onClick.AddListener(delegate {
            cerrarExtras();
        });
        btnInicio.onClick.AddListener(delegate {
            abrirExtras(btnInicio);
        });
        btnGlobo1.onClick.AddListener(delegate {
            accionG1();
        });
        btnGlobo2.onClick.AddListener(delegate {
            accionG2();
        });

        // These two are looked up by child name rather than by index.
        btnAcepPop2 = pantalla2.transform.Find("pop2").Find("btnAceptar").GetComponent<Button>();
        btnAcepPop2.onClick.AddListener(delegate {
            cerrarPop2();
        });

        btnG3 = pantalla3.transform.Find("Image").GetComponent<Button>();
        btnG3.onClick.AddListener(delegate {
            accionGlobo3();
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Activation is polled every frame. b keeps globo1 from being scheduled again on later
        // frames.
        if (Reto4Obj.activeInHierarchy && b == false)
        {
            b = true;
            Invoke("globo1", 0.2f);
        }
        if (pops == false && Reto4Obj.activeInHierarchy == true)
        {
            // Off-screen default so the raycast hits nothing when there is no touch or mouse.
            Vector3 touch = new Vector3(-100000, -100000, 0);

            if (Input.touchCount > 0)
            {
                // With a zero direction, Physics2D.Raycast tests only the colliders under that
                // point.
                touch = Camera.main.ScreenToWorldPoint((Vector3)Input.GetTouch(0).position);
            }

            else if (Input.mousePresent)
            {
                touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            RaycastHit2D hit = Physics2D.Raycast(touch, Vector2.zero);

            // && binds tighter than ||, so this is true for either a touch that began or a mouse
            // press this frame.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
            {
                // With no collider under the pointer, hit.collider is null and the access throws.
                // The empty catch turns such presses into no-ops. posIni is recorded for any hit
                // object, but it is only used when an egg is being dragged.
                try
                {
                    posIni = hit.collider.gameObject.transform.localPosition;

                    if (hit.collider.gameObject.name == "huevo")
                    {
                        elem = hit.collider.gameObject;
                        dragging = true;
                    }

                }
                catch (Exception)
                {

                }
            }

            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0))
            {
                if (dragging)
                {
                    // On touch the egg is lifted 0.5 world units above the finger. Its own z is
                    // kept.
                    elem.transform.position = new Vector3(touch.x, touch.y + (Input.touchCount > 0 ? 0.5f : 0f), elem.transform.position.z);
                }
            }

            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
            {
                if (dragging)
                {
                    // The drop counts when the egg's local position is within 250 units of the
                    // corral's. For example, an egg at (300,-200) against a pen at (350,-250) is
                    // about 70.7 away and snaps to slot p.
                    if (!colocados.Contains(elem) && Vector3.Distance(elem.transform.localPosition, corral.transform.localPosition) < 250.0f)
                    {
                        elem.transform.localPosition = (Vector3)miArr[p];
                        estrellas += 2;
                        playSound("GanarEstrella", audios[1]);
                        estrellasObj.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        colocados.Add(elem);
                        p++;

                        // The phase is not ended here. It ends through the countdown branch, and
                        // only while reloj is running.
                        if (p == 11)
                        {
                            cronometro = 0.5f;
                        }
                    }
                    else
                    {
                        elem.transform.localPosition = posIni;
                    }
                    dragging = false;
                }
            }
        }

        if (animationStarted)
        {
            // Typewriter: the shown length is (timeTotal - timeAnimation) * length / timeTotal.
            // For a 40-character text over 4 s, after 1 s it shows 10 characters. After reaching 0
            // it keeps writing the full text every frame until animationStarted is cleared.
            timeAnimation -= Time.deltaTime;
            if (timeAnimation <= 0)
            {
                timeAnimation = 0;
            }
            label.text = text.Substring(0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal));
        }

        if (reloj)
        {
            cronometro -= Time.deltaTime;

            // On timeout the result popup opens with the egg count, pops blocks further dragging,
            // and the clock stops.
            if (cronometro <= 0f)
            {
                cronometro = 0f;
                popRetro.SetActive(true);
                pops = true;
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Recolectaste " + p.ToString() + " huevos. Puedes usar las estrellas que fuiste ganando a lo largo de los retos para seguir protegiendo el ecosistema.";
                reloj = false;
                playSound("TimeOver", audios[1]);
            }

            // Re-checked because the timeout block above may have just cleared reloj.
            if (reloj)
            {
                cronomet = cronometro.ToString();
                // Shows the first two characters of the float's text, so 15.73 displays as "15".
                crono.transform.GetChild(0).GetComponent<Text>().text = cronomet.Substring(0, 2);
            }
        }
    }

    /// <summary>
    /// Called 0.2 s after activation. Missing-key reads from PlayerPrefs.GetInt give 0, and the
    /// same value fills both the egg-phase label and the later title label.
    /// </summary>
    void globo1()
    {
        playSound("openPop", audios[1]);
        popChico.SetActive(true);
        estrellas = PlayerPrefs.GetInt("od2_od1_estrellas");
        estrellasObj.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
        titulo.transform.GetChild(0).GetComponent<Text>().text = estrellas.ToString();
    }

    /// <summary>
    /// Tapping the bubble does nothing once the full sentence is shown. An empty label starts a 4 s
    /// typewriter and schedules globo2 at 5 s. A partly typed label uses CancelInvoke, which drops
    /// every pending Invoke on this behaviour, then completes the text and reschedules globo2
    /// sooner.
    /// </summary>
    void accionG1()
    {
        if (popChico.transform.GetChild(0).GetComponent<Text>().text == "Mamá, quiero hacer algo más para el ecosistema.")
        {
            
        }
        else
        {
            // label must be assigned before animateString, since Update writes into whatever label
            // refers to.
            label = popChico.transform.GetChild(0).GetComponent<Text>();

            if (label.text == string.Empty)
            {
                animateString(4f, "Mamá, quiero hacer algo más para el ecosistema.");
                Invoke("globo2", 5f);
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "Mamá, quiero hacer algo más para el ecosistema.";
                Invoke("globo2", 1.5f);
            }
        }
    }

    void globo2()
    {
        playSound("openPop", audios[1]);
        popGrande.SetActive(true);
    }

    /// <summary>
    /// Same three-way tap handling as accionG1. Here the typewriter runs 5 s and the start popup
    /// follows at 7 s, or 2 s after a tap that skips the typing.
    /// </summary>
    void accionG2()
    {
        if (popGrande.transform.GetChild(0).GetComponent<Text>().text == "¿Por qué no participamos al rescate de tortugas marinas que nacen en las playas?")
        {
            
        }
        else
        {
            label = popGrande.transform.GetChild(0).GetComponent<Text>();

            if (label.text == string.Empty)
            {
                animateString(5f, "¿Por qué no participamos al rescate de tortugas marinas que nacen en las playas?");
                Invoke("verPopIni", 7f);
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "¿Por qué no participamos al rescate de tortugas marinas que nacen en las playas?";
                Invoke("verPopIni", 2f);
            }  
        }
    }

    void verPopIni()
    {
        popIni.SetActive(true);
    }

    /// <summary>
    /// Starts the egg phase: the clock runs, the eggs and timer appear and both bubbles are hidden.
    /// </summary>
    void cerrarPopIni()
    {
        popIni.SetActive(false);
        reloj = true;
        huevos.SetActive(true);
        popGrande.SetActive(false);
        popChico.SetActive(false);
        crono.SetActive(true);
    }

    /// <summary>
    /// Saves the stars and copies the stored value into both pantalla2 labels. With zero stars the
    /// end popup appears at once, since nothing can be spent.
    /// </summary>
    void cerrarPopRetro()
    {
        pantalla1.SetActive(false);
        PlayerPrefs.SetInt("od2_od1_estrellas", estrellas);
        pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("od2_od1_estrellas").ToString();
        titulo.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("od2_od1_estrellas").ToString();
        pantalla2.SetActive(true);
        if (estrellas == 0)
        {
            popFinP2.SetActive(true);
        }
    }

    /// <summary>
    /// All state lives in label text: child 1 of the button holds its count, and titulo holds the
    /// stars left. For example, total 3 and num 0 become 2 and 1. At 0 stars pop2 shows instead of
    /// spending. The estrellas field itself is not changed here. int.Parse throws if a label is not
    /// numeric.
    /// </summary>
    void rescatarAnimal(Button bot)
    {
        num = int.Parse(bot.transform.GetChild(1).GetComponent<Text>().text);
        total = int.Parse(titulo.transform.GetChild(0).GetComponent<Text>().text);

        if (total == 0)
        {
            pantalla2.transform.Find("pop2").gameObject.SetActive(true);
        }
        else
        {
            total--;
            num++;

            // Reaching zero after this spend opens the end popup while still applying the spend.
            if (total == 0)
            {
                popFinP2.SetActive(true);
            }
            bot.transform.GetChild(1).GetComponent<Text>().text = num.ToString();
            titulo.transform.GetChild(0).GetComponent<Text>().text = total.ToString();
            pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = total.ToString();
        }
    }

    /// <summary>
    /// Moves to pantalla3 and shows its bubble, child 7.
    /// </summary>
    void avanzarDeCompras()
    {
        pantalla2.SetActive(false);
        pantalla3.SetActive(true);
        pantalla3.transform.GetChild(7).gameObject.SetActive(true);
    }

    void cerrarPop2()
    {
        pantalla2.transform.Find("pop2").gameObject.SetActive(false);
    }

    /// <summary>
    /// Same tap pattern as the other bubbles. Here brill fires 3.5 s after a 3 s typewriter, or 1.5
    /// s after a skip.
    /// </summary>
    void accionGlobo3()
    {
        if (pantalla3.transform.GetChild(7).GetChild(0).GetComponent<Text>().text == "Ayúdame a abrir la puerta del corral.")
        {
            
        }
        else
        {
            label = pantalla3.transform.GetChild(7).GetChild(0).GetComponent<Text>();

            if (label.text == string.Empty)
            {
                Invoke("brill", 3.5f);
                animateString(3f, "Ayúdame a abrir la puerta del corral.");
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "Ayúdame a abrir la puerta del corral.";
                Invoke("brill", 1.5f);
            }
        }
    }

    void brill()
    {
        // Plays the highlight animation on the door button.
        btnPuerta.GetComponent<Animator>().Play("brillo");
    }

    /// <summary>
    /// Plays the Animator's "New State" and then "puerta" in the same frame, starts the three
    /// turtle animations, hides the bubble and shows the final popup 2 s later.
    /// </summary>
    void puerta(Button bot)
    {
        bot.GetComponent<Animator>().Play("New State");
        bot.GetComponent<Animator>().Play("puerta");
        tortuga1.GetComponent<Animator>().Play("tortuga1");
        tortuga2.GetComponent<Animator>().Play("tortuga2");
        tortuga3.GetComponent<Animator>().Play("tortuga3");
        pantalla3.transform.GetChild(7).gameObject.SetActive(false);
        Invoke("mostrarPopT", 2f);
        playSound("TerminarReto", audios[1]);
    }

    void mostrarPopT()
    {
        pantalla3.transform.GetChild(4).gameObject.SetActive(true);
    }

    /// <summary>
    /// Hands off to RetoFinalObj and resets the stored stars to 0. It then fills fields on the
    /// Oda2_1_Reto1 component of this GameObject with the current time, the current date and ids
    /// read from PlayerPrefs.
    /// </summary>
    void cerrarPopFinal()
    {
        Reto4Obj.SetActive(false);
        RetoFinalObj.SetActive(true);
        playSound("Tropical_Jazz_Paradise", audios[0]);
        PlayerPrefs.SetInt("od2_od1_estrellas", 0);

        GetComponent<Oda2_1_Reto1>().tiempoInicio = DateTime.Now.ToString("HH:mm");
        GetComponent<Oda2_1_Reto1>().fecha = DateTime.Now.ToString("dd-MM-yyyy");
        GetComponent<Oda2_1_Reto1>().idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
        GetComponent<Oda2_1_Reto1>().idOda = PlayerPrefs.GetInt("IdOda").ToString();
    }

    /// <summary>
    /// Only stores the text and duration. Update does the per-frame work, using timeTotal as the
    /// divisor.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }

    /// <summary>
    /// m tracks whether the menu is open, so each press alternates between the open and close
    /// animations.
    /// </summary>
    private void AbrirMenu()
    {
        if (m == false)
        {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m = true;
        }
        else
        {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m = false;
        }
    }

    /// <summary>
    /// Dispatches on the button GameObject's name. Names "1" to "3" open the extras panel with one
    /// sub-panel. "4" activates Clon from Oda2_1_Reto1 and destroys this whole GameObject,
    /// including its other components.
    /// </summary>
    private void abrirExtras(Button bot)
    {
        if (bot.name == "1")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
        }
        else if (bot.name == "2")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
        }
        else if (bot.name == "3")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
        }
        else if (bot.name == "4")
        {
            GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Hides the panel and all three sub-panels, whichever one was opened.
    /// </summary>
    private void cerrarExtras()
    {
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs as a coroutine so loading the file does not block the frame.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // The macOS editor reads from StreamingAssets. Every other platform reads from
        // persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor) {
            pathToDownload = Application.streamingAssetsPath;
        } else {
            pathToDownload = Application.persistentDataPath;
        }

        // Spaces become underscores, so "Ganar Estrella" loads Ganar_Estrella.ogg.
        string newName = soundName.Replace(" ", "_");

        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");

        // Waits until the WWW request has finished loading the local file.
        yield return audio;

        // The clip is requested as 3D and streamed. Assigning it replaces any clip already on that
        // source, so a new effect cuts off the previous one.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
