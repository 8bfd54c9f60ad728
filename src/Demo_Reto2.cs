/*
 * Runs a two-phase beach mini-game on a scene hierarchy found by child index. In phase one the
 * player drags the girl over a scrolling background to pick up four pieces of litter, earning a
 * star for each. In phase two three stalls are shown one at a time, and the player answers each
 * with the heart or the alarm button. One random value `rand`, drawn when the intro popup closes,
 * picks both the litter set and the stall list, so every later check must read it. The `pops` flag
 * pauses all drag input in `Update` while popups or phase two are active. The star total is read
 * from and written back to PlayerPrefs under "demo_estrellas".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Demo_Reto2: MonoBehaviour
{

    /// <summary>
    /// All of these are found in `Start` by fixed child positions, so reordering children in the
    /// scene hierarchy silently rebinds them to other objects.
    /// </summary>
    private GameObject Reto2Obj, Reto4Obj, elem, pantalla1, basuras, niña, fondo, popInicio, bolsa, botella, lata, chancla,leche,pañal, basura, GOEstrellas, popFin, pantalla2, pues1, pues2, puesto, letrero, popRetro, popP2, estrellastxtP2, popFinalP2, Menu2;
    private Button btnPopIni, btnPopFin, btnPopP2, btnPopRetroP2, sirena, cora, btnPopFinalP2, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha,btnInicio;
    /// <summary>
    /// `dragging` lasts from a press on the girl until release. `fin` makes the phase-one end popup
    /// open at most once.
    /// </summary>
    private bool dragging = false, fin= false;
    /// <summary>
    /// While `pops` is true, `Update` ignores all input; `m` records whether the side menu is
    /// currently open so `AbrirMenu` can toggle it.
    /// </summary>
    public bool pops = false, m=false;
    /// <summary>
    /// Stall lists for each variant, filled with three children in `Start` and then shuffled;
    /// `indice` walks them from 0 to 2.
    /// </summary>
    private ArrayList puestos1 = new ArrayList();
    private ArrayList puestos2 = new ArrayList();
    /// <summary>
    /// Background scroll rate, multiplied by `Time.deltaTime` so the scroll per second does not
    /// depend on frame rate.
    /// </summary>
    public float speed = 10.0f;
    /// <summary>
    /// Index 0 plays the ambient beach sound and index 1 plays effects. Loading a new effect onto
    /// index 1 replaces its current clip.
    /// </summary>
    private AudioSource[] audios;
    /// <summary>
    /// `estrellas` is the shown phase-one total, starting from the stored value. `estrellasP2` is
    /// the phase-two display counter. `estrellasR2` is the amount this challenge adds to the stored
    /// total.
    /// </summary>
    private int rand, estrellas, indice, estrellasP2, estrellasR2;

    // Use this for initialization
    void Start()
    {
        //aqui empieza el reto2
        Reto2Obj = transform.GetChild(3).gameObject;
        // Only children 3 and 5 of this object are used. The next challenge object is kept so it
        // can be switched on when this one ends.
        Reto4Obj = transform.GetChild(5).gameObject;
        //tomo los objetos necesarios del reto 2
        pantalla1 = Reto2Obj.transform.GetChild(0).GetChild(0).gameObject;
        // `fondo` is the scrolling background. Its children 0 to 5 are the litter items, and both
        // variants in `cerrarPopInicio` and `Update` depend on that order.
        fondo = pantalla1.transform.GetChild(0).gameObject;
        basuras = pantalla1.transform.GetChild(1).gameObject;
        Menu2 = Reto2Obj.transform.GetChild(0).GetChild(2).gameObject;
        btnMenu = Menu2.transform.GetChild(0).GetComponent<Button>();
        // The girl is child 0 of `basuras`. Her own child 1 has the pickup collider, and her child
        // 0 collects the litter copies.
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
        // The popup close buttons sit at different child indices in each popup (2 for `popP2`, 3
        // for the others).
        btnPopP2 = pantalla2.transform.GetChild(6).GetChild(2).GetComponent<Button>();
        btnPopRetroP2 = pantalla2.transform.GetChild(7).GetChild(3).GetComponent<Button>();
        popFinalP2 = pantalla2.transform.GetChild(8).gameObject;
        btnPopFinalP2 = popFinalP2.transform.GetChild(3).GetComponent<Button>();
        // The stall answer buttons: child 1 of the button group is the alarm and child 0 is the
        // heart.
        sirena = pantalla2.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        cora = pantalla2.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        estrellastxtP2 = pantalla2.transform.GetChild(5).gameObject;
        btnFicha = Menu2.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu2.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu2.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        zonaFicha = Menu2.transform.GetChild(2).GetChild(4).GetComponent<Button>();
        btnInicio = Menu2.transform.GetChild(1).GetChild(3).GetComponent<Button>();
        // Returns every AudioSource on this object in component order. At least two are needed
        // because `audios[1]` is indexed directly.
        audios = GetComponents<AudioSource>();

        //creo dos listas con los puestos de cada versión y hago shuffle
        for (int i = 0; i < 3; i++)
        {
            // Assumes `pues1` and `pues2` each have at least three children, whose names "0", "1"
            // and "2" are later matched in `textosPuestos` and the validation methods.
            puestos1.Add(pues1.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < 3; i++)
        {
            puestos2.Add(pues2.transform.GetChild(i).gameObject);
        }
        // Shuffling happens once per run, so the stall order is fixed before `rand` picks which of
        // the two lists is used.
        puestos1 = ShuffleList(puestos1);
        puestos2 = ShuffleList(puestos2);

        //acciones de los botones del reto 2
        btnPopIni.onClick.AddListener(() => {
            cerrarPopInicio();
        });
        btnPopFin.onClick.AddListener(() => {
            cerrarPopFin();
        });
        btnPopP2.onClick.AddListener(() => {
            cerrarPopP2();
        });
        btnPopRetroP2.onClick.AddListener(() => {
            cerrarRetroP2();
        });
        sirena.onClick.AddListener(() => {
            validarAlarma();
        });
        cora.onClick.AddListener(() => {
            validarCorazon();
        });
        btnPopFinalP2.onClick.AddListener(() => {
            cerrarPopFinalP2();
        });
        btnMenu.onClick.AddListener(() => {
            AbrirMenu();
        });
        btnFicha.onClick.AddListener(() => {
            // The extras buttons all go through `abrirExtras`, which picks the panel by the
            // button's GameObject name rather than by which button variable was clicked.
            abrirExtras(btnFicha);
        });
        btnGlosario.onClick.AddListener(() => {
            abrirExtras(btnGlosario);
        });
        btnCreditos.onClick.AddListener(() => {
            abrirExtras(btnCreditos);
        });
        zonaFicha.onClick.AddListener(() => {
            cerrarExtras();
        });
        btnInicio.onClick.AddListener(() => {
            abrirExtras(btnInicio);
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Everything below, including drag, pickup, scrolling and the end check, runs only while
        // no popup has set `pops`.
        if (!pops)
        {
            // Default point far outside the play area, so when there is neither touch nor mouse
            // the raycast has no collider to hit.
            Vector3 ray = new Vector3(-100000, -100000, 0);
            if (Input.touchCount > 0)
            {
                ray = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            }
            else if (Input.mousePresent)
            {
                ray = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            // A zero-direction 2D raycast acts as a point test: it returns whichever collider
            // contains the pointer position.
            RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero);

            // `&&` binds tighter than `||`, so this reads as "a touch just began, or the left
            // mouse button was pressed this frame".
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
            {
                // When the pointer is over nothing, `hit.collider` is null and reading it throws.
                // The empty catch turns that case into "no drag started".
                try
                {
                    if (hit.collider.gameObject.name == "niña")
                    {
                        elem = hit.collider.gameObject;
                        dragging = true;

                    }
                }
                catch (System.Exception )
                {
                    
                }
            }


            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0))
            {
                if (dragging)
                {
                    // Follows the pointer in X and Y while keeping the girl's own Z, so her draw
                    // depth does not change.
                    elem.transform.position = new Vector3(ray.x, ray.y, elem.transform.position.z);

                    //restringir mov elemento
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
            if (dragging)
            {
                // Variant 0 holds bag, can, sandal and bottle. Variant 1 holds milk carton,
                // diaper, sandal and bag. These match the background children switched on in
                // `cerrarPopInicio`.
                if (rand == 0)
                {
                    //hago una validacion para ver cual fondo esta activo para hacer una u otra validacion
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(bolsa.transform.position.x, bolsa.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && bolsa.activeInHierarchy)
                    {
                        // The pickup is a copy of the item. The original is only hidden, which is
                        // what the end check and the `activeInHierarchy` tests rely on.
                        basura = Instantiate(bolsa);
                        bolsa.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(lata.transform.position.x, lata.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && lata.activeInHierarchy)
                    {
                        basura = Instantiate(lata);
                        lata.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);

                    }
                    else if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(chancla.transform.position.x, chancla.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && chancla.activeInHierarchy)
                    {
                        basura = Instantiate(chancla);
                        chancla.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);

                    }
                    else if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(botella.transform.position.x, botella.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && botella.activeInHierarchy)
                    {
                        basura = Instantiate(botella);
                        botella.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);

                    }
                    // Shared step for whichever item was picked up this frame. It attaches the
                    // copy to the girl's holder (child 0) at a fixed offset, refreshes the star
                    // text and clears `basura` so the next frame starts empty.
                    if (basura != null)
                    { 
                        
                        // Reparenting keeps the world scale, so local scale is reset to 1 right
                        // after so the copy keeps its original size inside the holder.
                        basura.transform.SetParent(elem.gameObject.transform.GetChild(0).gameObject.gameObject.transform);
                        basura.transform.localPosition = new Vector3(3f, -57f, 0f);
                        basura.transform.localScale = new Vector3(1f, 1f, 1f);
                        GOEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        basura = null;
                    }


                }
                else if (rand == 1)
                {
                    //hago una validacion para ver cual fondo esta activo para hacer una u otra validacion
                    if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(leche.transform.position.x, leche.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && leche.activeInHierarchy)
                    {
                        basura = Instantiate(leche);
                        leche.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);
                    }
                    else if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(pañal.transform.position.x, pañal.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && pañal.activeInHierarchy)
                    {
                        basura = Instantiate(pañal);
                        pañal.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);

                    }
                    else if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(chancla.transform.position.x, chancla.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && chancla.activeInHierarchy)
                    {
                        basura = Instantiate(chancla);
                        chancla.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);

                    }
                    else if (elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().bounds.Contains(new Vector3(bolsa.transform.position.x, bolsa.transform.position.y, elem.gameObject.transform.GetChild(1).GetComponent<Collider2D>().transform.position.z)) && bolsa.activeInHierarchy)
                    {
                        basura = Instantiate(bolsa);
                        bolsa.SetActive(false);
                        estrellas = estrellas + 1;
                        playSound("GanarEstrella", audios[1]);

                    }
                    if (basura != null)
                    {

                        basura.transform.SetParent(elem.gameObject.transform.GetChild(0).gameObject.gameObject.transform);
                        basura.transform.localPosition = new Vector3(3f, -57f, 0f);
                        basura.transform.localScale = new Vector3(1f, 1f, 1f);
                        GOEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        basura = null;
                    }
                }


                //mover el mar
                if (elem.transform.localPosition.x >= 500)
                {
                    if (fondo.transform.localPosition.x <= -630)
                    {
                        fondo.transform.localPosition = new Vector3(-630, fondo.transform.localPosition.y, fondo.transform.localPosition.z);
                    }
                    else {
                        fondo.transform.Translate(Vector2.left * speed * Time.deltaTime);
                    }
                    
                }
                // The left, top and bottom edges work the same way. The girl at x <= -300 moves
                // the sea right up to 630, y >= -35 moves it down to -285, and y <= -240 moves it
                // up to 470.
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
            //validar finalizar reto
            if (dragging)
            {
                // The challenge ends when all four items of the active variant are hidden and the
                // holder has exactly four children, one copy per pickup. `fin` stops the popup
                // from reopening on later frames.
                if (rand == 0)
                {
                    if (!bolsa.activeInHierarchy && !botella.activeInHierarchy && !lata.activeInHierarchy && !chancla.activeInHierarchy && Reto2Obj.activeInHierarchy && elem.gameObject.transform.GetChild(0).transform.childCount == 4 && !fin)
                    {

                        popFin.SetActive(true);
                        pops = true;
                        // Sets the challenge's base reward to 4 stars, one per item. Right answers
                        // in phase two add to it.
                        estrellasR2 = 4;
                        fin = true;

                    }
                }
                else if (rand == 1)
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




            // Releasing the touch or mouse button ends the drag. Pickups and the end check above
            // only run while dragging.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
            {
                dragging = false;
            }

        }


    }

    /// <summary>
    /// Closing the intro starts phase one: it draws the variant, loads the stored stars and reveals
    /// that variant's four items.
    /// </summary>
    private void cerrarPopInicio()
    {
        //se ocultan los botones y el pop
        //generar ramdon de 0 a 1
        popInicio.SetActive(false);
        // The integer overload excludes the upper bound, so `rand` is 0 or 1.
        rand = Random.Range(0, 2);
        //recibir las estrellas del reto 1
        estrellas = PlayerPrefs.GetInt("demo_estrellas");
        GOEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
        //dependiendo del numero, se muestran unos fondos y los puestos
        if (rand == 0)
        {
            // Variant 0 reveals children 0 to 3 and variant 1 reveals 2 to 5. Children 2 and 3
            // (sandal and bag) are shared by both.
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
    /// Moves from phase one to phase two. `pops` is cleared here, but `cerrarPopP2` sets it again,
    /// so dragging stays off in phase two.
    /// </summary>
    private void cerrarPopFin()
    {
        //ocultar los botones y popup
        pops = false;
        popFin.SetActive(false);
        pantalla1.SetActive(false);
        playSound("Sound_playa3", audios[0]);
        pantalla2.SetActive(true);
    }
    /// <summary>
    /// Shows the first stall from the shuffled list that matches `rand`. `indice` is still 0 here.
    /// </summary>
    private void cerrarPopP2()
    {
        //ocultar popup, mostrar puestos y letreros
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
        // Keeps `Update` from handling drag input while the stall questions are on screen.
        pops = true;
        estrellastxtP2.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
        // The phase-two counter starts from the phase-one total, so the shown number keeps going
        // up instead of restarting.
        estrellasP2 = estrellas;
        popP2.SetActive(false);
    }
    /// <summary>
    /// Sets the sign text from the active stall's GameObject name and the variant. The same
    /// name-to-meaning mapping must match the ones in `validarCorazon` and `validarAlarma`.
    /// </summary>
    private void textosPuestos()
    {
        //asignar los textos de los letreros dependiendo del puesto activo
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
    /// The heart button approves the current stall. It counts as correct for the boat and beach
    /// cleanup in variant 0, and for the biodegradable sunscreen in variant 1. A correct answer
    /// adds one to both the shown counter and the saved reward.
    /// </summary>
    private void validarCorazon()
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
    /// The alarm button is the other answer. It is correct for coral necklaces in variant 0, and
    /// for shell jewelry and the bonfire in variant 1. So each stall has exactly one rewarding
    /// button across the two methods.
    /// </summary>
    private void validarAlarma()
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
    /// Advances to the next stall after feedback. For example, with `indice` at 1 it becomes 2 and
    /// the third stall appears. With `indice` already at 2, the final popup opens instead and the
    /// method returns before touching the list.
    /// </summary>
    private void cerrarRetroP2()
    {
        //continua con otro puesto, el pop de la validacion se cierra y se muestra el otro puesto, si ya no hay puestos, se termina el juego
        puesto.SetActive(false);
        popRetro.SetActive(false);
        estrellastxtP2.transform.GetChild(1).GetComponent<Text>().text = estrellasP2.ToString();
        // Bounds `indice` to 0 to 2, matching the three stalls put in each list in `Start`.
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
    /// Ends the challenge by adding `estrellasR2` to the stored total and switching to the next
    /// challenge. For example, a stored 5 with all three stalls right saves 5 + 4 + 3 = 12.
    /// </summary>
    private void cerrarPopFinalP2()
    {
        //esconde el reto 2 y muestra el reto 4
        Reto2Obj.SetActive(false);
        estrellasR2 = estrellasR2 + PlayerPrefs.GetInt("demo_estrellas");
        PlayerPrefs.SetInt("demo_estrellas", estrellasR2);
        Reto4Obj.SetActive(true);
    }
    //funcion para revolver la lista de events (puestos)
    private ArrayList ShuffleList(ArrayList inputList)
    {
        ArrayList randomList = new ArrayList();

        int randomIndex = 0;
        while (inputList.Count > 0)
        {
            randomIndex = Random.Range(0, inputList.Count); //seleciono un indice al azar
            randomList.Add(inputList[randomIndex]); //añado el objeto seleccionado al azar al nuevo Array
            inputList.RemoveAt(randomIndex); //retiro el objeto con el indice seleccionado
        }

        return randomList; //retorno la nueva lista rebuelta
    }



    /// <summary>
    /// Toggles the side menu by playing the open or close animator state. `m` must stay in step
    /// with the menu's real state for the next click to pick the right animation.
    /// </summary>
    void AbrirMenu()
    {
        if (!m)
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
    /// Chooses by button name: "1" to "3" open the overlay panel with sub-panel 1, 2 or 3. "4"
    /// turns on the `Clon` object of `Demo_Reto1` on this same GameObject and then destroys this
    /// GameObject.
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
            GetComponent<Demo_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Hides the overlay and all three sub-panels, so the next `abrirExtras` call shows only the
    /// one it switches on.
    /// </summary>
    void cerrarExtras()
    {
        Menu2.transform.GetChild(2).gameObject.SetActive(false);
        Menu2.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu2.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu2.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the load-and-play as a coroutine so that reading the file does not block the frame.
    /// </summary>
    private void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    /// <summary>
    /// Loads `&lt;name&gt;.ogg` from disk and plays it on the given source. For example, "Sound
    /// playa3" would become "Sound_playa3.ogg" once spaces are turned into underscores.
    /// </summary>
    private IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;
        // The folder is StreamingAssets in the macOS editor and persistentDataPath everywhere
        // else, so the sound files must be present in whichever folder applies.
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
        // Yielding the request waits until the file has finished loading before the clip is read.
        yield return audio;
        // Decodes as Ogg Vorbis, with the 3D flag set and streaming on. The new clip replaces
        // whatever the source held, which cuts off any earlier sound on it.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();

    }
}
