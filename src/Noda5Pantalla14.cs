/*
 * Runs a drag-and-drop chain activity. Once the menu reports a route, the pieces Insecto, Raton
 * and Zorro are queued in that order. While touch is on, each frame lets the pointer drag a piece.
 * Dropping the second queued piece within 3.2 units of the first removes the first piece and
 * awards a star, and when one piece is left the stars are saved and the menu jumps to level 11.
 * Any other drop sends the piece back and opens PopError, and Update does nothing until Inicio
 * sets touch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Noda5Pantalla14 : MonoBehaviour,Noda5Pantalla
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
    /// Holds the pieces in order. A drop succeeds only for the item at index 1 landing on index 0,
    /// so the order set in obtenerRuta is the required sequence.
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
        nivel = transform.Find("Canvas").Find("14");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        touch = true;
        menu = GetComponent<Noda5RMenu>();

        agregarMetodos();
        StartCoroutine(obtenerRuta());
    }

    void agregarMetodos()
    {
        // Passing true includes inactive popups, so buttons on hidden popups are wired too.
        // Copying item into btn gives each closure its own button.
        foreach (var item in pops.GetComponentsInChildren<UnityEngine.UI.Button>(true))
        {
            var btn = item;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
                // Every popup button closes its popup, and only the one inside PopFinal also stops
                // input and advances.
                if (btn.transform.parent.name == "PopFinal")
                {
                    touch = false;
                    menu.SiguienteNivel();
                }
            });
        }
    }

    IEnumerator obtenerRuta()
    {
        // Waits frame by frame until the menu's route leaves -1. Until then cadena is empty and
        // every drop falls to the error branch.
        yield return new WaitWhile(() => menu.ruta == -1);

        ruta = menu.ruta;

        cadena.Add(actividad.Find("Insecto"));
        cadena.Add(actividad.Find("Raton"));
        cadena.Add(actividad.Find("Zorro"));

        if (ruta == 1)
        {
        }
    }

    void touchSelector()
    {
        // Far-off default, so with neither a touch nor a mouse the raycast hits nothing.
        Vector3 touchInfo = new Vector3(-100000, -100000, 0);

        if (Input.touchCount > 0)
        {
            touchInfo = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        else if (Input.mousePresent)
        {
            touchInfo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        // A 2D raycast with zero direction only tests the collider under the point.
        RaycastHit2D hit = Physics2D.Raycast(touchInfo, Vector2.zero);


        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            // Over empty space hit.collider is null, so reading its name throws, and the empty
            // catch leaves dragging false.
            try
            {
                if (hit.collider.name != "Image")
                {
                    obj = hit.collider.transform;
                    print(obj.name);
                    posInicial = obj.position;
                    dragging = true;
                    // Moves the grabbed piece to the end of its parent's child list, which in UI
                    // layouts draws it above its siblings.
                    obj.SetAsLastSibling();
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
                // On touch the piece is held 0.5 units above the pointer, and the mouse gets no
                // offset.
                obj.position = new Vector3(touchInfo.x, touchInfo.y + (Input.touchCount > 0 ? 0.5f : 0), 0);
            }
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                dragging = false;
                int i = cadena.IndexOf(obj);
                if (i > 0) print("borrar" + cadena[i - 1].name);
                // Example with [Insecto, Raton, Zorro]: dropping Raton near Insecto gives [Raton,
                // Zorro], then Zorro near Raton gives [Zorro] and ends the level. Dropping Zorro
                // first fails, since Raton sits at index 1. Items not in cadena give -1 and always
                // fail.
                if (i > 0 && cadena.IndexOf(cadena[i - 1]) == 0 && Vector2.Distance(obj.position, cadena[i - 1].position) < 3.2f)
                {
                    Destroy(cadena[i - 1].gameObject);
                    cadena.Remove(cadena[i - 1]);
                    // Without its collider the piece can no longer be hit by the raycast.
                    Destroy(obj.GetComponent<BoxCollider2D>());
                    menu.marcador.AgregarEstrellas();

                    if (cadena.Count == 1)
                    {
                        menu.marcador.GuardarEstrellas();
                        // Goes to level 11 instead of the next level, stops input, then calls
                        // DeshabilitarMision(3) on Noda5Pantalla11 on the same object.
                        menu.SiguienteNivel(11);
                        touch = false;
      
                        GetComponent<Noda5Pantalla11>().DeshabilitarMision(3);
                    }
                }
                else
                {
                    // Undoes SetAsLastSibling by moving the piece to the front of the child list,
                    // and restores its grab position.
                    obj.SetAsFirstSibling();
                    obj.position = posInicial;
                    menu.ReproducirSonido("Error");
                    pops.Find("PopError").gameObject.SetActive(true);
                }

            }
        }


    }
}
