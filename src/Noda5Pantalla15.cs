/*
 * Runs the same drag-and-drop chain as Noda5Pantalla14, with the pieces Oveja, Zorro and Leon, but
 * completing it opens PopFinal instead of advancing at once. After the route arrives the pieces
 * are queued, and while touch is on the pointer drags whatever collider it presses. A drop counts
 * only when the piece at index 1 lands within 3.2 units of the piece at index 0. Each good drop
 * removes the eaten piece and adds a star, and a bad drop returns the piece and shows PopError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Noda5Pantalla15 : MonoBehaviour,Noda5Pantalla
{
    bool dragging;
    bool touch;
    Noda5RMenu menu;
    int ruta;

    Transform nivel;
    Transform pops;
    Transform actividad;
    Transform obj;

    /// <summary>
    /// Queue filled by obtenerRuta. A piece may only remove the one directly before it, and only
    /// while that one is first.
    /// </summary>
    List<Transform> cadena = new List<Transform>();
    Vector3 posInicial, pos;


    void Start()
    {
    }


    void Update()
    {
        if (touch)
        {
            touchSelector();
        }
    }

    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("15");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        touch = true;
        menu = GetComponent<Noda5RMenu>();

        agregarMetodos();
        StartCoroutine(obtenerRuta());
    }

    void agregarMetodos()
    {
        // Includes inactive popups, so hidden PopFinal and PopError get handlers. btn gives each
        // closure its own button.
        foreach (var item in pops.GetComponentsInChildren<UnityEngine.UI.Button>(true))
        {
            var btn = item;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
                if (btn.transform.parent.name == "PopFinal")
                {
                    // Closing PopFinal stops input, advances, plays the end sound, saves the stars
                    // and switches the music. The stars are saved here rather than at the last
                    // drop.
                    touch = false;
                    menu.SiguienteNivel();
                    menu.ReproducirSonido("TerminarReto");
                    menu.marcador.GuardarEstrellas();
                    menu.reproducirMusicaFondo("Sound_aventuraviajereto");
                }
            });
        }
    }

    void popTerminar()
    {
    }

    IEnumerator obtenerRuta()
    {
        // While the route is -1, cadena stays empty and every drop is rejected.
        yield return new WaitWhile(() => menu.ruta == -1);

        ruta = menu.ruta;

        cadena.Add(actividad.Find("Oveja"));
        cadena.Add(actividad.Find("Zorro"));
        cadena.Add(actividad.Find("Leon"));

        if (ruta == 1)
        {
        }
    }

    void touchSelector()
    {
        // Off-screen default, so with neither touch nor mouse nothing is hit.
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
            // A press on empty space leaves hit.collider null, so reading name throws and the
            // catch skips the grab.
            try
            {
                if (hit.collider.name != "Image")
                {
                    obj = hit.collider.transform;
                    print(obj.name);
                    posInicial = obj.position;
                    dragging = true;
                }
            }
            catch (Exception)
            {
            }
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (dragging)
            {
                // While held, the piece follows the pointer. Touch adds 0.5 units upward.
                obj.position = new Vector3(touchInfo.x, touchInfo.y + (Input.touchCount > 0 ? 0.5f : 0), 0);
            }
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                dragging = false;
                // IndexOf gives -1 for any grabbed item not in cadena, which can never pass the
                // test below.
                int i = cadena.IndexOf(obj);
                if (i > 0) print("borrar" + cadena[i - 1].name);
                // Example with [Oveja, Zorro, Leon]: Zorro within 3.2 units of Oveja removes
                // Oveja, leaving [Zorro, Leon]. Leon near Zorro then leaves [Leon].
                if (i > 0 && cadena.IndexOf(cadena[i - 1]) == 0 && Vector2.Distance(obj.position, cadena[i - 1].position) < 3.2f)
                {
                    Destroy(cadena[i - 1].gameObject);
                    cadena.Remove(cadena[i - 1]);
                    // Removing the collider means the raycast can no longer grab this piece.
                    Destroy(obj.GetComponent<BoxCollider2D>());
                    menu.marcador.AgregarEstrellas();

                    // One piece left means both drops are done.
                    if (cadena.Count == 1)
                    {
                        pops.Find("PopFinal").gameObject.SetActive(true);
                    }
                }
                else
                {
                    obj.position = posInicial;
                    menu.ReproducirSonido("Error");
                    pops.Find("PopError").gameObject.SetActive(true);
                }

            }
        }


    }
}
