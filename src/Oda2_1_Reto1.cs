/*
 * Runs the first challenge of an interactive lesson scene from one MonoBehaviour, with the scene
 * parts resolved by child index or name in Start. Button listeners move the player along a fixed
 * path: the index screen, the cover (portada), then the challenge. In the challenge, typed speech
 * bubbles on pantalla1 are chained with Invoke, followed by a word-dragging game on pantalla2 and
 * more dialogue on pantalla3. After that, a map where colour pieces are dropped on zones (Mapa)
 * and an animal-placing stage (MapaFauna) lead on to the second challenge object. Update handles
 * all pointer dragging and scoring for these stages, and the pops flag keeps it idle while a popup
 * is open. The fields elem, dragging, the entra* flags, randMapa and the star counters are shared
 * between Update and the callbacks, so the order of screens matters. Every sound is loaded from an
 * .ogg file at play time by the pSound coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Expects to sit on a root object whose first eight children are the screens, each with a Canvas
/// on its own first child; the same GameObject must also carry at least two AudioSource components
/// and an Oda2_1_Reto2 component.
/// </summary>
public class Oda2_1_Reto1 : MonoBehaviour
{

    /// <summary>
    /// Scene objects looked up once in Start through fixed child indexes. Reordering children in
    /// the hierarchy changes what each field points to without any error until the wrong object is
    /// used.
    /// </summary>
    GameObject index, portada, Reto1Obj, RetoObj2, Reto3Obj, RetoObj4, RetoFinalObj, ProyectoObj, pantalla2, palabras1, palabras2, elem, popRetro, popFinal1, pantalla1, pantalla3, popMapa, Mapa, popfinalMapa, MapaFauna, Menu, Menu1;
    /// <summary>
    /// Buttons whose listeners are registered in Start; several are told apart at click time only
    /// by their GameObject name ("Reto1", "1", "4" and so on).
    /// </summary>
    Button btnEntrar, reto1, reto2, reto3, reto4, proyecto, retoFinal, Zona, btnAceptar1, lupa, btnAceptarRetro, btnFinal1, btnAceptarMapa, btnRetroMapa, btnFinalMapa, btnMapaAnim, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnMenu1, btnFicha1, btnGlosario1, btnCreditos1, zonaFicha1, btnInicio, btnAcepIni, btnGlobo1, btnGlobo2, btnGlobo3, btnGlobo4, btnGlobo5, btnSalir;
    /// <summary>
    /// Word pieces of the first word set, filled from palabras1's children and then shuffled;
    /// Brillos walks this list by the brillo index to decide which word gets the next hint.
    /// </summary>
    ArrayList palabra1 = new ArrayList();
    /// <summary>
    /// Word pieces of the second word set, used when popbtnAceptar picks rand == 1.
    /// </summary>
    ArrayList palabra2 = new ArrayList();
    /// <summary>
    /// pos1 to pos4 are the target slots for the words pal1 to pal4. con1 to vege2 are local
    /// positions of Mapa children 2 to 13, captured before anything moves, and later used as snap
    /// positions for placed animals. posIni holds a word's world position at grab time, so a wrong
    /// drop can send it back.
    /// </summary>
    Vector3 pos1, con1, con2, mat1, mat2, past1, past2, esp1, esp2, trop1, trop2, vege1, vege2, pos2, pos3, pos4, posIni = new Vector3();
    /// <summary>
    /// Inactive copy of this whole object made when a challenge is entered; abrirExtras1 turns it
    /// on and destroys the current object to restart from that point.
    /// </summary>
    public GameObject Clon;
    /// <summary>
    /// Full sentence being typed by the typing effect in Update; set by animateString.
    /// </summary>
    string text;
    /// <summary>
    /// Text component that receives the typing effect. It must be set before animationStarted
    /// becomes true, because Update writes to it every frame.
    /// </summary>
    Text label;
    bool animationStarted = false;
    bool dragging = false;
    /// <summary>
    /// Seconds left in the current typing animation, counted down to zero in Update.
    /// </summary>
    float timeAnimation;
    /// <summary>
    /// Total length of the current typing animation, used as the divisor when working out how many
    /// characters to show.
    /// </summary>
    float timeTotal;
    /// <summary>
    /// rand picks the word set (0 or 1). brillo is the index of the next word to hint at. estrellas
    /// is the running star count of the current stage. est is the star total shown during the
    /// animal stage. bienAnim counts correctly placed animals, and three ends the stage. palabra
    /// counts correctly placed words, and four ends the word game.
    /// </summary>
    int rand, indice, estrellas, brillo, est = 0, bienAnim = 0, estrellasR1 = 0, palabra = 0;
    /// <summary>
    /// pops stops Update from reading input while a popup is open. m records whether a menu is open
    /// and is shared by both menus. u makes the three-animal ending run once. The entra* flags
    /// record, during a drag, which zone the dragged animal is over, and are read when it is
    /// released.
    /// </summary>
    bool pops = false, m, u, entraConi, entraPast, entraMat, entraVeg, entraTrop;
    /// <summary>
    /// Map round chosen at random in EntrarMapa: 0 makes the coniferas, matorral and pastizal zones
    /// the ones to solve; 1 makes matorral, vegetacion and tropical the ones to solve.
    /// </summary>
    int randMapa;
    /// <summary>
    /// Word currently inspected by Brillos.
    /// </summary>
    GameObject pala;
    /// <summary>
    /// Index 0 is used for background music and index 1 for short effects; the code needs at least
    /// two sources.
    /// </summary>
    AudioSource[] audios;
    /// <summary>
    /// Filled only when the RetoFinal button is pressed: saved member and oda ids as strings, plus
    /// the local start time (HH:mm) and date (dd-MM-yyyy).
    /// </summary>
    public string tiempoInicio, fecha, idOda, idMiembro;
    /// <summary>
    /// Makes the word-game ending in Update run once.
    /// </summary>
    bool o;

    /// <summary>
    /// Resolves every screen, button and target position, registers all listeners, starts the music
    /// and shuffles the word lists. Every path is a fixed chain of child indexes or names, so a
    /// missing child throws here and leaves later listeners unregistered.
    /// </summary>
    void Start()
    {
        // Each screen's Canvas takes the main camera so it renders through it; the same is done
        // for each of the eight screens, which must therefore all exist as children 0 to 7.
        index = transform.GetChild(0).gameObject; index.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        portada = transform.GetChild(1).gameObject; portada.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        Reto1Obj = transform.GetChild(2).gameObject; Reto1Obj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        RetoObj2 = transform.GetChild(3).gameObject; RetoObj2.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        Reto3Obj = transform.GetChild(4).gameObject; Reto3Obj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        RetoObj4 = transform.GetChild(5).gameObject; RetoObj4.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        RetoFinalObj = transform.GetChild(6).gameObject; RetoFinalObj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        ProyectoObj = transform.GetChild(7).gameObject; ProyectoObj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;

        // The cover and the first challenge each have their own menu object with separate
        // listeners (AbrirMenu/abrirExtras versus AbrirMenu1/abrirExtras1).
        Menu = portada.transform.GetChild(0).GetChild(7).gameObject;
        Menu1 = Reto1Obj.transform.GetChild(0).GetChild(3).gameObject;

        btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();
        btnMenu1 = Menu1.transform.GetChild(0).GetComponent<Button>();

        // pantalla1, pantalla2 and pantalla3 are the three consecutive screens of the first
        // challenge, under the Reto1Obj canvas at children 0, 1 and 2.
        pantalla1 = Reto1Obj.transform.GetChild(0).GetChild(0).gameObject;
        pantalla3 = Reto1Obj.transform.GetChild(0).GetChild(2).gameObject;


        //Botones
        btnEntrar = index.transform.GetChild(0).GetChild(6).GetComponent<Button>();
        // All six challenge buttons on the cover share btnReto1, which tells them apart by the
        // button's name.
        reto1 = portada.transform.GetChild(0).GetChild(1).GetComponent<Button>();
        reto2 = portada.transform.GetChild(0).GetChild(2).GetComponent<Button>();
        reto3 = portada.transform.GetChild(0).GetChild(3).GetComponent<Button>();
        reto4 = portada.transform.GetChild(0).GetChild(4).GetComponent<Button>();
        proyecto = portada.transform.GetChild(0).GetChild(5).GetComponent<Button>();
        retoFinal = portada.transform.GetChild(0).GetChild(6).GetComponent<Button>();
        Zona = Reto1Obj.transform.GetChild(0).GetChild(0).GetChild(7).GetComponent<Button>();

        // pantalla2 is the word game: child 8 is the instructions popup, 6 and 7 the two word
        // sets, 2 the magnifier hint button, 9 to 12 the slot markers, 13 the wrong-drop popup and
        // 14 the end popup.
        pantalla2 = Reto1Obj.transform.GetChild(0).GetChild(1).gameObject;
        btnAceptar1 = pantalla2.transform.GetChild(8).GetChild(3).GetComponent<Button>();
        palabras1 = pantalla2.transform.GetChild(6).gameObject;
        palabras2 = pantalla2.transform.GetChild(7).gameObject;
        lupa = pantalla2.transform.GetChild(2).GetComponent<Button>();
        // Local positions of the slot markers; a dropped word is accepted when its localPosition
        // is within 80 units of the matching slot, so the words and markers must share the same
        // parent space.
        pos1 = pantalla2.transform.GetChild(9).gameObject.transform.localPosition;
        pos2 = pantalla2.transform.GetChild(10).gameObject.transform.localPosition;
        pos3 = pantalla2.transform.GetChild(11).gameObject.transform.localPosition;
        pos4 = pantalla2.transform.GetChild(12).gameObject.transform.localPosition;
        // Wrong-drop popup; Update opens it together with pops = true, and RetroOff closes both.
        popRetro = pantalla2.transform.GetChild(13).gameObject;
        btnAceptarRetro = popRetro.transform.GetChild(3).GetComponent<Button>();
        popFinal1 = pantalla2.transform.GetChild(14).gameObject;
        btnFinal1 = popFinal1.transform.GetChild(3).GetComponent<Button>();

        // pantalla3 holds the second dialogue, the popup that leads into the map, the map itself
        // (child 4) and the fauna layer (child 5).
        popMapa = pantalla3.transform.GetChild(3).gameObject;
        btnAceptarMapa = popMapa.transform.GetChild(3).GetComponent<Button>();
        Mapa = pantalla3.transform.GetChild(4).gameObject;
        // Child 15 of Mapa is the map's feedback popup whose child 2 receives the hint text on a
        // wrong colour drop.
        btnRetroMapa = Mapa.transform.GetChild(15).GetChild(3).GetComponent<Button>();

        // Pairs of local positions per ecosystem, read from Mapa children 2 to 13; only con1,
        // mat1, past1, vege1 and trop2 are later used, as snap targets for animals in MapaFauna.
        con1 = Mapa.transform.GetChild(2).gameObject.transform.localPosition;
        con2 = Mapa.transform.GetChild(3).gameObject.transform.localPosition;
        mat1 = Mapa.transform.GetChild(4).gameObject.transform.localPosition;
        mat2 = Mapa.transform.GetChild(5).gameObject.transform.localPosition;
        past1 = Mapa.transform.GetChild(6).gameObject.transform.localPosition;
        past2 = Mapa.transform.GetChild(7).gameObject.transform.localPosition;
        esp1 = Mapa.transform.GetChild(8).gameObject.transform.localPosition;
        esp2 = Mapa.transform.GetChild(9).gameObject.transform.localPosition;
        trop1 = Mapa.transform.GetChild(10).gameObject.transform.localPosition;
        trop2 = Mapa.transform.GetChild(11).gameObject.transform.localPosition;
        vege1 = Mapa.transform.GetChild(12).gameObject.transform.localPosition;
        vege2 = Mapa.transform.GetChild(13).gameObject.transform.localPosition;

        // Mapa child 16 is the popup shown when all zone markers are active; closing it starts the
        // animal stage.
        popfinalMapa = Mapa.transform.GetChild(16).gameObject;
        btnFinalMapa = popfinalMapa.transform.GetChild(3).GetComponent<Button>();
        // MapaFauna holds the animals (children 0 to 9) and a feedback popup at child 10, whose
        // button both closes it and may finish the challenge.
        MapaFauna = pantalla3.transform.GetChild(5).gameObject;
        btnMapaAnim = MapaFauna.transform.GetChild(10).GetChild(3).GetComponent<Button>();

        //Btn Menu
        btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        // Taken from Menu1, not Menu; its click goes to abrirExtras1, which restarts through Clon
        // when the button is named "4".
        btnInicio = Menu1.transform.GetChild(1).GetChild(3).GetComponent<Button>();
        zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();
        //Btn Menu1
        btnFicha1 = Menu1.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario1 = Menu1.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos1 = Menu1.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        zonaFicha1 = Menu1.transform.GetChild(2).GetChild(4).GetComponent<Button>();

        // Fourth button of the cover menu; abrirExtras reloads the active scene when this button's
        // name is "4".
        btnSalir = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();

        //Listeners
        btnSalir.onClick.AddListener(() => abrirExtras(btnSalir));

        // Sources are returned in component order, so which one plays music and which plays
        // effects depends on their order on the GameObject.
        audios = GetComponents<AudioSource>();
        audios[0].volume = .7f;
        // Starts the loop file by name; pSound loads it from disk before playing, so the music
        // starts after a short load.
        playSound("Tropical_Jazz_Paradise", audios[0]);

        // Words are collected in hierarchy order; the shuffle below then sets the random order
        // used by the hints.
        for (int i = 0; i < palabras1.transform.childCount; i++)
        {
            palabra1.Add(palabras1.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < palabras2.transform.childCount; i++)
        {
            palabra2.Add(palabras2.transform.GetChild(i).gameObject);
        }

        // Each lambda captures the button field, so the handler receives the clicked button and
        // can branch on its name.
        btnAceptar1.onClick.AddListener(() => popbtnAceptar());
        btnEntrar.onClick.AddListener(() => btnAceptar());
        reto1.onClick.AddListener(() => btnReto1(reto1));
        reto2.onClick.AddListener(() => btnReto1(reto2));
        reto3.onClick.AddListener(() => btnReto1(reto3));
        reto4.onClick.AddListener(() => btnReto1(reto4));
        proyecto.onClick.AddListener(() => btnReto1(proyecto));
        retoFinal.onClick.AddListener(() => btnReto1(retoFinal));
        lupa.onClick.AddListener(() => Brillos());
        btnAceptarRetro.onClick.AddListener(() => RetroOff());
        btnFinal1.onClick.AddListener(() => popFinalOff());
        btnAceptarMapa.onClick.AddListener(() => EntrarMapa());
        btnRetroMapa.onClick.AddListener(() => cerrarRetroMapa());
        btnFinalMapa.onClick.AddListener(() => cerrarFinalMapa());
        btnMapaAnim.onClick.AddListener(() => MapaAnimFin());
        btnMenu.onClick.AddListener(() => AbrirMenu());
        btnFicha.onClick.AddListener(() => abrirExtras(btnFicha));
        btnGlosario.onClick.AddListener(() => abrirExtras(btnGlosario));
        btnCreditos.onClick.AddListener(() => abrirExtras(btnCreditos));
        zonaFicha.onClick.AddListener(() => cerrarExtras());
        btnInicio.onClick.AddListener(() => abrirExtras1(btnInicio));
        btnMenu1.onClick.AddListener(() => AbrirMenu1());
        btnFicha1.onClick.AddListener(() => abrirExtras1(btnFicha1));
        btnGlosario1.onClick.AddListener(() => abrirExtras1(btnGlosario1));
        btnCreditos1.onClick.AddListener(() => abrirExtras1(btnCreditos1));
        zonaFicha1.onClick.AddListener(() => cerrarExtras1());
        // Path lookup by name; if "Portada", "pop" or "btnAceptar" is renamed, Find returns null
        // and Start throws at this point.
        btnAcepIni = transform.Find("Portada").GetChild(0).Find("pop").Find("btnAceptar").GetComponent<Button>();
        btnAcepIni.onClick.AddListener(() => cerrarPopInicio());

        // Speech bubbles are themselves buttons; tapping one either starts its typing or completes
        // it at once.
        btnGlobo1 = pantalla1.transform.Find("pop1").GetComponent<Button>();
        btnGlobo1.onClick.AddListener(() => accionG1());
        btnGlobo2 = pantalla1.transform.Find("pop2").GetComponent<Button>();
        btnGlobo2.onClick.AddListener(() => accionG2());
        btnGlobo3 = pantalla1.transform.Find("pop3").GetComponent<Button>();
        btnGlobo3.onClick.AddListener(() => accionG3());
        btnGlobo4 = pantalla3.transform.Find("popHija").GetComponent<Button>();
        btnGlobo4.onClick.AddListener(() => accionG4());
        btnGlobo5 = pantalla3.transform.Find("popMama").GetComponent<Button>();
        btnGlobo5.onClick.AddListener(() => accionG5());

        // ShuffleList empties the list it is given, so the shuffled result must be assigned back.
        palabra1 = ShuffleList(palabra1);
        palabra2 = ShuffleList(palabra2);

        // Seeds default ids so that later GetInt calls, as in btnReto1, read stored values rather
        // than the fallback.
        if (!PlayerPrefs.HasKey("IdMiembro"))
        {
            PlayerPrefs.SetInt("IdMiembro", 0);
        }
        if (!PlayerPrefs.HasKey("IdOda"))
        {
            PlayerPrefs.SetInt("IdOda", 1);
        }
    }


    /// <summary>
    /// Starts the typing effect: Update reveals a growing prefix of t over time seconds. label must
    /// already point at the target Text; the accion* handlers set it just before calling this.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }


    // Update is called once per frame
    void Update()
    {
        // All pointer handling is skipped while a popup is open; only the typing effect at the end
        // of Update still runs.
        if (!pops)
        {
            // Off-screen default so that, with no touch and no mouse, the raycast below finds
            // nothing.
            Vector3 touchPos = new Vector3(-100000.0f, -100000.0f, 0.0f);
            // The first touch takes priority over the mouse; both are turned into world
            // coordinates through the main camera.
            if (Input.touchCount > 0)
            {
                touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            }
            else if (Input.mousePresent)
            {
                touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            // A zero direction makes this a point test: it returns the collider under the pointer,
            // or an empty hit whose collider is null.
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
            // && binds tighter than ||, so this reads as (a touch just began) or (the left mouse
            // button was just pressed).
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
            {

                // With nothing under the pointer, hit.collider is null and the name check throws;
                // the empty catch turns that into "nothing grabbed". It also hides a missing
                // Animator on a grabbed object.
                try
                {
                    // The five zone-colour pieces and the five animal pieces on the map are never
                    // moved themselves: a copy is dragged, and Unity names it "<name>(Clone)",
                    // which every later check relies on.
                    if (hit.collider.gameObject.name == "coniferas" || hit.collider.gameObject.name == "matorral" || hit.collider.gameObject.name == "pastizal" || hit.collider.gameObject.name == "vegetacion" || hit.collider.gameObject.name == "tropical" || hit.collider.gameObject.name == "coniferas1" || hit.collider.gameObject.name == "matorral1" || hit.collider.gameObject.name == "pastizal1" || hit.collider.gameObject.name == "vegetacion1" || hit.collider.gameObject.name == "tropical1")
                    {
                        elem = Instantiate(hit.collider.gameObject);
                        // The copy is put under mapa1 so it lives in map space; it keeps the
                        // original's world position and has its scale reset to 1.
                        elem.transform.SetParent(Mapa.transform.Find("mapa1").transform);
                        elem.transform.position = hit.collider.transform.position;
                        elem.transform.localScale = new Vector3(1f, 1f, 1f);
                        dragging = true;
                    }
                    else
                    {
                        print("cosa");
                       
                        // Anything else under the pointer, apart from the two named figures, is
                        // grabbed directly; in the word game these are the word pieces. Their
                        // start position is saved so a wrong drop can send them back, and "New
                        // State" stops any hint glow.
                        if(hit.collider.gameObject.name != "niña" && hit.collider.gameObject.name != "bolsa"){
                            elem = hit.collider.gameObject;
                            posIni = elem.transform.position;
                            // If the object has no Animator, this throws before dragging is set,
                            // so the object is not dragged.
                            elem.GetComponent<Animator>().Play("New State");
                            dragging = true;
                        }
                       

                    }
                }
                catch (Exception) { }
            }

            // Runs every frame while the pointer is held (touch Moved or mouse button held), not
            // only on the first press.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0))
            {
                if (dragging)
                {
                    if (Input.touchCount > 0)
                    {
                        // On touch the piece is lifted 0.5 units above the finger so it stays
                        // visible; the z value is taken from mapa1's "conOn" child so the piece
                        // stays on the map's depth plane.
                        elem.transform.position = new Vector3(touchPos.x, touchPos.y + 0.5f, Mapa.transform.Find("mapa1").Find("conOn").transform.position.z);
                    }
                    else
                    {
                        elem.transform.position = new Vector3(touchPos.x, touchPos.y, Mapa.transform.Find("mapa1").Find("conOn").transform.position.z);
                    }

                    // Live preview for a colour piece: each zone (children 0, 2, 4, 8 and 10 of
                    // Mapa child 1) turns the piece's colour while the piece is over it, and goes
                    // back to white otherwise. Zone 6 is not checked.
                    if (elem.name == "coniferas(Clone)" || elem.name == "matorral(Clone)" || elem.name == "pastizal(Clone)" || elem.name == "vegetacion(Clone)" || elem.name == "tropical(Clone)")
                    {
                        Color col;
                        switch (elem.name)
                        {
                            case "coniferas(Clone)":
                                // The five RGB values act as both display colour and identity; the
                                // release code and validarColores compare against the same values
                                // with exact equality, so all copies must stay identical.
                                col = new Color(6f / 255f, 147f / 255f, 6f / 255f, 1f);
                                break;
                            case "matorral(Clone)":
                                col = new Color(248f / 255f, 61f / 255f, 106f / 255f, 1f);
                                break;
                            case "pastizal(Clone)":
                                col = new Color(186f / 255f, 0f / 255f, 151f / 255f, 1f);
                                break;
                            case "vegetacion(Clone)":
                                col = new Color(119f / 255f, 221f / 255f, 249f / 255f, 1f);
                                break;
                            case "tropical(Clone)":
                                col = new Color(119f / 255f, 225f / 255f, 11f / 255f, 1f);
                                break;
                            default:
                                col = new Color(1f, 1f, 1f, 1f);
                                break;
                        }
                        // OverlapPoint uses world coordinates, so it is passed the piece's world
                        // position rather than the local one.
                        if (Mapa.transform.GetChild(1).GetChild(0).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = col;

                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                        }
                        if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color = col;

                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                        }
                        if (Mapa.transform.GetChild(1).GetChild(4).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(4).GetComponent<Image>().color = col;

                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(4).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                        }
                        if (Mapa.transform.GetChild(1).GetChild(8).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(8).GetComponent<Image>().color = col;

                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(8).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                        }
                        if (Mapa.transform.GetChild(1).GetChild(10).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(10).GetComponent<Image>().color = col;

                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(10).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                        }
                    }
                    // Animal preview: for each of three candidate zones, the zone's marker sibling
                    // (the odd index right after it) plays "animC" and the matching entra flag is
                    // set while the animal is over that zone; the release branch reads the flags.
                    if (elem.name == "coniferas1(Clone)")
                    {
                        if (Mapa.transform.GetChild(1).GetChild(0).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(1).GetComponent<Animator>().Play("animC");
                            entraConi = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(1).GetComponent<Animator>().Play("New State");
                            entraConi = false;
                        }
                        if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("animC");
                            entraMat = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("New State");
                            entraMat = false;
                        }
                        if (Mapa.transform.GetChild(1).GetChild(4).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(5).GetComponent<Animator>().Play("animC");
                            entraPast = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(5).GetComponent<Animator>().Play("New State");
                            entraPast = false;
                        }
                    }
                    // The pastizal animal is tested against the pastizal, coniferas and matorral
                    // zones, in that order.
                    if (elem.name == "pastizal1(Clone)")
                    {
                        if (Mapa.transform.GetChild(1).GetChild(4).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(5).GetComponent<Animator>().Play("animC");
                            entraPast = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(5).GetComponent<Animator>().Play("New State");
                            entraPast = false;
                        }
                        if (Mapa.transform.GetChild(1).GetChild(0).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(1).GetComponent<Animator>().Play("animC");
                            entraConi = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(1).GetComponent<Animator>().Play("New State");
                            entraConi = false;
                        }

                        if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("animC");
                            entraMat = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("New State");
                            entraMat = false;
                        }
                    }
                    // The vegetacion animal is tested against the vegetacion, matorral and
                    // tropical zones; these belong to the map round randMapa == 1.
                    if (elem.name == "vegetacion1(Clone)")
                    {
                        if (Mapa.transform.GetChild(1).GetChild(10).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(11).GetComponent<Animator>().Play("animC");
                            entraVeg = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(11).GetComponent<Animator>().Play("New State");
                            entraVeg = false;
                        }
                        if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("animC");
                            entraMat = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("New State");
                            entraMat = false;
                        }
                        if (Mapa.transform.GetChild(1).GetChild(8).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(9).GetComponent<Animator>().Play("animC");
                            entraTrop = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(9).GetComponent<Animator>().Play("New State");
                            entraTrop = false;
                        }
                    }
                    // The tropical animal is tested against the tropical, vegetacion and matorral
                    // zones.
                    if (elem.name == "tropical1(Clone)")
                    {
                        if (Mapa.transform.GetChild(1).GetChild(8).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(9).GetComponent<Animator>().Play("animC");
                            entraTrop = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(9).GetComponent<Animator>().Play("New State");
                            entraTrop = false;
                        }
                        if (Mapa.transform.GetChild(1).GetChild(10).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(11).GetComponent<Animator>().Play("animC");
                            entraVeg = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(11).GetComponent<Animator>().Play("New State");
                            entraVeg = false;
                        }
                        if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("animC");
                            entraMat = true;
                        }
                        else
                        {
                            Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("New State");
                            entraMat = false;
                        }
                    }
                    // The matorral1 animal checks the zones of this map round (randMapa).
                    if (randMapa == 0)
                    {
                        // In round 0 the matorral animal is tested against coniferas, matorral and
                        // pastizal, the zones EntrarMapa left unsolved for that round.
                        if (elem.name == "matorral1(Clone)")
                        {
                            if (Mapa.transform.GetChild(1).GetChild(0).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                            {
                                Mapa.transform.GetChild(1).GetChild(1).GetComponent<Animator>().Play("animC");
                                entraConi = true;
                            }
                            else
                            {
                                Mapa.transform.GetChild(1).GetChild(1).GetComponent<Animator>().Play("New State");
                                entraConi = false;
                            }
                            if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                            {
                                Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("animC");
                                entraMat = true;
                            }
                            else
                            {
                                Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("New State");
                                entraMat = false;
                            }
                            if (Mapa.transform.GetChild(1).GetChild(4).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                            {
                                Mapa.transform.GetChild(1).GetChild(5).GetComponent<Animator>().Play("animC");
                                entraPast = true;
                            }
                            else
                            {
                                Mapa.transform.GetChild(1).GetChild(5).GetComponent<Animator>().Play("New State");
                                entraPast = false;
                            }
                        }

                    }
                    else
                    {
                        // In round 1 the same animal is tested against matorral, vegetacion and
                        // tropical instead, matching that round's zones.
                        if (elem.name == "matorral1(Clone)")
                        {
                            if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                            {
                                Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("animC");
                                entraMat = true;
                            }
                            else
                            {
                                Mapa.transform.GetChild(1).GetChild(3).GetComponent<Animator>().Play("New State");
                                entraMat = false;
                            }
                            if (Mapa.transform.GetChild(1).GetChild(10).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                            {
                                Mapa.transform.GetChild(1).GetChild(11).GetComponent<Animator>().Play("animC");
                                entraVeg = true;
                            }
                            else
                            {
                                Mapa.transform.GetChild(1).GetChild(11).GetComponent<Animator>().Play("New State");
                                entraVeg = false;
                            }
                            if (Mapa.transform.GetChild(1).GetChild(8).GetComponent<PolygonCollider2D>().OverlapPoint(elem.transform.position))
                            {
                                Mapa.transform.GetChild(1).GetChild(9).GetComponent<Animator>().Play("animC");
                                entraTrop = true;
                            }
                            else
                            {
                                Mapa.transform.GetChild(1).GetChild(9).GetComponent<Animator>().Play("New State");
                                entraTrop = false;
                            }
                        }

                    }

                }


            }

            // Release handling; uses the same touch-or-mouse precedence as the press check above.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
            {
                if (dragging)
                {
              

                    print(elem.name);
                    // A word is accepted when it lands within 80 local units of its own slot. For
                    // example, a drop 50 units away snaps into place, while one 100 units away
                    // goes back to posIni. On success its collider is turned off so it cannot be
                    // grabbed again, and both estrellas and palabra go up by one.
                    if (elem.name == "pal1")
                    {

                        if (Vector3.Distance(elem.transform.localPosition, pos1) < 80f)
                        {
                            // Success ends the drag here. A miss keeps dragging set until the
                            // general reset at the end of this release block.
                            dragging = false;
                            elem.transform.localPosition = pos1;
                            elem.GetComponent<BoxCollider2D>().enabled = false;
                            estrellas += 1;
                            palabra += 1;
                            playSound("GanarEstrella", audios[1]);
                            // pantalla2 child 3 is the star counter; its child 1 shows estrellas
                            // as text.
                            pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        }
                        else
                        {
                            elem.transform.position = posIni;
                            playSound("Sound_error", audios[1]);
                            // A miss opens the retro popup and sets pops, which stops all pointer
                            // handling until RetroOff clears it.
                            popRetro.SetActive(true);
                            pops=true;
                            print(pops);
                        }

                        // elem is cleared so later code does not act on a word that was already
                        // handled.
                        elem = null;
                    }
                    else if (elem.name == "pal2")
                    {
                        if (Vector3.Distance(elem.transform.localPosition, pos2) < 80f)
                        {
                            dragging = false;
                            elem.transform.localPosition = pos2;
                            elem.GetComponent<BoxCollider2D>().enabled = false;
                            estrellas += 1;
                            palabra += 1;
                            playSound("GanarEstrella", audios[1]);
                            pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        }
                        else
                        {
                            elem.transform.position = posIni;
                            playSound("Sound_error", audios[1]);
                            popRetro.SetActive(true);
                            pops = true;
                            print(pops);
                        }
                        elem = null;
                    }
                    else if (elem.name == "pal3")
                    {
                        if (Vector3.Distance(elem.transform.localPosition, pos3) < 80f)
                        {
                            dragging = false;
                            elem.transform.localPosition = pos3;
                            elem.GetComponent<BoxCollider2D>().enabled = false;
                            estrellas += 1;
                            palabra += 1;
                            playSound("GanarEstrella", audios[1]);
                            pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        }
                        else
                        {
                            elem.transform.position = posIni;
                            playSound("Sound_error", audios[1]);
                            pops = true;
                            print(pops);
                            popRetro.SetActive(true);

                        }
                        elem = null;
                    }
                    else if (elem.name == "pal4")
                    {
                        if (Vector3.Distance(elem.transform.localPosition, pos4) < 80f)
                        {
                            dragging = false;
                            elem.transform.localPosition = pos4;
                            elem.GetComponent<BoxCollider2D>().enabled = false;
                            estrellas += 1;
                            palabra += 1;
                            playSound("GanarEstrella", audios[1]);
                            pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        }
                        else
                        {
                            elem.transform.position = posIni;
                            playSound("Sound_error", audios[1]);
                            popRetro.SetActive(true);
                            pops = true;
                            print(pops);

                        }
                        elem = null;
                    }
                    else if (elem.name == "coniferas(Clone)" || elem.name == "matorral(Clone)" || elem.name == "pastizal(Clone)" || elem.name == "vegetacion(Clone)" || elem.name == "tropical(Clone)")
                    {
                        if (Mapa.transform.GetChild(1).GetChild(1).gameObject.activeInHierarchy)
                        {
                            Mapa.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(6f / 255f, 147f / 255f, 6f / 255f, 1f);
                        }
                        if (Mapa.transform.GetChild(1).GetChild(3).gameObject.activeInHierarchy)
                        {
                            Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color = new Color(248f / 255f, 61f / 255f, 106f / 255f, 1f);
                        }
                        if (Mapa.transform.GetChild(1).GetChild(5).gameObject.activeInHierarchy)
                        {
                            Mapa.transform.GetChild(1).GetChild(4).GetComponent<Image>().color = new Color(186f / 255f, 0f / 255f, 151f / 255f, 1f);
                        }
                        if (Mapa.transform.GetChild(1).GetChild(11).gameObject.activeInHierarchy)
                        {
                            Mapa.transform.GetChild(1).GetChild(10).GetComponent<Image>().color = new Color(119f / 255f, 221f / 255f, 249f / 255f, 1f);
                        }
                        if (Mapa.transform.GetChild(1).GetChild(9).gameObject.activeInHierarchy)
                        {
                            Mapa.transform.GetChild(1).GetChild(8).GetComponent<Image>().color = new Color(119f / 255f, 225f / 255f, 11f / 255f, 1f);
                        }

                        // Round 0 scores coniferas, matorral and pastizal. A drop counts as
                        // correct when the piece's own zone now shows the piece's colour, which
                        // after the preview and repaint above means the piece was released over
                        // that zone. A matorral piece dropped on the pastizal zone leaves the
                        // matorral zone white, so the hint popup opens.
                        if (randMapa == 0)
                        {

                            if (elem.name == "coniferas(Clone)")
                            {
                                if (Mapa.transform.GetChild(1).GetChild(0).GetComponent<Image>().color != new Color(6f / 255f, 147f / 255f, 6f / 255f, 1f))
                                {
                                    Mapa.transform.GetChild(15).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    // Mapa child 15 is the hint popup; its child 2 receives a
                                    // sentence about the ecosystem of the piece that was dropped
                                    // wrongly.
                                    Mapa.transform.GetChild(15).GetChild(2).GetComponent<Text>().text = "Los bosques de coníferas se presentan en climas fríos o semifríos y  húmedos.";

                                }
                                else
                                {
                                    // A correct drop adds a star, shows estrellas plus estrellasR1
                                    // (the word-game stars), turns off the palette piece's
                                    // collider under Mapa child 1 child 12, and activates the
                                    // zone's marker, which counts as solved.
                                    estrellas += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (estrellas + estrellasR1).ToString();
                                    Mapa.transform.GetChild(1).GetChild(12).GetChild(0).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    Mapa.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                                }
                            }
                            if (elem.name == "matorral(Clone)")
                            {
                                if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color != new Color(248f / 255f, 61f / 255f, 106f / 255f, 1f))
                                {
                                    Mapa.transform.GetChild(15).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    Mapa.transform.GetChild(15).GetChild(2).GetComponent<Text>().text = "Los matorrales xerófilos se encuentran en  zonas semidesérticas, donde hay pocas lluvias.";

                                }
                                else
                                {
                                    estrellas += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (estrellas + estrellasR1).ToString();
                                    Mapa.transform.GetChild(1).GetChild(12).GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    Mapa.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
                                }
                            }
                            if (elem.name == "pastizal(Clone)")
                            {
                                if (Mapa.transform.GetChild(1).GetChild(4).GetComponent<Image>().color != new Color(186f / 255f, 0f / 255f, 151f / 255f, 1f))
                                {
                                    Mapa.transform.GetChild(15).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    Mapa.transform.GetChild(15).GetChild(2).GetComponent<Text>().text = " Los pastizales se encuentran en zonas semiáridas y de clima fresco.";

                                }
                                else
                                {
                                    estrellas += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (estrellas + estrellasR1).ToString();
                                    Mapa.transform.GetChild(1).GetChild(12).GetChild(4).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    Mapa.transform.GetChild(1).GetChild(5).gameObject.SetActive(true);
                                }
                            }
                            // The map ends when all six marker siblings (1, 3, 5, 7, 9, 11) are
                            // active; estrellasR1 is then set to 7 and the final popup opens.
                            if (Mapa.transform.GetChild(1).GetChild(1).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(3).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(5).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(7).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(9).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(11).gameObject.activeInHierarchy)
                            {
                                popfinalMapa.SetActive(true);
                                estrellasR1 = 7;
                            }
                            // validarColores reads elem.name, so it has to run before the clone is
                            // destroyed below.
                            validarColores();
                        }
                        else
                        {

                            // Round 1 scores matorral, vegetacion and tropical in the same way;
                            // each colour has a separate palette index (2, 6, 8) and marker (3,
                            // 11, 9).
                            if (elem.name == "matorral(Clone)")
                            {
                                if (Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color != new Color(248f / 255f, 61f / 255f, 106f / 255f, 1f))
                                {
                                    Mapa.transform.GetChild(15).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    Mapa.transform.GetChild(15).GetChild(2).GetComponent<Text>().text = "Los matorrales xerófilos se encuentran en  zonas semidesérticas, donde hay pocas lluvias.";

                                }
                                else
                                {
                                    estrellas += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (estrellas + estrellasR1).ToString();
                                    Mapa.transform.GetChild(1).GetChild(12).GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    Mapa.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
                                }
                            }
                            if (elem.name == "vegetacion(Clone)")
                            {
                                if (Mapa.transform.GetChild(1).GetChild(10).GetComponent<Image>().color != new Color(119f / 255f, 221f / 255f, 249f / 255f, 1f))
                                {
                                    Mapa.transform.GetChild(15).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    Mapa.transform.GetChild(15).GetChild(2).GetComponent<Text>().text = "La vegetación acuática y subacuática se encuentra en el litoral y en los mares principalmente.";

                                }
                                else
                                {
                                    estrellas += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (estrellas + estrellasR1).ToString();
                                    Mapa.transform.GetChild(1).GetChild(12).GetChild(6).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    Mapa.transform.GetChild(1).GetChild(11).gameObject.SetActive(true);
                                }
                            }
                            if (elem.name == "tropical(Clone)")
                            {
                                if (Mapa.transform.GetChild(1).GetChild(8).GetComponent<Image>().color != new Color(119f / 255f, 225f / 255f, 11f / 255f, 1f))
                                {
                                    Mapa.transform.GetChild(15).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    Mapa.transform.GetChild(15).GetChild(2).GetComponent<Text>().text = "Los bosques tropicales se encuentran en zonas donde la lluvia puede extenderse desde 6 meses hasta todo el año.";

                                }
                                else
                                {
                                    estrellas += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (estrellas + estrellasR1).ToString();
                                    Mapa.transform.GetChild(1).GetChild(12).GetChild(8).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    Mapa.transform.GetChild(1).GetChild(9).gameObject.SetActive(true);
                                }
                            }
                            // Same completion test as round 0; the markers that EntrarMapa did not
                            // hide for this round count as already solved.
                            if (Mapa.transform.GetChild(1).GetChild(1).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(3).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(5).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(7).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(9).gameObject.activeInHierarchy && Mapa.transform.GetChild(1).GetChild(11).gameObject.activeInHierarchy)
                            {
                                popfinalMapa.SetActive(true);
                                estrellasR1 = 7;
                            }
                            validarColores();
                        }
                        // Only the dragged copy is removed; the palette original stays so the
                        // piece can be dragged again until its collider is turned off.
                        Destroy(elem);
                    }
                    else if (elem.name == "coniferas1(Clone)" || elem.name == "matorral1(Clone)" || elem.name == "pastizal1(Clone)" || elem.name == "vegetacion1(Clone)" || elem.name == "tropical1(Clone)")
                    {
                        if (randMapa == 0)
                        {
                            if (elem.name == "coniferas1(Clone)")
                            {
                                if (entraConi)
                                {
                                    est += 1;
                                    bienAnim += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    MapaFauna.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    MapaFauna.transform.GetChild(0).transform.localPosition = con1;
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (est).ToString();
                                    // Resets every marker animation under mapa1 (children 0 to
                                    // 11); children without an Animator throw and are skipped by
                                    // the empty catch.
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraMat)
                                {
                                    // The popup text describes the zone the animal was wrongly
                                    // dropped on, not the animal's own zone.
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo." ;
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                }
                                else if (entraPast)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los pastizales predominan los pastos con pocos árboles y arbustos.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                }
                                else
                                {
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }

                            }
                            // In round 0, a matorral animal snaps MapaFauna child 2 to mat1.
                            if (elem.name == "matorral1(Clone)")
                            {
                                if (entraMat)
                                {
                                    est += 1;
                                    bienAnim += 1;
                                    MapaFauna.transform.GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    MapaFauna.transform.GetChild(2).transform.localPosition = mat1;
                                    playSound("GanarEstrella", audios[1]);
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (est).ToString();
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraConi)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los bosques de coníferas puedes encontrar pinos.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraPast)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los pastizales predominan los pastos con pocos árboles y arbustos.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                }
                                else
                                {
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                            }
                            // The pastizal animal snaps MapaFauna child 4 to past1.
                            if (elem.name == "pastizal1(Clone)")
                            {
                                if (entraPast)
                                {
                                    est += 1;
                                    bienAnim += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    MapaFauna.transform.GetChild(4).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    MapaFauna.transform.GetChild(4).transform.localPosition = past1;

                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (est).ToString();
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraConi)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los bosques de coníferas puedes encontrar pinos.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraMat)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                }
                                else
                                {
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // In round 1 the vegetacion animal snaps MapaFauna child 6 to vege1.
                            if (elem.name == "vegetacion1(Clone)")
                            {
                                if (entraVeg)
                                {
                                    est += 1;
                                    bienAnim += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    MapaFauna.transform.GetChild(6).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    MapaFauna.transform.GetChild(6).transform.localPosition = vege1;
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (est).ToString();
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraMat)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraTrop)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "Los bosques tropicales se encuentran en zonas muy húmedas, la vegetación es abundante.";

                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }

                                    }

                                }
                                else
                                {
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                            }
                            // The matorral animal is scored the same way in both rounds, always
                            // against MapaFauna child 2.
                            if (elem.name == "matorral1(Clone)")
                            {
                                if (entraMat)
                                {
                                    est += 1;
                                    bienAnim += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    MapaFauna.transform.GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    MapaFauna.transform.GetChild(2).transform.localPosition = mat1;
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (est).ToString();
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraTrop)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "Los bosques tropicales se encuentran en zonas muy húmedas, la vegetación es abundante.";

                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }

                                    }

                                }
                                else if (entraVeg)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = " La vegetación acuática y subacuática incluye los estuarios, puedes encontrar serpientes, sapos, cocodrilos.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                }
                                else
                                {
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                            }
                            // The tropical animal snaps MapaFauna child 8 to trop2.
                            if (elem.name == "tropical1(Clone)")
                            {

                                if (entraTrop)
                                {
                                    est += 1;
                                    bienAnim += 1;
                                    playSound("GanarEstrella", audios[1]);
                                    MapaFauna.transform.GetChild(8).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                    MapaFauna.transform.GetChild(8).transform.localPosition = trop2;
                                    Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = (est).ToString();
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraVeg)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = " La vegetación acuática y subacuática incluye los estuarios, puedes encontrar serpientes, sapos, cocodrilos.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else if (entraMat)
                                {
                                    MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                                    playSound("Sound_error", audios[1]);
                                    MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo.";
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < 12; i++)
                                    {
                                        try
                                        {
                                            Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                            }

                        }

                        // Destroys the copy and clears every zone flag so the next drag starts
                        // from a clean state.
                        Destroy(elem);
                        entraTrop = false; entraConi = false; entraMat = false; entraPast = false; entraVeg = false;
                    }

                }

                // Reset even when nothing was being dragged, so a stray release cannot leave a
                // drag hanging.
                dragging = false;
            }
            // Three correct animals finish the map stage once: the congratulation popup opens,
            // estrellasR1 becomes 10 and is saved under the key that globo1 reads on the next
            // entry. MapaAnimFin moves on when that popup is closed.
            if (bienAnim == 3 && !u)
            {
                MapaFauna.transform.GetChild(10).gameObject.SetActive(true);
                playSound("TerminarReto", audios[1]);
                MapaFauna.transform.GetChild(10).GetChild(2).GetComponent<Text>().text = "¡Felicidades! ¡Sigamos con el segundo reto!";
                estrellasR1 = 10;
                PlayerPrefs.SetInt("od2_od1_estrellas", estrellasR1);
                u = true;
            }
            // Four placed words finish the word game once: the end popup opens, estrellasR1 is set
            // to 4, estrellas is reset, and pops blocks input until popFinalOff.
            if (palabra == 4 && !o)
            {
                popFinal1.SetActive(true);
                estrellasR1 = 4;
                estrellas = 0;
                pops = true;
                o = true;
            }
        }


        // The typing effect runs outside the pops check, so bubbles keep typing while popups are
        // open.
        if (!animationStarted)
            return;

        timeAnimation -= Time.deltaTime;
        if (timeAnimation <= 0.0f)
            timeAnimation = 0.0f;

        // Characters shown = elapsed / total × length. For a 6-second animation of a 48-character
        // sentence, after 3 seconds (6 − 3) × 48 / 6 = 24 characters are visible; at timeAnimation
        // 0 the full string is shown.
        label.text = text.Substring(0, (int)(((timeTotal - timeAnimation) * (float)text.Length) / timeTotal));//typing effect
    }
    /// <summary>
    /// Hides the cover's introductory popup found by name.
    /// </summary>
    void cerrarPopInicio()
    {
        transform.Find("Portada").GetChild(0).Find("pop").gameObject.SetActive(false);
    }
    /// <summary>
    /// Listener of the index screen's enter button: switches to the cover.
    /// </summary>
    public void btnAceptar()
    {
        index.SetActive(false);
        portada.SetActive(true);
    }
    /// <summary>
    /// Clones the whole object before leaving the cover. The inactive clone keeps the cover active
    /// and is kept in Clon so abrirExtras1 can restore this point later. The clone's Start does not
    /// run until it is activated.
    /// </summary>
    public void btnReto1(Button bot)
    {
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        portada.SetActive(false);

        if (bot.name == "Reto1")
        {
            Reto1Obj.SetActive(true);
            // Invoke with zero delay runs globo1 on a later frame rather than inside this click.
            Invoke("globo1", 0);
        }
        else if (bot.name == "Reto2")
        {
            RetoObj2.SetActive(true);
        }
        else if (bot.name == "Reto3")
        {
            Reto3Obj.SetActive(true);
        } 
        else if (bot.name == "Reto4")
        {
            RetoObj4.SetActive(true);
        }
        else if (bot.name == "Proyecto")
        {
            ProyectoObj.SetActive(true);
        }
        else if (bot.name == "RetoFinal")
        {
            // Makes sure both ids exist, then copies them and the current local time and date into
            // the public fields when the final challenge opens.
            if (!PlayerPrefs.HasKey("IdMiembro"))
            {
                PlayerPrefs.SetInt("IdMiembro", 0);
            }
            if (!PlayerPrefs.HasKey("IdOda"))
            {
                PlayerPrefs.SetInt("IdOda", 1);
            }
        RetoFinalObj.SetActive(true);
            idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
            idOda = PlayerPrefs.GetInt("IdOda").ToString();
            tiempoInicio = System.DateTime.Now.ToString("HH:mm");
            fecha = System.DateTime.Now.ToString("dd-MM-yyyy");
        }
    }
    /// <summary>
    /// Repaints the five zones after a colour drop: each zone whose marker is active gets col, the
    /// colour of the piece in elem, and each other zone goes white. elem must still hold the
    /// dropped copy when this runs.
    /// </summary>
    void validarColores()
    {
        Debug.Log("Valida Colores");
        if (elem.name == "coniferas(Clone)" || elem.name == "matorral(Clone)" || elem.name == "pastizal(Clone)" || elem.name == "vegetacion(Clone)" || elem.name == "tropical(Clone)")
        {
            Color col;
            switch (elem.name)
            {
                case "coniferas(Clone)":
                    col = new Color(6f / 255f, 147f / 255f, 6f / 255f, 1f);
                    break;
                case "matorral(Clone)":
                    col = new Color(248f / 255f, 61f / 255f, 106f / 255f, 1f);
                    break;
                case "pastizal(Clone)":
                    col = new Color(186f / 255f, 0f / 255f, 151f / 255f, 1f);
                    break;
                case "vegetacion(Clone)":
                    col = new Color(119f / 255f, 221f / 255f, 249f / 255f, 1f);
                    break;
                case "tropical(Clone)":
                    col = new Color(119f / 255f, 225f / 255f, 11f / 255f, 1f);
                    break;
                default:
                    col = new Color(1f, 1f, 1f, 1f);
                    break;
            }
            if (Mapa.transform.GetChild(1).GetChild(1).gameObject.activeInHierarchy)
            {
                Mapa.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = col;


            }
            else
            {
                Mapa.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            if (Mapa.transform.GetChild(1).GetChild(3).gameObject.activeInHierarchy)
            {
                Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color = col;
            }
            else
            {
                Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            if (Mapa.transform.GetChild(1).GetChild(5).gameObject.activeInHierarchy)
            {
                Mapa.transform.GetChild(1).GetChild(4).GetComponent<Image>().color = col;
            }
            else
            {
                Mapa.transform.GetChild(1).GetChild(4).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            if (Mapa.transform.GetChild(1).GetChild(9).gameObject.activeInHierarchy)
            {
                Mapa.transform.GetChild(1).GetChild(8).GetComponent<Image>().color = col;
            }
            else
            {
                Mapa.transform.GetChild(1).GetChild(8).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            if (Mapa.transform.GetChild(1).GetChild(11).gameObject.activeInHierarchy)
            {
                Mapa.transform.GetChild(1).GetChild(10).GetComponent<Image>().color = col;
            }
            else
            {
                Mapa.transform.GetChild(1).GetChild(10).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

            }
        }
    }
    /// <summary>
    /// Opens the first speech bubble and loads the saved star count (0 when none is stored), shown
    /// in pantalla2's counter before the word game begins.
    /// </summary>
    void globo1()
    {
        playSound("openPop", audios[1]);
        pantalla1.transform.GetChild(4).gameObject.SetActive(true);
        if (!PlayerPrefs.HasKey("od2_od1_estrellas"))
        {
            PlayerPrefs.SetInt("od2_od1_estrellas", 0);
        }
        estrellas = PlayerPrefs.GetInt("od2_od1_estrellas");
        pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = estrellas.ToString();
    }
    /// <summary>
    /// Handles a tap on the first bubble. If the sentence is already complete, nothing happens. If
    /// the bubble is empty, a 6-second typing starts and globo2 is scheduled for 7 seconds later.
    /// If the sentence is only partly typed, the pending invoke is cancelled, the full text is
    /// shown and globo2 is rescheduled for 1.5 seconds.
    /// </summary>
    void accionG1()
    {
        // Hides the pointing-hand hint at the first tap.
        pantalla1.transform.Find("mano").gameObject.SetActive(false);
        // The "already finished" test compares the displayed text with the exact literal, so the
        // literal in the other two places of this method must stay identical.
        if (transform.GetChild(2).GetChild(0).GetChild(0).GetChild(4).GetChild(0).gameObject.GetComponent<Text>().text == "Oh qué bonita tortuga, ¿puedo llevármela a casa?")
        {
            return;
        }
        else
        {
            label = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(4).GetChild(0).gameObject.GetComponent<Text>();
            if (label.text == string.Empty)
            {
                Invoke("globo2", 7); animateString(6, "Oh qué bonita tortuga, ¿puedo llevármela a casa?");
            }
            else
            {
                // CancelInvoke with no arguments drops every pending Invoke on this component, not
                // only globo2.
                CancelInvoke();
                animationStarted = false;
                label.text = "Oh qué bonita tortuga, ¿puedo llevármela a casa?";
                Invoke("globo2", 1.5f);
            }
        }

    }
    /// <summary>
    /// Opens the second bubble (pantalla1 child 5) with the popup sound.
    /// </summary>
    void globo2()
    {
        playSound("openPop", audios[1]);
        pantalla1.transform.GetChild(5).gameObject.SetActive(true);
    }
    /// <summary>
    /// Same tap pattern as accionG1 for the second bubble, leading to globo3.
    /// </summary>
    void accionG2()
    {
        if (transform.GetChild(2).GetChild(0).GetChild(0).GetChild(5).GetChild(0).gameObject.GetComponent<Text>().text == "No, hija, no sería bueno sacarla de su ecosistema.")
        {
            return;
        }
        else
        {
            label = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(5).GetChild(0).gameObject.GetComponent<Text>();
            if (label.text == string.Empty)
            {
                Invoke("globo3", 7); animateString(6, "No, hija, no sería bueno sacarla de su ecosistema.");
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "No, hija, no sería bueno sacarla de su ecosistema.";
                Invoke("globo3", 1.5f);
            }

        }
    }
    /// <summary>
    /// Opens the third bubble (pantalla1 child 6).
    /// </summary>
    void globo3()
    {
        playSound("openPop", audios[1]);
        pantalla1.transform.GetChild(6).gameObject.SetActive(true);
    }
    /// <summary>
    /// Same tap pattern for the third bubble, with a shorter 3-second typing. When the sentence
    /// completes, popNadar moves on to the word game.
    /// </summary>
    void accionG3()
    {
        if (transform.GetChild(2).GetChild(0).GetChild(0).GetChild(6).GetChild(0).gameObject.GetComponent<Text>().text == "¿Qué es un ecosistema?")
        {
            return;
        }
        else
        {
            label = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(6).GetChild(0).gameObject.GetComponent<Text>();
            if (label.text == string.Empty)
            {
                Invoke("popNadar", 3.5f); animateString(3, "¿Qué es un ecosistema?");
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "¿Qué es un ecosistema?";
                Invoke("popNadar", 1f);
            }

        }
    }
    /// <summary>
    /// Hides pantalla1 and shows the word game screen.
    /// </summary>
    void popNadar()
    {
        Reto1Obj.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        pantalla2.SetActive(true);
    }
    /// <summary>
    /// Closes the instructions and chooses one of the two word sets at random; Range(0, 2) returns
    /// 0 or 1, and rand is later used by Brillos to pick the matching list.
    /// </summary>
    void popbtnAceptar()
    {
        pantalla2.transform.GetChild(8).gameObject.SetActive(false);
        rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            palabras1.SetActive(true);
        }
        else
        {
            palabras2.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the wrong-word popup and lets Update read input again.
    /// </summary>
    void RetroOff()
    {
        popRetro.SetActive(false);
        pops = false;
    }
    /// <summary>
    /// Closes the word game's end popup, switches to pantalla3, plays the beach sound on the music
    /// source and opens the next bubble after 2 seconds.
    /// </summary>
    void popFinalOff()
    {
        popFinal1.SetActive(false);
        pops = false;
        pantalla2.SetActive(false);
        pantalla3.SetActive(true);
        playSound("Sound_playa3", audios[0]);

        Invoke("popPlaya1", 2f);
    }

    /// <summary>
    /// Magnifier hint: makes the next unplaced word in shuffled order play its glow animation.
    /// Words lying within 1 unit of their slot count as placed; brillo is advanced past them and
    /// the method calls itself. If palabra1 begins with pal3 and pal3 is placed, brillo goes from 0
    /// to 1 and the next word glows. No hint is given once brillo reaches 3.
    /// </summary>
    void Brillos()
    {
        if (brillo >= 3)
        {
            return;
        }
        else
        {
            if (rand == 0)
            {
                pala = (GameObject)palabra1[brillo];
                if (pala.name == "pal1")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos1) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra1[brillo];
                        Brillos();
                    }
                    else
                    {
                        // The animation name carries the set number (pal11B in set 1, pal12B in
                        // set 2), so each set's Animator must hold its own clips.
                        pala.GetComponent<Animator>().Play("pal11B");
                    }

                }
                if (pala.name == "pal2")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos2) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra1[brillo];
                        Brillos();
                    }
                    else
                    {
                        pala.GetComponent<Animator>().Play("pal21B");
                    }

                }
                if (pala.name == "pal3")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos3) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra1[brillo];
                        Brillos();
                    }
                    else
                    {
                        pala.GetComponent<Animator>().Play("pal31B");
                    }

                }
                if (pala.name == "pal4")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos4) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra1[brillo];
                        Brillos();
                    }
                    else
                    {
                        pala.GetComponent<Animator>().Play("pal41B");
                    }

                }

            }
            else
            {
                // Same walk over the second set, with the "2" animation variants.
                pala = (GameObject)palabra2[brillo];
                if (pala.name == "pal1")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos1) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra2[brillo];
                        Brillos();
                    }
                    else
                    {
                        pala.GetComponent<Animator>().Play("pal12B");
                    }

                }
                if (pala.name == "pal2")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos2) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra2[brillo];
                        Brillos();
                    }
                    else
                    {
                        pala.GetComponent<Animator>().Play("pal22B");
                    }

                }
                if (pala.name == "pal3")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos3) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra2[brillo];
                        Brillos();
                    }
                    else
                    {
                        pala.GetComponent<Animator>().Play("pal32B");
                    }

                }
                if (pala.name == "pal4")
                {
                    if (Vector3.Distance(pala.transform.localPosition, pos4) < 1f)
                    {
                        brillo += 1;
                        pala = (GameObject)palabra2[brillo];
                        Brillos();
                    }
                    else
                    {
                        pala.GetComponent<Animator>().Play("pal42B");
                    }

                }
            }

        }

    }
    /// <summary>
    /// Shows pantalla3's first bubble (child 1).
    /// </summary>
    void popPlaya1()
    {
        pantalla3.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Tap handler of pantalla3's first bubble: a 4-second typing, with popPlaya2 after 6 seconds,
    /// or after 1.5 seconds when the tap completes the text early.
    /// </summary>
    void accionG4()
    {
        if (pantalla3.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text == "¡Oh! Ya entendí, la tortuga vive en el ecosistema marino.")
        {
            return;
        }
        else
        {
            label = pantalla3.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>();
            if (label.text == string.Empty)
            {
                Invoke("popPlaya2", 6); animateString(4, "¡Oh! Ya entendí, la tortuga vive en el ecosistema marino.");
            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "¡Oh! Ya entendí, la tortuga vive en el ecosistema marino.";

                Invoke("popPlaya2", 1.5f);
            }

        }
    }
    /// <summary>
    /// Shows pantalla3's second bubble (child 2).
    /// </summary>
    void popPlaya2()
    {
        pantalla3.transform.GetChild(2).gameObject.SetActive(true);
    }
    /// <summary>
    /// Tap handler of the second bubble; when the sentence completes, the popup leading into the
    /// map opens.
    /// </summary>
    void accionG5()
    {
        if (pantalla3.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>().text == "Así es, ¿cuáles otros ecosistemas conoces?")
        {
            return;
        }
        else
        {
            label = pantalla3.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>();
            if (label.text == string.Empty)
            {
                Invoke("popAvanzarMapa", 6f); animateString(4, "Así es, ¿cuáles otros ecosistemas conoces?");

            }
            else
            {
                CancelInvoke();
                animationStarted = false;
                label.text = "Así es, ¿cuáles otros ecosistemas conoces?";
                Invoke("popAvanzarMapa", 1.5f);
            }

        }
    }
    /// <summary>
    /// Opens the popup whose button calls EntrarMapa.
    /// </summary>
    void popAvanzarMapa()
    {
        popMapa.SetActive(true);
    }
    /// <summary>
    /// Opens the map: input is unblocked, the music is quieter and restarted, the counter shows the
    /// word-game stars, and a round is chosen. Round 0 hides the markers of coniferas, matorral and
    /// pastizal (1, 3, 5) and shows palette entries 0 to 5. Round 1 hides the markers of
    /// vegetacion, matorral and tropical (11, 3, 9) and shows entries 2, 3 and 6 to 9.
    /// </summary>
    void EntrarMapa()
    {
        pops = false;
        print(pops);
        popMapa.SetActive(false);
        Mapa.SetActive(true);
        // Music volume goes from 0.7, set in Start, down to 0.3 for the map.
        audios[0].volume = .3f;
        playSound("Tropical_Jazz_Paradise", audios[0]);
        Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text = estrellasR1.ToString();
        randMapa = UnityEngine.Random.Range(0, 2);
        if (randMapa == 0)
        {
            Mapa.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
            Mapa.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
            Mapa.transform.GetChild(1).GetChild(5).gameObject.SetActive(false);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(0).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(1).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(2).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(3).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(4).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(5).gameObject.SetActive(true);
        }
        else
        {
            Mapa.transform.GetChild(1).GetChild(11).gameObject.SetActive(false);
            Mapa.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
            Mapa.transform.GetChild(1).GetChild(9).gameObject.SetActive(false);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(2).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(3).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(6).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(7).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(8).gameObject.SetActive(true);
            Mapa.transform.GetChild(1).GetChild(12).GetChild(9).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Closes the map's hint popup; it does not touch pops, because that popup never sets it.
    /// </summary>
    void cerrarRetroMapa()
    {
        Mapa.transform.GetChild(15).gameObject.SetActive(false);
    }
    /// <summary>
    /// Moves from colours to animals: hides the palette, turns every zone marker back on and copies
    /// the star number currently displayed into est, so the animal stage continues from the shown
    /// total. Then it shows the animals of the round: children 0, 2 and 4 in round 0, or 6, 8 and 2
    /// in round 1.
    /// </summary>
    void cerrarFinalMapa()
    {

        popfinalMapa.SetActive(false);
        Mapa.transform.GetChild(1).GetChild(12).gameObject.SetActive(false);
        Mapa.transform.GetChild(1).GetChild(11).gameObject.SetActive(true);
        Mapa.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
        Mapa.transform.GetChild(1).GetChild(9).gameObject.SetActive(true);
        Mapa.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        Mapa.transform.GetChild(1).GetChild(5).gameObject.SetActive(true);
        // int.Parse reads the counter's text back as the score, so that text must hold only
        // digits.
        est = int.Parse(Mapa.transform.GetChild(14).GetChild(1).GetComponent<Text>().text);
        estrellas = 0;
        if (randMapa == 0)
        {
            // From i = 0 to 5, only the even indexes 0, 2 and 4 are activated.
            for (int i = 0; i <= 5; i++)
            {
                if (i % 2 == 0)
                {
                    MapaFauna.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // From i = 6 to 9, the even indexes 6 and 8 are activated; child 2, the matorral
            // animal, is added after the loop because it belongs to both rounds.
            for (int i = 6; i <= 9; i++)
            {
                if (i % 2 == 0)
                {
                    MapaFauna.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            MapaFauna.transform.GetChild(2).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Button of MapaFauna's popup: always closes it, and after three correct animals hands over to
    /// the second challenge. The sibling Oda2_1_Reto2 component's pops is set to true and bienAnim
    /// is reset, so the three-animal check does not fire again.
    /// </summary>
    void MapaAnimFin()
    {
        MapaFauna.transform.GetChild(10).gameObject.SetActive(false);
        if (bienAnim == 3)
        {
            Reto1Obj.SetActive(false);
            gameObject.GetComponent<Oda2_1_Reto2>().pops = true;
            bienAnim = 0;
            RetoObj2.SetActive(true);
        }
    }
    /// <summary>
    /// Builds a new list by repeatedly taking a random element out of the input, which leaves the
    /// input empty. For [A, B, C], picking index 1 gives [B], then picking from [A, C] and so on.
    /// Range with int arguments excludes the upper bound, so every index can be chosen and none is
    /// repeated.
    /// </summary>
    ArrayList ShuffleList(ArrayList inputList)
    {
        ArrayList randomList = new ArrayList();

        int randomIndex = 0;

        while (inputList.Count > 0)
        {
            randomIndex = UnityEngine.Random.Range(0, inputList.Count); //Choose a random object in the list

            randomList.Add(inputList[randomIndex]); //add it to the new, random list

            inputList.RemoveAt(randomIndex); //remove to avoid duplicates

        }
        return randomList; //return the new random list.
    }
    /// <summary>
    /// Toggles the cover menu's open or close animation. m is shared with AbrirMenu1, so opening
    /// one menu makes the next press of the other play its closing animation.
    /// </summary>
    void AbrirMenu()
    {
        if (!m)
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
    /// Acts on the cover menu buttons by name: "1", "2" and "3" show the matching page and its
    /// container, and "4" reloads the active scene, which discards all progress held in this
    /// object.
    /// </summary>
    void abrirExtras(Button bot)
    {
        if (bot.name == "1")
        {
            Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            Menu.transform.GetChild(2).gameObject.SetActive(true);
        }
        if (bot.name == "2")
        {
            Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).gameObject.SetActive(true);

        }
        if (bot.name == "3")
        {
            Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
            Menu.transform.GetChild(2).gameObject.SetActive(true);

        }
        if (bot.name == "4")
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
    /// <summary>
    /// Hides the extras container and all three pages, whichever was open.
    /// </summary>
    void cerrarExtras()
    {
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Same toggle as AbrirMenu for the challenge's own menu, using the shared m flag.
    /// </summary>
    void AbrirMenu1()
    {
        if (!m)
        {
            Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m = true;
        }
        else
        {
            Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m = false;
        }

    }
    /// <summary>
    /// Acts on the challenge menu buttons the same way as abrirExtras, except that "4" restarts
    /// without reloading: it turns on the copy saved by btnReto1, which still shows the cover, and
    /// destroys this object.
    /// </summary>
    void abrirExtras1(Button bot)
    {
        if (bot.name == "1")
        {
            Menu1.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
            Menu1.transform.GetChild(2).gameObject.SetActive(true);
        }
        if (bot.name == "2")
        {
            Menu1.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
            Menu1.transform.GetChild(2).gameObject.SetActive(true);

        }
        if (bot.name == "3")
        {
            Menu1.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
            Menu1.transform.GetChild(2).gameObject.SetActive(true);

        }
        if (bot.name == "4")
        {
            // GetComponent on this GameObject returns this same component, so this reads the Clon
            // field set in btnReto1.
            gameObject.GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Hides the challenge menu's extras container and its three pages.
    /// </summary>
    void cerrarExtras1()
    {
        Menu1.transform.GetChild(2).gameObject.SetActive(false);
        Menu1.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu1.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu1.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// Plays sounds through a coroutine because the clip has to be loaded from a file first; the
    /// sound starts once loading finishes, not at the moment of the call.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    /// <summary>
    /// Loads "&lt;soundName&gt;.ogg", with spaces turned into underscores, from StreamingAssets in
    /// the macOS editor and from persistentDataPath on every other platform. The loaded clip
    /// replaces the current clip on the given source, which then starts playing.
    /// </summary>
    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        if (Application.platform == RuntimePlatform.OSXEditor)
            pathToDownload = Application.streamingAssetsPath;
        else
            pathToDownload = Application.persistentDataPath;

        string newName = soundName.Replace(" ", "_");

        // The yield returns only when the file request has finished; the clip is then built with
        // 3D and streaming turned on.
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg"); yield return audio;
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
