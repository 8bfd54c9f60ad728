/*
 * Runs a timed drag-and-drop round in a Unity scene. After the letrero button and its popup, one
 * of two figure sets is picked at random, and three figures are shown one after another; each
 * figure has three images that the player drags onto a basket. Update handles mouse and touch
 * input, scores each drop, moves on through avanzarFigura, counts down a 90-second timer and types
 * out the closing speech text letter by letter. Shared fields carry the state between methods:
 * indice steps through the figures, intentos and aciertos score the current figure, correctos
 * scores the round, and fichas holds the token balance, which is read from and written back to
 * PlayerPrefs. Buttons bound in Start move the player across three screens and on to the next
 * challenge, and sounds are loaded from .ogg files on disk each time they play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Oda2_9_Reto3 : MonoBehaviour
{
    /// <summary>
    /// Starts true so the countdown in Update waits until popP1 clears it. It is set again when the
    /// round ends or time runs out, and reintentar clears it.
    /// </summary>
    bool paused = true;
    /// <summary>
    /// Seconds left in the round. Update subtracts frame time while not paused, and reintentar puts
    /// it back to 90 only if it had reached zero.
    /// </summary>
    float tiempo = 90;
    /// <summary>
    /// elem is the figure being held, or null when nothing is dragged. It is set on press and
    /// cleared on every release.
    /// </summary>
    private GameObject reto4Obj,reto3Obj,pantalla1,elem, popFichas, popReint,pantalla2,letrero,pantalla3;
    /// <summary>
    /// animationStarted drives the letter-by-letter reveal in Update. Once animateString sets it,
    /// it stays true until globoFinal clears it.
    /// </summary>
    bool dragging = false, animationStarted;
    Button btnAceptarP1,btnSi, btnNo,btnGloboF,btnAceptarF, btnAceptarFichas;
    /// <summary>
    /// timeAnimation counts down from timeTotal, and their ratio decides how much of text is shown.
    /// </summary>
    float timeAnimation, timeTotal;
    /// <summary>
    /// rand picks version1 (0) or version2 (1) for the whole round. indice is the figure number: 1
    /// to 3 show a figure, 4 closes the round, and 5 is reached only after a timeout and shows
    /// nothing. intentos and aciertos count drops and correct drops on the current figure,
    /// correctos counts solved figures, and fichas is the token balance.
    /// </summary>
    int rand,indice,fichas,intentos,aciertos,correctos;
    /// <summary>
    /// World position of the figure when the drag began. It is restored on every drop, so a hidden
    /// figure reappears in its starting place when it is shown again.
    /// </summary>
    Vector3 posIni;
    Text label,fichasP2;
    string text;
    private AudioSource[] audios;//sonidos

    

    // Use this for initialization
    void Start()
    {
        // Every lookup goes by child name under this object's first child, so the scene hierarchy
        // must keep these exact names for Start to find them.
        reto3Obj = transform.GetChild(0).Find("Reto3").gameObject;
        reto4Obj = transform.GetChild(0).Find("Reto4").gameObject;
        pantalla1 = reto3Obj.transform.Find("pantalla1").gameObject;
        pantalla2 = reto3Obj.transform.Find("pantalla2").gameObject;
        pantalla3 = reto3Obj.transform.Find("pantalla3").gameObject;
        fichasP2 = pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>();
        letrero = pantalla1.transform.Find("letrero").gameObject;
        btnAceptarP1 = pantalla1.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
        popReint = pantalla2.transform.Find("popReint").gameObject;
        btnSi = popReint.transform.Find("btnSi").GetComponent<Button>();
        btnNo = popReint.transform.Find("btnNo").GetComponent<Button>();
        btnGloboF = pantalla3.transform.Find("globo").GetComponent<Button>();
        btnAceptarF = pantalla3.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
        btnAceptarFichas = pantalla2.transform.Find("popFichas").Find("btnAceptar").GetComponent<Button>();

        // Every sound plays through audios[1], so this object needs at least two AudioSource
        // components.
        audios = GetComponents<AudioSource>();
        // Each button gets one handler here. btnNo and the popFichas Aceptar button both lead to
        // avanzar, so declining a retry goes straight to the last screen without changing fichas.
        letrero.GetComponent<Button>().onClick.AddListener(() => { 
            btnLetrero();  
        });
        btnAceptarP1.onClick.AddListener(() => {
            popP1(); 
        });
        btnSi.onClick.AddListener(()=> {
            reintentar(); 
        });
        btnNo.onClick.AddListener(()=> { 
            avanzar(); 
        });
        btnGloboF.onClick.AddListener(()=> { 
            globoFinal(); 
        });
        btnAceptarF.onClick.AddListener(()=> {
            finalizarReto(); 
        });
        btnAceptarFichas.onClick.AddListener(()=> {
            avanzar(); 
        });

    }
    
    // Update is called once per frame
    void Update()
    {
        // A raycast with a zero direction tests only the point under the cursor. Only colliders
        // whose object name contains img can be picked up.
        if (Input.GetMouseButtonDown(0) && reto3Obj.activeInHierarchy)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
            // When nothing is under the cursor, hit.collider is null and reading it throws. The
            // empty catch then turns the click into a no-op.
            try
            {
                if (hit.collider.gameObject.name.Contains("img"))
                {
                    posIni = hit.collider.transform.position;
                    elem = hit.collider.gameObject;
                    // While held, the figure sits directly under pantalla2. This is what lets the
                    // drop test compare its localPosition with canasta2's, since canasta2 is also
                    // a child of pantalla2.
                    elem.transform.SetParent(pantalla2.transform);
                    dragging = true;
                }
            }
            catch { }
        }
        if (dragging)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The figure follows the cursor every frame and keeps version1's z, whichever version
            // is active.
            elem.transform.position = new Vector3(pos.x, pos.y, pantalla2.transform.Find("version1").transform.position.z);
        }
        if (Input.GetMouseButtonUp(0) && reto3Obj.activeInHierarchy)
        {
            if (dragging)
            {
                // The two branches differ only in which container, version1 or version2, the
                // figure is put back under.
                if (rand == 0)
                {
                    // The distance test runs before SetParent, while both positions are still
                    // local to pantalla2, so 120 is in pantalla2's local units. A drop farther
                    // away sends the figure back to posIni without counting an attempt.
                    if (Vector3.Distance(elem.transform.localPosition, pantalla2.transform.Find("canasta2").transform.localPosition) < 120) //se revisa la distancia entre el objeto y el compartimento en el cual debe de caer
                    {
                        // Each figure takes exactly two drops into the basket, and a drop is
                        // correct when the figure's name contains bien. For example, dropping
                        // img11bien and then img12 gives intentos 2 and aciertos 1, so the error
                        // sound plays and correctos stays the same.
                        intentos++;
                        elem.transform.SetParent(pantalla2.transform.Find("version1").transform);
                        if (elem.gameObject.name.Contains("bien"))
                        {
                            aciertos++;
                        }
                        // Hiding the dropped figure stops it from being dropped twice on the same
                        // figure. Moving it back to posIni means the next avanzarFigura shows it
                        // at its start.
                        elem.SetActive(false);
                        elem.transform.position = posIni;
                        print("Ver aciertos "+aciertos);
                        print("Ver intentos "+intentos);
                        if (intentos == 2)
                        {
                            if (aciertos == 2)
                            {
                                correctos++;
                                print("Gano Estrella 1");
                                playSound("GanarEstrella", audios[1]);
                                //reproducir sonido ganaste//sonido gane

                            }
                            else
                            {
                                print("Error2");
                                playSound("Sound_error", audios[1]);
                                //reproducir sonido perdiste//sonido error
                            }
                            // avanzarFigura shows the next figure, or closes the round after the
                            // third. The counters are cleared afterwards so the next figure starts
                            // from zero.
                            avanzarFigura();
                            aciertos = 0; intentos = 0;

                        }
                    }
                    else
                    {

                        elem.transform.position = posIni;
                        elem.transform.SetParent(pantalla2.transform.Find("version1").transform);
                    }
                    // Scoring for version2 mirrors the branch above.
                    dragging = false;
                }
                else
                {
                    if (Vector3.Distance(elem.transform.localPosition, pantalla2.transform.Find("canasta2").transform.localPosition) < 120) //se revisa la distancia entre el objeto y el compartimento en el cual debe de caer
                    {
                        intentos++;
                        elem.transform.SetParent(pantalla2.transform.Find("version2").transform);
                        if (elem.gameObject.name.Contains("bien"))
                        {
                            aciertos++;
                        }
                        elem.SetActive(false);
                        elem.transform.position = posIni;
                        print("Ver aciertos " + aciertos);
                        print("Ver intentos " + intentos);
                        if (intentos == 2)
                        {
                            if (aciertos == 2)
                            {
                                correctos++;
                                print("Gano Estrella 2");
                                playSound("GanarEstrella", audios[1]);
                                //reproducir sonido ganaste//sonido gane
                            }
                            else
                            {
                                print("Error 3");
                                playSound("Sound_error", audios[1]);
                                //reproducir sonido perdiste//sonido error
                            }
                            avanzarFigura();
                            aciertos = 0; intentos = 0;

                        }
                    }
                    else
                    {
                        elem.transform.position = posIni;
                        elem.transform.SetParent(pantalla2.transform.Find("version2").transform);
                    }
                    dragging = false;
                }
            }
            // Cleared on every release, even when nothing was picked up, so a later frame never
            // moves a leftover figure.
            dragging = false;
            elem = null;
        }
        //-----------------------------------------------------------------------------------------------------------------------

        if (Input.touchCount>0 && reto3Obj.activeInHierarchy)
        { 
                // The raycast is computed on every touch frame but only used when the touch
                // begins.
                Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                try
                {
                    if (hit.collider.gameObject.name.Contains("img"))
                    {
                        posIni = hit.collider.transform.position;
                        elem = hit.collider.gameObject;
                        elem.transform.SetParent(pantalla2.transform);
                        dragging = true;
                    }
                }
                catch { }
            }
            if(Input.GetTouch(0).phase==TouchPhase.Moved && dragging)
            {
                Vector3 positionTouch = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                // The 0.5 upward offset keeps the dragged figure visible above the finger instead
                // of under it.
                elem.transform.position = new Vector3(positionTouch.x, positionTouch.y+0.5f, pantalla2.transform.Find("version1").transform.position.z);
            }
            // Lifting the finger applies the same drop test and scoring as releasing the mouse
            // button.
            if(Input.GetTouch(0).phase==TouchPhase.Ended)
            {
                if (dragging)
                {
                    if (rand == 0)
                    {
                        if (Vector3.Distance(elem.transform.localPosition, pantalla2.transform.Find("canasta2").transform.localPosition) < 120) //se revisa la distancia entre el objeto y el compartimento en el cual debe de caer
                        {
                            intentos++;
                            elem.transform.SetParent(pantalla2.transform.Find("version1").transform);
                            if (elem.gameObject.name.Contains("bien"))
                            {
                                aciertos++;
                            }
                            elem.SetActive(false);
                            elem.transform.position = posIni;
                            print("Ver aciertos " + aciertos);
                            print("Ver intentos " + intentos);
                            if (intentos == 2)
                            {
                                if (aciertos == 2)
                                {
                                    correctos++;
                                    print("Gano Estrella 1");
                                    playSound("GanarEstrella", audios[1]);
                                    //reproducir sonido ganaste//sonido gane

                                }
                                else
                                {
                                    print("Error2");
                                    playSound("Sound_error", audios[1]);
                                    //reproducir sonido perdiste//sonido error
                                }
                                avanzarFigura();
                                aciertos = 0; intentos = 0;

                            }
                        }
                        else
                        {

                            elem.transform.position = posIni;
                            elem.transform.SetParent(pantalla2.transform.Find("version1").transform);
                        }
                        dragging = false;
                    }
                    else
                    {
                        if (Vector3.Distance(elem.transform.localPosition, pantalla2.transform.Find("canasta2").transform.localPosition) < 120) //se revisa la distancia entre el objeto y el compartimento en el cual debe de caer
                        {
                            intentos++;
                            elem.transform.SetParent(pantalla2.transform.Find("version2").transform);
                            if (elem.gameObject.name.Contains("bien"))
                            {
                                aciertos++;
                            }
                            elem.SetActive(false);
                            elem.transform.position = posIni;
                            print("Ver aciertos " + aciertos);
                            print("Ver intentos " + intentos);
                            if (intentos == 2)
                            {
                                if (aciertos == 2)
                                {
                                    correctos++;
                                    print("Gano Estrella 2");
                                    playSound("GanarEstrella", audios[1]);
                                    //reproducir sonido ganaste//sonido gane
                                }
                                else
                                {
                                    print("Error 3");
                                    playSound("Sound_error", audios[1]);
                                    //reproducir sonido perdiste//sonido error
                                }
                                avanzarFigura();
                                aciertos = 0; intentos = 0;

                            }
                        }
                        else
                        {
                            elem.transform.position = posIni;
                            elem.transform.SetParent(pantalla2.transform.Find("version2").transform);
                        }
                        dragging = false;
                    }
                }
                dragging = false;
                elem = null;
            }
          
        }
        // The countdown runs only between popP1 (or reintentar) and the end of the round or a
        // timeout.
        if (!paused)
        {
            tiempo -= Time.deltaTime;
            // Whole seconds are shown by cutting the number's text. For example, 45.37 shows "45".
            // Below 10 only one character is kept, so 9.8 shows "9" rather than "9.".
            if (tiempo < 10)
            {
                pantalla2.transform.Find("crono").GetChild(0).GetComponent<Text>().text = tiempo.ToString().Substring(0, 1);
            }
            else
            {
                pantalla2.transform.Find("crono").GetChild(0).GetComponent<Text>().text = tiempo.ToString().Substring(0, 2);

            }
            // When time runs out, the retry popup opens and the timer stops. A figure still being
            // dragged goes back under its container before the figures are hidden without scoring.
            if (tiempo <= 0)
            {
                playSound("TimeOver", audios[1]);
                pantalla2.transform.Find("popReint").gameObject.SetActive(true);
                paused = true;
                if (elem != null)
                {
                    if (rand == 0)
                    {
                        elem.transform.SetParent(pantalla2.transform.Find("version1").transform);
                    }
                    else
                    {
                        elem.transform.SetParent(pantalla2.transform.Find("version2").transform);
                    }
                }
                // Setting indice to 4 makes avanzarFigura raise it to 5, which matches no branch,
                // so the call only hides every figure. reintentar sets indice back to 0.
                indice = 4;
                avanzarFigura();
            }

        }

        //-----------------------------------------------------------------------------------------------------------------------
        if (animationStarted)
        {
            // timeAnimation is clamped at 0 so the number of characters shown never goes past
            // text.Length.
            timeAnimation -= Time.deltaTime;
            if (timeAnimation <= 0)
            {
                timeAnimation = 0;

            }
            // Characters shown equal the elapsed share of timeTotal times the text length,
            // truncated. For the 37-character closing line over 3 seconds, at 1.5 s this gives
            // (1.5 × 37) / 3 = 18.5, so 18 characters appear. At the end the full text keeps being
            // rewritten each frame while animationStarted stays true.
            label.text = text.Substring(0, (int)(((timeTotal - timeAnimation) * text.Length) / timeTotal));
        }
    }

    //Funciones
    void btnLetrero()
    {
        // Opens the first screen's popup and stops the sign's Animator playback. The popup's
        // Aceptar button then calls popP1.
        playSound("openPop", audios[1]);
        pantalla1.transform.Find("pop").gameObject.SetActive(true);
        letrero.GetComponent<Animator>().StopPlayback();
        
    }
    /// <summary>
    /// Starts the round. Random.Range with int bounds leaves out the upper bound, so rand is 0 or
    /// 1. The balance comes from PlayerPrefs and is 0 if the key was never saved.
    /// </summary>
    void popP1()
    {
        pantalla1.SetActive(false);
        rand = Random.Range(0, 2);
        pantalla2.SetActive(true);
        fichas = PlayerPrefs.GetInt("estrellas_Oda9");
        fichasP2.text = fichas.ToString();
        if (rand == 0)
        {
            pantalla2.transform.Find("version1").gameObject.SetActive(true);
        }
        else
        {
            pantalla2.transform.Find("version2").gameObject.SetActive(true);
        }

        // indice is 0 on first entry, so this shows figure 1. paused is cleared last, so the timer
        // starts only once the figure is on screen.
        avanzarFigura();
        paused = false;
    }
    /// <summary>
    /// Hides all eighteen images of both versions, raises indice, then shows the three images of
    /// figure indice for rand's version and fills labels t1 to t8. Hiding everything first means
    /// only the current figure stays visible, even after a retry or a timeout.
    /// </summary>
    void avanzarFigura()
    {

        pantalla2.transform.Find("version1").Find("img11bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img12").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img13bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img21bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img22bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img23").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img31").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img32bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version1").Find("img33bien").gameObject.SetActive(false);
        //-------------------
        pantalla2.transform.Find("version2").Find("img11").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img12bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img13bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img21bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img22bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img23").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img31bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img32bien").gameObject.SetActive(false);
        pantalla2.transform.Find("version2").Find("img33").gameObject.SetActive(false);

        // indice is raised before the branches, so each call moves exactly one step: 1, 2, 3, then
        // the end-of-round scoring at 4.
        indice++;
        if (rand == 0)
        {
            if (indice == 1)
            {
                pantalla2.transform.Find("version1").Find("img11bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version1").Find("img12").gameObject.SetActive(true);
                pantalla2.transform.Find("version1").Find("img13bien").gameObject.SetActive(true);
                pantalla2.transform.Find("textos").Find("t1").GetComponent<Text>().text = "B=7";
                pantalla2.transform.Find("textos").Find("t2").GetComponent<Text>().text = "b=3";
                pantalla2.transform.Find("textos").Find("t3").GetComponent<Text>().text = "h=10";
                pantalla2.transform.Find("textos").Find("t4").GetComponent<Text>().text = "b=5";
                pantalla2.transform.Find("textos").Find("t5").GetComponent<Text>().text = "h=10";
                pantalla2.transform.Find("textos").Find("t6").GetComponent<Text>().text = "B=8";
                pantalla2.transform.Find("textos").Find("t7").GetComponent<Text>().text = "b=2";
                pantalla2.transform.Find("textos").Find("t8").GetComponent<Text>().text = "h=10";
            }
            else if (indice == 2)
            {
                pantalla2.transform.Find("version1").Find("img21bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version1").Find("img22bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version1").Find("img23").gameObject.SetActive(true);
                pantalla2.transform.Find("textos").Find("t1").GetComponent<Text>().text = "B=70";
                pantalla2.transform.Find("textos").Find("t2").GetComponent<Text>().text = "b=30";
                pantalla2.transform.Find("textos").Find("t3").GetComponent<Text>().text = "h=10";
                pantalla2.transform.Find("textos").Find("t4").GetComponent<Text>().text = "b=50";
                pantalla2.transform.Find("textos").Find("t5").GetComponent<Text>().text = "h=20";
                pantalla2.transform.Find("textos").Find("t6").GetComponent<Text>().text = "B=70";
                pantalla2.transform.Find("textos").Find("t7").GetComponent<Text>().text = "b=20";
                pantalla2.transform.Find("textos").Find("t8").GetComponent<Text>().text = "h=10";
            }
            else if (indice == 3)
            {
                pantalla2.transform.Find("version1").Find("img31").gameObject.SetActive(true);
                pantalla2.transform.Find("version1").Find("img32bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version1").Find("img33bien").gameObject.SetActive(true);
                pantalla2.transform.Find("textos").Find("t1").GetComponent<Text>().text = "B=30";
                pantalla2.transform.Find("textos").Find("t2").GetComponent<Text>().text = "b=20";
                pantalla2.transform.Find("textos").Find("t3").GetComponent<Text>().text = "h=13";
                pantalla2.transform.Find("textos").Find("t4").GetComponent<Text>().text = "b=20";
                pantalla2.transform.Find("textos").Find("t5").GetComponent<Text>().text = "h=30";
                pantalla2.transform.Find("textos").Find("t6").GetComponent<Text>().text = "B=17";
                pantalla2.transform.Find("textos").Find("t7").GetComponent<Text>().text = "b=13";
                pantalla2.transform.Find("textos").Find("t8").GetComponent<Text>().text = "h=20";
            }
            else if (indice == 4)
            {
                // End of round: correctos below 2 opens the retry popup, exactly 3 adds 6 fichas
                // at once, and exactly 2 calls PopUpGanar one second later for 4. For example,
                // solving figures 1 and 3 but not 2 gives correctos 2 and 4 fichas. The balance is
                // only displayed here and is saved in finalizarReto.
                paused = true;
                if (correctos < 2)
                {
                    pantalla2.transform.Find("popReint").gameObject.SetActive(true);
                               }
                else if (correctos == 3)
                {
                    playSound("GanarEstrella", audios[1]);
                    print("Ganar estrella 3");
                   
                    pantalla2.transform.Find("popFichas").gameObject.SetActive(true);
                    pantalla2.transform.Find("popFichas").Find("Text").GetComponent<Text>().text = "¡Ganaste 6 fichas!";
                    fichas += 6;
                    pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>().text = fichas.ToString();
                }
                else
                {
                    print("Error1");
                    Invoke("PopUpGanar", 1f); 
                }


            }
        }
        else
        {
            if (indice == 1)
            {
                pantalla2.transform.Find("version2").Find("img11").gameObject.SetActive(true);
                pantalla2.transform.Find("version2").Find("img12bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version2").Find("img13bien").gameObject.SetActive(true);
                pantalla2.transform.Find("textos").Find("t1").GetComponent<Text>().text = "B=7";
                pantalla2.transform.Find("textos").Find("t2").GetComponent<Text>().text = "b=3";
                pantalla2.transform.Find("textos").Find("t3").GetComponent<Text>().text = "h=10";
                pantalla2.transform.Find("textos").Find("t4").GetComponent<Text>().text = "b=10";
                pantalla2.transform.Find("textos").Find("t5").GetComponent<Text>().text = "h=15";
                pantalla2.transform.Find("textos").Find("t6").GetComponent<Text>().text = "B=8";
                pantalla2.transform.Find("textos").Find("t7").GetComponent<Text>().text = "b=7";
                pantalla2.transform.Find("textos").Find("t8").GetComponent<Text>().text = "h=10";
            }
            else if (indice == 2)
            {
                pantalla2.transform.Find("version2").Find("img21bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version2").Find("img22bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version2").Find("img23").gameObject.SetActive(true);
                pantalla2.transform.Find("textos").Find("t1").GetComponent<Text>().text = "B=35";
                pantalla2.transform.Find("textos").Find("t2").GetComponent<Text>().text = "b=25";
                pantalla2.transform.Find("textos").Find("t3").GetComponent<Text>().text = "h=11";
                pantalla2.transform.Find("textos").Find("t4").GetComponent<Text>().text = "b=22";
                pantalla2.transform.Find("textos").Find("t5").GetComponent<Text>().text = "h=30";
                pantalla2.transform.Find("textos").Find("t6").GetComponent<Text>().text = "B=35";
                pantalla2.transform.Find("textos").Find("t7").GetComponent<Text>().text = "b=22";
                pantalla2.transform.Find("textos").Find("t8").GetComponent<Text>().text = "h=30";
            }
            else if (indice == 3)
            {
                pantalla2.transform.Find("version2").Find("img31bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version2").Find("img32bien").gameObject.SetActive(true);
                pantalla2.transform.Find("version2").Find("img33").gameObject.SetActive(true);
                pantalla2.transform.Find("textos").Find("t1").GetComponent<Text>().text = "B=45";
                pantalla2.transform.Find("textos").Find("t2").GetComponent<Text>().text = "b=35";
                pantalla2.transform.Find("textos").Find("t3").GetComponent<Text>().text = "h=10";
                pantalla2.transform.Find("textos").Find("t4").GetComponent<Text>().text = "b=20";
                pantalla2.transform.Find("textos").Find("t5").GetComponent<Text>().text = "h=40";
                pantalla2.transform.Find("textos").Find("t6").GetComponent<Text>().text = "B=45";
                pantalla2.transform.Find("textos").Find("t7").GetComponent<Text>().text = "b=40";
                pantalla2.transform.Find("textos").Find("t8").GetComponent<Text>().text = "h=20";

            }
            else if (indice == 4)
            {
                // Same end-of-round rules as the version1 branch. The timer stays paused until
                // reintentar or the end of the challenge.
                print("Correctos  " + correctos);
                paused = true;
                if (correctos < 2)
                {
                    pantalla2.transform.Find("popReint").gameObject.SetActive(true);
                }
                else if (correctos == 3)
                {
                    print("GAnar Estrella 6");
                    playSound("GanarEstrella", audios[1]);
                    pantalla2.transform.Find("popFichas").gameObject.SetActive(true);
                    pantalla2.transform.Find("popFichas").Find("Text").GetComponent<Text>().text = "¡Ganaste 6 fichas!";
                    fichas += 6;
                    pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>().text = fichas.ToString();
                }
                else
                {
                    print("Correctos  " + correctos);
                    Invoke("PopUpGanar", 1f);
                  

                }

            }

        }
    }
    /// <summary>
    /// Called by name through Invoke, so its name must match the string. It adds 4 fichas and opens
    /// popFichas, whose Aceptar button leads to avanzar.
    /// </summary>
    void PopUpGanar()
    {
        print("Ganar estrella 4");
        playSound("GanarEstrella", audios[1]);
        pantalla2.transform.Find("popFichas").gameObject.SetActive(true);
        pantalla2.transform.Find("popFichas").Find("Text").GetComponent<Text>().text = "¡Ganaste 4 fichas!";
        fichas += 4;
        pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>().text = fichas.ToString();
    }
    /// <summary>
    /// Restarts from figure 1 of the same version, because rand is not changed. tiempo is refilled
    /// only after a timeout, so retrying after a finished round with time left keeps the remaining
    /// seconds.
    /// </summary>
    void reintentar()
    {
        indice = 0;
        popReint.SetActive(false);
        paused = false;
        aciertos = 0;
        intentos = 0;
        correctos = 0;
        avanzarFigura();
        if (tiempo <= 0)
        {
            tiempo = 90; 
        }
    }
    /// <summary>
    /// Switches from the game screen to the closing screen. fichas keeps whatever this round added.
    /// </summary>
    void avanzar()
    {
        pantalla2.SetActive(false);
        pantalla3.SetActive(true);

    }
    /// <summary>
    /// Acts on the label's current text. If it is empty, it starts a 3-second reveal and schedules
    /// popFinalR3 after 6 s. If it is partly typed, it finishes the text and schedules popFinalR3
    /// after 2 s instead. CancelInvoke drops every pending Invoke on this component, including the
    /// earlier popFinalR3.
    /// </summary>
    void globoFinal()
    {
        // Once the whole line is showing, further taps return here, so popFinalR3 is not scheduled
        // again.
        if (pantalla3.transform.Find("globo").GetChild(0).GetComponent<Text>().text == "¡Listo! ¡Ahora a gastarme mis fichas!")
        {
            return;
        }
        label = pantalla3.transform.Find("globo").GetChild(0).GetComponent<Text>();
        if (label.text == string.Empty)
        {
            animateString(3, "¡Listo! ¡Ahora a gastarme mis fichas!");
            Invoke("popFinalR3", 6f);
        }
        else
        {
            CancelInvoke();
            animationStarted = false;
            label.text = "¡Listo! ¡Ahora a gastarme mis fichas!";
            Invoke("popFinalR3", 2f);
        }
    }
    /// <summary>
    /// Called by name through Invoke from globoFinal. Its popup's Aceptar button calls
    /// finalizarReto.
    /// </summary>
    void popFinalR3()
    {
        playSound("TerminarReto", audios[1]);
        pantalla3.transform.Find("pop").gameObject.SetActive(true);
    }
    /// <summary>
    /// fichas is written to PlayerPrefs only here. Leaving the challenge any other way keeps the
    /// previously saved balance.
    /// </summary>
    void finalizarReto()
    {
        reto3Obj.SetActive(false);
        PlayerPrefs.SetInt("estrellas_Oda9", fichas);
        reto4Obj.SetActive(true);
    }
    /// <summary>
    /// Sets up the reveal that Update plays out. Calling it again restarts from the first character
    /// with the new text and duration.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;

    }
    
    /// <summary>
    /// Starts a coroutine, so the sound plays only after its file has loaded, not at the moment of
    /// the call.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }
    /// <summary>
    /// Builds a file URL for the named .ogg, with spaces replaced by underscores. It reads from
    /// streamingAssetsPath in the macOS editor and from persistentDataPath everywhere else. The
    /// file is read again on every call, loaded as a 3D clip that is not streamed, and assigned to
    /// the given source, which replaces any clip already on it before playing.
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
        var audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
