/*
 * Runs a drag-and-drop matching activity on the canvas child "9", where pieces are dropped onto
 * image slots inside the route panel the menu selects. Inicio caches the transforms, wires the
 * popup buttons, starts a coroutine that waits for the route, and sets drag so Update polls input
 * every frame. A drop on a same-named slot snaps in and earns a star; any other drop shows
 * feedback and sends the piece back. Once Opciones has no children left, PopFinal appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;


public class Noda5GPantalla9 : MonoBehaviour, Noda5Pantalla
{
    private int ruta;
    Noda5RMenu menu;
    bool dragging = false;

    bool drag = false;

    Transform nivel;
    Transform pops;
    Transform actividad;
    Transform opciones;
    Transform obj;
    Transform act1;
    Transform act2;
    Transform act;

    Vector3 posInicial;
    Vector3 pos;

    void Start()
    {
    }


    void Update()
    {
        if (drag)
        {
            touchSelector();
        }
    }

    public void Inicio()
    {
        menu = GetComponent<Noda5RMenu>();
        nivel = transform.Find("Canvas").Find("9");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        opciones = actividad.Find("Opciones");
        act1 = actividad.Find("Ruta0");
        act2 = actividad.Find("Ruta1");
        StartCoroutine(obtenerRuta());
        agregarMetodos();
        drag = true;
    }

    void agregarMetodos()
    {
        foreach (Button btn in pops.GetComponentsInChildren<Button>(true))
        {
            // Every popup button hides its own popup; only the one inside PopFinal also stops
            // input and advances the menu. The true argument includes popups that start inactive.
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
                if (btn.transform.parent.name == "PopFinal")
                {
                    drag = false;
                    menu.SiguienteNivel();
                }
            });
        }
    }

    IEnumerator obtenerRuta()
    {
        // menu.ruta stays -1 until a route is chosen; then Ruta0 (route 0) or Ruta1 (any other
        // value) is shown and used as the set of drop slots.
        yield return new WaitWhile(() => menu.ruta == -1);
        ruta = menu.ruta;
        act = (ruta == 0) ? act1 : act2;
        act.gameObject.SetActive(true);
    }

    void touchSelector()
    {

        // Starts far off-screen so the raycast finds nothing when there is neither a touch nor a
        // mouse; a zero-direction raycast acts as a point test at fingerPos.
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
            // With no collider under the pointer, hit.collider is null and reading its transform
            // throws; the catch leaves dragging false so nothing is picked up.
            try
            {
                obj = hit.collider.transform;
                posInicial = obj.position;
                dragging = true;
            }
            catch (System.Exception) { }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (dragging)
            {
                // Touch drags lift the piece 0.5 units above the finger; mouse drags keep it at
                // the cursor.
                obj.position = new Vector3(fingerPos.x, fingerPos.y + (Input.touchCount > 0 ? .5f : 0), 0);
            }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                dragging = false;
                bool flag = false;
                Transform ultimo = null;
                foreach (Image img in act.GetComponentsInChildren<Image>())
                {
                    // A slot qualifies within 1.5 world units and only while it holds exactly one
                    // child, so a slot that already received a piece is skipped.
                    if (Vector2.Distance(img.transform.position, obj.position) < 1.5f && img.transform.childCount == 1)
                    {

                        if (obj.name == img.name)
                        {
                            obj.SetParent(img.transform);
                            obj.localPosition = Vector3.zero;
                            obj.localPosition += new Vector3(0, -.55f, 0);
                            Destroy(obj.GetComponent<Collider2D>());
                            flag = true;
                            menu.marcador.AgregarEstrellas();
                            dragging = false;
                            break;
                        }
                        // Keeps the last in-range slot whose name did not match; its first child's
                        // name becomes the PopError text.
                        ultimo = img.transform;
                    }
                }
                if (!flag)
                {
                    if (ultimo != null)
                    {
                        pops.Find("PopError").gameObject.SetActive(true);
                        pops.Find("PopError").Find("Text").GetComponent<Text>().text = ultimo.GetChild(0).name;
                    }
                    menu.ReproducirSonido("Error");
                    obj.position = posInicial;
                }
                print("despues de eliminar: " + opciones.childCount);
                // Reparenting a matched piece takes it out of its previous parent, so this count
                // drops as pieces are placed.
                if (opciones.childCount == 0)
                {
                    pops.Find("PopFinal").gameObject.SetActive(true);
                }
            }
        }
    }
}
