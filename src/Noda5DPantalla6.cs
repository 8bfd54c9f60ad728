#region

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class Noda5DPantalla6 : MonoBehaviour, Noda5Pantalla
{
    private Noda5RMenu menu;
    private Transform nivel, pops, globoNino;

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
        nivel = transform.Find("Canvas").Find("6");
        pops = nivel.Find("Pops");
        globoNino = nivel.Find("GloboNino");
        menu.ReproducirSonido("MensajesGlobo");
        // The text animates over 1 second and the final pop opens at 2 seconds. That leaves about
        // a second for the greeting to stay readable.
        StartCoroutine(mostrarTexto(0f, 1f, "¡Vamos a la selva!", globoNino.GetComponentInChildren<Text>()));
        Invoke("mostrarPop", 2f);
        agregarMetodos();
    }
    /// <summary>
    ///     Invocado Mostrar pop.
    /// </summary>
    private void mostrarPop()
    {
        pops.Find("PopFinal").gameObject.SetActive(true);
    }
    /// <summary>
    ///     Metodo para agregar los eventos a los botones
    /// </summary>
    private void agregarMetodos()
    {
        foreach (var button in pops.GetComponentsInChildren<Button>(true))
        {
            var btn = button;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
                if (btn.transform.parent.name == "PopFinal")
                {
                    menu.SiguienteNivel();
                    // The jungle background music starts together with the level change.
                    menu.reproducirMusicaFondo("Sound_selva");
                }
            });
        }
    }
    private IEnumerator mostrarTexto(float tiempoEmpezar, float tiempo, string text, Text globo)
    {
        yield return new WaitForSeconds(tiempoEmpezar);
        globo.transform.parent.gameObject.SetActive(true);
        var textAnim = GetComponent<Noda5QAnimateText>();
        textAnim.animateString(tiempo, text, globo);
    }
}
