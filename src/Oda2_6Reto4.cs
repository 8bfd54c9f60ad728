/*
 * Runs a two-screen activity in a Unity scene. On the pantalla13 screen the player spends a
 * platanos balance, loaded from PlayerPrefs, to reveal shuffled tips. On pantalla15 the player
 * drags paper pieces onto three slots until three distinct correct pieces are placed. Start caches
 * scene objects, wires every button to Consejos, Aceptar or Glosario and shuffles the tips, while
 * Update refreshes the balance label and runs the drag-and-drop scoring each frame. Aceptar moves
 * between screens and, at the end, hands over to the evaluation and to the Oda2_6RetoFinal and
 * Oda2_6Reto1 components on the same object, with every sound going through playSound, which loads
 * .ogg files from disk in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Oda2_6Reto4 : MonoBehaviour {

    #region globales
    /// <summary>
    /// elem is the piece currently held by the pointer; the other three are scene objects cached
    /// once in Start.
    /// </summary>
    private GameObject reto4, elem, evaluacion, Menu;
    /// <summary>
    /// platanos is the spendable balance shown on screen; correctas counts distinct pieces placed
    /// and goes back to 0 once it reaches 3.
    /// </summary>
    private int platanos, correctas;
    /// <summary>
    /// Start overwrites this with every AudioSource on this object. Index 0 carries background
    /// music and index 1 effects, so at least two sources must exist.
    /// </summary>
    public AudioSource[] audios;
    private Button btnConsejo1, btnConsejo2, btnConsejo3, btnConsejo4, btnAceptar5;
    private Button btnAceptar0, btnAceptar1, btnAceptar3, btnAceptar4;
    private Button btnAyuda;
    /// <summary>
    /// posIni is where the held piece was picked up; a missed drop sends it back here.
    /// </summary>
    private Vector3 posIni;
    /// <summary>
    /// ShuffleList empties consejos during Start, so after that only consejosRandom holds the tips.
    /// </summary>
    private ArrayList consejos = new ArrayList();
    private ArrayList consejosRandom = new ArrayList();
    /// <summary>
    /// One slot per scoring piece, in the order "1", "3", "4". A slot set to 1 means that piece
    /// already counted, so dropping it again can't raise correctas twice.
    /// </summary>
    private int[] respuestas = new int[3];
    /// <summary>
    /// True from pointer-down on a piece until its drop is resolved.
    /// </summary>
    private bool dragging;
    #endregion

    #region start
    // Use this for initialization
    void Start () {

        #region variables
        // These paths are fixed scene names. If a child is missing, Find returns null and the next
        // access throws, which stops Start before the listeners are wired.
        this.reto4 = this.transform.Find("Canvas").Find("Reto4").gameObject;
        this.Menu = this.transform.GetChild(0).transform.Find("Menu").gameObject;
        this.evaluacion = this.transform.Find("Canvas").Find("Evaluacion").gameObject;
        this.audios = GetComponents<AudioSource>();
        #endregion

        #region listeners
        // Each lambda passes its own button, so Consejos and Aceptar can branch on reference
        // equality.
        this.btnConsejo1 = this.reto4.transform.Find("pantalla13").Find("consejo1").GetComponent<Button>();
        this.btnConsejo1.onClick.AddListener(() => { Consejos(this.btnConsejo1); });
        this.btnConsejo2 = this.reto4.transform.Find("pantalla13").Find("consejo2").GetComponent<Button>();
        this.btnConsejo2.onClick.AddListener(() => { Consejos(this.btnConsejo2); });
        this.btnConsejo3 = this.reto4.transform.Find("pantalla13").Find("consejo3").GetComponent<Button>();
        this.btnConsejo3.onClick.AddListener(() => { Consejos(this.btnConsejo3); });
        this.btnConsejo4 = this.reto4.transform.Find("pantalla13").Find("consejo4").GetComponent<Button>();
        this.btnConsejo4.onClick.AddListener(() => { Consejos(this.btnConsejo4); });

        this.btnAceptar0 = this.reto4.transform.Find("pantalla13").Find("pop").Find("aceptar").GetComponent<Button>();
        this.btnAceptar0.onClick.AddListener(() => { Aceptar(this.btnAceptar0); });

        this.btnAceptar1 = this.reto4.transform.Find("pantalla13").Find("consejo").Find("aceptar").GetComponent<Button>();
        this.btnAceptar1.onClick.AddListener(() => { Aceptar(this.btnAceptar1); });

        this.btnAceptar3 = this.reto4.transform.Find("pantalla15").Find("pop").Find("aceptar").GetComponent<Button>();
        this.btnAceptar3.onClick.AddListener(() => { Aceptar(this.btnAceptar3); });

        this.btnAceptar4 = this.reto4.transform.Find("pantalla15").Find("terminar").Find("aceptar").GetComponent<Button>();
        this.btnAceptar4.onClick.AddListener(() => { Aceptar(this.btnAceptar4); });

        this.btnAceptar5 = this.reto4.transform.Find("pantalla13").Find("Incorrecto").Find("aceptar").GetComponent<Button>();
        this.btnAceptar5.onClick.AddListener(() => { Aceptar(this.btnAceptar5); });

        this.btnAyuda = this.reto4.transform.Find("pantalla15").Find("ayuda").GetComponent<Button>();
        this.btnAyuda.onClick.AddListener(() => { Glosario(); });
        
        #endregion
        #region consejos
        // There are exactly four tips, one per consejo button, because Consejos reads indexes 0 to
        // 3 of the shuffled list.
        this.consejos.Add("Piensa en una moraleja (enseñanza que quieras comunicar). Escoge un personaje y piensa en qué podría sucederle para llegar a entender la moraleja.");
        this.consejos.Add("Tu relato tiene que ser breve y contener una moraleja, por ejemplo: No desprecies a los demás porque sus habilidades pueden sorprenderte.");
        this.consejos.Add("Nunca confíes en un changuito.");
        this.consejos.Add("Piensa en cuáles deben ser las características del personaje para que te ayude a comunicar tu moraleja.");
        // Shuffling changes which tip each button reveals from run to run, so a button's price
        // isn't tied to a fixed tip.
        this.consejosRandom = ShuffleList(this.consejos);
        #endregion

    }
    #endregion

    #region Update
    // Update is called once per frame
    void Update () {
        // Only the active screen's label is written; if neither screen is active, nothing changes.
        if (this.reto4.transform.Find("pantalla13").gameObject.activeInHierarchy)
        {
            this.reto4.transform.Find("pantalla13").Find("bananas").GetChild(0).GetComponent<Text>().text = "" + this.platanos;
        }
        else if (this.reto4.transform.Find("pantalla15").gameObject.activeInHierarchy)
        {
            this.reto4.transform.Find("pantalla15").Find("bananas").GetChild(0).GetComponent<Text>().text = "" + this.platanos;
        }

        // The default point is far off screen, so the raycast below hits nothing when there is no
        // touch and no mouse.
        Vector3 tp = new Vector3(-100000, -100000, 0);

        // Touch takes priority over the mouse when both are present.
        if (Input.touchCount > 0)
        {
            tp = Camera.main.ScreenToWorldPoint((Vector3)Input.GetTouch(0).position);
        }
        else
        {
            if (Input.mousePresent)
            {
                tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }

        // A 2D raycast with a zero direction works as a point test and returns the collider under
        // tp, if there is one.
        RaycastHit2D hit = Physics2D.Raycast(tp, Vector2.zero);
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            // When nothing is under the pointer, hit.collider is null and the property access
            // throws. The empty catch turns that case, and a hit object with no parent, into "no
            // drag started".
            try
            {
                // Only children of an object named "papeles" can be picked up.
                if (hit.collider.gameObject.transform.parent.name == "papeles")
                {
                    this.elem = hit.collider.gameObject;
                    this.posIni = this.elem.transform.position;
                    // SetAsLastSibling moves the piece to the end of its parent's child list, so
                    // the UI draws it above its siblings while it is dragged.
                    this.elem.transform.SetAsLastSibling();
                    this.dragging = true;

                }
                
            }
            catch
            {
                
            }
        }
        // GetMouseButton is true on every frame the button is held, so the piece follows the mouse
        // continuously.
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (this.dragging)
            {
                // On touch the piece sits 0.5 world units above the finger; z is kept so the
                // piece's depth doesn't change.
                this.elem.transform.position = new Vector3(tp.x, tp.y + ((Input.touchCount > 0) ? 0.5f : 0), this.elem.transform.position.z);

            }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            // Drops are scored only while pantalla15 is active.
            if (this.dragging && this.reto4.transform.Find("pantalla15").gameObject.activeInHierarchy)
            {
                // Pieces "1", "3" and "4" each accept any of the three slots. A drop within 1.2
                // units of slot "1", "2" or "3", checked in that order, snaps the piece there and
                // resets its rotation. For example, piece "3" released 0.8 from slot "2" and 2.0
                // from slot "1" snaps to slot "2", and raises correctas by one if respuestas[1]
                // was 0.
                if (this.elem.name == "1")
                {
                    if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("1").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("1").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0,0,0) ;
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[0] == 0)
                        {
                            this.respuestas[0] = 1;
                            this.correctas++;
                        }
                        
                    }
                    else if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("2").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("2").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[0] == 0)
                        {
                            this.respuestas[0] = 1;
                            this.correctas++;
                        }
                       
                    }
                    else if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("3").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("3").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[0] == 0)
                        {
                            this.respuestas[0] = 1;
                            this.correctas++;
                        }                       
                    }
                    else
                    {
                        // Out of range of every slot, the piece returns silently to where it was
                        // picked up.
                        this.elem.transform.position = this.posIni; this.dragging = false;

                    }
                }
                else if (this.elem.name == "3")
                {
                    if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("1").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("1").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[1] == 0)
                        {
                            this.respuestas[1] = 1;
                            this.correctas++;
                        }
                       
                    }
                    else if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("2").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("2").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[1] == 0)
                        {
                            this.respuestas[1] = 1;
                            this.correctas++;
                        }
                        
                    }
                    else if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("3").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("3").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[1] == 0)
                        {
                            this.respuestas[1] = 1;
                            this.correctas++;
                        }
                        
                    }
                    else
                    {
                        this.elem.transform.position = this.posIni; this.dragging = false;
                    }
                }
                else if (this.elem.name == "4")
                {
                    if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("1").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("1").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[2] == 0)
                        {
                            this.respuestas[2] = 1;
                            this.correctas++;
                        }
                        
                    }
                    else if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("2").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("2").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[2] == 0)
                        {
                            this.respuestas[2] = 1;
                            this.correctas++;
                        }
                        
                    }
                    else if (Vector3.Distance(this.elem.transform.position, this.reto4.transform.Find("pantalla15").Find("posiciones").Find("3").position) < 1.2f)
                    {
                        this.elem.transform.position = this.reto4.transform.Find("pantalla15").Find("posiciones").Find("3").position;
                        this.elem.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
                        this.audios[1].volume = 0.7f;
                        this.playSound("Sound_correcto", this.audios[1]);
                        this.dragging = false;
                        if (this.respuestas[2] == 0)
                        {
                            this.respuestas[2] = 1;
                            this.correctas++;
                        }
                        
                    }
                    else
                    {
                        this.elem.transform.position = this.posIni;
                        this.dragging = false;
                    }
                }
                else
                {
                    // Any other piece name is a wrong choice: it goes back to its start position
                    // with the error sound and never counts.
                    this.elem.transform.position = this.posIni;
                    this.audios[1].volume = 0.7f;
                    this.playSound("Sound_error", this.audios[1]);
                    this.dragging = false;
                }
                // This check runs after every drop; once three distinct pieces are counted, the
                // terminar panel opens. Resetting correctas stops the win sound from repeating,
                // because respuestas keeps each piece from counting again.
                if (this.correctas == 3)
                {
                    this.audios[1].volume = 0.7f;
                    playSound("winning", this.audios[1]);
                    this.reto4.transform.Find("pantalla15").Find("terminar").gameObject.SetActive(true);
                    this.correctas = 0;
                }
            } 
        }
    }
    #endregion
    #region hilos
    /// <summary>
    /// Turns on both the fondo overlay and its glosario child, since in Unity a child under an
    /// inactive parent stays hidden.
    /// </summary>
    private void Glosario()
    {
        this.Menu.transform.Find("fondo").gameObject.SetActive(true);
        this.Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(true);
        this.audios[1].volume = 0.7f;
        playSound("Sound_OpenPopUp", this.audios[1]);
    }

    /// <summary>
    /// Prices are 6 for consejo1, 12 for consejo2, 8 for consejo3 and 4 for consejo4. With enough
    /// balance, the tip at the button's index in consejosRandom is shown, the price is deducted and
    /// the button's Button component is disabled so it can't be bought again. If the balance is
    /// short of the price but at least 4, only the error sound plays; below 4 the Incorrecto panel
    /// opens. For example, a balance of 10 on consejo2 plays the error sound only, while a balance
    /// of 3 opens Incorrecto.
    /// </summary>
    private void Consejos(Button boton)
    {
        if (boton == this.btnConsejo1)
        {
            if (this.platanos >= 6)
            {
                this.audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", this.audios[1]);
                string consejo = (string)this.consejosRandom[0];
                this.reto4.transform.Find("pantalla13").Find("consejo").gameObject.SetActive(true);
                this.reto4.transform.Find("pantalla13").Find("consejo").Find("consejo").GetComponent<Text>().text = consejo;
                this.platanos = this.platanos - 6;
                // The tip with this exact text also plays the risa sound; the price is still
                // taken.
                if (consejo == "Nunca confíes en un changuito.")
                {
                    this.risa();
                }
                // Disabling the Button component, rather than the GameObject, keeps the button
                // visible; Aceptar reads this state through IsActive().
                this.btnConsejo1.GetComponent<Button>().enabled = false;
            }
            else if (this.platanos >= 4)
            {
                playSound("Sound_error", this.audios[1]);
            }
            else
            {
                this.audios[1].volume = 0.7f;
                this.reto4.transform.Find("pantalla13").Find("Incorrecto").gameObject.SetActive(true);
                playSound("Sound_error", this.audios[1]);
                
            }
        }
        else if (boton == this.btnConsejo2)
        {
            if (this.platanos >= 12)
            {
                this.audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", this.audios[1]);
                string consejo = (string)this.consejosRandom[1];
                this.reto4.transform.Find("pantalla13").Find("consejo").gameObject.SetActive(true);
                this.reto4.transform.Find("pantalla13").Find("consejo").Find("consejo").GetComponent<Text>().text = consejo;
                this.platanos = this.platanos - 12;
                if (consejo == "Nunca confíes en un changuito.")
                {
                    this.risa();
                }
                this.btnConsejo2.GetComponent<Button>().enabled = false;
            }
            else if (this.platanos >= 4)
            {
                playSound("Sound_error", this.audios[1]);
            }
            else
            {
                this.reto4.transform.Find("pantalla13").Find("Incorrecto").gameObject.SetActive(true);
                this.audios[1].volume = 0.7f;
                playSound("Sound_error", this.audios[1]);
            }
        }
        else if (boton == this.btnConsejo3)
        {
            if (this.platanos >= 8)
            {
                this.audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", this.audios[1]);
                string consejo = (string)this.consejosRandom[2];
                this.reto4.transform.Find("pantalla13").Find("consejo").gameObject.SetActive(true);
                this.reto4.transform.Find("pantalla13").Find("consejo").Find("consejo").GetComponent<Text>().text = consejo;
                this.platanos = this.platanos - 8;
                if (consejo == "Nunca confíes en un changuito.")

                {
                    this.risa();
                }
                this.btnConsejo3.GetComponent<Button>().enabled = false;
            }
            else if (this.platanos >= 4)
            {
                playSound("Sound_error", this.audios[1]);
            }
            else
            {
                this.reto4.transform.Find("pantalla13").Find("Incorrecto").gameObject.SetActive(true);
                this.audios[1].volume = 0.7f;
                playSound("Sound_error", this.audios[1]);
            }
        }
        else if (boton == this.btnConsejo4)
        {
            if (this.platanos >= 4)
            {
                this.audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", this.audios[1]);
                string consejo = (string)this.consejosRandom[3];
                this.reto4.transform.Find("pantalla13").Find("consejo").gameObject.SetActive(true);
                this.reto4.transform.Find("pantalla13").Find("consejo").Find("consejo").GetComponent<Text>().text = consejo;
                this.platanos = this.platanos - 4;
                if (consejo == "Nunca confíes en un changuito.")

                {
                    this.risa();
                }
                this.btnConsejo4.GetComponent<Button>().enabled = false;
            }
            else
            {
                this.reto4.transform.Find("pantalla13").Find("Incorrecto").gameObject.SetActive(true);
                this.audios[1].volume = 0.7f;
                playSound("Sound_error", this.audios[1]);
            }
        }
    }
    /// <summary>
    /// Branches on which accept button was pressed; each branch closes or opens panels for that
    /// step.
    /// </summary>
    private void Aceptar(Button boton)
    {
        if (boton == this.btnAceptar0)
        {
            // The balance is loaded only when the intro pop is closed, so platanos stays 0 until
            // then. A missing key makes GetInt return 0.
            this.platanos = PlayerPrefs.GetInt("oda2_oda6_platanos");
            this.reto4.transform.Find("pantalla13").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == this.btnAceptar1)
        {
            // After a tip popup: with 4 or more left, the popup closes and buying continues. Below
            // 4 nothing is affordable, so play moves to pantalla15 and the balance is zeroed.
            if (this.platanos >= 4)
            {
                this.reto4.transform.Find("pantalla13").Find("consejo").gameObject.SetActive(false);
            }
            else
            {
                this.reto4.transform.Find("pantalla15").gameObject.SetActive(true);
                this.reto4.transform.Find("pantalla13").gameObject.SetActive(false);
                this.audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", this.audios[1]);
                this.platanos = 0;
            }
            // IsActive() turns false once Consejos disables a button's component, so this branch
            // fires when all four tips have been bought.
            if (!this.btnConsejo1.GetComponent<Button>().IsActive() && !this.btnConsejo2.GetComponent<Button>().IsActive() && !this.btnConsejo3.GetComponent<Button>().IsActive() && !this.btnConsejo4.GetComponent<Button>().IsActive())
            {
                this.reto4.transform.Find("pantalla15").gameObject.SetActive(true);
                this.reto4.transform.Find("pantalla13").gameObject.SetActive(false);
                this.audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", this.audios[1]);
                this.platanos = 0;
            }
            else if (this.platanos >= 4 && (!this.btnConsejo1.GetComponent<Button>().IsActive() || this.platanos < 6) && (!this.btnConsejo2.GetComponent<Button>().IsActive() || this.platanos < 12) && (!this.btnConsejo3.GetComponent<Button>().IsActive() || this.platanos < 8) && !this.btnConsejo4.GetComponent<Button>().IsActive())
            {
                // Reached when the balance is at least 4 but every unbought tip costs more. For
                // example, with consejo1 and consejo4 bought and 7 left, consejo2 (12) and
                // consejo3 (8) are out of reach, so play moves on to pantalla15.
                this.reto4.transform.Find("pantalla15").gameObject.SetActive(true);
                this.reto4.transform.Find("pantalla13").gameObject.SetActive(false);
                this.audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", this.audios[1]);
                this.platanos = 0;
            }
        }
        else if (boton == this.btnAceptar3)
        {
            this.reto4.transform.Find("pantalla15").Find("pop").gameObject.SetActive(false);
        }
        else if (boton == this.btnAceptar4)
        {
            // Fondo_evaluacion goes on audios[0], which keeps it apart from the effects played on
            // audios[1].
            playSound("Fondo_evaluacion", this.audios[0]);
            // The stored balance is reset to 0, so a later visit doesn't reload the old amount.
            PlayerPrefs.SetInt("oda2_oda6_platanos", 0);
            this.reto4.SetActive(false);
            this.evaluacion.SetActive(true);
            this.GetComponent<Oda2_6RetoFinal>().enabled = true;
            this.audios[1].volume = 1f;
            playSound("Sound_OpenPopUp", this.audios[1]);
            // Writes the start time (HH:mm), the date (dd-MM-yyyy) and the stored member and oda
            // ids into Oda2_6Reto1's public fields; a missing id key gives "0".
            this.GetComponent<Oda2_6Reto1>().tiempoInicio = System.DateTime.Now.ToString("HH:mm");
            this.GetComponent<Oda2_6Reto1>().fecha = System.DateTime.Now.ToString("dd-MM-yyyy");
            this.GetComponent<Oda2_6Reto1>().idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
            this.GetComponent<Oda2_6Reto1>().idOda = PlayerPrefs.GetInt("IdOda").ToString();
            

        }
        else if (boton == this.btnAceptar5)
        {
            // Activates the Clon object held by Oda2_6Reto1, then destroys this whole GameObject,
            // including every other component on it.
            this.GetComponent<Oda2_6Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }
    private void risa()
    {
        this.audios[1].volume = 0.7f;
        playSound("mono_risa", this.audios[1]);
    }
    #endregion
    #region audios
    /// <summary>
    /// Returns at once, and the sound starts only after its file finishes loading. Back-to-back
    /// calls on one source therefore end with whichever load completes last playing.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }
    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;
        // In the macOS editor files come from StreamingAssets; on every other platform they come
        // from the persistent data folder, which must already hold the .ogg files.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else pathToDownload = Application.persistentDataPath;
        // Spaces become underscores, so "Sound error" would load Sound_error.ogg.
        string newName = soundName.Replace(" ", "_");
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        yield return audio;
        // The file is requested as a streamed Ogg Vorbis clip. Assigning it replaces whatever the
        // shared source was playing.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();

    }

    /// <summary>
    /// Builds a random order by repeatedly picking a uniform index among the items still left,
    /// moving that item to the result and removing it from the input. Random.Range's int upper
    /// bound is exclusive, so the index stays in range. For example, four items draw from 0–3, then
    /// 0–2, 0–1 and 0. The input list is left empty.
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
    #endregion
}
