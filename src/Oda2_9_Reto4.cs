/*
 * Runs a timed tapping challenge over three screens. On the first screen, tapping the sign picks
 * one of two rules at random (shapes with area below 500 cm2, or above it). Its OK button opens
 * the play screen, starts a 90-second clock and schedules a self-repeating spawn that drops a
 * shuffled shape every 15 s. Update turns each tap into a point raycast and scores colliders whose
 * names contain "bien". It also runs the clock and, at 10 s left, may freeze time to offer extra
 * seconds for saved tokens. Six hits or an empty clock switch to the end screen, whose balloon
 * types out a result message before an OK button resets the tokens and hands over to the final
 * challenge.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Keeps the round state in fields shared by Update and the button handlers, so most handlers just
/// set flags (paused, oportunidad, b) that Update reads on the next frame.
/// </summary>
public class Oda2_9_Reto4 : MonoBehaviour
{
   private GameObject reto4Obj;
   private GameObject pop;
   private GameObject retoFinalObj;

   private GameObject pantalla2;
   private GameObject pantalla1;
   private GameObject temp;
   private GameObject popTiempo;
    private GameObject pantalla3;
    private GameObject auxGameObject;

    /// <summary>
    /// Rule chosen in abrirPopP1: 0 shows the "below 500" text, uses the two-tap rule and spawns
    /// from version1; 1 shows "above 500", scores on one tap and spawns from version2.
    /// </summary>
    private int rand;
    /// <summary>
    /// Spawn index into the shuffled list; starting at -1 makes the first generarFigura use 0, and
    /// it wraps after 9, so each version list needs at least ten entries.
    /// </summary>
    private int ind = -1;
    /// <summary>
    /// Seconds left; counts down while paused is false, or while paused with 10 s or less left and
    /// fewer than 4 tokens.
    /// </summary>
    private float tiempo = 90;
    /// <summary>
    /// Correct taps; finish and globoFinal both pick the win screen and message by testing for
    /// exactly 6.
    /// </summary>
    private int aciertos = 0;
    private int toque;
    /// <summary>
    /// Starts true so the clock stays still until cerrarPopP1 opens the play screen.
    /// </summary>
    private bool paused = true;
    /// <summary>
    /// Tokens read from the PlayerPrefs key estrellas_Oda9 when play starts; comprarFichas spends
    /// them in this field.
    /// </summary>
    private int fichas;
    /// <summary>
    /// Seconds between spawns; with the first spawn 1 s after play starts, an unextended 90 s round
    /// spawns at 1, 16, 31, 46, 61 and 76 s.
    /// </summary>
    private float tiemporepeticion = 15;
    /// <summary>
    /// Downward distance per second given to Translate for the falling shapes.
    /// </summary>
    private float velocidad = 0.55f;
    private bool dragging = false;
    /// <summary>
    /// Turns on the typewriter in Update; set by animateString and cleared when globoFinal jumps to
    /// the full text.
    /// </summary>
    private bool animationStarted;
    /// <summary>
    /// Shape lists for rule 0 and rule 1, filled from the children of pantalla2/version1 and
    /// version2, then shuffled so spawn order differs each run.
    /// </summary>
    private ArrayList version1;
    private ArrayList version2;

    /// <summary>
    /// Seconds remaining and total length of the current typewriter animation.
    /// </summary>
    private float timeAnimation;
    private float timeTotal;

    private Button btnLetrero;
    private Button btnAceptarP1;
    private Button globoP3;
    private Button btnAceptarP3;
    private Button fichas1;
    private Button fichas2;
    private Button fichas3;
    private Button btnAceptarExtra;
    private Button btnSi;
    private Button btnNo;
    /// <summary>
    /// Set when the token offer opens, so it opens once per checkpoint; comprarFichas clears it,
    /// and so does Update while more than 10 s remain.
    /// </summary>
    private bool b;
    /// <summary>
    /// True once the 10-second checkpoint has been handled; while true the clock shows one digit
    /// and the checkpoint does not fire again. A purchase clears it so the checkpoint can fire
    /// again when the extended clock drops back to 10 s.
    /// </summary>
    private bool oportunidad;
    /// <summary>
    /// Name of the shape hit by the first tap under the two-tap rule.
    /// </summary>
    private string nombre;
    /// <summary>
    /// Full message and target Text for the typewriter effect in Update.
    /// </summary>
    private string text;
    private Text label;


    /// <summary>
    /// Every sound plays on index 1, so this object needs at least two AudioSources.
    /// </summary>
    AudioSource[] audios;

	/// <summary>
	/// Caches screens, popups and buttons by path under the first child, builds and shuffles both
	/// shape lists, and wires each button to its handler. A renamed child makes Find return null,
	/// and the next member access on it throws.
	/// </summary>
	void Start ()
    {
        version1 = new ArrayList();
        version2 = new ArrayList();
        reto4Obj = transform.GetChild(0).Find("Reto4").gameObject;
        retoFinalObj = transform.GetChild(0).Find("RetoFinal").gameObject;

        pantalla1 = reto4Obj.transform.Find("pantalla1").gameObject;
        pantalla2 = reto4Obj.transform.Find("pantalla2").gameObject;
        pantalla3 = reto4Obj.transform.Find("pantalla3").gameObject;

        btnLetrero = pantalla1.transform.Find("letrero").GetComponent<Button>();
        btnAceptarP1 = pantalla1.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();

        popTiempo = pantalla2.transform.Find("popTiempo").gameObject;
        pop = pantalla2.transform.Find("pop").gameObject;

        globoP3 = pantalla3.transform.Find("globo").GetComponent<Button>();
        btnAceptarP3 = pantalla3.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();

        fichas1 = pantalla2.transform.Find("popTiempo").Find("btn1").GetComponent<Button>();
        fichas2 = pantalla2.transform.Find("popTiempo").Find("btn2").GetComponent<Button>();
        fichas3 = pantalla2.transform.Find("popTiempo").Find("btn3").GetComponent<Button>();
        btnAceptarExtra = popTiempo.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();

        btnSi = pop.transform.Find("si").GetComponent<Button>();
        btnNo = pop.transform.Find("no").GetComponent<Button>();

        audios = GetComponents<AudioSource>();

        // Copies the shapes in hierarchy order; ShuffleList empties this list and returns a new
        // one, which is why the result is reassigned.
        for (int i = 0; i < (pantalla2.transform.Find("version1").transform.childCount); i++)
        {
            version1.Add(pantalla2.transform.Find("version1").GetChild(i).gameObject);
        }
        for (int i = 0; i < (pantalla2.transform.Find("version2").transform.childCount); i++)
        {
            version2.Add(pantalla2.transform.Find("version2").GetChild(i).gameObject);
        }

        version1 = ShuffleList(version1);
        version2 = ShuffleList(version2);

        btnLetrero.onClick.AddListener(() =>
        {
            abrirPopP1();
        });
        btnAceptarP1.onClick.AddListener(() =>
        {
            cerrarPopP1();
        });

        globoP3.onClick.AddListener(() =>
        {
            globoFinal();
        });
        btnAceptarP3.onClick.AddListener(() =>
        {
            avanzarReto();
        });

        // All three token buttons share comprarFichas, which tells them apart by GameObject name.
        fichas1.onClick.AddListener(() =>
        {
            comprarFichas(fichas1);
        });

        fichas2.onClick.AddListener(() =>
        {
            comprarFichas(fichas2);
        });

        fichas3.onClick.AddListener(() =>
        {
            comprarFichas(fichas3);
        });

        btnAceptarExtra.onClick.AddListener(() =>
        {
            cerrarExtra();

        });

        btnSi.onClick.AddListener(() =>
        {
            Si();
        });

        btnNo.onClick.AddListener(() =>
        {
            No();
        });
    }

	/// <summary>
	/// Each frame, turns a click or touch start into a raycast and scores it, runs the round clock
	/// and its 10-second checkpoint, moves the two falling shapes and advances the typewriter text.
	/// </summary>
	void Update ()
    {
        if (Input.GetMouseButtonDown(0) && reto4Obj.activeInHierarchy == true)
        {
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction raycast returns the collider under the point. When nothing is hit,
            // hit.collider is null, the name lookup throws and the empty catch swallows it, so
            // taps on empty space play no sound.
            RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
            try
            {
                if (rand == 0)
                {
                    // Only colliders whose names contain "bien" count; any other collider plays
                    // the error sound.
                    if (hit.collider.gameObject.name.Contains("bien"))
                    {
                        // In the "less than" variant a shape must be tapped twice: the first tap
                        // stores its name, the second scores only if it lands on the same shape.
                        // Either way the second tap starts the count again.
                        toque++;
                        if (toque == 1)
                        {
                            nombre = hit.collider.gameObject.name;
                        }
                        else if (toque == 2)
                        {
                            if (nombre == hit.collider.gameObject.name)
                            {
                                playSound("GanarEstrella", audios[1]);
                                aciertos++;
                                hit.collider.gameObject.SetActive(false);
                            }
                            toque = 0;
                        }
                        // Checked on every "bien" tap, so the sixth hit ends the round on the same
                        // frame.
                        if (aciertos == 6)
                            finish();
                        dragging = true;
                    }
                    else
                    {
                        playSound("Sound_error", audios[1]);
                    }
                }
                else if (hit.collider.gameObject.name.Contains("bien"))
                {
                    // Rule 1 scores on the first tap. The shape is hidden so it can't score again
                    // until generarFigura reactivates it on a later cycle.
                    nombre = hit.collider.gameObject.name;
                    playSound("GanarEstrella", audios[1]);
                    aciertos++;
                    hit.collider.gameObject.SetActive(false);
                    toque = 0;
                    if (aciertos == 6)
                        finish();
                    dragging = true;
                }
                else
                {
                    playSound("Sound_error", audios[1]);
                }
            }
            catch {}
        }

        if (Input.GetMouseButtonUp(0) && reto4Obj.activeInHierarchy == true)
        {
            if (dragging)
            {
                dragging = false;
            }
        }
        // Repeats the mouse logic for the first touch only; the hit test runs only in the Began
        // phase, so a held finger scores once.
        if (Input.touchCount > 0 && reto4Obj.activeInHierarchy == true)
        {
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                try
                {
                    if (rand == 0)
                    {
                        if (hit.collider.gameObject.name.Contains("bien"))
                        {
                            // Same two-tap rule as the mouse branch.
                            toque++;
                            if (toque == 1)
                            {
                                nombre = hit.collider.gameObject.name;
                            }
                            else if (toque == 2)
                            {
                                if (nombre == hit.collider.gameObject.name)
                                {
                                    playSound("GanarEstrella", audios[1]);
                                    aciertos++;
                                    hit.collider.gameObject.SetActive(false);
                                }
                                toque = 0;
                            }
                            if (aciertos == 6)
                                finish();
                            dragging = true;
                        }
                        else
                        {
                            playSound("Sound_error", audios[1]);
                        }
                    }
                    else if (hit.collider.gameObject.name.Contains("bien"))
                    {
                        nombre = hit.collider.gameObject.name;
                        playSound("GanarEstrella", audios[1]);
                        aciertos++;
                        hit.collider.gameObject.SetActive(false);
                        toque = 0;
                        if (aciertos == 6)
                            finish();
                        dragging = true;
                    }
                    else
                    {
                        playSound("Sound_error", audios[1]);
                    }
                }
                catch { }
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (dragging)
                    dragging = false;
            }
        }

        if (paused == false)
        {
            tiempo -= Time.deltaTime;
            // Fires once when the clock reaches 10 s and stops the normal countdown. If the player
            // holds at least 4 tokens (the cheapest offer), it opens the offer and sets timeScale
            // to 0, which zeroes Time.deltaTime and freezes the falling shapes.
            if (tiempo <= 10 && oportunidad == false)
            {
                oportunidad = true;
                paused = true;
                // Below 10 s only the first character of the float string is shown, e.g. 9.73
                // gives "9".
                pantalla2.transform.Find("crono").GetChild(0).GetComponent<Text>().text = tiempo.ToString().Substring(0, 1);
                MonoBehaviour.print("Tiempo menor a 10");
                if(b == false && fichas >= 4)
                {
                    b = true;
                    pop.SetActive(true);
                    popTiempo.transform.Find("fichas").GetChild(0).GetComponent<Text>().text = fichas.ToString();
                    Time.timeScale = 0;
                    // Spawning stops while the offer is open; comprarFichas reschedules it.
                    CancelInvoke("generarFigura");
                    MonoBehaviour.print("PopUp de compra fichas");
                }
            }
            else if (oportunidad == true)
            {
                // Reached after No resumes play with oportunidad still true, so the offer is not
                // repeated.
                pantalla2.transform.Find("crono").GetChild(0).GetComponent<Text>().text = tiempo.ToString().Substring(0, 1);
                MonoBehaviour.print("Tengo una oportunidad");
            }
            else
            {
                b = false;
                // Above 10 s two characters are shown, e.g. 45.2 gives "45".
                pantalla2.transform.Find("crono").GetChild(0).GetComponent<Text>().text = tiempo.ToString().Substring(0, 2);
                MonoBehaviour.print("Ya no tengo oportunidad");
            }
            if (tiempo <= 0)
                finish();
        }
        else
        {
            // While paused with 10 s or less and too few tokens for any offer, the clock keeps
            // running here without the offer, so the round still ends at 0.
            if (tiempo <= 10 && fichas < 4)
            {
                tiempo -= Time.deltaTime;
                pantalla2.transform.Find("crono").GetChild(0).GetComponent<Text>().text = tiempo.ToString().Substring(0, 1);
            }
            if (tiempo <= 0)
                finish();
        }

        // The newest shape and the one spawned before it both fall; a shape stops moving once
        // generarFigura replaces auxGameObject.
        if (temp != null)
            temp.transform.Translate((Vector2.down * velocidad) * Time.deltaTime);

        if (auxGameObject != null)
            auxGameObject.transform.Translate((Vector2.down * velocidad) * Time.deltaTime);

        if (animationStarted)
        {
            timeAnimation -= Time.deltaTime;
            if (timeAnimation <= 0)
                timeAnimation = 0;
            // Reveals the share of the message matching elapsed time: with timeTotal 4 and a
            // 60-character text, 1 s in gives (4-3)*60/4 = 15 characters. Clamping timeAnimation
            // at 0 caps the length at the full text.
            label.text = text.Substring(0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal));
        }
    }

    private void abrirPopP1()
    {

        // Integer Random.Range excludes the upper bound, so rand is 0 or 1.
        rand = UnityEngine.Random.Range(0, 2);
        playSound("openPop", audios[1]);
        pantalla1.transform.Find("pop").gameObject.SetActive(true);
        if (rand == 0)
        {
            pantalla1.transform.Find("pop").Find("Text").GetComponent<Text>().text = "Toca todas las figuras que tengan un área menor a 500 cm2. Tienes un minuto y medio.";
        }
        else
        {
            pantalla1.transform.Find("pop").Find("Text").GetComponent<Text>().text = "Toca todas las figuras que tengan un área mayor a 500 cm2. Tienes un minuto y medio.";
        }
    }

    /// <summary>
    /// Switches to the play screen, loads the saved tokens, schedules the first spawn 1 s out and
    /// starts the clock by clearing paused.
    /// </summary>
    void cerrarPopP1()
    {
        pantalla1.SetActive(false);
        pantalla2.SetActive(true);
        fichas = PlayerPrefs.GetInt("estrellas_Oda9");
        pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>().text = fichas.ToString();
        Invoke("generarFigura", 1f);
        paused = false;
    }

    /// <summary>
    /// Reschedules itself every tiemporepeticion seconds. It advances ind through the chosen rule's
    /// shuffled list, keeps the previous shape falling as auxGameObject, and places the next one
    /// upright at a random x in [-430, 420) and y 600 in local space.
    /// </summary>
    private void generarFigura()
    {
        ind++;
        if (ind > 9)
            ind = 0;

        if (temp != null)
        {
            auxGameObject = temp;
        }
        if (rand == 0)
        {
            temp = (GameObject)version1[ind];
        }
        else
        {
            temp = (GameObject)version2[ind];
        }
        MonoBehaviour.print("Temporal " + temp.gameObject.name);
        temp.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
        // SetActive(true) also brings back a shape hidden by an earlier correct tap once ind wraps
        // around to it.
        temp.SetActive(true);
        temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(-430, 420), 600, temp.transform.localPosition.z);

        Invoke("generarFigura", tiemporepeticion);
    }
    /// <summary>
    /// Stops the clock and spawning, swaps to pantalla3 and turns on its first child for a win (6
    /// hits) or its second child otherwise.
    /// </summary>
    void finish()
    {
        paused = true;
        CancelInvoke("generarFigura");
        pantalla2.SetActive(false);
        pantalla3.SetActive(true);
        if (aciertos == 6)
            pantalla3.transform.GetChild(0).gameObject.SetActive(true);
        else
            pantalla3.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// btn1 trades 16 tokens for 60 s, btn2 8 for 30 s, btn3 4 for 15 s. A purchase shows a
    /// confirmation, restores timeScale, restarts spawning one full interval later, resumes the
    /// clock and clears b and oportunidad. Too few tokens plays the error sound and returns with
    /// the offer still open. E.g. 20 tokens at 9.5 s with btn2 leaves 12 tokens and 39.5 s.
    /// </summary>
    void comprarFichas(Button bot)
    {
        if(bot.name == "btn1")
        {
            if(fichas >= 16)
            {
                fichas -= 16;
                tiempo += 60;
                popTiempo.transform.Find("pop").gameObject.SetActive(true);
                popTiempo.transform.Find("pop").Find("Text").GetComponent<Text>().text = "Se usarán 16 de tus fichas para obtener 60 segundos.";
                Time.timeScale = 1;
                CancelInvoke("generarFigura");
                Invoke("generarFigura", tiemporepeticion);
                b = false;
                paused = false;
            }
            else
            {
                playSound("Sound_error", audios[1]);
                return;
            }
            oportunidad = false;
        }

        else if(bot.name == "btn2")
        {
            if (fichas >= 8)
            {
                fichas -= 8;
                tiempo += 30;
                popTiempo.transform.Find("pop").gameObject.SetActive(true);
                popTiempo.transform.Find("pop").Find("Text").GetComponent<Text>().text = "Se usarán 8 de tus fichas para obtener 30 segundos.";
                Time.timeScale = 1;
                CancelInvoke("generarFigura");
                Invoke("generarFigura", tiemporepeticion);
                b = false;
                paused = false;
            }
            else
            {
                playSound("Sound_error", audios[1]);
                return;
            }
            oportunidad = false;
        }
        else if(bot.name == "btn3")
        {
            if (fichas >= 4)
            {
                fichas -= 4;
                tiempo += 15;
                popTiempo.transform.Find("pop").gameObject.SetActive(true);
                popTiempo.transform.Find("pop").Find("Text").GetComponent<Text>().text = "Se usarán 4 de tus fichas para obtener 15 segundos.";
                CancelInvoke("generarFigura");
                Invoke("generarFigura", tiemporepeticion);
                Time.timeScale = 1;
                b = false;
                paused = false;
            }
            else
            {
                playSound("Sound_error", audios[1]);
                return;
            }
        }
        oportunidad = false;
    }

    /// <summary>
    /// Closes the purchase confirmation, shows the reduced token count on the play screen, hides
    /// both popups and keeps the clock running.
    /// </summary>
    void cerrarExtra()
    {
        pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>().text = fichas.ToString();
        popTiempo.SetActive(false);
        popTiempo.transform.Find("pop").gameObject.SetActive(false);
        paused = false;
    }

    /// <summary>
    /// If the full message already shows, a tap does nothing. An empty label starts a 4 s
    /// typewriter and opens the final popup 7 s later. A tap mid-animation cancels every pending
    /// Invoke on this component, including that popup, jumps to the full text and reschedules the
    /// popup for 2 s.
    /// </summary>
    void globoFinal()
    {
        if(pantalla3.transform.Find("globo").GetChild(0).GetComponent<Text>().text == "¡Encontraste todas las figuras! ¡A llevarse el gran premio!."
            || pantalla3.transform.Find("globo").GetChild(0).GetComponent<Text>().text == "No encontraste todas las figuras pero puedes volver a intentar los retos para acumular fichas y descubrir cuál es el gran premio.")
        {
            return;
        }
        label = pantalla3.transform.Find("globo").GetChild(0).GetComponent<Text>();
        // Uses the same exactly-6 test as finish, so the message matches the child finish turned
        // on.
        if(aciertos == 6)
        {
            if(label.text == string.Empty)
            {
                animateString(4f, "¡Encontraste todas las figuras! ¡A llevarse el gran premio!.");
                Invoke("popFinalR4", 7f);
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "¡Encontraste todas las figuras! ¡A llevarse el gran premio!.";
                Invoke("popFinalR4", 2f);
            }
        }
        else
        {
            if (label.text == string.Empty)
            {
                animateString(4f, "No encontraste todas las figuras pero puedes volver a intentar los retos para acumular fichas y descubrir cuál es el gran premio.");
                Invoke("popFinalR4", 7f);
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "No encontraste todas las figuras pero puedes volver a intentar los retos para acumular fichas y descubrir cuál es el gran premio.";
                Invoke("popFinalR4", 2f);
            }
        }
        
    }

    /// <summary>
    /// Plays the end sound and opens pantalla3's popup, whose OK button calls avanzarReto.
    /// </summary>
    void popFinalR4()
    {
        playSound("TerminarReto", audios[1]);
        pantalla3.transform.Find("pop").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides Reto4 and sets the saved estrellas_Oda9 count to 0. It then stamps the Oda2_9_Reto1
    /// component on this object with the current time (HH:mm), the date (dd-MM-yyyy) and the
    /// IdMiembro and IdOda values from PlayerPrefs, and shows RetoFinal.
    /// </summary>
    void avanzarReto()
    {
        reto4Obj.SetActive(false);
        PlayerPrefs.SetInt("estrellas_Oda9", 0);
        GetComponent<Oda2_9_Reto1>().tiempoInicio = System.DateTime.Now.ToString("HH:mm");
        GetComponent<Oda2_9_Reto1>().fecha = System.DateTime.Now.ToString("dd-MM-yyyy");
        GetComponent<Oda2_9_Reto1>().idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
        GetComponent<Oda2_9_Reto1>().idOda = PlayerPrefs.GetInt("IdOda").ToString();
        retoFinalObj.SetActive(true);
    }

    /// <summary>
    /// Swaps the question popup for the token options; time stays frozen until a purchase sets
    /// timeScale back to 1.
    /// </summary>
    private void Si()
    {
        pop.SetActive(false);
        popTiempo.SetActive(true);
    }
    /// <summary>
    /// Resumes the clock and time scale; oportunidad stays true, so the offer is not shown again.
    /// </summary>
    private void No()
    {
        paused = false;
        pop.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Runs the load-and-play in a coroutine so the caller returns at once.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    /// <summary>
    /// Loads "&lt;name&gt;.ogg", with spaces turned to underscores, from StreamingAssets in the
    /// macOS editor and from persistentDataPath elsewhere. After the load it sets the result as a
    /// fully loaded 3D OGG Vorbis clip on the given source, replacing its previous clip, and plays
    /// it.
    /// </summary>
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

        string newName = soundName.Replace(" ", "_");

        WWW audio = new WWW("file://" + pathToDownload + (@"/" + newName + ".ogg"));
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
        audioSource.Play();
    }

    /// <summary>
    /// Moves a random element from the input to a new list until the input is empty, giving a
    /// random permutation; the caller's list is emptied, and an empty input returns an empty list.
    /// </summary>
    private ArrayList ShuffleList(ArrayList inputList)
    {
        ArrayList randomList = new ArrayList();

        int randomIndex = 0;
        while (inputList.Count > 0)
        {
            randomIndex = UnityEngine.Random.Range(0, inputList.Count); //Choose a random object in the list
            randomList.Add(inputList[randomIndex]); //add it to the new, random list
            inputList.RemoveAt(randomIndex); //remove to avoid duplicates
        }

        return randomList; //return the new random list
    }

    /// <summary>
    /// Stores the message and duration; Update then reveals the text into label, which the caller
    /// must set first.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }
}
