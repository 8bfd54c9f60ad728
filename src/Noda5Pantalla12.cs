/*
 * Runs a food-chain activity on canvas child "12": each predator is dragged onto its prey in chain
 * order. Once the route is known, cadena holds Conejo, Serpiente and Aguila from bottom to top,
 * and a valid drop removes the current bottom link and awards a star. When only one animal is
 * left, stars are saved, the menu returns to level 11 and mission 1 is marked done there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

public class Noda5Pantalla12 : MonoBehaviour, Noda5Pantalla
{
    bool dragging = false;
    bool touch = false;

    Noda5RMenu menu;
    int ruta;
    Transform nivel;
    Transform pops;
    Transform actividad;
    Transform obj;

    Vector3 posInicial;
    Vector3 pos;

    /// <summary>
    /// Ordered from prey to top predator; index 0 is the animal that may be eaten next.
    /// </summary>
    List<Transform> cadena = new List<Transform>();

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
        nivel = transform.Find("Canvas").Find("12");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        touch = true;
        menu = GetComponent<Noda5RMenu>();
        agregarMetodos();

        StartCoroutine(obtenerRuta());
    }

    void agregarMetodos()
    {
        foreach (Button btn in pops.GetComponentsInChildren<Button>(true))
        {
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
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
        yield return new WaitWhile(() => menu.ruta == -1);
        ruta = menu.ruta;
        cadena.Add(actividad.Find("Conejo"));
        cadena.Add(actividad.Find("Serpiente"));
        cadena.Add(actividad.Find("Aguila"));
    }

    void touchSelector()
    {

        Vector3 fingerPos = new Vector3(-100000, -100000, 0f);
        if (Input.touchCount > 0)
        {
            fingerPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        else if (Input.mousePresent)
        {
            fingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }


        RaycastHit2D hit = Physics2D.Raycast(fingerPos, Vector2.zero);

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            try
            {
                // Colliders named "Image" are ignored and never start a drag.
                if (hit.collider.name != "Image")
                {
                    obj = hit.collider.transform;
                    print(obj.name);
                    posInicial = obj.position;
                    dragging = true;
                }
            }
            catch (System.Exception) { }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (dragging)
            {
                // Touch drags lift the animal 0.5 units above the finger; mouse drags keep it at
                // the cursor.
                obj.position = new Vector3(fingerPos.x, fingerPos.y + (Input.touchCount > 0 ? .5f : 0), 0);
            }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                dragging = false;
                int index = cadena.IndexOf(obj);
                // Index 0 is the bottom animal, which has nothing to eat, so dropping it is an
                // error.
                if (index == 0)
                {
                    obj.position = posInicial;
                    menu.ReproducirSonido("Error");
                    pops.Find("PopError").gameObject.SetActive(true);
                }
                else
                {
                    print("borrar" + cadena[index - 1].name);
                    // Since the prey must sit at index 0, only the animal at index 1 can eat, and
                    // only within 3.2 world units. Example: with [Conejo, Serpiente, Aguila],
                    // dropping Aguila fails; dropping Serpiente near Conejo removes Conejo,
                    // leaving [Serpiente, Aguila].
                    if (cadena.IndexOf(cadena[index - 1]) == 0 && Vector2.Distance(obj.position, cadena[index - 1].position) < 3.2f)
                    {
                        Destroy(cadena[index - 1].gameObject);
                        cadena.Remove(cadena[index - 1]);
                        // The predator loses its collider so it can no longer be picked up, yet it
                        // stays in cadena as the next prey.
                        Destroy(obj.GetComponent<BoxCollider2D>());
                        menu.marcador.AgregarEstrellas();
                        // One animal left means both links were eaten.
                        if (cadena.Count == 1)
                        {
                            touch = false;
                            menu.marcador.GuardarEstrellas();
                            menu.SiguienteNivel(11);
                            GetComponent<Noda5Pantalla11>().DeshabilitarMision(1);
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

}
