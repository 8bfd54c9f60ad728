/*
 * Sets up the start screen by pointing the Inicio, Menu and GenericUI canvases at the main camera.
 * It then starts the background music on sound source 0 and seeds two PlayerPrefs keys when they
 * are missing. The entry button swaps the start screen for the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Oda1_1Inicio : MonoBehaviour
{

    GameObject inicio;
    GameObject menu;
    GameObject genericUI;

    Button btnEntrar;

    // Use this for initialization
    void Start()
    {
        inicio = transform.Find("Inicio").gameObject;
        inicio.GetComponent<Canvas>().worldCamera = Camera.main;
        menu = transform.Find("Menu").gameObject;
        menu.GetComponent<Canvas>().worldCamera = Camera.main;
        genericUI = transform.Find("GenericUI").gameObject;
        genericUI.GetComponent<Canvas>().worldCamera = Camera.main;

        btnEntrar = inicio.transform.Find("btnEntrar").GetComponent<Button>();

        btnEntrar.onClick.AddListener(() => { abrirMenu(); });

        GetComponent<Oda1_1ASoundManager>().playSound("Sound_aventuraviajereto2",0);

        // Existing values are kept; only absent keys get these defaults.
        if (!PlayerPrefs.HasKey("IdMiembro"))
            PlayerPrefs.SetInt("IdMiembro", 0);

        if (!PlayerPrefs.HasKey("IdOda"))
            PlayerPrefs.SetInt("IdOda", 18);
    }

    private void abrirMenu()
    {
        inicio.SetActive(false);
        menu.SetActive(true);
        genericUI.SetActive(true);
        // GenericUI is shown, but its game UI, backpack and blocking screen are hidden, so the
        // menu opens without them.
        genericUI.transform.Find("gameUI").gameObject.SetActive(false);
        genericUI.transform.Find("gameUI").Find("herramientas").gameObject.SetActive(false);
        genericUI.transform.Find("imgBlockScreen").gameObject.SetActive(false);
    }
}
