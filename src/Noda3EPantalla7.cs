/*
 * Runs screen "7" as a multiple-choice question. Inicio caches the level's transforms, schedules
 * the intro pop-up and starts a coroutine that waits until the menu has a route. The route sets
 * both the question text and the letter of the right answer. Only after that are click listeners
 * wired to the answer buttons, because each listener depends on those values. A right pick shows
 * PopCorrecto and adds stars. A wrong pick plays an error sound and shows that route's error
 * pop-up. Closing either pop-up moves to the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Noda3EPantalla7 : MonoBehaviour, Noda3Pantalla
{
    private int ruta;
    /// <summary>
    /// Button name of the right answer: "B" on route 0, "C" on any other route.
    /// </summary>
    private string respuetaCorrecta;
    private string pregunta;
    private Transform nivel, globoMario, globoSandra, pops;
    private BNoda3Marcador marcador;
    private ANoda3Menu menu;
    void Start()
    {
        
    }
    public void Inicio()
    {
        this.nivel = transform.Find("Canvas").Find("7");
        this.menu = GetComponent<ANoda3Menu>();
        globoSandra = nivel.Find("Fondo").Find("GloboSandra");
        globoMario = nivel.Find("Fondo").Find("GloboMario");
        pops = nivel.Find("Pops");
        Transform pop = nivel.Find("Pops");
        // After 3.8 seconds mostrarPop shows the intro pop-up and Mario's answer balloon. Invoke
        // finds the method by this string, so the string must match the method name.
        Invoke("mostrarPop", 3.8f);
        StartCoroutine(obtenerRuta());

    }

    private IEnumerator obtenerRuta()
    {
        // Waits until the shared menu has chosen a route; -1 means no route yet.
        yield return new WaitWhile(() => menu.menu.ruta == -1);
        ruta = menu.ruta;
        respuetaCorrecta = (ruta == 0) ? "B" : "C";
        pregunta = (ruta == 0) ? "¿La leche se calienta  mediante  qué intercambio de energía?" : "¿La olla se calienta mediante  qué intercambio de energía?";
        // Listeners are added here rather than in Inicio because they read respuetaCorrecta and
        // ruta, which are only known after the wait.
        agregarMetodos();
        // Animates the question into Sandra's balloon over 3 seconds, starting at once.
        StartCoroutine(mostrarTexto(0, 3, pregunta, globoSandra.GetComponentInChildren<Text>()));
    }

    private void agregarMetodos()
    {
        // Inactive buttons are found too, since GetComponentsInChildren is called with
        // includeInactive.
        foreach (Button item in globoMario.GetComponentsInChildren<Button>(true))
        {
            // Buttons are matched by name, so on route 1 only the button named "C" counts as
            // right.
            if (item.name == respuetaCorrecta)
            {
                item.onClick.AddListener(() =>
                {
                    pops.Find("PopCorrecto").gameObject.SetActive(true);
                    // Every click of the answer replaces the listener on the pop-up button, so
                    // repeated clicks call SiguienteNivel once.
                    pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                    pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() =>
                    {
                        pops.Find("PopCorrecto").gameObject.SetActive(false);
                        menu.SiguienteNivel();
                    });
                    // Stars are added when the answer is clicked, not when the pop-up is closed.
                    menu.marcador.AgregarEstrellas();
                });
            }
            else
            {
                item.onClick.AddListener(() =>
                {
                    // Route 0 uses PopRuta1 and other routes use PopRuta2; like the right answer,
                    // both lead on to the next level.
                    if (ruta == 0)
                    {
                        pops.Find("PopRuta1").gameObject.SetActive(true);
                        menu.ReproducirSonido("Error");
                        pops.Find("PopRuta1").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                        pops.Find("PopRuta1").GetComponentInChildren<Button>().onClick.AddListener(() =>
                        {
                            pops.Find("PopRuta1").gameObject.SetActive(false);
                            menu.SiguienteNivel();
                        });
                    }
                    else
                    {
                        menu.ReproducirSonido("Error");
                        pops.Find("PopRuta2").gameObject.SetActive(true);
                        pops.Find("PopRuta2").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                        pops.Find("PopRuta2").GetComponentInChildren<Button>().onClick.AddListener(() =>
                        {
                            pops.Find("PopRuta2").gameObject.SetActive(false);
                            menu.SiguienteNivel();
                        });
                    }


                });
            }
        }
        // The first child of Pops is taken as the intro pop-up, and its button only hides it.
        pops.GetChild(0).GetComponentInChildren<Button>().onClick.AddListener(() =>
        {
            pops.GetChild(0).gameObject.SetActive(false);
        });

    }

    private void mostrarPop()
    {
        // The answer balloon appears together with the intro pop-up.
        pops.GetChild(0).gameObject.SetActive(true);
        globoMario.gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits tiempoEmpezar seconds, then passes the text and target Text to the Noda3AnimateText on
    /// the same GameObject, with tiempo as its duration.
    /// </summary>
    private IEnumerator mostrarTexto(float tiempoEmpezar, float tiempo, string text, Text globo)
    {
        yield return new WaitForSeconds(tiempoEmpezar);
        Noda3AnimateText textAnim = GetComponent<Noda3AnimateText>();
        textAnim.animateString(tiempo, text, globo);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
