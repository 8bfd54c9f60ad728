/*
 * Collects a name: pressing Aceptar stores the input text in nombreAlbergue, writes a welcome line
 * onto the level 18 sign and advances the menu. Inicio must run first to find the field, the
 * button and the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Noda5Pantalla17 : MonoBehaviour,Noda5Pantalla
{
    Noda5RMenu menu;

    Transform nivel;
    Transform pops;
    Transform actividad;

    InputField input;
    Button aceptar;

    public string nombreAlbergue =string.Empty;


    void Start()
    {
    }


    void Update()
    {
    }

    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("17");
        pops = nivel.Find("Pops");
        actividad = nivel.Find("Actividad");
        input = actividad.Find("Input").GetComponent<InputField>();
        aceptar = actividad.Find("Aceptar").GetComponent<Button>();
        menu = GetComponent<Noda5RMenu>();


        agregarMetodos();
    }

    void agregarMetodos()
    {
        // Without the true argument, only buttons on popups active at this moment are found and
        // given a close handler.
        var items = pops.GetComponentsInChildren<UnityEngine.UI.Button>();
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            var btn = item;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
            });
        }

        aceptar.onClick.AddListener(() =>
        {
            nombreAlbergue = input.text;           
            // The path runs from this object's first child through 18/Actividad/Letrero to the
            // Text on Letrero's first child.
            transform.GetChild(0).Find("18").Find("Actividad").Find("Letrero").GetChild(0).GetComponent<Text>().text = "Bienvenido a " + nombreAlbergue;
            menu.SiguienteNivel();
        });
        
    }
}
