/*
 * Wires the shared top bar under Canvas/Interfaz. The Menu and Area buttons toggle the Botones
 * drop-down, and its buttons open info popups, return to the challenge list or reload the scene.
 * Every button inside Pops closes the popup that holds it. It works with the Noda5RMenu on the
 * same GameObject, which it uses to go back to screen 2.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Noda5TInterfaz : MonoBehaviour
{
    /// <summary>
    /// True while the drop-down is taken as open; each abrirMenu call flips it.
    /// </summary>
    private bool abierto;
    private Transform canvas;

    private Transform btnMenu;

    private Transform botonesMenu;

    private Transform pops;

    private Transform area;

    private Noda5RMenu menu;

    // Use this for initialization
    private void Start()
    {
        canvas = transform.Find("Canvas");
        menu = GetComponent<Noda5RMenu>();
        btnMenu = canvas.Find("Interfaz").Find("Menu");
        botonesMenu = canvas.Find("Interfaz").Find("Botones");
        pops = canvas.Find("Interfaz").Find("Pops");
        area = canvas.Find("Interfaz").Find("Area");
        agregarMetodos();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void agregarMetodos()
    {
        // The menu button and the Area button toggle the same drop-down.
        btnMenu.GetComponent<Button>().onClick.AddListener(() =>
        {
            abrirMenu();
        });
        area.GetComponent<Button>().onClick.AddListener(() =>
        {
            abrirMenu();
        });
        foreach (Button btn in botonesMenu.GetComponentsInChildren<Button>())
        {
            switch (btn.name)
            {
                case "Ficha":
                    btn.onClick.AddListener(() =>
                    {
                        // Toggling first closes the drop-down, if it was open, before the popup
                        // appears.
                        abrirMenu();
                        pops.Find("PopFicha").gameObject.SetActive(true);
                    });
                    break;

                case "Glosario":
                    btn.onClick.AddListener(() =>
                    {
                        abrirMenu();
                        pops.Find("PopGlosario").gameObject.SetActive(true);
                    });
                    break;

                case "Creditos":
                    btn.onClick.AddListener(() =>
                    {
                        abrirMenu();
                        pops.Find("PopCreditos").gameObject.SetActive(true);
                    });
                    break;

                case "Inicio":
                    btn.onClick.AddListener(() =>
                    {
                        // With nivelActual already 2, SiguienteNivel(2) hides and reshows screen 2
                        // and takes its a == 2 branch, which activates the saved clone and
                        // destroys this object.
                        menu.nivelActual = 2;
                        abrirMenu();
                        menu.SiguienteNivel(2);
                    });
                    break;

                case "Salir":
                    btn.onClick.AddListener(() =>
                    {
                        print("salir");
                        abrirMenu();
                        // Reloading the active scene starts the activity again from screen 1.
                        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    });
                    break;
            }
        }

        // Passing true includes inactive popups. Each button closes its direct parent, so a close
        // button must be a direct child of its popup.
        foreach (Button box in pops.GetComponentsInChildren<Button>(true))
        {
            var btn = box;
            box.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Plays "Menu" to open and "Menu2" to close on the Botones Animator. The open state is kept
    /// only in abierto and is never read back from the Animator.
    /// </summary>
    private void abrirMenu()
    {
        if (!abierto)
        {
            botonesMenu.transform.GetComponent<Animator>().Play("Menu");
            abierto = true;
        }
        else
        {
            botonesMenu.transform.GetComponent<Animator>().Play("Menu2");
            abierto = false;
        }
    }
}
