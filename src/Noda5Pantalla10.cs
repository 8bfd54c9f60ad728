/*
 * Runs a backpack-packing activity on canvas child "10": items dragged onto Mochila are either
 * harmful, giving feedback, or essential, earning a star. agregarReto fills retro with harmful
 * item names and their feedback, and correctos with the essential items still to pack. Input
 * polling starts only when the PopUp1 button is closed, which sets actividad. The Aceptar button
 * opens PopFinal if correctos is empty; otherwise PopError lists what was left out and sets final,
 * so closing it leads on to PopFinal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

public class Noda5Pantalla10 : MonoBehaviour, Noda5Pantalla
{
    bool dragging = false;
    bool drag = false;
    bool final;
    bool actividad;

    Noda5RMenu menu;

    Transform nivel;
    Transform pops;
    Transform btnAceptar;
    Transform obj;
    Transform mochila;

    Vector3 posInicial;
    Vector3 pos;

    /// <summary>
    /// Keys are object names of harmful items; a dropped object whose name is a key shows its value
    /// in PopError.
    /// </summary>
    Dictionary<string, string> retro = new Dictionary<string, string>();
    /// <summary>
    /// Essential items not yet packed, matched by exact object name; each correct drop removes its
    /// name, so an empty list means everything was packed.
    /// </summary>
    List<string> correctos = new List<string>();

    void Start()
    {

    }

    void Update()
    {
        if (actividad)
        {
            touchSelector();
        }
    }

    public void Inicio()
    {
        menu = GetComponent<Noda5RMenu>();
        nivel = transform.Find("Canvas").Find("10");
        pops = nivel.Find("Pops");
        mochila = nivel.Find("Mochila");
        btnAceptar = nivel.Find("Aceptar");
        agregarReto();
        agregarMetodos();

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
                    // Closing PopFinal stops input, plays the closing sound, advances the level
                    // and stores the stars.
                    drag = false;
                    actividad = false;
                    menu.ReproducirSonido("TerminarReto");
                    menu.SiguienteNivel();
                    menu.marcador.GuardarEstrellas();
                }
                // final is set only by Aceptar when items were missing, so the final popup follows
                // the missing-items message.
                if (btn.transform.parent.name == "PopError" && final)
                {
                    pops.Find("PopFinal").gameObject.SetActive(true);
                }

                if (btn.transform.parent.name == "PopUp1")
                {
                    actividad = true;
                }
            });
        }

        btnAceptar.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (correctos.Count == 0)
            {
                pops.Find("PopFinal").gameObject.SetActive(true);
            }
            else
            {
                // Example: after packing Semillas and Bolsa, the message ends with the lines
                // "-Maletín veterinario" and "-Extintor".
                string msg = "Olvidaste guardar algo en la mochila, los objetos esenciales que ayudan a cuidar la biodiversidad son";
                foreach (string texto in correctos)
                {
                    msg += "\n-" + texto;
                }
                pops.Find("PopError").gameObject.SetActive(true);
                pops.Find("PopError").Find("Text").GetComponent<Text>().text = msg;
                // With all four essential items listed the text is long, so its size is set to 38.
                if (correctos.Count >= 4)
                {
                    pops.Find("PopError").Find("Text").GetComponent<Text>().fontSize = 38;
                }
                final = true;
            }
        });
    }

    void agregarReto()
    {
        retro.Add("Hacha", "¡Cuidado! El hacha para cortar árboles pone en riesgo la diversidad biológica de los árboles de este lugar!");
        retro.Add("Cerillos", "¡Cuidado! Los cerillos podrían causar un incendio y terminar con algunas especies vegetales y animales de la selva.");
        retro.Add("Jaula", "¡Cuidado! Las trampas para cazar animales son una amenaza para las especies de este lugar.");
        retro.Add("Cana", "¡Cuidado! La pesca es una actividad que puede terminar con algunas especies de los mares y ríos de la región. ");
        correctos.Add("Semillas");
        correctos.Add("Maletín veterinario");
        correctos.Add("Bolsa");
        correctos.Add("Extintor");
    }

    void touchSelector()
    {

        // Off-screen default so the point raycast finds nothing when no pointer exists.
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
            // An empty hit leaves hit.collider null; the resulting exception is caught and no drag
            // begins.
            try
            {
                obj = hit.collider.transform;
                print(obj.name);
                posInicial = obj.position;
                dragging = true;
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
                // Any drop within 1.5 world units of Mochila destroys the item whichever branch
                // runs; a drop farther away returns it to where the drag began.
                if (Vector2.Distance(mochila.position, obj.position) < 1.5f)
                {
                    if (retro.ContainsKey(obj.name))
                    {
                        menu.ReproducirSonido("Error");
                        pops.Find("PopError").gameObject.SetActive(true);
                        string msg;
                        retro.TryGetValue(obj.name, out msg);
                        pops.Find("PopError").Find("Text").GetComponent<Text>().text = msg;
                    }
                    else
                    {
                        // Names found in neither collection also reach this branch: they still
                        // earn a star, and Remove finds nothing to take out.
                        menu.marcador.AgregarEstrellas();
                        correctos.Remove(obj.name);
                    }
                    Destroy(obj.gameObject);
                }
                else
                {
                    obj.position = posInicial;
                }
            }
        }
    }
}
