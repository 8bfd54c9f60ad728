/*
 * Runs a single-choice screen. Tapping the activity button named Selva shows PopFinal and adds a
 * star, while any other button shows PopIncorrecto with the error sound. Closing PopFinal advances
 * the menu to the next level.
 */
#region

using UnityEngine;
using UnityEngine.UI;

#endregion

public class Noda5CPantalla5 : MonoBehaviour, Noda5Pantalla
{
    private Noda5RMenu menu;

    private Transform nivel, pops, actividad;

    /// <summary>
    ///     Usa este método para inicial
    /// </summary>
    private void Start() { }

    /// <summary>
    ///     Update is called once per frame
    /// </summary>
    private void Update() { }

    /// <summary>
    ///     Metodo para recibir la instancia del menu y el gameObject
    /// </summary>
    public void Inicio()
    {
        menu = GetComponent<Noda5RMenu>();
        nivel = transform.Find("Canvas").Find("5");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        agregarMetodos();
    }

    /// <summary>
    ///     Agregar Metodos
    /// </summary>
    private void agregarMetodos()
    {
        // Passing true includes inactive children, so pop-ups hidden at start still get their
        // close behaviour.
        foreach (var button in pops.GetComponentsInChildren<Button>(true))
        {
            var btn = button;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
                // Closing PopFinal is the only path in this screen that calls SiguienteNivel.
                if (btn.transform.parent.name == "PopFinal")
                {
                    menu.SiguienteNivel();
                }
            });
        }

        // Without the true flag, only buttons active at this moment get listeners.
        foreach (var button in actividad.GetComponentsInChildren<Button>())
        {
            var btn = button;
            btn.onClick.AddListener(() =>
            {
                if (btn.name == "Selva")
                {
                    pops.Find("PopFinal").gameObject.SetActive(true);
                    menu.marcador.AgregarEstrellas();
                }
                else
                {
                    pops.Find("PopIncorrecto").gameObject.SetActive(true);
                    menu.ReproducirSonido("Error");
                }
            });
        }
    }
}
