/*
 * Drives an information screen. The cover button opens Pops, the Pops button opens Pops2, and the
 * Pops2 button closes it. Each button in the "Menu" group shows the "Escenas" container and the
 * child scene named like the button, and remembers that scene in escenaActual. BtnEscenas then
 * hides that scene, the container and itself.
 */
using UnityEngine;

public class Noda3Pantalla14 : MonoBehaviour, Noda3Pantalla
{
    int noInstruccion;
    Transform nivel, pops, pops2,portada,escenas,menuEscenas;
    GameObject escenaActual;
    ANoda3Menu menu;
    UnityEngine.UI.Button btnEscenas;
    void Start()
    {
       
    }
    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("14");
        pops = nivel.Find("Pops");
        pops2 = nivel.Find("Pops2");
        portada = nivel.Find("Portada");
        menuEscenas = nivel.Find("Menu");
        btnEscenas = nivel.Find("BtnEscenas").GetComponent<UnityEngine.UI.Button>();
        escenas = nivel.Find("Escenas");
        menu = GetComponent<ANoda3Menu>();
        agregarMetodos();

    }

    void agregarMetodos()
    {
        portada.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(delegate ()
        {
            portada.gameObject.SetActive(false);
            pops.gameObject.SetActive(true);
        });
        
        pops.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(delegate ()
        {
            pops.gameObject.SetActive(false);
            pops2.gameObject.SetActive(true);
        });

        pops2.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(delegate ()
        {
            pops2.gameObject.SetActive(false);
        });
        btnEscenas.onClick.AddListener(delegate ()
        {
            btnEscenas.gameObject.SetActive(false);
            // escenaActual is set only by a menu button, so a scene must have been opened before
            // this back button is pressed.
            escenaActual.SetActive(false);
            escenas.gameObject.SetActive(false);

        });
        foreach (var btn in menuEscenas.GetComponentsInChildren<UnityEngine.UI.Button>())
        {
            btn.onClick.AddListener(delegate ()
            {
                escenas.gameObject.SetActive(true);
                btnEscenas.gameObject.SetActive(true);
                // Scenes are looked up by button name, so each menu button must share its name
                // with a child of "Escenas".
                escenas.Find(btn.name).gameObject.SetActive(true);
                escenaActual = escenas.Find(btn.name).gameObject;

            });
        }

        
    }
	void Update () {
		
	}
}
