/*
 * Runs a screen in which GloboAbuelo asks questions and the player answers by tapping images, then
 * a closing exchange between the two bubbles leads to the next level. Inicio caches the Canvas/4
 * transforms and wires every listener. noPregunta is the single index that all listeners share
 * into preguntas and respuestas. Correct image taps and bubble taps advance it. Each bubble
 * disables its own Button when tapped, so which bubble is enabled at a given moment sets the order
 * of the exchange.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

#endregion

public class Noda5BPantalla4 : MonoBehaviour, Noda5Pantalla
{
    /// <summary>
    /// Indexed by noPregunta. Entries 0 to 4 are quiz questions shown in GloboAbuelo. Entries 5 and
    /// 7 appear in GloboNino and entry 6 in GloboAbuelo.
    /// </summary>
    private string[] preguntas = {
        "¿Cuál es el elemento que pertenece al reino animal?",
        "Toca el elemento que pertenezca al reino monera.",
        "Toca el elemento que pertenezca al reino vegetal.",
        "Toca el elemento que pertenezca al reino fungi.",
        "Toca el elemento que pertenezca al reino protista.",
        "En este lugar hay muchas plantas y animales.",
        "Y esto es sólo una pequeña parte de toda la diversidad natural que existe.",
        "Me gustaría viajar a un lugar megadiverso."
    };

    /// <summary>
    /// Parallel to preguntas. At indices 0 to 4 each entry must equal the GameObject name of the
    /// correct Actividad image, because the tap listener compares btn.name with
    /// respuestas[noPregunta].
    /// </summary>
    private string[] respuestas = {"Ardilla", "Queso", "Flores", "Hongo", "Amebas", "GloboNino", "GloboAbuelo", "GloboNino"};


    private Transform nivel, pops, actividad, globoAbuelo, globoNino, btnAyuda, btnLupa;
    private Text txtNino, txtAbuelo;


    /// <summary>
    /// Only ever increases, from 0 up to 7. Every listener reads the current value at the moment of
    /// the tap.
    /// </summary>
    private int noPregunta = 0;
    private Noda5RMenu menu;

    /// <summary>
    ///     Use this for initialization
    /// </summary>
    void Start() { }

    /// <summary>
    ///     Update is called once per frame
    /// </summary>
    void Update() { }

    /// <summary>
    ///     Inits this instance.
    /// </summary>
    public void Inicio()
    {
        // Every lookup uses a fixed child name under Canvas/4. A missing child leaves a null that
        // fails at its first use, so Inicio must run before any bubble is tapped.
        menu = GetComponent<Noda5RMenu>();
        nivel = transform.Find("Canvas").Find("4");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        globoAbuelo = nivel.Find("GloboAbuelo");
        globoNino = nivel.Find("GloboNino");
        txtNino = globoNino.GetComponentInChildren<Text>();
        txtAbuelo = globoAbuelo.GetComponentInChildren<Text>();
        btnLupa = nivel.Find("Lupa");
        agregarMetodos();
    }
    /// <summary>
    ///     Adds the metodos.
    /// </summary>
    private void agregarMetodos()
    {
        // Passing true includes inactive pop-ups, so pops hidden at start are wired too. Each
        // button closes its own parent pop.
        foreach (var button in pops.GetComponentsInChildren<Button>(true))
        {
            var btn = button;
            btn.onClick.AddListener(() => { btn.transform.parent.gameObject.SetActive(false); });
        }
        btnLupa.GetComponent<Button>().onClick.AddListener(() => { pops.Find("PopAyuda").gameObject.SetActive(true); });
        globoNino.GetComponent<Button>().onClick.AddListener(() =>
        {
            menu.ReproducirSonido("MensajesGlobo");
            // Increments before reading, so from index 6 this shows preguntas[7].
            noPregunta++;
            StartCoroutine(mostrarTexto(0f, 1.5f, preguntas[noPregunta], globoNino.GetComponentInChildren<Text>()));
            // Clears the GloboNino text after 1.5 s, the same duration passed to the animation.
            Invoke("ocultarTextoNino", 1.5f);
            globoNino.GetComponent<Button>().enabled = false;
            // Index 7 is the last line. The screen then advances after 4 s instead of handing the
            // turn back to GloboAbuelo.
            if (noPregunta == 7)
            {
                StartCoroutine(cambiarPantalla(4f));
            }
            else
            {
                globoAbuelo.GetComponent<Button>().enabled = true;
            }
        });
        globoAbuelo.GetComponent<Button>().onClick.AddListener(() =>
        {
            menu.ReproducirSonido("MensajesGlobo");
            // Disabled at once so a repeated tap cannot run this handler again. It is enabled
            // again only after the fifth correct answer, or by a GloboNino tap below index 7.
            globoAbuelo.GetComponent<Button>().enabled = false;
            // Index 5 is reached only by the last correct quiz answer, so this branch plays the
            // closing exchange instead of the quiz.
            if (noPregunta == 5)
            {
                noPregunta++;
                StartCoroutine(mostrarTexto(0f, 2.5f, preguntas[noPregunta], globoAbuelo.GetComponentInChildren<Text>()));
                Invoke("ocultarTextoNino", 2.5f);
                // GloboNino is shown and made tappable so the player can trigger the final line.
                globoNino.gameObject.SetActive(true);
                globoAbuelo.GetComponent<Button>().enabled = false;
                globoNino.GetComponent<Button>().enabled = true;
            }
            else
            {
                // Each Image under Actividad, inactive ones included, gets a new Button whose
                // listener judges the tap. For example, at index 2 a tap on the image named Flores
                // counts, moves to index 3 and shows preguntas[3].
                foreach (var image in actividad.GetComponentsInChildren<Image>(true))
                {
                    Button btn = image.gameObject.AddComponent<Button>();
                    btn.onClick.AddListener(() =>
                    {
                        // noPregunta is read at tap time, not when the listener was added, so this
                        // one set of listeners serves every question.
                        if (btn.name == respuestas[noPregunta])
                        {
                            noPregunta++;
                            // The indices after the increment run 1 to 4 in this branch; the answer
                            // that moves to index 5 earns its star in the else branch. That last
                            // correct answer gives the turn to the boy.
                            if (noPregunta < 5)
                            {
                                menu.marcador.AgregarEstrellas();
                                StartCoroutine(mostrarTexto(0f, 1.5f, preguntas[noPregunta], globoAbuelo.GetComponentInChildren<Text>()));
                            }
                            else
                            {
                                menu.marcador.AgregarEstrellas();
                                menu.ReproducirSonido("MensajesGlobo");
                                StartCoroutine(mostrarTexto(0f, 1.5f, preguntas[noPregunta], globoNino.GetComponentInChildren<Text>()));
                                globoNino.gameObject.SetActive(true);
                                txtAbuelo.text = string.Empty;
                                globoAbuelo.GetComponent<Button>().enabled = true;
                                Invoke("ocultarTextoAbuelo", 1.5f);
                            }
                        }
                        else
                        {
                            // Once the quiz has reached index 5, wrong taps show no pop-up and
                            // play no sound.
                            if (noPregunta < 5)
                            {
                                pops.Find("PopUp1").gameObject.SetActive(true);
                                menu.ReproducirSonido("Error");
                            }
                        }
                    });
                }
                // Shows the current question in GloboAbuelo. On the first pass this is
                // preguntas[0].
                StartCoroutine(mostrarTexto(0f, 1.5f, preguntas[noPregunta], globoAbuelo.GetComponentInChildren<Text>()));
            }
        });
    }

    /// <summary>
    ///     Invocado Ocultar textoabuelo
    /// </summary>
    private void ocultarTextoAbuelo()
    {
        txtAbuelo.text = String.Empty;
    }

    /// <summary>
    ///     Invocado Ocultar textonino
    /// </summary>
    private void ocultarTextoNino()
    {
        txtNino.text = String.Empty;
    }

    /// <summary>
    ///     Cambiars the pantalla.
    /// </summary>
    /// <returns>The pantalla.</returns>
    private IEnumerator cambiarPantalla(float tiempo)
    {
        // Delays menu.SiguienteNivel by tiempo seconds.
        yield return new WaitForSeconds(tiempo);
        menu.SiguienteNivel();
    }

    /// <summary>
    ///     Switches the texto.
    /// </summary>
    /// <returns>The texto.</returns>
    /// <param name="tiempoEmpezar">Tiempo empezar.</param>
    /// <param name="tiempo">Tiempo.</param>
    /// <param name="text">Text.</param>
    /// <param name="globo">Globo.</param>
    private IEnumerator mostrarTexto(float tiempoEmpezar, float tiempo, string text, Text globo)
    {
        // The bubble is the parent of the Text. It is activated before the text and duration are
        // passed to Noda5QAnimateText on this same GameObject.
        yield return new WaitForSeconds(tiempoEmpezar);
        globo.transform.parent.gameObject.SetActive(true);
        var textAnim = GetComponent<Noda5QAnimateText>();
        textAnim.animateString(tiempo, text, globo);
    }
}
