/*
 * Runs a two-screen beach activity. On the first screen the player drags a character to pick up
 * four pieces of litter while the background scrolls near the edges. On the second screen the
 * player judges three stalls, shown in shuffled order, with a heart button or an alarm button.
 * Start caches scene objects by fixed child index and wires the button listeners. Update handles
 * dragging, pickup, scrolling and end detection, but only while pops is false, and the popup-close
 * handlers move the game from stage to stage. Stars are counted in estrellas, estrellasP2 and
 * estrellasR2, and at the end estrellasR2 is added to a saved PlayerPrefs total before the next
 * challenge object is shown.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Oda2_1_Reto2 : MonoBehaviour
{
    /// <summary>
    /// elem is the object being dragged; it is set only when a press hits an object named "niña".
    /// fondo is the scrolling background that holds the litter items.
    /// </summary>
    private GameObject Reto2Obj, Reto3Obj, elem, pantalla1, basuras, niña, fondo;
    /// <summary>
    /// basura briefly holds the copy of a collected item until that copy is parented to the
    /// character, and is then reset to null.
    /// </summary>
    private GameObject popInicio, bolsa, botella, lata, chancla, leche, pañal, basura;
    private GameObject GOEstrellas, popFin, pantalla2, pues1, pues2, puesto, letrero;
    private GameObject popRetro, popP2, estrellastxtP2, popFinalP2, Menu2;
    private Button btnPopIni, btnPopFin, btnPopP2, btnPopRetroP2, sirena, cora, btnPopFinalP2;
    private Button btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnInicio;
    /// <summary>
    /// dragging stays true from a press on the character until the touch or mouse is released. fin
    /// makes sure the end popup is raised only once.
    /// </summary>
    private bool dragging, fin;
    /// <summary>
    /// While pops is true, Update ignores all input so popups can be used. m records whether the
    /// side menu is open, and AbrirMenu toggles it.
    /// </summary>
    public bool pops, m;
    private AudioSource[] audios;
    /// <summary>
    /// rand (0 or 1) chooses which litter set and which stall set is used. estrellas is the running
    /// count shown on screen 1, starting from the saved total. indice is the position 0..2 in the
    /// shuffled stall list. estrellasP2 is the count shown on screen 2. estrellasR2 holds only the
    /// stars earned in this activity.
    /// </summary>
    private int rand, estrellas, indice, estrellasP2, estrellasR2;
    /// <summary>
    /// Scroll rate of the background; each frame it moves by speed * Time.deltaTime.
    /// </summary>
    public float speed = 10f;
    /// <summary>
    /// puestos1 holds the three stalls used when rand is 0, and puestos2 those used when rand is 1;
    /// Start shuffles both.
    /// </summary>
    ArrayList puestos1 = new ArrayList();
    ArrayList puestos2 = new ArrayList();

	// Use this for initialization
	void Start () {
        // Every lookup below depends on fixed child indexes, so reordering the scene hierarchy
        // breaks these references without any error at this point.
        Reto2Obj = transform.GetChild(3).gameObject;
        Reto3Obj = transform.GetChild(4).gameObject;
        pantalla1 = Reto2Obj.transform.GetChild(0).GetChild(0).gameObject;
        fondo = pantalla1.transform.GetChild(0).gameObject;
        basuras = pantalla1.transform.GetChild(1).gameObject;
        Menu2 = Reto2Obj.transform.GetChild(0).GetChild(2).gameObject;
        btnMenu = Menu2.transform.GetChild(0).GetComponent<Button>();
        niña = basuras.transform.GetChild(0).gameObject;
        bolsa = fondo.transform.GetChild(3).gameObject;
        botella = fondo.transform.GetChild(0).gameObject;
        lata = fondo.transform.GetChild(1).gameObject;
        chancla = fondo.transform.GetChild(2).gameObject;
        leche = fondo.transform.GetChild(4).gameObject;
        pañal = fondo.transform.GetChild(5).gameObject;
        popInicio = pantalla1.transform.GetChild(3).gameObject;
        btnPopIni = popInicio.transform.GetChild(3).GetComponent<Button>();
        GOEstrellas = pantalla1.transform.GetChild(2).gameObject;
        popFin = pantalla1.transform.GetChild(4).gameObject;
        btnPopFin = popFin.transform.GetChild(3).GetComponent<Button>();
        pantalla2 = Reto2Obj.transform.GetChild(0).GetChild(1).gameObject;
        pues1 = pantalla2.transform.GetChild(2).gameObject;
        pues2 = pantalla2.transform.GetChild(3).gameObject;
        letrero = pantalla2.transform.GetChild(4).gameObject;
        popRetro = pantalla2.transform.GetChild(7).gameObject;
        popP2 = pantalla2.transform.GetChild(6).gameObject;
        btnPopP2 = pantalla2.transform.GetChild(6).GetChild(2).GetComponent<Button>();
        btnPopRetroP2 = pantalla2.transform.GetChild(7).GetChild(3).GetComponent<Button>();
        popFinalP2 = pantalla2.transform.GetChild(8).gameObject;
        btnPopFinalP2 = popFinalP2.transform.GetChild(3).GetComponent<Button>();
        sirena = pantalla2.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        cora = pantalla2.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        estrellastxtP2 = pantalla2.transform.GetChild(5).gameObject;
        btnFicha = Menu2.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu2.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu2.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        zonaFicha = Menu2.transform.GetChild(2).GetChild(4).GetComponent<Button>();
        btnInicio = Menu2.transform.GetChild(1).GetChild(3).GetComponent<Button>();
        // audios[0] plays the ambient sound on the screen change and audios[1] plays every effect,
        // so the object needs at least two AudioSource components.
        audios = GetComponents<AudioSource>();

        // Each stall group is expected to have at least three children, and each stall is named
        // "0", "1" or "2", which textosPuestos and the validators compare against.
        for (int i = 0; i < 3; i++)
        {
            puestos1.Add(pues1.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < 3; i++)
        {
            puestos2.Add(pues2.transform.GetChild(i).gameObject);
        }
        // ShuffleList empties the list it receives and returns a new one, so the result has to be
        // assigned back.
        puestos1 = ShuffleList(puestos1);
        puestos2 = ShuffleList(puestos2);
        btnPopIni.onClick.AddListener(delegate { cerrarPopInicio(); });
        btnPopFin.onClick.AddListener(delegate { cerrarPopFin(); });
        btnPopP2.onClick.AddListener(delegate { cerrarPopP2(); });
        btnPopRetroP2.onClick.AddListener(delegate { cerrarRetroP2(); });
        sirena.onClick.AddListener(delegate { validarAlarma(); });
        cora.onClick.AddListener(delegate { validarCorazon(); });
        btnPopFinalP2.onClick.AddListener(delegate { cerrarPopFinalP2(); });
        btnMenu.onClick.AddListener(delegate { AbrirMenu(); });
        // abrirExtras chooses its action by the button's GameObject name, not by which field was
        // passed.
        btnFicha.onClick.AddListener(delegate { abrirExtras(btnFicha); });
        btnGlosario.onClick.AddListener(delegate { abrirExtras(btnGlosario); });
        btnCreditos.onClick.AddListener(delegate { abrirExtras(btnCreditos); });
        zonaFicha.onClick.AddListener(delegate { cerrarExtras(); });
        btnInicio.onClick.AddListener(delegate { abrirExtras(btnInicio); });
    }

    // Update is called once per frame
    void Update()
    {
        // Popups set pops to true, which freezes dragging and pickup while they are open.
        if (pops == false)
        {
            // The far off-screen default makes the raycast miss when there is neither a touch nor
            // a mouse.
            Vector3 v3 = new Vector3(-100000.0f, -100000.0f, 0.0f);

            if (Input.touchCount > 0)
            {
                // A touch takes priority over the mouse when both are present.
                v3 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            }
            else
            if (Input.mousePresent)
            {
                v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            // A raycast with a zero direction works as a point test: it reports the 2D collider
            // under v3, if there is one.
            RaycastHit2D hit = Physics2D.Raycast(v3, Vector2.zero);
            // When nothing is under the pointer, hit.collider is null and the access throws; the
            // empty catch turns a press on empty space into a no-op.
            try
            {
                if (((Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Began)) || Input.GetMouseButtonDown(0))
                {
                    if (hit.collider.gameObject.name == "niña")
                    {
                        elem = hit.collider.gameObject;
                        dragging = true;
                    }
                }
            }
            catch (Exception)
            {

            }

            // GetMouseButton is true on every frame the button is held, so mouse drags follow the
            // pointer even without any movement.
            if (((Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Moved)) || Input.GetMouseButton(0))
            {

                if (dragging)
                {
                    // Moves the image to the given touch position
                    elem.transform.position = new Vector3(v3.x, v3.y, elem.transform.position.z);


                    // Clamps the character's local position to x in -400..600 and y in -340..65.
                    // For example, a drag to local (720, 100) ends at (600, 65).
                    if (elem.transform.localPosition.x <= -400)
                    {
                        elem.transform.localPosition = new Vector3(-400, elem.transform.localPosition.y, elem.transform.localPosition.z);
                    }
                    if (elem.transform.localPosition.x >= 600)
                    {
                        elem.transform.localPosition = new Vector3(600, elem.transform.localPosition.y, elem.transform.localPosition.z);
                    }
                    if (elem.transform.localPosition.y >= 65)
                    {
                        elem.transform.localPosition = new Vector3(elem.transform.localPosition.x, 65, elem.transform.localPosition.z);
                    }
                    if (elem.transform.localPosition.y <= -340)
                    {
                        elem.transform.localPosition = new Vector3(elem.transform.localPosition.x, -340, elem.transform.localPosition.z);
                    }
                }

            }

            // Pickup is tested on every frame while dragging, not only on frames where the pointer
            // moves.
            if (dragging)
            {
                // Set 0 uses bolsa, lata, chancla and botella. Each item's position is moved to
                // the z of the character's second child and tested against that child's collider
                // bounds. Because of the else-if chain, at most one item is collected per frame.
                if (rand == 0)
                {
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(bolsa.transform.position.x, bolsa.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && bolsa.activeInHierarchy)
                    {
                        // A copy goes to the character and the original is hidden. Once hidden,
                        // activeInHierarchy is false, so the item can't be collected again and
                        // counts as gone in the end check.
                        basura = Instantiate(bolsa);
                        bolsa.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(lata.transform.position.x, lata.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && lata.activeInHierarchy)
                    {
                        basura = Instantiate(lata);
                        lata.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(chancla.transform.position.x, chancla.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && chancla.activeInHierarchy)
                    {
                        basura = Instantiate(chancla);
                        chancla.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(botella.transform.position.x, botella.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && botella.activeInHierarchy)
                    {
                        basura = Instantiate(botella);
                        botella.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }

                    // The copy is parented under the character's first child at local (3, -57, 0)
                    // with scale 1, so all carried items share one spot. Each one adds to that
                    // child's childCount, which the end check reads. Clearing basura keeps the
                    // next frame from parenting it again.
                    if (basura != null)
                    {
                        basura.transform.SetParent(elem.gameObject.transform.GetChild(0).gameObject.transform);

                        basura.transform.localPosition = new Vector3(3, -57, 0);
                        basura.transform.localScale = new Vector3(1, 1, 1);
                        GOEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        basura = null;
                    }
                }
                else
                {
                    // Set 1 uses leche, pañal, chancla and bolsa, checked the same way as set 0.
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(leche.transform.position.x, leche.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && leche.activeInHierarchy)
                    {
                        basura = Instantiate(leche);
                        leche.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(pañal.transform.position.x, pañal.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && pañal.activeInHierarchy)
                    {
                        basura = Instantiate(pañal);
                        pañal.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(chancla.transform.position.x, chancla.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && chancla.activeInHierarchy)
                    {
                        basura = Instantiate(chancla);
                        chancla.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(bolsa.transform.position.x, bolsa.transform.position.y, elem.gameObject.transform.GetChild(1).transform.position.z)) && bolsa.activeInHierarchy)
                    {
                        basura = Instantiate(bolsa);
                        bolsa.SetActive(false);
                        estrellas++;
                        playSound("GanarEstrella", audios[1]);
                    }

                    if (basura != null)
                    {
                        basura.transform.SetParent(elem.gameObject.transform.GetChild(0).gameObject.transform);

                        basura.transform.localPosition = new Vector3(3, -57, 0);
                        basura.transform.localScale = new Vector3(1, 1, 1);
                        GOEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        basura = null;
                    }
                }

                // Edge scrolling. While the character is at local x >= 500, the background moves
                // left until its x reaches -630, where it is pinned. For example, with speed 10
                // and a 0.02 s frame, it moves 0.2 units per frame.
                if (elem.transform.localPosition.x >= 500)
                {
                    if (fondo.transform.localPosition.x <= -630)
                    {
                        fondo.transform.localPosition = new Vector3(-630, fondo.transform.localPosition.y, fondo.transform.localPosition.z);
                    }
                    else
                    {
                        fondo.transform.Translate(Vector2.left * speed * Time.deltaTime);
                    }
                }
                // Near the left edge (x <= -300), the background moves right, up to x = 630.
                if (elem.transform.localPosition.x <= -300)
                {
                    if (fondo.transform.localPosition.x >= 630)
                    {
                        fondo.transform.localPosition = new Vector3(630, fondo.transform.localPosition.y, fondo.transform.localPosition.z);
                    }
                    else
                    {
                        fondo.transform.Translate(Vector2.right * speed * Time.deltaTime);
                    }
                }
                // Near the top (y >= -35), the background moves down, as far as y = -285. Near the
                // bottom (y <= -240), it moves up, as far as y = 470. These bands lie inside the
                // drag clamp, so the player can reach them.
                if (elem.transform.localPosition.y >= -35)
                {
                    if (fondo.transform.localPosition.y <= -285)
                    {
                        fondo.transform.localPosition = new Vector3(fondo.transform.localPosition.x, -285, fondo.transform.localPosition.z);
                    }
                    else
                    {
                        fondo.transform.Translate(Vector2.down * speed * Time.deltaTime);
                    }
                }
                if (elem.transform.localPosition.y <= -240)
                {
                    if (fondo.transform.localPosition.y >= 470)
                    {
                        fondo.transform.localPosition = new Vector3(fondo.transform.localPosition.x, 470, fondo.transform.localPosition.z);
                    }
                    else
                    {
                        fondo.transform.Translate(Vector2.up * speed * Time.deltaTime);
                    }
                }
            }

            // The stage ends when all four originals of the chosen set are hidden and the carrier
            // holds exactly 4 children, which assumes the carrier starts with none. Four items
            // give estrellasR2 = 4, and setting pops freezes input behind the popup.
            if (dragging)
            {
                if (rand == 0)
                {
                    if (!bolsa.activeInHierarchy && !botella.activeInHierarchy && !lata.activeInHierarchy && !chancla.activeInHierarchy && Reto2Obj.activeInHierarchy && elem.gameObject.transform.GetChild(0).transform.childCount == 4 && !fin)
                    {
                        popFin.SetActive(true);
                        pops = true;
                        estrellasR2 = 4;
                        fin = true;
                    }
                }
                else
                {
                    if (!bolsa.activeInHierarchy && !leche.activeInHierarchy && !pañal.activeInHierarchy && !chancla.activeInHierarchy && Reto2Obj.activeInHierarchy && elem.gameObject.transform.GetChild(0).transform.childCount == 4 && !fin)
                    {
                        popFin.SetActive(true);
                        pops = true;
                        estrellasR2 = 4;
                        fin = true;
                    }
                }
            }

            // The release is handled after the pickup and end checks, so the frame on which the
            // player lets go is still checked.
            if (((Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Ended)) || Input.GetMouseButtonUp(0))
            {
                dragging = false;
            }
        }
    }

    /// <summary>
    /// Closes the intro popup and starts screen 1.
    /// </summary>
    void cerrarPopInicio()
    {
        popInicio.SetActive(false);
        // The int overload of Random.Range excludes its maximum, so rand is 0 or 1.
        rand = UnityEngine.Random.Range(0, 2);
        // The saved total seeds the on-screen count, so the stars shown continue from earlier
        // challenges.
        estrellas = PlayerPrefs.GetInt("od2_od1_estrellas");
        GOEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
        if (rand == 0)
        {
            // Set 0 enables background children 0..3 and set 1 enables children 2..5. Children 2
            // (chancla) and 3 (bolsa) belong to both sets, matching the item lists checked in
            // Update.
            for (int i = 0; i < 4; i++)
            {
                fondo.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 2; i < 6; i++)
            {
                fondo.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        pops = false;
    }

    /// <summary>
    /// Leaves screen 1 for screen 2 and plays the ambient sound on audios[0].
    /// </summary>
    void cerrarPopFin()
    {
        pops = false;
        popFin.SetActive(false);
        pantalla1.SetActive(false);
        playSound("Sound_playa3", audios[0]);
        pantalla2.SetActive(true);
    }

    /// <summary>
    /// Shows the first stall from the list chosen by rand (indice is 0 here) along with its sign
    /// text.
    /// </summary>
    void cerrarPopP2()
    {
        if (rand == 0)
        {
            puesto = (GameObject)puestos1[indice];
        }
        else
        {
            puesto = (GameObject)puestos2[indice];
        }
        puesto.SetActive(true);
        letrero.SetActive(true);
        textosPuestos();
        // pops stays true for all of screen 2, so Update's drag and pickup code doesn't run there.
        pops = true;
        estrellastxtP2.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
        // The screen-2 count starts from the screen-1 total and adds one for each correct answer.
        estrellasP2 = estrellas;
        popP2.SetActive(false);
    }

    /// <summary>
    /// Sets the sign text from the stall's name and rand. A stall with any other name leaves the
    /// previous text in place.
    /// </summary>
    void textosPuestos()
    {
        if (rand == 0)
        {
            if (puesto.name == "0")
            {
                letrero.transform.GetChild(0).GetComponent<Text>().text = "Venta de collares de coral";
            }
            else if (puesto.name == "1")
            {
                letrero.transform.GetChild(0).GetComponent<Text>().text = "Renta de barco sin motor";
            }
            else if (puesto.name == "2")
            {
                letrero.transform.GetChild(0).GetComponent<Text>().text = "Asociación para limpiar la playa, ¡apúntate!";
            }
        }
        else
        {
            if (puesto.name == "0")
            {
                letrero.transform.GetChild(0).GetComponent<Text>().text = "Venta de bloqueadores biodegradables";
            }
            else if (puesto.name == "1")
            {
                letrero.transform.GetChild(0).GetComponent<Text>().text = "Bonitos accesorios hechos de conchas marinas";
            }
            else if (puesto.name == "2")
            {
                letrero.transform.GetChild(0).GetComponent<Text>().text = "¡Esta noche gran fogata en la playa!";
            }
        }
    }

    /// <summary>
    /// The heart is the right answer for stalls "1" and "2" in set 0 and for stall "0" in set 1. A
    /// right answer raises both the shown count and estrellasR2 and plays "Corazon"; a wrong one
    /// plays the error sound. In every case the feedback text explains the choice.
    /// </summary>
    void validarCorazon()
    {
        popRetro.SetActive(true);
        if (rand == 0)
        {
            if (puesto.name == "0")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Los corales sirven de protección a muchas especies. Comprar collares de coral no ayuda a proteger el ecosistema marino.";
                playSound("Sound_error", audios[1]);
            }
            else if (puesto.name == "1")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien! El barco sin motor, no hace ruido, no va a una gran velocidad y no usa gasolina, no es un peligro para el ecosistema y su biodiversidad.";
                estrellasP2++;
                estrellasR2++;
                playSound("Corazon", audios[1]);
            }
            else if (puesto.name == "2")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien! Es una forma de ayudar el ecosistema, aunque lo mejor sería que nadie tirara basura.";
                estrellasP2++;
                estrellasR2++;
                playSound("Corazon", audios[1]);
            }
        }
        else
        {
            if (puesto.name == "0")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien! Estos bloqueadores no contaminan el mar.";
                estrellasP2++;
                estrellasR2++;
                playSound("Corazon", audios[1]);
            }
            else if (puesto.name == "1")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Las conchas marinas contribuyen a hacer playa, llevarse conchas o comprar accesorios a base de conchas pone en peligro el ecosistema marino.";
                playSound("Sound_error", audios[1]);
            }
            else if (puesto.name == "2")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "La luz de las fogatas desorienta a los animales y el fuego quema muchos microorganismos útiles. No ayuda a proteger el ecosistema marino.";
                playSound("Sound_error", audios[1]);
            }
        }
    }

    /// <summary>
    /// The alarm is the exact complement of the heart: it scores for stall "0" in set 0 and for
    /// stalls "1" and "2" in set 1. Each stall therefore has exactly one scoring button.
    /// </summary>
    void validarAlarma()
    {
        popRetro.SetActive(true);
        if (rand == 0)
        {
            if (puesto.name == "0")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Los corales sirven de habitat a muchas especies, hay que protegerlos, qué bueno que diste la alarma.";
                estrellasP2++;
                estrellasR2++;
                playSound("alarma", audios[1]);
            }
            else if (puesto.name == "1")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "El barco sin motor, no hace ruido, no va a una gran velocidad y no usa gasolina, no es un peligro para el ecosistema y su biodiversidad. No hacía falta dar la alarma.";
                playSound("Sound_error", audios[1]);
            }
            else if (puesto.name == "2")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Limpiar la playa ayuda a proteger el ecosistema, aunque lo mejor sería que nadie tirara basura. No hacía falta dar la alarma.";
                playSound("Sound_error", audios[1]);
            }
        }
        else
        {
            if (puesto.name == "0")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Estos bloqueadores no contaminan el mar, no hacía falta dar la alarma.";
                playSound("Sound_error", audios[1]);
            }
            else if (puesto.name == "1")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Las conchas marinas contribuyen a hacer playa, llevarse conchas o comprar accesorios a base de conchas pone en peligro el ecosistema marino. ¡Qué bueno que diste la alarma!";
                estrellasP2++;
                estrellasR2++;
                playSound("alarma", audios[1]);
            }
            else if (puesto.name == "2")
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "La luz de las fogatas desorienta a los animales y el fuego quema muchos microorganismos útiles. ¡Qué bueno que diste la alarma!";
                estrellasP2++;
                estrellasR2++;
                playSound("alarma", audios[1]);
            }
        }
    }

    /// <summary>
    /// Hides the judged stall and updates the count. indice then steps 0 to 1 to 2, and after the
    /// third stall the final popup appears and the method returns before any stall is picked.
    /// </summary>
    void cerrarRetroP2()
    {
        puesto.SetActive(false);
        popRetro.SetActive(false);
        estrellastxtP2.transform.GetChild(1).GetComponent<Text>().text = estrellasP2.ToString();
        if (indice < 2)
        {
            indice++;
        }
        else
        {
            popFinalP2.SetActive(true);
            playSound("TerminarReto", audios[1]);
            return;
        }
        // The next stall comes from the same list chosen by rand, and its sign is set before the
        // stall is shown.
        if (rand == 0)
        {
            puesto = (GameObject)puestos1[indice];
        }
        else
        {
            puesto = (GameObject)puestos2[indice];
        }
        textosPuestos();
        puesto.SetActive(true);
    }

    /// <summary>
    /// Adds this activity's stars to the saved total and switches to the next challenge object. For
    /// example, a saved 5 plus 4 litter and 2 correct stalls becomes 11. The screen-1 count
    /// included the saved base, but estrellasR2 doesn't, so nothing is counted twice.
    /// </summary>
    void cerrarPopFinalP2()
    {
        Reto2Obj.SetActive(false);
        estrellasR2 += PlayerPrefs.GetInt("od2_od1_estrellas");
        PlayerPrefs.SetInt("od2_od1_estrellas", estrellasR2);
        Reto3Obj.SetActive(true);
    }

    /// <summary>
    /// Moves a random element from the input to the result until the input is empty. Each element
    /// appears once in the result, and the caller's list ends up empty.
    /// </summary>
    ArrayList ShuffleList(ArrayList inputList)//metodo que desordena una llista 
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
    /// Plays the open or close animation on the menu panel and flips m, so each press reverses the
    /// previous one.
    /// </summary>
    void AbrirMenu()
    {
        if (m == false)
        {
            Menu2.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m = true;
        }
        else
        {
            Menu2.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m = false;
        }
    }

    /// <summary>
    /// Buttons named "1", "2" and "3" open the extras panel and its child 1, 2 or 3.
    /// </summary>
    void abrirExtras(Button bot)
    {
        if (bot.name == "1")
        {
            Menu2.transform.GetChild(2).gameObject.SetActive(true);
            Menu2.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
        }
        else if (bot.name == "2")
        {
            Menu2.transform.GetChild(2).gameObject.SetActive(true);
            Menu2.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
        }
        else if (bot.name == "3")
        {
            Menu2.transform.GetChild(2).gameObject.SetActive(true);
            Menu2.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
        }
        else if (bot.name == "4")
        {
            // The button named "4" activates the object held in Clon by the Oda2_1_Reto1 component
            // on this same GameObject, then destroys this GameObject along with all its
            // components.
            GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Hides the panel and all three subpanels, whichever one was open.
    /// </summary>
    void cerrarExtras()
    {
        Menu2.transform.GetChild(2).gameObject.SetActive(false);
        Menu2.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu2.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu2.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Each call starts its own coroutine, so sounds load without blocking the frame.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    { StartCoroutine(pSound(soundName, audioSource)); }

    /// <summary>
    /// Loads an .ogg named after soundName, with spaces replaced by underscores, from
    /// streamingAssetsPath in the macOS editor and from persistentDataPath everywhere else. Then it
    /// plays the sound on the given source.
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
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Waits until the file request finishes before reading the clip.
        yield return audio;
        // The clip is loaded as a 3D streamed Ogg Vorbis clip. Calling Play on a source that is
        // already playing restarts it, so a new effect on audios[1] cuts off the one before.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
