/*
 * Runs a two-screen activity about separating mixtures. On the first screen the player drags a
 * tool (colador, escurridor, decantador) onto objetoBase to match the mixture on show, one item at
 * a time. On the second screen the player drags a leash to pull a dog through a maze to the
 * croquetas, then picks a separation method from three buttons. Start finds the scene objects and
 * wires the buttons. Update handles pointer input each frame and also types out speech-balloon
 * text set up by animateString. rand, chosen in cerrarPopInicial, decides the item order, the
 * feedback texts and the maze layout on both screens, while estrellas is read from PlayerPrefs in
 * globo1 and written back in cerrarPopFinal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Oda2_4Reto2 : MonoBehaviour
{
    GameObject Reto2Obj;
    GameObject Reto3Obj;
    GameObject pantalla1;
    GameObject pantalla2;
    GameObject niña;
    GameObject señora;
    GameObject popInicial;
    GameObject popRetros;
    GameObject elem;
    GameObject objetoBase;
    GameObject globoNiña;
    GameObject globoMadre;
    GameObject te;
    GameObject aguaAceite;
    GameObject aguaArroz;
    GameObject aguaAvena;
    GameObject pasta;
    GameObject vino;
    GameObject objEstrellas;
    GameObject croquetas;
    GameObject popCroquetas1;
    GameObject popIni2;
    GameObject objEstrellas2;
    GameObject popTamizar;
    GameObject popFinal;
    GameObject Menu;
    /// <summary>
    /// dragging is true while an item is held; b marks that globo1 has been scheduled;
    /// animationStarted turns on the typewriter step at the end of Update; croq keeps the maze star
    /// award from repeating; m tracks whether the menu is open.
    /// </summary>
    private bool
        dragging,
        b, 
        animationStarted = false,
        croq,
        m;

    /// <summary>
    /// Multiplier from the pointer-to-dog offset to the dog's Rigidbody2D velocity.
    /// </summary>
    float speed = 7f;
    /// <summary>
    /// estrellas is the running star total; rand (0 or 1) picks the sequence; indicador counts
    /// finished items on screen 1 (0 to 4); contLab counts magnifier presses in the maze.
    /// </summary>
    int estrellas, rand, indicador, contLab, intentos; //intentos cuando se ponga una imagen errada
    /// <summary>
    /// Local position of the grabbed object, so it can be put back after a drop.
    /// </summary>
    Vector3 posIni;
    /// <summary>
    /// timeAnimation is the seconds left in the typewriter effect and timeTotal its full length;
    /// together they give the share of text to show.
    /// </summary>
    float timeAnimation, timeTotal;
    /// <summary>
    /// Full balloon string being typed out into label.
    /// </summary>
    string text;

    Button btnCerrarPopinicial,
        btnCerrarRetros,
        btnPopIni2,
        lupa,
        btnEvaporar,
        btnTamizar,
        btnDecantar,
        btnAceptarTam,
        btnPopFinal,
            btnMenu,
            btnFicha,
            btnGlosario,
            btnCreditos,
            zonaFicha,//zona donde se pulsa para cerrar
            btnInicio,
    //btns globos
            btnGlobo1,
    btnGlobo1P2,
    btnGlobo2P2;

    /// <summary>
    /// Balloon Text that Update writes into; each accionGlobo method sets it before calling
    /// animateString.
    /// </summary>
    Text label;
    /// <summary>
    /// Index 0 plays the background track (Birds_and_bees) and index 1 plays the effects, so the
    /// GameObject needs at least two AudioSource components.
    /// </summary>
    AudioSource[] audios;

    // Use this for initialization
    void Start()
    {
        // Find and GetChild look up by name and by child index, so the scene hierarchy must keep
        // these names and this order or the lookups return null.
        Reto2Obj = transform.Find("Reto2").gameObject; //guardamos obj padre del reto2
        Reto3Obj = transform.Find("Reto3").gameObject; //guardamos obj padre del reto3
        // pantalla1 and pantalla2 are the first two children of Reto2's first child; Menu is the
        // third.
        pantalla1 = Reto2Obj.transform.GetChild(0).GetChild(0).gameObject;//guardamos objeto de segunda escena / pantalla1
        pantalla2 = Reto2Obj.transform.GetChild(0).GetChild(1).gameObject;//guardamos objeto de segunda escena / pantalla2
        niña = pantalla1.transform.Find("niña").gameObject;//guardamos objeto niña (personaje pantalla1)
        señora = pantalla1.transform.Find("señora").gameObject;//guardamos objeto señora (personaje pantalla1)
        popInicial = pantalla1.transform.Find("popUpInicial").gameObject;//guardamos objeto popUpInicial de pantalla1
        popRetros = pantalla1.transform.Find("popUpRetros1").gameObject;//guardamos objeto popUpRetros1 de pantalla1
        objetoBase = pantalla1.transform.Find("objetoBase").gameObject;//guardamos objeto objetoBase de pantalla1
        te = pantalla1.transform.Find("te").gameObject;//guardamos objeto te de pantalla1
        aguaAceite = pantalla1.transform.Find("aguaAceite").gameObject;//guardamos objeto aguaAceite de pantalla1
        aguaArroz = pantalla1.transform.Find("aguaArroz").gameObject;//guardamos objeto aguaArroz de pantalla1
        aguaAvena = pantalla1.transform.Find("aguaAvena").gameObject;//guardamos objeto aguaAvena de pantalla1
        pasta = pantalla1.transform.Find("pasta").gameObject;//guardamos objeto pasta de pantalla1
        vino = pantalla1.transform.Find("vino").gameObject;//guardamos objeto vino de pantalla1
        globoMadre = pantalla1.transform.Find("pop1").gameObject;//guardamos objeto popMadre de pantalla1
        // Each popup keeps its close or accept button at child index 2; popTamizar keeps it at
        // index 3.
        btnCerrarPopinicial = popInicial.transform.GetChild(2).GetComponent<Button>();//guardamos objeto botón btnCerrarPopinicial de pantalla1
        btnCerrarRetros = popRetros.transform.GetChild(2).GetComponent<Button>();//guardamos objeto botón btnCerrarRetros de pantalla1
        objEstrellas = pantalla1.transform.Find("estrellas").gameObject;//guardamos objeto estrellas de pantalla1
        objEstrellas2 = pantalla2.transform.Find("estrellas").gameObject;//guardamos objeto estrellas2 de pantalla2
        croquetas = pantalla2.transform.Find("croquetas").gameObject;//guardamos objeto croquetas de pantalla2
        popCroquetas1 = pantalla2.transform.Find("popUpRetros1").gameObject;//guardamos objeto popupRetros1 de pantalla2
        popIni2 = pantalla2.transform.Find("popUpInicial").gameObject;//guardamos objeto popUpInicial2 de pantalla2
        popTamizar = pantalla2.transform.Find("popUpTamizar").gameObject;//guardamos objeto popUpTamizar de pantalla2
        popFinal = pantalla2.transform.Find("popUpFinal").gameObject;//guardamos objeto popUpFinal de pantalla2

        btnPopFinal = popFinal.transform.GetChild(2).GetComponent<Button>();//guardamos objeto botón btnPopFinal de pantalla2
        btnPopIni2 = popIni2.transform.GetChild(2).GetComponent<Button>();//guardamos objeto botón btnPopIni2 de pantalla2
        lupa = pantalla2.transform.Find("lupa").GetComponent<Button>();//guardamos objeto botón lupa de pantalla2
        btnEvaporar = popCroquetas1.transform.Find("btnEvaporar").GetComponent<Button>();//guardamos objeto botón btnEvaporar de pantalla2
        btnTamizar = popCroquetas1.transform.Find("btnTamizar").GetComponent<Button>();//guardamos objeto botón btnTamizar de pantalla2
        btnDecantar = popCroquetas1.transform.Find("btnDecantar").GetComponent<Button>();//guardamos objeto botón btnDecantar de pantalla2
        btnAceptarTam = popTamizar.transform.GetChild(3).GetComponent<Button>();//guardamos objeto botón btnAceptarTam de pantalla2

        Menu = Reto2Obj.transform.GetChild(0).GetChild(2).gameObject;//guardamos objeto menu
        btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();
        btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        btnInicio = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();
        // Child 2 of Menu is the extras panel; its children 1 to 3 are the three sub-panels and
        // child 4 is the area that closes them.
        zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();//ojo, le cogemos el boton

        // Array order follows the component order on the GameObject, which sets which source is
        // index 0 and which is index 1.
        audios = GetComponents<AudioSource>();

        // listeners de botones
        lupa.onClick.AddListener(() => { lupaLaberinto(); });
        // The three method buttons pass themselves in so abrirPopTamizar can tell the right answer
        // by the button's name.
        btnPopIni2.onClick.AddListener(() => { cerrarPopIni2(); });
        btnCerrarPopinicial.onClick.AddListener(() => { cerrarPopInicial(); });
        btnCerrarRetros.onClick.AddListener(() => { cerrarRetros(); });
        btnEvaporar.onClick.AddListener(() => { abrirPopTamizar(btnEvaporar); });
        btnTamizar.onClick.AddListener(() => { abrirPopTamizar(btnTamizar); });
        btnDecantar.onClick.AddListener(() => { abrirPopTamizar(btnDecantar); });
        btnAceptarTam.onClick.AddListener(() => { cerrarPopTamizar(); });
        btnPopFinal.onClick.AddListener(() => { cerrarPopFinal(); });
        btnMenu.onClick.AddListener(() => { AbrirMenu(); });
        // abrirExtras compares the GameObject names "1" to "4", so the menu buttons must carry
        // those names in the scene.
        btnFicha.onClick.AddListener(() => { abrirExtras(btnFicha); });
        btnGlosario.onClick.AddListener(() => { abrirExtras(btnGlosario); });
        btnCreditos.onClick.AddListener(() => { abrirExtras(btnCreditos); });
        zonaFicha.onClick.AddListener(() => { cerrarExtras(); });//ojo, le cogemos el boton
        btnInicio.onClick.AddListener(() => { abrirExtras(btnInicio); });

        //listener del globo de cada escena
        btnGlobo1 = pantalla1.transform.Find("pop1").GetComponent<Button>();
        // pop1 on pantalla1 is the same object as globoMadre; clicking the balloon starts or skips
        // its typed text.
        btnGlobo1.onClick.AddListener(() => { accionGlobo1(); });

        btnGlobo1P2 = pantalla2.transform.Find("pop1").GetComponent<Button>();
        btnGlobo1P2.onClick.AddListener(() => { accionGlobo1P2(); });

        btnGlobo2P2 = pantalla2.transform.Find("pop3").GetComponent<Button>();
        btnGlobo2P2.onClick.AddListener(() => { accionGlobo2P2(); });
    }
    // Update is called once per frame
    void Update()
    {//Si el Objeto se encuentra activo y el globo inicial aún no se ha mostrado, ejecuta el método globo1
     //después de 0.2 segundos
        if (Reto2Obj.activeInHierarchy && b == false)
        {
            // Setting b before the Invoke keeps globo1 from being scheduled again on later frames;
            // nothing resets b.
            b = true;
            Invoke("globo1", .2f);
        }
       
        if (Reto2Obj.activeInHierarchy)
                                                                           //0,0 sino se pegará a la esquina izquierda de la pantalla
        {   Vector3 mp = new Vector3(-100000, -100000, 0);
            //para celular
            if (Input.touchCount > 0)
            {
                // A touch takes precedence over the mouse when both are present.
                mp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            }
            //sino es celular, toma el click de PC
            else if (Input.mousePresent)
            {
                mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            // A zero direction turns the ray into a point test that returns the collider under mp.
            RaycastHit2D hit = Physics2D.Raycast(mp, Vector2.zero);   //mira lo que pisó
            //cuando el primer dedo toca el celular o el click izquierdo de pc
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
            {
                // When nothing is under the pointer, hit.collider is null, the access throws, and
                // the empty catch just skips the grab for this frame.
                try
                {
                    // Stored for any collider that was hit, before the name check below.
                    posIni = hit.collider.gameObject.transform.localPosition;  //guardamos posición inicial del objeto para que si lo suelta fuera de la cruz se regrese a su lugar

                    if (hit.collider.gameObject.name == "colador" || hit.collider.gameObject.name == "escurridor" || hit.collider.gameObject.name == "decantador" || hit.collider.gameObject.name == "correa") //si agarra el objeto colador, escurridor o decantador que nos puede drag
                    {
                        elem = hit.collider.gameObject;

                        if (hit.collider.gameObject.name == "correa")
                        {
                            // LookRotation with Vector3.forward turns the leash so its up axis
                            // points from its pivot toward the pointer.
                            pantalla2.transform.Find("correa").transform.rotation = Quaternion.LookRotation(Vector3.forward, mp - pantalla2.transform.Find("correa").transform.position);
                            pantalla2.transform.Find("perrito").GetComponent<Animator>().Play("caminando");
                            
                        }

                        dragging = true;
                    }
                }
                catch
                {
                }
            }

            //para que siga a la mano elem es el objeto que tocó, y la otra es dependiendo si es ios o android
            //cuando sigue tocandola arrastrando la pantalla o manteniendo el clik izq apretado
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
            {
                if (dragging)
                {
                    // The dog is moved by physics rather than by teleporting, and the leash then
                    // snaps to the dog. Example: pointer 2 units to the right of the dog gives a
                    // velocity of 2 × 7 = 14 units per second to the right.
                    if (elem.name == "correa")
                    {
                        pantalla2.transform.Find("mano").gameObject.SetActive(false);
                        pantalla2.transform.Find("correa").transform.rotation = Quaternion.LookRotation(Vector3.forward, mp - pantalla2.transform.Find("correa").transform.position); //asc para celular
                        pantalla2.transform.Find("perrito").GetComponent<Rigidbody2D>().velocity = (new Vector3(mp.x, mp.y, elem.transform.position.z) - pantalla2.transform.Find("perrito").transform.position) * speed;//para celular
                        elem.transform.position = new Vector3(pantalla2.transform.Find("perrito").transform.position.x, pantalla2.transform.Find("perrito").transform.position.y, pantalla2.transform.Find("perrito").transform.position.z);
                        
                        // Stars depend on how many times the magnifier was used: contLab 0 gives 2
                        // stars, 1 gives 1, and 2 or more give none. croq makes the award happen
                        // once.
                        if (Vector3.Distance(pantalla2.transform.Find("perrito").transform.localPosition, croquetas.transform.localPosition) < 20 && !croq)
                        {
                            popCroquetas1.SetActive(true);
                            if (contLab == 1)
                            {
                                estrellas++;
                            }
                            else if (contLab == 0)
                            {
                                estrellas += 2;
                            }
                            objEstrellas2.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                            croq = true;
                            playSound("GanarEstrella", audios[1]);
                        }
                    }
                    else
                    {
                        // Other items follow the pointer directly; on touch they sit 0.5 units
                        // above the finger.
                        elem.transform.position = new Vector3(mp.x, mp.y + (Input.touchCount > 0 ? .5f : 0), elem.transform.position.z);//el .5 es angular el movvimiento para celu
                    }
                }  
            }

            //cuando ya se soltó el clikc de izquierda, o el dedo se levantó
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
            {
                //si lo arrastró
                if (dragging)
                {
                    // A drop within 120 local units of objetoBase counts as an attempt; the leash
                    // is never judged here.
                    if (elem.name != "correa" && Vector3.Distance(elem.transform.localPosition, objetoBase.transform.localPosition) < 120)//si lo soltó adentro de la cruz, ósea, cerca de la cruz
                    {
                        // With rand 0 the items come as te, pasta, aguaAceite, aguaArroz, and each
                        // branch pairs the visible item with its matching tool.
                        if (rand == 0) //rand 0 aleatorio, rand 1 se queda igual
                        {
                            if (elem.name == "colador" && te.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            }   
                            else if (elem.name == "escurridor" && pasta.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            }     
                            else if (elem.name == "decantador" && aguaAceite.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            }     
                            else if (elem.name == "colador" && aguaArroz.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            }     
                            else { intentos++; retrosMal(); if (intentos == 2) { indicador++; } }
                                objEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        }
                        else
                        {
                            // With rand 1 the order is vino, pasta, aguaAvena, te.
                            if (elem.name == "decantador" && vino.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            }  
                            else if (elem.name == "escurridor" && pasta.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            }    
                            else if (elem.name == "colador" && aguaAvena.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            }   
                            else if (elem.name == "colador" && te.activeInHierarchy == true)
                            {
                                indicador++;
                                retrosBien();
                                estrellas += 2;
                                playSound("GanarEstrella", audios[1]);
                            } 
                            else { intentos++; retrosMal(); if (intentos == 2) { indicador++; } }
                            objEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                        }
                        // After any attempt on the target, right or wrong, the tool goes back to
                        // where it was picked up.
                        elem.transform.localPosition = posIni;
                    }
                    else
                    {
                        if(elem.name != "correa")
                        elem.transform.localPosition = posIni;
                    }
                    dragging = false;
                    if (elem.name == "correa")
                    {
                        // Releasing the leash puts it back at a fixed 300° about z, returns the
                        // dog to its idle state and stops it.
                        pantalla2.transform.Find("correa").transform.rotation = Quaternion.Euler(0, 0, 300);
                        pantalla2.transform.Find("perrito").GetComponent<Animator>().Play("New State");
                        pantalla2.transform.Find("perrito").GetComponent<Rigidbody2D>().velocity = new Vector3(0,0,0);
                    }
                }
            }
        }
        //condicional requerido para los globos
        if (!animationStarted)
            return;

        // Counts down and clamps at zero so the share of text shown below never passes the full
        // length.
        timeAnimation -= Time.deltaTime;

        if (timeAnimation <= 0)
        {
            timeAnimation = 0;
        }

        // Characters shown = elapsed share × length. Example: 4 s total, 70 characters, 1 s
        // elapsed gives (4−3)×70/4 = 17.5, so 17 characters. animationStarted stays true after the
        // end, so the full text keeps being written every frame.
        label.text = text.Substring(0, (int)(((timeTotal - timeAnimation) * text.Length) / timeTotal));
    }

    /// <summary>
    /// Called after indicador has been incremented, so indicador 1 to 4 names the item just solved
    /// in the current rand sequence.
    /// </summary>
    void retrosBien()
    {
        popRetros.SetActive(true);
        if (rand == 0)
        {
            // Clears an earlier miss so it cannot add to a miss on a later item.
            if (intentos > 0) { intentos = 0; }
            if (indicador == 1)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien hecho!, cuando utilizas el colador pones en práctica el método de FILTRACIÓN.";
            }
            else if (indicador == 2)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien hecho!, el escurridor es un método de FILTRACIÓN.";
            }
            else if (indicador == 3)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien!, la decantación se utiliza para separar los líquidos que no se disuelven entre sí.";
            }
            else if (indicador == 4)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Cuando utilizas el colador pones en práctica el método de FILTRACIÓN.";
            }

        }
        else
        {
            if (intentos > 0) { intentos = 0; }
            if (indicador == 1)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien!, la decantación se utiliza para separar los líquidos que no se disuelven entre sí.";
            }
            else if (indicador == 2)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien hecho!, el escurridor es un método de FILTRACIÓN.";
            }
            else if (indicador == 3)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien hecho!, cuando utilizas el colador pones en práctica el método de FILTRACIÓN.";
            }
            else if (indicador == 4)
            {
                popRetros.transform.GetChild(1).GetComponent<Text>().text = "¡Bien hecho!, cuando utilizas el colador pones en práctica el método de FILTRACIÓN.";
            }

        }
    }

    /// <summary>
    /// Shows the error message and plays the error sound; the counting of misses happens in Update.
    /// </summary>
    void retrosMal()
    {
        popRetros.SetActive(true);
        playSound("Sound_error", audios[1]);
        popRetros.transform.GetChild(1).GetComponent<Text>().text = "El utensilio que elegiste no es el indicado, inténtalo de nuevo.";
    }

    /// <summary>
    /// Hides all six mixture items, then shows the one at position indicador of the rand sequence.
    /// With a single miss indicador is unchanged, so the same item is shown again.
    /// </summary>
    void cerrarRetros()
    {
        popRetros.SetActive(false);
        //aqui desactivamos el item del reto 2.1 de pantalla 1 que esté activo
        te.SetActive(false);
        aguaAceite.SetActive(false);
        aguaArroz.SetActive(false);
        aguaAvena.SetActive(false);
        pasta.SetActive(false);
        vino.SetActive(false);
        print("Random " + rand);
        print("indicador " + indicador);
        print("intentos " + intentos);
        //cerramos popup y analizamos qué elemento ocupamos mostrar de acuerdo a los random correspondientes y los indicadores que se van incrementando
        //si es rand 0 el primero seria 0 el ultimo seria 4
        if (rand == 0)
        {//si hay intentos se reinicia
            // rand 0, first item; the intentos reset applies when a double miss forced the step
            // forward.
            if (indicador == 0)
            {
                if (intentos == 2) { intentos = 0; }
                te.SetActive(true);
            }
            else if (indicador == 1)
            {
                if (intentos == 2) { intentos = 0; }
                pasta.SetActive(true);
            }
            else if (indicador == 2)
            {
                if (intentos == 2) { intentos = 0; }
                aguaAceite.SetActive(true);
            }
            else if (indicador == 3)
            {
                if (intentos == 2) { intentos = 0; }
                aguaArroz.SetActive(true);
            }
            else if (indicador == 4)
            {
                // Once four items are done, switches to screen 2, carrying the star count over and
                // starting the background track.
                pantalla1.SetActive(false);
                objEstrellas2.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
                pantalla2.SetActive(true);
                audios[0].volume = .8f;
                playSound("Birds_and_bees", audios[0]);
                pantalla2.transform.Find("pop1").gameObject.SetActive(true);
            }
        }
        //si es rand 1 el primero sera vino y el ultimo sera te
        else if (indicador == 0)
        {
            if (intentos == 2) { intentos = 0; }
            vino.SetActive(true);
        }
        else if (indicador == 1)
        {
            if (intentos == 2) { intentos = 0; }
            pasta.SetActive(true);
        }
        else if (indicador == 2)
        {
            if (intentos == 2) { intentos = 0; }
            aguaAvena.SetActive(true);
        }
        else if (indicador == 3)
        {
            if (intentos == 2) { intentos = 0; }
            te.SetActive(true);
        }
        else if (indicador == 4)
        {
            pantalla1.SetActive(false);
            objEstrellas2.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
            pantalla2.SetActive(true);
            audios[0].volume = .8f;
            playSound("Birds_and_bees", audios[0]);
            pantalla2.transform.Find("pop1").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The early return stops extra clicks once the full sentence is on the balloon, whether it
    /// finished typing or was skipped.
    /// </summary>
    void accionGlobo1P2()
    {
        //este if es utilizado para caso que sea presionado el globo y tarde en aperecerse, el segundo if ejecuta el método que abre el popupInicial
        if (pantalla2.transform.Find("pop1").transform.GetChild(0).GetComponent<Text>().text == "Bongo, ¿tú también tienes hambre?")
        {
            return;
        }
        label = pantalla2.transform.Find("pop1").transform.GetChild(0).GetComponent<Text>();

        // First click: types the sentence over 3 s and opens the popup half a second after it
        // ends.
        if (label.text == string.Empty)
        {
            Invoke("abrirPopIniP2", 3.5f);
            animateString(3f, "Bongo, ¿tú también tienes hambre?");
        }
        else
        {
            // A click while typing cancels every pending Invoke on this behaviour, including the
            // scheduled popup. It then shows the whole sentence and opens the popup after 1 s.
            CancelInvoke();
            animationStarted = false;
            label.text = "Bongo, ¿tú también tienes hambre?";
            Invoke("abrirPopIniP2", 1);
        }
    }

    /// <summary>
    /// Scheduled by name through Invoke from accionGlobo1P2.
    /// </summary>
    void abrirPopIniP2()
    {
        pantalla2.transform.Find("popUpInicial").gameObject.SetActive(true);
    }

    /// <summary>
    /// Closing the intro popup reveals the maze elements and the pointing hand, and refreshes the
    /// star label on screen 2.
    /// </summary>
    void cerrarPopIni2()
    {

        pantalla2.transform.Find("popUpInicial").gameObject.SetActive(false);
        pantalla2.transform.Find("fondoLab").gameObject.SetActive(true);
        pantalla2.transform.Find("correa").gameObject.SetActive(true);
        pantalla2.transform.Find("perrito").gameObject.SetActive(true);
        pantalla2.transform.Find("croquetas").gameObject.SetActive(true);
        pantalla2.transform.Find("lupa").gameObject.SetActive(true);
        pantalla2.transform.Find("mano").gameObject.SetActive(true);
        // The maze layout follows the same rand chosen on screen 1.
        if (rand == 0)
        {
            pantalla2.transform.Find("laberinto1").gameObject.SetActive(true);
        }
        else
        {
            pantalla2.transform.Find("laberinto2").gameObject.SetActive(true);
        }
        objEstrellas2.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
    }

    /// <summary>
    /// Each press reveals the next part of the maze answer for the current layout; from the third
    /// press on nothing new is shown, but contLab still grows.
    /// </summary>
    void lupaLaberinto()
    {
        contLab++;
        if (rand == 0)
        {
            if (contLab == 1)
            {
                pantalla2.transform.Find("respLab11").gameObject.SetActive(true);
            }
            else if (contLab == 2)
            {
                pantalla2.transform.Find("respLab12").gameObject.SetActive(true);
            }
        }
        else
        {
            if (contLab == 1)
            {
                pantalla2.transform.Find("respLab21").gameObject.SetActive(true);
            }
            else if (contLab == 2)
            {
                pantalla2.transform.Find("respLab22").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only btnTamizar is correct and adds 2 stars; the other two only show the explanation and the
    /// error sound.
    /// </summary>
    void abrirPopTamizar(Button btn)
    {
        popTamizar.SetActive(true);
        if(btn.name == "btnEvaporar" || btn.name == "btnDecantar")
        {
            popTamizar.transform.GetChild(1).GetComponent<Text>().text = "Para separar la tierra de las croquetas era necesario TAMIZAR.";
            playSound("Sound_error", audios[1]);
        }
        else
        {
            popTamizar.transform.GetChild(1).GetComponent<Text>().text = "¡Correcto! Es necesario tamizar las croquetas.";
            estrellas += 2;
            objEstrellas2.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
            playSound("GanarEstrella", audios[1]);
        }
    }

    /// <summary>
    /// Accepting closes the choice popup and clears the maze elements of both layouts. It then
    /// swaps perro for perro2 and replaces balloon pop1 with pop3.
    /// </summary>
    void cerrarPopTamizar()
    {
        popTamizar.SetActive(false);
        popCroquetas1.SetActive(false);
        pantalla2.transform.Find("fondoLab").gameObject.SetActive(false);
        pantalla2.transform.Find("correa").gameObject.SetActive(false);
        pantalla2.transform.Find("perrito").gameObject.SetActive(false);
        pantalla2.transform.Find("croquetas").gameObject.SetActive(false);
        pantalla2.transform.Find("lupa").gameObject.SetActive(false);
        pantalla2.transform.Find("respLab21").gameObject.SetActive(false);
        pantalla2.transform.Find("respLab22").gameObject.SetActive(false);
        pantalla2.transform.Find("respLab11").gameObject.SetActive(false);
        pantalla2.transform.Find("respLab12").gameObject.SetActive(false);
        pantalla2.transform.Find("laberinto1").gameObject.SetActive(false);
        pantalla2.transform.Find("laberinto2").gameObject.SetActive(false);
        pantalla2.transform.Find("perro").gameObject.SetActive(false);
        pantalla2.transform.Find("perro2").gameObject.SetActive(true);
        pantalla2.transform.Find("pop3").gameObject.SetActive(true);
        pantalla2.transform.Find("pop1").gameObject.SetActive(false);
    }

    /// <summary>
    /// Same skip logic as accionGlobo1P2, with a 4 s typing time and the final popup half a second
    /// after.
    /// </summary>
    void accionGlobo2P2()
    {
        //este if es utilizado para caso que sea presionado el globo y tarde en aperecerse, el segundo if ejecuta el método que abre el popupInicial
        if (pantalla2.transform.Find("pop3").transform.GetChild(0).GetComponent<Text>().text == "¡Mmmm qué ricas están estas croquetas!")
        {
            return;
        }
        label = pantalla2.transform.Find("pop3").transform.GetChild(0).GetComponent<Text>();

        if (label.text == string.Empty)
        {
            Invoke("abrirPopFinal", 4.5f);
            animateString(4f, "¡Mmmm qué ricas están estas croquetas!");
        }
        else
        {
            CancelInvoke();
            animationStarted = false;
            label.text = "¡Mmmm qué ricas están estas croquetas!";
            Invoke("abrirPopFinal", 1);
        }
    }

    /// <summary>
    /// Scheduled by name through Invoke from accionGlobo2P2.
    /// </summary>
    void abrirPopFinal()
    {
        popFinal.SetActive(true);
        playSound("TerminarReto", audios[1]);
    }

    /// <summary>
    /// Saves the total under the same PlayerPrefs key globo1 reads, then hides this challenge and
    /// activates Reto3Obj.
    /// </summary>
    void cerrarPopFinal()
    {

        popFinal.SetActive(false);
        PlayerPrefs.SetInt("od2_od4_estrellas", estrellas);
        Reto2Obj.SetActive(false);
        Reto3Obj.SetActive(true);
    }

    /// <summary>
    /// Only sets the state; Update does the typing into whatever label points to, so label must be
    /// set before this call.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }


    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is missing, so the count starts at 0 without
    /// earlier progress.
    /// </summary>
    void globo1()
    {
        estrellas = PlayerPrefs.GetInt("od2_od4_estrellas");
        objEstrellas.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
        globoMadre.SetActive(true);
    }
    //funcionamiento del popup u objeto presionado, se llama de acuerdo y queda bloqueado
    void accionGlobo1()
    {
        //este if es utilizado para caso que sea presionado el globo y tarde en aperecerse, el segundo if ejecuta el método que abre el popupInicial
        if (globoMadre.transform.GetChild(0).GetComponent<Text>().text == "Para poder continuar con la cena, es necesario separar algunas mezclas.")
        {
            return;
        }
        label = globoMadre.transform.GetChild(0).GetComponent<Text>();

        if (label.text == string.Empty)
        {
            Invoke("abrirPopInicial", 4.5f);
            animateString(4f, "Para poder continuar con la cena, es necesario separar algunas mezclas.");
        }
        else
        {
            CancelInvoke();
            animationStarted = false;
            label.text = "Para poder continuar con la cena, es necesario separar algunas mezclas.";
            Invoke("abrirPopInicial", 4);
        }
    }

    void abrirPopInicial()
    {
        popInicial.SetActive(true);
        // The text asks the player to drag to the table the separation method for each situation.
        popInicial.transform.GetChild(1).GetComponent<Text>().text = "¡Separemos las mezclas! \n Arrastra hacia la mesa el método de separación que utilizarías en las siguientes situaciones.";
    }

    /// <summary>
    /// Closing the intro hides the characters and the balloon, enables the tool set and the target,
    /// then picks the sequence.
    /// </summary>
    void cerrarPopInicial()
    {
        popInicial.SetActive(false);
        señora.SetActive(false);
        niña.SetActive(false);
        globoMadre.SetActive(false);
        // Turns on children 18 through 24 of pantalla1 by index, so their order in the hierarchy
        // matters.
        for (int i = 18; i < 25; i++)//for para activar bloque de objeots para seleccionar
        {
            pantalla1.transform.GetChild(i).gameObject.SetActive(true);
        }
        objetoBase.SetActive(true);
        // Range with ints excludes the upper bound, so rand is 0 or 1; it also picks the maze in
        // cerrarPopIni2.
        rand = UnityEngine.Random.Range(0,2); //random desde 0 inclusivo hasta 2 exclusivo, random devuelve indices
        if (rand == 0)
        {
            pantalla1.transform.Find("te").gameObject.SetActive(true);
        }
        else
        {
            pantalla1.transform.Find("vino").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the open or close animation on the menu panel and flips m, so clicks alternate.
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
    /// "1" to "3" open the extras panel with one sub-panel. "4" sets the Clon object of the
    /// Oda2_4Reto1 component on this GameObject active and destroys this GameObject.
    /// </summary>
    void abrirExtras(Button bot)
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
            GetComponent<Oda2_4Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Hides the panel and all three sub-panels, whichever one was open.
    /// </summary>
    void cerrarExtras()
    {
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Each call starts a coroutine that loads the clip from disk again before playing it.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // In the macOS editor clips come from StreamingAssets; on every other platform they come
        // from persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor)
            pathToDownload = Application.streamingAssetsPath;
        else
            pathToDownload = Application.persistentDataPath;

        // Spaces in the name become underscores to match the file name on disk.
        string newName = soundName.Replace(" ", "_");

        print("path: " + pathToDownload);
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        
        // Yielding the WWW waits until the file has loaded.
        yield return audio;
        // Arguments are threeD and stream, and the file is decoded as Ogg Vorbis; the new clip
        // replaces whatever the source was playing.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
