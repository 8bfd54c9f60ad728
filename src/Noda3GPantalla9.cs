/*
 * Runs screen "9", which ends by jumping to level 11. This screen has no route, so Inicio caches
 * the level's transforms and wires every listener at once. Closing Pop1 animates the question into
 * Sandra's balloon, and 3 seconds later shows Mario's answer balloon. Answer C shows PopCorrecto
 * and adds stars. A or B plays an error sound and shows PopIncorrecto, whose button then opens
 * PopCorrecto without adding stars. Closing PopCorrecto on either path switches the background
 * music, saves stars and calls SiguienteNivel(11).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Noda3GPantalla9 : MonoBehaviour, Noda3Pantalla

{
    private Noda3AnimateText animText;
    private Transform nivel, pops, globoResp, globoPreg;
    private Vector3 posInicial;
    private ANoda3Menu menu;

    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("9");
        pops = nivel.Find("Pops");
        menu = GetComponent<ANoda3Menu>();
        animText = GetComponent<Noda3AnimateText>();
        globoResp = nivel.Find("Fondo").Find("GloboMario");
        globoPreg = nivel.Find("Fondo").Find("GloboSandra");
        AgregarMetodos();
    }

    void Start()
    {


    }

    void Update()
    {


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

    private void mostrarGlobo()
    {
        globoResp.gameObject.SetActive(true);
    }

    private void AgregarMetodos()
    {
        // Only the button under Pop1 gets a listener in this loop; the other pop-up buttons get
        // theirs when an answer is clicked.
        foreach (Button item in pops.GetComponentsInChildren<Button>(true))
        {
            Button btn = item;
            if (btn.transform.parent.name == "Pop1")
            {
                btn.onClick.AddListener(() =>
                {

                    // The question animates over 2.8 seconds, starting at once.
                    StartCoroutine(mostrarTexto(0f, 2.8f, "¿El sol manda su energía a la flor  mediante  qué intercambio de energía?", globoPreg.GetComponentInChildren<Text>()));
                    btn.transform.parent.gameObject.SetActive(false);
                    // The 3-second delay lets the balloon appear just after the 2.8-second
                    // animation ends; Invoke finds mostrarGlobo by its name.
                    Invoke("mostrarGlobo", 3f);

                });
            }
        }
        // C is the right answer, and stars are added as soon as it is clicked.
        globoResp.Find("C").GetComponent<Button>().onClick.AddListener(() =>
        {
            pops.Find("PopCorrecto").gameObject.SetActive(true);
            menu.marcador.AgregarEstrellas();
            // Clearing first keeps repeated right clicks from stacking listeners, so one close
            // calls SiguienteNivel(11) once.
            pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                pops.Find("PopCorrecto").gameObject.SetActive(false);
                menu.reproducirMusicaFondo("Tropical_Jazz_Paradise");
                // Stars are saved before the jump to level 11.
                menu.marcador.GuardarEstrellas();
                menu.SiguienteNivel(11);
            });

        });
        globoResp.Find("B").GetComponent<Button>().onClick.AddListener(() =>
        {
            menu.ReproducirSonido("Error");
            pops.Find("PopIncorrecto").gameObject.SetActive(true);
            // Each wrong click replaces the listeners on the same pop-up buttons, so repeated wrong
            // clicks jump once.
            pops.Find("PopIncorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            pops.Find("PopIncorrecto").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                pops.Find("PopIncorrecto").gameObject.SetActive(false);
                // After a wrong answer, closing PopIncorrecto still leads through PopCorrecto, but
                // no stars are added on this path.
                pops.Find("PopCorrecto").gameObject.SetActive(true);
                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() =>
                {
                    pops.Find("PopCorrecto").gameObject.SetActive(false);
                    menu.reproducirMusicaFondo("Tropical_Jazz_Paradise");
                    menu.marcador.GuardarEstrellas();
                    menu.SiguienteNivel(11);
                });
            });

        });
        // A follows the same path as B.
        globoResp.Find("A").GetComponent<Button>().onClick.AddListener(() =>
        {
            menu.ReproducirSonido("Error");
            pops.Find("PopIncorrecto").gameObject.SetActive(true);
            pops.Find("PopIncorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            pops.Find("PopIncorrecto").GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                pops.Find("PopIncorrecto").gameObject.SetActive(false);
                pops.Find("PopCorrecto").gameObject.SetActive(true);
                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() =>
                {
                    pops.Find("PopCorrecto").gameObject.SetActive(false);
                    menu.reproducirMusicaFondo("Tropical_Jazz_Paradise");
                    menu.marcador.GuardarEstrellas();
                    menu.SiguienteNivel(11);
                });
            });

        });
    }


}
