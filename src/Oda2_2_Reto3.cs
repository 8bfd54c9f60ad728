/*
 * Runs a two-screen Unity UI lesson on the Earth's rotation and translation. Once the Reto3 panel
 * becomes active, Update loads a saved star count and schedules two speech bubbles whose text is
 * typed out frame by frame. Clicking a bubble starts or skips its typing, and the second bubble
 * leads to the mission screen. There a random choice (rand) picks one of two five-mission sets,
 * and each mission button sets indice. The rotation and translation buttons check that mission,
 * adding two stars for a correct press or opening a popup that then replays the correct movement;
 * after the fifth mission a final popup saves the stars to PlayerPrefs and switches to Reto4.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Expects to sit on an object whose first child is the canvas holding Reto3 and Reto4, and to
/// carry at least two AudioSource components. All state lives in fields shared by the button
/// handlers, so the handlers depend on being reached in the order the screens show their buttons.
/// </summary>
public class Oda2_2_Reto3 : MonoBehaviour
{
    /// <summary>
    /// Cached scene objects: the canvas, the two challenge panels (Reto3 is driven here, Reto4 is
    /// only switched on at the end) and the screens inside Reto3.
    /// </summary>
    GameObject canvas, reto3Obj, reto4Obj, pantalla1, pantalla2, pantalla3;
    /// <summary>
    /// btnGlobo1 and btnGlobo2 sit on pantalla1. The rest sit on pantalla2: the two movement
    /// buttons, the five mission buttons m1 to m5, the Aceptar buttons of three popups, and
    /// btnMovCorrecto, whose parent is the popup shown after a wrong answer.
    /// </summary>
    Button btnGlobo1, btnGlobo2, btnRotacion, btnTras,m1,m2,m3,m4,m5, btnAceptarP2, btnAceptarRetros, btnAceptarFin, btnMovCorrecto;
    /// <summary>
    /// Full string that Update is currently typing into label.
    /// </summary>
    string text;
    /// <summary>
    /// label is the Text receiving the typewriter effect; estrellasObj2 is the star counter on
    /// pantalla2.
    /// </summary>
    Text label, estrellasObj2;
    /// <summary>
    /// timeAnimation counts down from timeTotal to 0 seconds; the elapsed part divided by timeTotal
    /// is the fraction of text shown.
    /// </summary>
    float timeAnimation, timeTotal;
    /// <summary>
    /// animationStarted stays true after the typing ends, so Update keeps rewriting the full text
    /// until a click clears it. b makes the Reto3 setup in Update run only once.
    /// </summary>
    bool animationStarted, b = false;
    /// <summary>
    /// estrellas is the running star total. rand (0 or 1) picks the mission set and earth images,
    /// and indice (1 to 5) is the selected mission. tipo records the last movement pressed, 0 for
    /// rotation and 1 for translation, so the replay after a wrong answer shows the other movement.
    /// </summary>
    int estrellas = 0, rand, indice,tipo;
    /// <summary>
    /// Every AudioSource on this object, in component order. Index 1 plays the effects and index 0
    /// only the closing sound, so at least two are needed.
    /// </summary>
    AudioSource[] audios;
    /// <summary>
    /// Caches the scene objects and wires every button. The Find names and child indices must match
    /// the hierarchy; a name that is not found returns null and the chained call throws, which
    /// stops Start.
    /// </summary>
    void Start()
    {
        // The canvas must be the first child of this object.
        canvas = transform.GetChild(0).gameObject;
        reto3Obj = canvas.transform.Find("Reto3").gameObject;
        reto4Obj = canvas.transform.Find("Reto4").gameObject;
        pantalla1 = reto3Obj.transform.Find("pantalla1").gameObject;
        pantalla2 = reto3Obj.transform.Find("pantalla2").gameObject;
        pantalla3 = reto3Obj.transform.Find("pantalla3").gameObject;
        estrellasObj2 = pantalla2.transform.Find("estrellas").Find("Text").GetComponent<Text>();
        btnGlobo1 = pantalla1.transform.Find("globo1").GetComponent<Button>();
        btnGlobo1.onClick.AddListener(() => globo1());
        btnGlobo2 = pantalla1.transform.Find("globo2").GetComponent<Button>();
        btnGlobo2.onClick.AddListener(() => globo2());
        btnRotacion = pantalla2.transform.Find("rotacion").GetComponent<Button>();
        btnRotacion.onClick.AddListener(() => validarRotacion());
        btnTras = pantalla2.transform.Find("traslacion").GetComponent<Button>(); 
        btnTras.onClick.AddListener(() => validarTrans());
        m1 = pantalla2.transform.Find("mision1").GetComponent<Button>();
        // Each mission button passes itself, so misiones can branch on its GameObject name.
        m1.onClick.AddListener(() => misiones(m1));
        m2 = pantalla2.transform.Find("mision2").GetComponent<Button>();
        m2.onClick.AddListener(() => misiones(m2));
        m3 = pantalla2.transform.Find("mision3").GetComponent<Button>();
        m3.onClick.AddListener(() => misiones(m3));
        m4 = pantalla2.transform.Find("mision4").GetComponent<Button>();
        m4.onClick.AddListener(() => misiones(m4));
        m5 = pantalla2.transform.Find("mision5").GetComponent<Button>();
        m5.onClick.AddListener(() => misiones(m5));
        btnAceptarP2 = pantalla2.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
        btnAceptarP2.onClick.AddListener(() => cerrarPopP2());
        btnAceptarRetros = pantalla2.transform.Find("popRetros").Find("btnAceptar").GetComponent<Button>();
        btnAceptarRetros.onClick.AddListener(() => cerrarMision());
        btnAceptarFin = pantalla2.transform.Find("popFinal").Find("btnAceptar").GetComponent<Button>();
        btnAceptarFin.onClick.AddListener(() => cerrarFin());
        // The third child of the wrong-answer popup is its accept button. The popup is hidden
        // first and the replay runs after a delay, so the popup closes before the correct movement
        // is shown.
        btnMovCorrecto = pantalla2.transform.Find("popUpMovCorrecto_1").GetChild(2).gameObject.GetComponent<Button>();
        btnMovCorrecto.onClick.AddListener(() => {
            print("Indice" + indice);
            btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(false);
            // The coroutine reads tipo and the indice field when its wait ends, not when it
            // starts.
            StartCoroutine(MovimientoCorrecto(indice));
        });
        // Collected once; playSound callers index into this array directly.
        audios = GetComponents<AudioSource>();
    }

    /// <summary>
    /// Waits half a second, then shows the movement that was correct for the current indice field.
    /// tipo 0 means rotation was pressed, which is wrong only for missions 2 and 4, where
    /// translation is right, so the translation replay runs. tipo 1 maps to the rotation replay for
    /// missions 1, 3 and 5. The replays move the missions on like a correct answer but award no
    /// stars.
    /// </summary>
    IEnumerator MovimientoCorrecto(int _indice) {
        yield return new WaitForSeconds(0.5f);
        if (tipo == 0)
        {
            ObservaMovimientoCorrectoTraslacion(indice);
        }
        else
        {
            ObservaMovimientoCorrectoRotacion(indice);
        }
    }

    /// <summary>
    /// Checks every frame whether Reto3 has become active, and advances the typewriter text while
    /// an animation runs.
    /// </summary>
    void Update()
    {
        // activeInHierarchy also needs every parent active. Because b is never reset, this block
        // runs once, even if Reto3 is hidden and shown again.
        if(reto3Obj.activeInHierarchy && !b)
        {
            b = true;
            Invoke("abrirGlobo1", 1.6f);
            // Stars carry over through this PlayerPrefs key; GetInt returns 0 when the key is
            // missing, so a first run starts from zero.
            estrellas = PlayerPrefs.GetInt("od2_od2_estrellas");
            pantalla2.transform.Find("estrellas").Find("Text").GetComponent<Text>().text = estrellas.ToString();
        }
        if (animationStarted)
        {
            timeAnimation -= Time.deltaTime;  
            // Clamping at zero makes the last frame show exactly the whole string instead of an
            // index past its end.
            if (timeAnimation <= 0)
                timeAnimation = 0.0f;

            // Shown length is elapsed time over total time times the text length, truncated. With
            // 4 s total and a 60-character text, after 1 s it is (4 - 3) * 60 / 4 = 15 characters,
            // and with 0 s left it is all 60.
            label.text = text.Substring(0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal));
        }
    }

    /// <summary>
    /// Invoked 1.6 s after Reto3 appears; shows the first bubble, whose text globo1 fills on click.
    /// </summary>
    void abrirGlobo1()
    {
        pantalla1.transform.Find("globo1").gameObject.SetActive(true);
        playSound("openPop", audios[1]);
    }
    /// <summary>
    /// Click handler for the first bubble, with three states read from its Text. Full text does
    /// nothing. Empty text starts a 4 s typewriter and shows bubble two after 5 s. Partial text,
    /// meaning the typing is still running, completes at once and brings bubble two forward to 1.5
    /// s from now.
    /// </summary>
    void globo1()
    {
        // Already complete: repeat clicks are ignored so abrirGlobo2 is not scheduled again.
        if(pantalla1.transform.Find("globo1").transform.GetChild(0).GetComponent<Text>().text == "¿Por qué la Tierra está iluminada únicamente por la mitad?")
        {
            return;
        }
        label = pantalla1.transform.Find("globo1").transform.GetChild(0).GetComponent<Text>();
        if (label.text == string.Empty)
        {
            animateString(4.0f,"¿Por qué la Tierra está iluminada únicamente por la mitad?");
            Invoke("abrirGlobo2", 5f);
        }
        else
        {
            // CancelInvoke with no argument cancels every pending Invoke on this component, here
            // the 5 s abrirGlobo2, before it is rescheduled sooner.
            CancelInvoke();
            // Stops Update from overwriting the full text with a shorter prefix on the next frame.
            animationStarted = false;
            label.text = "¿Por qué la Tierra está iluminada únicamente por la mitad?";
            Invoke("abrirGlobo2",1.5f);
        }
    }
    /// <summary>
    /// Reveals the second bubble; reached only through Invoke from globo1.
    /// </summary>
    void abrirGlobo2()
    {
        pantalla1.transform.Find("globo2").gameObject.SetActive(true);
        playSound("openPop", audios[1]);
    }
    /// <summary>
    /// Same three-state click logic as globo1 for the second bubble. Once typing starts or is
    /// skipped, avanzarPantalla follows after 6 s or 2 s.
    /// </summary>
    void globo2()
    {
        if (pantalla1.transform.Find("globo2").transform.GetChild(0).GetComponent<Text>().text == "La Tierra gira sobre un eje imaginario, cada vuelta es un día y una noche.")
        {
            return;
        }
        // Reassigning label redirects the Update typewriter to the second bubble.
        label = pantalla1.transform.Find("globo2").transform.GetChild(0).GetComponent<Text>();
        if (label.text == string.Empty)
        {
            animateString(4.0f, "La Tierra gira sobre un eje imaginario, cada vuelta es un día y una noche.");
            Invoke("avanzarPantalla", 6);
        }
        else
        {
            // Cancels the pending 6 s avanzarPantalla, so the screen switch happens only once, 2 s
            // from now.
            CancelInvoke();
            animationStarted = false;
            label.text = "La Tierra gira sobre un eje imaginario, cada vuelta es un día y una noche.";
            Invoke("avanzarPantalla", 2f);
        }
    }
    /// <summary>
    /// Swaps the intro screen for the mission screen, whose pop window waits for cerrarPopP2.
    /// </summary>
    void avanzarPantalla()
    {
        pantalla1.SetActive(false);
        pantalla2.SetActive(true);
        playSound("openPop", audios[1]);
    }
    /// <summary>
    /// Closing the intro popup picks the mission set. Random.Range with int bounds excludes the
    /// upper one, so rand is 0 or 1 with equal chance.
    /// </summary>
    void cerrarPopP2()
    {
        pantalla2.transform.Find("pop").gameObject.SetActive(false);
        rand = UnityEngine.Random.Range(0, 2);
        if (rand == 1)
        {
            // Set 1 starts on the Australia earth image; set 0 keeps the image the scene starts
            // with.
            pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAustralia").GetComponent<Image>().sprite;
        }
        // Mission 1 blinks first; each completed mission sets the next one blinking.
        pantalla2.transform.Find("mision1").GetComponent<Animator>().Play("parpadeoMision");
    }
    /// <summary>
    /// Opens the mission prompt for the pressed button. rand picks the text set, indice records the
    /// mission number that validarRotacion and validarTrans check, and sinPar stops that button's
    /// blinking. A name outside mision1 to mision5 opens the popup with its old text and leaves
    /// indice unchanged.
    /// </summary>
    void misiones(Button bot)
    {
        pantalla2.transform.Find("popRetros").gameObject.SetActive(true);
        // In set 0, missions 1, 3 and 5 ask for day or night somewhere (rotation) and missions 2
        // and 4 ask for a season (translation).
        if(rand == 0)
        {
            if (bot.name == "mision1")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que permite originar el día en el continente americano.";
                indice = 1;
                pantalla2.transform.Find("mision1").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision2")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que le permita a la Tierra llegar a la primavera.";
                indice = 2;
                pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision3")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que permite originar el día en África.";
                indice = 3;
                pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision4")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que le permita a la Tierra llegar al invierno.";
                indice = 4;
                pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision5")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento para originar la noche en Europa.";
                indice = 5;
                pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("sinPar");
            }
        }
        else
        {
            // Set 1 keeps the same numbering and answer types with different places and seasons.
            if (bot.name == "mision1")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que permite originar la noche en el continente Asiático.";
                indice = 1;
                pantalla2.transform.Find("mision1").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision2")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que le permita a la Tierra llegar al otoño.";
                indice = 2;
                pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision3")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que permite originar la noche en el continente americano.";
                indice = 3;
                pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision4")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento que le permita a la Tierra llegar al verano.";
                indice = 4;
                pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("sinPar");
            }
            else if (bot.name == "mision5")
            {
                pantalla2.transform.Find("popRetros").Find("Text").GetComponent<Text>().text = "Presiona el movimiento para originar el día en África.";
                indice = 5;
                pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("sinPar");
            }
        }   
    }
    /// <summary>
    /// After the prompt is read, shows the two movement buttons; correct answers hide them again.
    /// </summary>
    void cerrarMision()
    {
        pantalla2.transform.Find("popRetros").gameObject.SetActive(false);
        btnRotacion.gameObject.SetActive(true);
        btnTras.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Replays a rotation answer after a wrong translation press. It makes the same scene changes
    /// as the matching correct branch of validarRotacion, without the win sound and without adding
    /// stars, so the refreshed counter shows the unchanged total. Cases 2 and 4 are empty because
    /// translation is the answer there.
    /// </summary>
    void ObservaMovimientoCorrectoRotacion(int _indice)
    {
        print("Movimiento Correcto Rotacion " + _indice);
        switch (_indice)
        {
            case 1:
                // The earth takes the America sprite, and the America image's first child is
                // reparented under the earth at a fixed local offset.
                pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAmerica").GetComponent<Image>().sprite;
                // SetParent moves this object out of tierraAmerica, so a later GetChild(0) on
                // tierraAmerica returns its next child.
                GameObject OteP1 = pantalla2.transform.Find("tierraAmerica").GetChild(0).gameObject;
                OteP1.transform.SetParent(pantalla2.transform.Find("tierra"));
                OteP1.transform.localPosition = new Vector2(-17.70007f, 5.299957f);
                // The finished mission is dimmed by a lower alpha and its Button disabled so it
                // can't be pressed again; the next mission is made opaque, enabled and set
                // blinking.
                m1.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m1.enabled = false;
                pantalla2.transform.Find("mision1").GetComponent<Animator>().Play("off");
                m2.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m2.enabled = true;
                pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellasObj2.text = estrellas.ToString();
                break;
            case 2:
                break;
            case 3:
                if(rand == 0)
                {
                    // Removes the earth's current first child before the next image's child object
                    // is moved in; Destroy takes effect at the end of the frame.
                    Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                    pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraEuropa").GetComponent<Image>().sprite;
                    GameObject OteP2_1 = pantalla2.transform.Find("tierraEuropa").GetChild(0).gameObject;
                    OteP2_1.transform.SetParent(pantalla2.transform.Find("tierra"));
                    OteP2_1.transform.localPosition = new Vector2(-17.70007f, 5.299988f);
                    pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("off");
                    m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    m3.enabled = false;
                    m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    m4.enabled = true;
                    pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("parpadeoMision");
                    btnRotacion.gameObject.SetActive(false);
                    btnTras.gameObject.SetActive(false);
                    estrellasObj2.text = estrellas.ToString();
                }
                else
                {
                    Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                    pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAustralia").GetComponent<Image>().sprite;
                    GameObject OteP2_2 = pantalla2.transform.Find("tierraAustralia").GetChild(0).gameObject;
                    OteP2_2.transform.SetParent(pantalla2.transform.Find("tierra"));
                    OteP2_2.transform.localPosition = new Vector2(-18.6f, -53f);
                    pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("off");
                    m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    m3.enabled = false;
                    m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    m4.enabled = true;
                    pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("parpadeoMision");
                    btnRotacion.gameObject.SetActive(false);
                    btnTras.gameObject.SetActive(false);
                    estrellasObj2.text = estrellas.ToString();
                }
                break;
            case 4:
                break;
            case 5:
                if (rand == 0)
                {
                    Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                    pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAmerica").GetComponent<Image>().sprite;
                    GameObject OteP3_1 = pantalla2.transform.Find("tierraAmerica").GetChild(0).gameObject;
                    OteP3_1.transform.SetParent(pantalla2.transform.Find("tierra"));
                    OteP3_1.transform.localPosition = new Vector2(-17.70007f, 5.299957f);
                    // The last mission ends the challenge: popFinal opens 2 s later instead of a
                    // next mission being enabled.
                    Invoke("popFinal", 2f);
                    pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("off");
                    m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    btnRotacion.gameObject.SetActive(false);
                    btnTras.gameObject.SetActive(false);
                    estrellasObj2.text = estrellas.ToString();
                }
                else
                {
                    Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                    pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraEuropa").GetComponent<Image>().sprite;
                    GameObject OteP3_2 = pantalla2.transform.Find("tierraEuropa").GetChild(0).gameObject;
                    OteP3_2.transform.SetParent(pantalla2.transform.Find("tierra"));
                    OteP3_2.transform.localPosition = new Vector2(-17.70007f, 5.299988f);
                    pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("off");
                    m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    Invoke("popFinal", 2f);
                    estrellasObj2.text = estrellas.ToString();

                }
                break;
        }
    }

    /// <summary>
    /// Replays a translation answer after a wrong rotation press. It plays the tierra Animator
    /// state for the season of the active set, v1 states for set 0 and v2 states for set 1, then
    /// advances the missions as validarTrans does but awards nothing. Cases 1, 3 and 5 are empty
    /// because rotation answers them.
    /// </summary>
    void ObservaMovimientoCorrectoTraslacion(int _indice)
    {
        print("Movimiento Correcto Traslacion " + _indice);
        switch (_indice)
        {
            case 1:
                break;
            case 2:
                if (rand == 0)
                {
                    // Mission 2 shows spring in set 0 and autumn in set 1, matching the prompts
                    // set in misiones.
                    pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v1Primavera");
                    m2.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    m2.enabled = false;
                    m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    m3.enabled = true;
                    pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("parpadeoMision");
                    btnRotacion.gameObject.SetActive(false);
                    btnTras.gameObject.SetActive(false);
                    estrellasObj2.text = estrellas.ToString();
                    pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("off");
                }
                else
                {
                    pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v2Otono");
                    m2.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    m2.enabled = false;
                    m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    m3.enabled = true;
                    pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("parpadeoMision");
                    btnRotacion.gameObject.SetActive(false);
                    btnTras.gameObject.SetActive(false);
                    estrellasObj2.text = estrellas.ToString();
                    pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("off");
                }
                break;
            case 3:
                break;
            case 4:
                if (rand == 0)
                {
                    pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v1Invierno");
                    m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    m4.enabled = false;
                    m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    m5.enabled = true;
                    pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("parpadeoMision");
                    btnRotacion.gameObject.SetActive(false);
                    btnTras.gameObject.SetActive(false);
                    estrellasObj2.text = estrellas.ToString();
                    pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("off");
                }
                else
                {
                    pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v2Verano");
                    m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                    m4.enabled = false;
                    m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    m5.enabled = true;
                    pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("parpadeoMision");
                    btnRotacion.gameObject.SetActive(false);
                    btnTras.gameObject.SetActive(false);
                    estrellasObj2.text = estrellas.ToString();
                    pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("off");
                }
                break;
            case 5:
                break;
        }
    }

    /// <summary>
    /// Checks a rotation press against indice: missions 1, 3 and 5 are rotation answers and score,
    /// while 2 and 4 play the error sound and open the wrong-answer popup. tipo is set to 0 first,
    /// so that popup's button replays the translation instead. With indice still 0, no branch runs.
    /// </summary>
    void validarRotacion()
    {
        print(" valor random Rotacion" + rand);
        print(" valor indice Rotacion" + indice);
        tipo = 0;
        if (rand == 0)
        {
            if(indice == 1)
            {
                // Mission 1 is the same in both sets: the earth switches to the America image with
                // its child object attached.
                pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAmerica").GetComponent<Image>().sprite;
                GameObject OteP1 = pantalla2.transform.Find("tierraAmerica").GetChild(0).gameObject;
                OteP1.transform.SetParent(pantalla2.transform.Find("tierra"));
                OteP1.transform.localPosition = new Vector2(-17.70007f, 5.299957f);
                playSound("GanarEstrella", audios[1]);
                m1.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m1.enabled = false;
                pantalla2.transform.Find("mision1").GetComponent<Animator>().Play("off");
                m2.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m2.enabled = true;
                pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                // Two stars for a mission answered correctly; a replay after a wrong press adds
                // none.
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
            }
            else if(indice == 2)
            {
                // A wrong press neither advances the mission nor hides the movement buttons; the
                // popup's button does the advancing through the replay.
                playSound("Sound_error", audios[1]);
                print("falla traslacion");
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 3)
            {
                // Mission 3 in set 0 moves the earth to the Europa image; set 1 uses Australia
                // instead.
                Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraEuropa").GetComponent<Image>().sprite;
                GameObject OteP2_1 = pantalla2.transform.Find("tierraEuropa").GetChild(0).gameObject;
                OteP2_1.transform.SetParent(pantalla2.transform.Find("tierra"));
                OteP2_1.transform.localPosition = new Vector2(-17.70007f, 5.299988f);
                playSound("GanarEstrella", audios[1]);
                pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("off");
                m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m3.enabled = false;
                m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m4.enabled = true;
                pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
            }
            else if(indice == 4)
            {
                playSound("Sound_error", audios[1]);
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 5)
            {
                Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAmerica").GetComponent<Image>().sprite;
                GameObject OteP3_1 = pantalla2.transform.Find("tierraAmerica").GetChild(0).gameObject;
                OteP3_1.transform.SetParent(pantalla2.transform.Find("tierra"));
                OteP3_1.transform.localPosition = new Vector2(-17.70007f, 5.299957f);
                playSound("GanarEstrella", audios[1]);
                // Mission 5 is the last, so popFinal is scheduled instead of enabling a next
                // mission.
                Invoke("popFinal", 2f);
                pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("off");
                m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
            }
        }
        else
        {
            // Set 1 mirrors set 0 except for the images of missions 3 and 5: Australia, then
            // Europa.
            if(indice == 1)
            {
                pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAmerica").GetComponent<Image>().sprite;
                GameObject OteP1 = pantalla2.transform.Find("tierraAmerica").GetChild(0).gameObject;
                OteP1.transform.SetParent(pantalla2.transform.Find("tierra"));
                OteP1.transform.localPosition = new Vector2(-17.70007f, 5.299957f);
                playSound("GanarEstrella", audios[1]);
                pantalla2.transform.Find("mision1").GetComponent<Animator>().Play("off");
                m1.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m1.enabled = false;
                m2.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m2.enabled = true;
                pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
            }
            else if(indice == 2)
            {
                playSound("Sound_error", audios[1]);
                print("falla traslacion");
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 3)
            {
                Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraAustralia").GetComponent<Image>().sprite;
                GameObject OteP2_2 = pantalla2.transform.Find("tierraAustralia").GetChild(0).gameObject;
                OteP2_2.transform.SetParent(pantalla2.transform.Find("tierra"));
                OteP2_2.transform.localPosition = new Vector2(-18.6f, -53f);
                pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("off");
                playSound("GanarEstrella", audios[1]);
                m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m3.enabled = false;
                m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m4.enabled = true;
                pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
            }
            else if(indice == 4)
            {
                playSound("Sound_error", audios[1]);
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 5)
            {
                Destroy(pantalla2.transform.Find("tierra").GetChild(0).gameObject);
                pantalla2.transform.Find("tierra").GetComponent<Image>().sprite = pantalla2.transform.Find("tierraEuropa").GetComponent<Image>().sprite;
                GameObject OteP3_2 = pantalla2.transform.Find("tierraEuropa").GetChild(0).gameObject;
                OteP3_2.transform.SetParent(pantalla2.transform.Find("tierra"));
                OteP3_2.transform.localPosition = new Vector2(-17.70007f, 5.299988f);
                pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("off");
                playSound("GanarEstrella", audios[1]);
                m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                Invoke("popFinal", 2f);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();

            }
        }
    }
    /// <summary>
    /// Mirror of validarRotacion: translation scores on missions 2 and 4 by playing a season
    /// animation on tierra, and is wrong for 1, 3 and 5. tipo is set to 1, so the wrong-answer
    /// popup replays the rotation.
    /// </summary>
    void validarTrans()
    {
        print(" valor random traslacion" + rand);
        print(" valor indice traslacion" + indice);
        tipo = 1;
        if (rand == 0)
        {
            if(indice == 1)
            {
                playSound("Sound_error", audios[1]);
                print("falla transision");
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 2)
            {
                // v1Primavera is the set 0 state for mission 2; set 1 plays v2Otono for the same
                // mission.
                pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v1Primavera");
                playSound("GanarEstrella", audios[1]);
                m2.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m2.enabled = false;
                m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m3.enabled = true;
                pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
                pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("off");
            }
            else if(indice == 3)
            {
                playSound("Sound_error", audios[1]);
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 4)
            {
                // Mission 4 is the last translation mission and hands over to mission 5.
                pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v1Invierno");
                playSound("GanarEstrella", audios[1]);
                m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m4.enabled = false;
                m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m5.enabled = true;
                pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
                pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("off");
            }
            else if(indice == 5)
            {
                playSound("Sound_error", audios[1]);
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            if (indice == 1)
            {
                playSound("Sound_error", audios[1]);
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 2)
            {
                pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v2Otono");
                playSound("GanarEstrella", audios[1]);
                m2.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m2.enabled = false;
                m3.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m3.enabled = true;
                pantalla2.transform.Find("mision3").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
                pantalla2.transform.Find("mision2").GetComponent<Animator>().Play("off");
            }
            else if(indice == 3)
            {
                playSound("Sound_error", audios[1]);
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else if(indice == 4)
            {
                pantalla2.transform.Find("tierra").GetComponent<Animator>().Play("v2Verano");
                playSound("GanarEstrella", audios[1]);
                m4.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0.43137255f);
                m4.enabled = false;
                m5.gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                m5.enabled = true;
                pantalla2.transform.Find("mision5").GetComponent<Animator>().Play("parpadeoMision");
                btnRotacion.gameObject.SetActive(false);
                btnTras.gameObject.SetActive(false);
                estrellas = estrellas + 2;
                estrellasObj2.text = estrellas.ToString();
                pantalla2.transform.Find("mision4").GetComponent<Animator>().Play("off");
            }
            else if(indice == 5)
            {
                playSound("Sound_error", audios[1]);
                btnMovCorrecto.gameObject.transform.parent.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Invoked 2 s after mission 5 is solved or replayed; its Aceptar button calls cerrarFin.
    /// </summary>
    void popFinal()
    {
        playSound("TerminarReto", audios[1]);
        pantalla2.transform.Find("popFinal").gameObject.SetActive(true);
    }
    /// <summary>
    /// Leaves the challenge: hides Reto3, shows Reto4, and only now writes the star total back to
    /// the key read in Update, so leaving earlier keeps the old saved total. The closing sound uses
    /// source 0, so loading it does not replace the popup sound on source 1.
    /// </summary>
    void cerrarFin()
    {
        reto3Obj.SetActive(false);
        reto4Obj.SetActive(true);
        PlayerPrefs.SetInt("od2_od2_estrellas", estrellas);
        playSound("Sound_futurista", audios[0]);
        playSound("openPop", audios[1]);
    }

    /// <summary>
    /// Builds a random permutation by repeatedly moving a random remaining element to the result,
    /// so each element appears once. inputList is emptied as it goes, so the caller's list loses
    /// its contents; an empty list gives an empty result.
    /// </summary>
    System.Collections.ArrayList ShuffleList(System.Collections.ArrayList inputList)
    {
        System.Collections.ArrayList randomList = new System.Collections.ArrayList();

        int randomIndex = 0;
        while (inputList.Count > 0)
        {
            // The int overload excludes its upper bound, so the index always lies within 0 to
            // Count - 1.
            randomIndex = UnityEngine.Random.Range(0, inputList.Count); //Choose a random object in the list
            randomList.Add(inputList[randomIndex]); //add it to the new, random list
            inputList.RemoveAt(randomIndex); //remove to avoid duplicates
        }

        return randomList; //return the new random list
    }

    /// <summary>
    /// Starts the load-and-play coroutine and returns at once; the sound begins only after its file
    /// has loaded.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName,audioSource));
    }

    /// <summary>
    /// Loads soundName.ogg from disk and plays it on audioSource, replacing that source's clip.
    /// When two calls target the same source, the one whose load finishes last ends up playing.
    /// </summary>
    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;
        // In the macOS editor the files come from StreamingAssets; on every other platform,
        // including other editors, they are read from persistentDataPath, so the files have to
        // exist there.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
           pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }

        // Spaces become underscores: "Sound error" would load Sound_error.ogg.
        string newName = soundName.Replace(" ", "_");
        print("path: " + pathToDownload);
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        yield return audio;
        // Arguments: a 3D clip, not streamed, decoded as Ogg Vorbis.
        audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
        audioSource.Play();
    }

    /// <summary>
    /// Starts the typewriter effect on the current label, with Update doing the per-frame work from
    /// these fields. label must be set before this call, and time must be above zero because Update
    /// divides by timeTotal.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }
}
