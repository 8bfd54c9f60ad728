/*
 * Runs screen "10", where each of three statements is marked by picking one of two buttons. A
 * button name is read as the statement number followed by "C" or "I", for example "2C". A pick
 * dims both buttons in its row, highlights the chosen one and records its name in selecciones.
 * Once all three rows have a pick, Seguir appears. Seguir checks for the pattern I, C, I, shows
 * PopCorrecto with stars or PopIncorrecto, and then hides itself. Each pop-up's button hides its
 * pop-up; PopIncorrecto leads to PopFin before the level advances.
 */
using UnityEngine;
using UnityEngine.UI;

public class Noda3Pantalla10 : MonoBehaviour, Noda3Pantalla
{
    delegate void Seleccionar();
    private Transform nivel, respuestas, pops, seguir;
    private ANoda3Menu menu;
    /// <summary>
    /// Indexed by statement number minus one; null means that row has no pick yet.
    /// </summary>
    private string[] selecciones = new string[3];


    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("10");
        pops = nivel.Find("Pops");
        seguir = nivel.Find("Seguir");
        menu = GetComponent<ANoda3Menu>();
        respuestas = nivel.Find("Actividad").Find("Respuestas");
        agregarMetodos();

    }
    private void agregarMetodos()
    {
        // Only active buttons are collected, because includeInactive is not passed.
        foreach (Button item in respuestas.GetComponentsInChildren<Button>())
        {
            Button btn = item;
            Seleccionar selec = () =>
            {
                // An alpha of 1 out of 255 makes both options in the row nearly transparent, and
                // the picked one is then restored to full opacity.
                respuestas.Find(btn.name.Substring(0, 1) + "C").GetComponent<Image>().color = new Color32(255, 255, 255, 1);
                respuestas.Find(btn.name.Substring(0, 1) + "I").GetComponent<Image>().color = new Color32(255, 255, 255, 1);
                btn.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                // For "3I", Substring gives "3", so the name is stored at index 2. A name without
                // a leading digit from 1 to 3 throws here.
                selecciones[int.Parse(btn.name.Substring(0, 1)) - 1] = btn.name;
                // A later pick in a row overwrites that row's entry.
                if (selecciones[0] != null && selecciones[1] != null && selecciones[2] != null)
                {
                    seguir.gameObject.SetActive(true);
                }
            };
            btn.onClick.AddListener(() =>
            {
                selec();
            });
        }
        foreach (Button item in pops.GetComponentsInChildren<Button>(true))
        {
            Button btn = item;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);

                // Pop-ups are told apart by the parent's name.
                if (btn.transform.parent.name == "PopCorrecto")
                {
                    menu.SiguienteNivel();
                    menu.marcador.GuardarEstrellas();
                }
                else if (btn.transform.parent.name == "PopIncorrecto")
                {
                    pops.Find("PopFin").gameObject.SetActive(true);
                    menu.ReproducirSonido("TerminarReto");
                    menu.reproducirMusicaFondo("Tropical_Jazz_Paradise");
                }
                else if (btn.transform.parent.name == "PopFin")
                {
                    menu.SiguienteNivel();
                    menu.marcador.GuardarEstrellas();
                }
            });
        }
        seguir.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Only the exact picks 1I, 2C and 3I count as right.
            if (selecciones[0].EndsWith("I") && selecciones[1].EndsWith("C") && selecciones[2].EndsWith("I"))
            {
                pops.Find("PopCorrecto").gameObject.SetActive(true);
                menu.ReproducirSonido("TerminarReto");
                menu.marcador.AgregarEstrellas();
            }
            else
            {
                pops.Find("PopIncorrecto").gameObject.SetActive(true);

            }

            // Because all three entries are set by now, any later pick shows Seguir again.
            seguir.gameObject.SetActive(false);

        });


    }

    void Start()
    {

    }


    void Update()
    {

    }
}
