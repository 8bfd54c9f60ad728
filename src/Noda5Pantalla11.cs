/*
 * Drives the mission-select screen on canvas child "11": numbered mission buttons open levels 12
 * to 15, and a clickable elder speech bubble shows an animated explanation. Inicio runs its setup
 * once, leaving only missions numbered below 2 enabled. Finished activities call
 * DeshabilitarMision, which disables that mission and enables the next; when no enabled mission
 * button remains, level 16 loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Noda5Pantalla11 : MonoBehaviour, Noda5Pantalla
{
    bool inicio = false;
    Noda5RMenu menu;
    Transform nivel;
    Transform misiones;
    Transform globoAnciano;
    Button btnAnciano;

    void Start()
    {

    }


    void Update()
    {

    }

    public void Inicio()
    {
        // Repeat calls return here, so listeners are never added twice.
        if (inicio) return;
        inicio = true;
        nivel = transform.Find("Canvas").Find("11");
        misiones = nivel.Find("Misiones");
        globoAnciano = nivel.Find("GloboAnciano");
        menu = GetComponent<Noda5RMenu>();
        btnAnciano = globoAnciano.GetComponent<Button>();
        agregarMetodos();

        btnAnciano.onClick.AddListener(() =>
        {
            globo();
        });

        // Button names must parse as integers or int.Parse throws; mission 1 stays usable and
        // every higher-numbered active button starts disabled.
        foreach (Button btn in misiones.GetComponentsInChildren<Button>())
        {
            if (btn.interactable && int.Parse(btn.name) >= 2)
            {
                btn.interactable = false;
            }
        }

    }


    /// <summary>
    /// Each click moves the bubble on: empty text starts the animation (0.2 s delay, 3 s duration),
    /// partly typed text is completed at once by ending the animation, and the full text is left as
    /// it is.
    /// </summary>
    void globo()
    {
        if (globoAnciano.GetComponentInChildren<Text>().text == "Todos los seres vivos necesitan alimentarse. La forma de obtención del alimento determina su lugar en la cadena alimenticia.")
        {
            return;
        }
        else if (globoAnciano.GetComponentInChildren<Text>().text == string.Empty)
        {
            StartCoroutine(mostrarTexto(.2f, 3f, "Todos los seres vivos necesitan alimentarse. La forma de obtención del alimento determina su lugar en la cadena alimenticia.", globoAnciano.GetComponentInChildren<Text>()));
        }
        else
        {
            Noda5QAnimateText textAnim = GetComponent<Noda5QAnimateText>();
            textAnim.endAnimation();
            globoAnciano.GetComponentInChildren<Text>().text = "Todos los seres vivos necesitan alimentarse. La forma de obtención del alimento determina su lugar en la cadena alimenticia.";
        }
    }

    void agregarMetodos()
    {
        foreach (Button btn in misiones.GetComponentsInChildren<Button>())
        {
            btn.onClick.AddListener(() =>
            {
                switch (btn.name)
                {
                    case "1": menu.SiguienteNivel(12); break;
                    case "2":
                        menu.SiguienteNivel(13);
                        // Mission 2 also switches the background music when entering level 13.
                        menu.reproducirMusicaFondo("Sound_aventuraviajereto");
                        break;
                    case "3": menu.SiguienteNivel(14); break;
                    case "4": menu.SiguienteNivel(15); break;
                }
            });
        }
    }

    IEnumerator mostrarTexto(float tiempoEmpezar, float tiempo, string text, Text globo)
    {
        yield return new WaitForSeconds(tiempoEmpezar);
        globo.transform.parent.gameObject.SetActive(true);
        Noda5QAnimateText textAnim = this.GetComponent<Noda5QAnimateText>();
        textAnim.animateString(tiempo, text, globo);
    }

    public void DeshabilitarMision(int noMision)
    {
        globoAnciano.gameObject.SetActive(false);
        misiones.Find("" + noMision).GetComponent<Button>().interactable = false;
        misiones.Find("" + (noMision + 1)).GetComponent<Button>().interactable = true;
        // Any still-interactable mission button ends the check; reaching the end means every
        // mission is done.
        foreach (Button btn in misiones.GetComponentsInChildren<Button>())
        {
            if (btn.interactable)
            {
                return;
            }
        }
        menu.SiguienteNivel(16);
    }
}
