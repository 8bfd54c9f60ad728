/*
 * Runs a drag-and-drop activity on the Mexico map. Closing PopUp1 starts a 10 s wait, after which
 * the map plays Temblor. 3.1 s later PopUp2 appears and AnimalesMexico is swapped for
 * AnimalesMovidos. Closing PopUp2 sets actividad, after which Update runs touchSelector every
 * frame. A valid drop on the map earns a star, while a miss puts the animal back and counts an
 * error. Five returns or five errors show PopFinal, whose close advances the level.
 */
#region

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class Noda5FPantalla8 : MonoBehaviour, Noda5Pantalla
{
    /// <summary>
    /// obj is the dragged transform. posInicial stores where it was picked up, so a failed drop can
    /// put it back.
    /// </summary>
    private Transform nivel, pops, obj, mexico;
    private Vector3 pos, posInicial;
    /// <summary>
    /// Gates input handling in Update. Only the PopUp2 and PopFinal close handlers change it.
    /// </summary>
    private bool actividad = false;
    /// <summary>
    /// Set and cleared by the trigger callbacks below. A drop within range counts when this is
    /// true, even if the point lies outside the map polygon.
    /// </summary>
    private bool collision;
    private Noda5RMenu menu;
    /// <summary>
    /// errores and animalesDevueltos each end the activity when they reach 5.
    /// </summary>
    private int errores =0;
    private int animalesDevueltos = 0;
    private bool dragging = false;
    private GameObject animalesMexico;
    private GameObject animalesMovidos;
    /// <summary>
    /// Set to 1 or 2 once in agregarMetodos and reused by moverAnimales, so both sets show the same
    /// variant.
    /// </summary>
    private int version;
    #region Start / Update

    /// <summary>
    ///     Start
    /// </summary>
    private void Start() { }

    /// <summary>
    ///     Update
    /// </summary>
    private void Update()
    {
        if (actividad == true)
        {
            touchSelector();
        }
    }

    #endregion

    #region Metodos

    /// <summary>
    ///     Metodo de inicio
    /// </summary>
    public void Inicio()
    {
        menu = GetComponent<Noda5RMenu>();
        nivel = transform.Find("Canvas").Find("8");
        pops = nivel.Find("Pops");
        mexico = nivel.Find("Mexico");
        agregarMetodos();
    }

    /// <summary>
    ///     Agregar Metodos
    /// </summary>
    private void agregarMetodos()
    {
        foreach (var button in pops.GetComponentsInChildren<Button>(true))
        {
            var btn = button;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
                if (btn.transform.parent.name == "PopUp1")
                {
                    StartCoroutine(temblar());
                }
                if (btn.transform.parent.name == "PopUp2")
                {
                    actividad = true;
                }
                if (btn.transform.parent.name == "PopFinal")
                {
                    menu.SiguienteNivel();
                    actividad = false;
                    menu.reproducirMusicaFondo("Sound_selva");

                }
            });
        }
        animalesMexico = nivel.Find("AnimalesMexico").gameObject;
        animalesMovidos = nivel.Find("AnimalesMovidos").gameObject;

        // The int overload excludes the upper bound, so the result is 0 or 1. Variant 1 shows
        // children 0 and 3 and hides 5 and 6. Variant 2 does the reverse. Other children are left
        // untouched.
        if (Random.Range(0,2) == 0)
        {
            animalesMexico.transform.GetChild(0).gameObject.SetActive(true);
            animalesMexico.transform.GetChild(5).gameObject.SetActive(false);
            animalesMexico.transform.GetChild(3).gameObject.SetActive(true);
            animalesMexico.transform.GetChild(6).gameObject.SetActive(false);
            version = 1;
        }
        else
        {
            animalesMexico.transform.GetChild(0).gameObject.SetActive(false);
            animalesMexico.transform.GetChild(5).gameObject.SetActive(true);
            animalesMexico.transform.GetChild(3).gameObject.SetActive(false);
            animalesMexico.transform.GetChild(6).gameObject.SetActive(true);
            version = 2;
        }
    }
    /// <summary>
    /// Temblor del mapa
    /// </summary>
    /// <returns></returns>
    private IEnumerator temblar()
    {
        // Started from the PopUp1 close handler. The map animation and then mostarPop follow this
        // wait.
        yield return new WaitForSeconds(10f);
        mexico.GetComponent<Animator>().Play("Temblor");
        StartCoroutine(mostarPop());
    }


    private void moverAnimales()
    {
        // Hides the original set, shows the moved one, and applies the same child pattern as
        // agregarMetodos.
        nivel.Find("AnimalesMexico").gameObject.SetActive(false);
        nivel.Find("AnimalesMovidos").gameObject.SetActive(true);

        if (version == 1)
        {
            animalesMovidos.transform.GetChild(0).gameObject.SetActive(true);
            animalesMovidos.transform.GetChild(5).gameObject.SetActive(false);
            animalesMovidos.transform.GetChild(3).gameObject.SetActive(true);
            animalesMovidos.transform.GetChild(6).gameObject.SetActive(false);
        }
        else
        {
            animalesMovidos.transform.GetChild(0).gameObject.SetActive(false);
            animalesMovidos.transform.GetChild(5).gameObject.SetActive(true);
            animalesMovidos.transform.GetChild(3).gameObject.SetActive(false);
            animalesMovidos.transform.GetChild(6).gameObject.SetActive(true);
        }
    }


    private IEnumerator mostarPop()
    {
        yield return new WaitForSeconds(3.1f);
        pops.Find("PopUp2").gameObject.SetActive(true);
        moverAnimales();
    }


    /// <summary>
    ///     Seleccion del objeto
    /// </summary>
    private void touchSelector()
    {
        // Stays at this default when there is neither a touch nor a mouse.
        var touchPos = new Vector3(-100000,-100000,0);

        if (Input.touchCount > 0)
        {
            touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        else if (Input.mousePresent)
        {
            touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        // A zero direction turns the raycast into a point test at touchPos.
        var hit = Physics2D.Raycast(touchPos, Vector2.zero);

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            // When nothing is hit, hit.collider is null and the exception is swallowed. Objects
            // named "Image" and the map itself are never picked up.
            try
            {
                obj = hit.collider.transform;
                print(obj.name);
                if (obj.name != "Image" && obj != mexico)
                {
                    posInicial = obj.position;
                    dragging = true;
                }
            }
            catch (System.Exception)
            { }
        }

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (dragging)
            {
                // Follows the pointer with z forced to 0. On touch input the object sits 0.5 units
                // above the touch point.
                obj.position = new Vector3(touchPos.x, touchPos.y + (Input.touchCount > 0 ? 0.5f : 0f), 0f);
            }
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                // Vector2.Distance ignores z. For example, an animal dropped 3 units from the map
                // centre misses regardless of the polygon. Objects not under AnimalesMovidos
                // always take the miss branch.
                if (Vector2.Distance(obj.position,mexico.position) < 2.5f && obj.parent.name == "AnimalesMovidos")
                {
                    if (collision || containedinMexico(obj.position))
                    {
                        animalesDevueltos++;
                        menu.marcador.AgregarEstrellas();
                        // With its collider disabled, later raycasts miss this animal, so it
                        // cannot be picked up and counted twice.
                        obj.GetComponent<BoxCollider2D>().enabled = false;
                        dragging = false;
                        if (animalesDevueltos == 5)
                        {
                            pops.Find("PopFinal").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        menu.ReproducirSonido("Error");
                        obj.position = posInicial;
                        errores++;
                        // The fifth failed drop restores the original animals and shows PopFinal.
                        if (errores >= 5)
                        {
                            nivel.Find("AnimalesMexico").gameObject.SetActive(true);
                            nivel.Find("AnimalesMovidos").gameObject.SetActive(false);
                            pops.Find("PopFinal").gameObject.SetActive(true);
                        }
                        dragging = false;
                    }
                }
                else
                {
                    menu.ReproducirSonido("Error");
                    obj.position = posInicial;
                    errores++;
                    if (errores >= 5)
                    {
                        nivel.Find("AnimalesMexico").gameObject.SetActive(true);
                        nivel.Find("AnimalesMovidos").gameObject.SetActive(false);
                        pops.Find("PopFinal").gameObject.SetActive(true);
                    }
                    dragging = false;
                }
            }
        }
    }

    public bool containedinMexico(Vector2 po)
    {
        // Tests the drop point against the map's PolygonCollider2D.
        return mexico.gameObject.GetComponent<PolygonCollider2D>().OverlapPoint(po);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Runs for triggers reported to this GameObject. Only colliders whose parent is
        // AnimalesMovidos change collision.
        if (other.gameObject.transform.parent.gameObject.name == "AnimalesMovidos")
        {
            collision = true;
            print("Entra");
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.transform.parent.gameObject.name == "AnimalesMovidos")
        {
            collision = false;
            print("sale ");
        }
    }
    #endregion
}
