/*
 * Runs a timed feeding activity built on earlier choices. The animal stored by Noda5Pantalla16 and
 * its food are shown, and the sign is titled with the name from Noda5Pantalla17. Pressing an item
 * with an Image copies its sprite onto the single draggable Obj, which follows the pointer and
 * returns to its start on release. A release within 100 units of the animal or either of its first
 * two children counts one feeding. Closing PopUp1 starts a 10-second countdown, and five feedings
 * or the countdown reaching 0 opens PopFinal, whose button records session details and advances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Noda5Pantalla18 : MonoBehaviour,Noda5Pantalla
{
    bool dragging;
    /// <summary>
    /// Counts successful drops. PopTerminar fires when this reaches exactly 5.
    /// </summary>
    int alimentados;
    Noda5RMenu menu;

    Transform nivel;
    Transform pops;
    Transform actividad;
    Transform animales, comida;
    /// <summary>
    /// The one proxy that is dragged. The pressed items themselves never move.
    /// </summary>
    Transform obj;

    Vector3 posInicial, pos;

    Text titulo;

    Text timer;
    /// <summary>
    /// Seconds left, decremented and shown by activarTimer.
    /// </summary>
    int tiempo = 10;
    Noda5Pantalla16 p16;
    Noda5Pantalla17 p17;
    /// <summary>
    /// Keeps the countdown loop running. PopTerminar clears it.
    /// </summary>
    bool contando = true;

    private void Start()
    {
    }


    void Update()
    {
        // Runs every frame with no on/off flag, unlike the levels that guard it with touch.
        touchSelector();
    }

    public void Inicio()
    {
        menu = GetComponent<Noda5RMenu>();

        nivel = transform.Find("Canvas").Find("18");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        animales = actividad.Find("Animales");
        comida = actividad.Find("Comida");
        obj = actividad.Find("Obj");

        p16 = GetComponent<Noda5Pantalla16>();
        p17 = GetComponent<Noda5Pantalla17>();
        titulo = actividad.Find("Letrero").GetComponentInChildren<Text>();
        timer = actividad.Find("Timer").GetComponentInChildren<Text>();

        StartCoroutine(mostarAnimales());

        agregarMetodos();
    }
    IEnumerator mostarAnimales()
    {
        print("pantalla 16:" + p16);
        print(" pantalla17:" + p17);
        // Waits frame by frame while either screen component is missing.
        while(p16 == null || p17 == null)
        {
            yield return null;
        }
        
            // Child names under Animales and Comida must equal the name stored by Noda5Pantalla16.
            animales.Find(p16.animalSeleccionado).gameObject.SetActive(true);
            comida.Find(p16.animalSeleccionado).gameObject.SetActive(true);
            titulo.text = "Bienvenido a " + p17.nombreAlbergue;
    }
    void agregarMetodos()
    {
        foreach (var item in pops.GetComponentsInChildren<UnityEngine.UI.Button>(true))
        {
            var btn = item;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);

                if (btn.transform.parent.name == "PopUp1")
                {
                    StartCoroutine(activarTimer());
                }
                else if(btn.transform.parent.name == "PopFinal")
                {
                    // On first run, IdMiembro defaults to 0 and IdOda to 5 and are stored, so the
                    // reads below always find a value.
                    if (!PlayerPrefs.HasKey("IdMiembro"))
                    {
                        PlayerPrefs.SetInt("IdMiembro", 0);
                    }
                    if (!PlayerPrefs.HasKey("IdOda"))
                    {
                        PlayerPrefs.SetInt("IdOda", 5);
                    }
                    GetComponent<Noda5RMenu>().idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
                    GetComponent<Noda5RMenu>().idOda = PlayerPrefs.GetInt("IdOda").ToString();
                    // Uses the local clock: 24-hour hour:minute for the start time, and
                    // day-month-year for the date.
                    GetComponent<Noda5RMenu>().tiempoInicio = DateTime.Now.ToString("HH:mm");
                    GetComponent<Noda5RMenu>().fecha = DateTime.Now.ToString("dd-MM-yyyy");
                    menu.SiguienteNivel();
                    menu.reproducirMusicaFondo("Fondoevaluacion");
                }
            });
        }
    }

    void touchSelector()
    {
        Vector3 touchInfo = new Vector3(-100000, -100000, 0);

        if (Input.touchCount > 0)
        {
            touchInfo = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        else if (Input.mousePresent)
        {
            touchInfo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        RaycastHit2D hit = Physics2D.Raycast(touchInfo, Vector2.zero);


        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            try
            {
                // A press on nothing, or on a collider without an Image, throws on null, and the
                // catch leaves dragging false.
                obj.GetComponent<Image>().sprite = hit.collider.transform.GetComponent<Image>().sprite;
                obj.GetComponent<Image>().SetNativeSize();

                print(obj.name);
                posInicial = obj.position;
                dragging = true;
                    
            }
            catch (Exception)
                {
                }
            
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (dragging)
            {
                obj.position = new Vector3(touchInfo.x, touchInfo.y + (Input.touchCount > 0 ? 0.5f : 0), 0);
            }
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                // The three checks are chained with else if, so a drop adds at most one feeding.
                // Which sprite was copied is not compared.
                if (Vector3.Distance(obj.position, animales.Find(p16.animalSeleccionado).transform.position) < 100)
                {
                    alimentados++;
                    menu.ReproducirSonido("Alimentar");
                }
                else if (Vector3.Distance(obj.position, animales.Find(p16.animalSeleccionado).transform.GetChild(0).transform.position) < 100)
                {
                    alimentados++;
                    menu.ReproducirSonido("Alimentar");
                }
                else if (Vector3.Distance(obj.position, animales.Find(p16.animalSeleccionado).transform.GetChild(1).transform.position) < 100)
                {
                    alimentados++;
                    menu.ReproducirSonido("Alimentar");
                }

                // Example: the fifth good drop makes alimentados 5 and opens PopFinal. Later drops
                // push it past 5 and do not call it again.
                if (alimentados == 5)
                {
                    PopTerminar();
                }

                dragging = false;
                // Obj returns to its grab position whether or not the drop fed the animal.
                obj.position = posInicial;
            }
        }
    }
    
    IEnumerator activarTimer()
    {
        // contando is tested only after each one-second wait, so an early finish shows one more
        // tick. Example: if the fifth feeding lands with 6 left, the label still drops to 5 before
        // the loop stops.
        do
        {
            yield return new WaitForSeconds(1);
            tiempo--;
            timer.text = tiempo.ToString();

            // At 0 the final popup opens and contando turns false, ending the loop after this
            // pass.
            if (tiempo <= 0)
            {
                PopTerminar();
            }
        } while (contando);
    }

    void PopTerminar()
    {
        // Stops the countdown at its next check.
        contando = false;
        pops.Find("PopFinal").gameObject.SetActive(true);
        menu.ReproducirSonido("TerminarReto");
    }
}
