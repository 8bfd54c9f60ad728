/*
 * Runs a marine food-chain activity on canvas child "13" under the same rules as level 12: a
 * predator dropped within 2 world units of the current bottom animal eats it. cadena holds
 * Camaron, PezEspada and Ballena once the route is known, and each valid eat removes index 0,
 * awards a star and fixes the predator in place. When one animal remains, stars are saved, the
 * menu returns to level 11 with the jungle music, and mission 2 is marked done, which enables
 * mission 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

public class Noda5Pantalla13 : MonoBehaviour, Noda5Pantalla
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
        print("Inicio 13");
        nivel = transform.Find("Canvas").Find("13");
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
                    // Closing PopFinal also restores the jungle background music.
                    menu.reproducirMusicaFondo("Sound_selva");
                }

            });
        }
    }

    IEnumerator obtenerRuta()
    {
        yield return new WaitWhile(() => menu.ruta == -1);
        ruta = menu.ruta;
        cadena.Add(actividad.Find("Camaron"));
        cadena.Add(actividad.Find("PezEspada"));
        cadena.Add(actividad.Find("Ballena"));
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
                obj.position = new Vector3(fingerPos.x, fingerPos.y + (Input.touchCount > 0 ? .5f : 0), 0);
            }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                dragging = false;
                int index = cadena.IndexOf(obj);
                // Covers both the bottom animal (0) and a dragged object that is not in the chain
                // (-1); either goes back with an error, and the method returns before cadena[index
                // - 1] is read.
                if (index <= 0)
                {
                    obj.position = posInicial;
                    menu.ReproducirSonido("Error");
                    pops.Find("PopError").gameObject.SetActive(true);
                    return;
                }
                print("borrar" + cadena[index - 1].name);
                // Example: with [Camaron, PezEspada, Ballena], only PezEspada can eat; dropped
                // within 2 units of Camaron it removes it, leaving [PezEspada, Ballena], after
                // which Ballena can eat PezEspada.
                if (cadena.IndexOf(cadena[index - 1]) == 0 && Vector2.Distance(obj.position, cadena[index - 1].position) < 2f)
                {
                    Destroy(cadena[index - 1].gameObject);
                    cadena.Remove(cadena[index - 1]);
                    // Removing the collider fixes the predator in place while it stays in cadena
                    // to be eaten next.
                    Destroy(obj.GetComponent<BoxCollider2D>());
                    menu.marcador.AgregarEstrellas();
                    // A count of 1 after two eats ends the activity.
                    if (cadena.Count == 1)
                    {
                        menu.marcador.GuardarEstrellas();
                        menu.SiguienteNivel(11);
                        menu.reproducirMusicaFondo("Sound_selva");
                        touch = false;
                        GetComponent<Noda5Pantalla11>().DeshabilitarMision(2);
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
