/*
 * Runs a pull-out menu for the UI under this object's first child. Start finds the panels and
 * buttons by name and wires their clicks. Update then re-checks every frame, hiding the whole menu
 * while the index or final-challenge panel is showing, and swapping the exit and home buttons
 * depending on the cover panel. Clicks toggle the dropdown animation, open one of three info
 * panels on a shared backdrop, close them all through the backdrop's zone button, or leave.
 */
using UnityEngine;
using UnityEngine.UI;

public class Oda2_9_Menu : MonoBehaviour
{
    GameObject Menu;
    GameObject index;
    GameObject portada;
    GameObject retoF;
    /// <summary>
    /// Tracks whether the dropdown is open. It starts false, so the first click plays the opening
    /// animation.
    /// </summary>
    bool m;
    Button btnMenu;
    Button zona;
    Button btnFicha;
    Button btnGlosario;
    Button btnCred;
    Button btnInicio;
    Button btnSalir;

    void Start()
    {
        Menu = transform.GetChild(0).transform.Find("Menu").gameObject;
        index = transform.GetChild(0).transform.Find("index").gameObject;
        portada = transform.GetChild(0).transform.Find("portada").gameObject;
        retoF = transform.GetChild(0).transform.Find("RetoFinal").gameObject;
        btnMenu = Menu.transform.Find("btnMenu").GetComponent<Button>();
        zona = Menu.transform.Find("fondo").Find("zona").GetComponent<Button>();
        btnFicha = Menu.transform.Find("desplegable").Find("ficha").GetComponent<Button>();
        btnGlosario = Menu.transform.Find("desplegable").Find("glosario").GetComponent<Button>();
        btnCred = Menu.transform.Find("desplegable").Find("creditos").GetComponent<Button>();
        btnInicio = Menu.transform.Find("desplegable").Find("inicio").GetComponent<Button>();
        btnSalir = Menu.transform.Find("desplegable").Find("salir").GetComponent<Button>();

        btnMenu.onClick.AddListener(() => { movimientoMenu(); });
        zona.onClick.AddListener(() => { cerrarExtras(); });
        btnFicha.onClick.AddListener(() => { abrirExtras(btnFicha); });
        btnGlosario.onClick.AddListener(() => { abrirExtras(btnGlosario); });
        btnCred.onClick.AddListener(() => { abrirExtras(btnCred); });
        btnInicio.onClick.AddListener(() => { abrirExtras(btnInicio); });
        btnSalir.onClick.AddListener(() => { abrirExtras(btnSalir); });

        // Defaults are written only when a key is absent, so any value already stored is kept.
        if (!PlayerPrefs.HasKey("IdMiembro")) { PlayerPrefs.SetInt("IdMiembro", 0); }
        if (!PlayerPrefs.HasKey("IdOda")) { PlayerPrefs.SetInt("IdOda", 9); }
    }

    void Update()
    {
        // Because this is polled every frame, menu visibility follows the other panels without
        // needing any events.
        if (index.activeInHierarchy || retoF.activeInHierarchy)
        {
            Menu.SetActive(false);
        }
        else
        {
            Menu.SetActive(true);
        }

        // Exactly one of the two buttons shows at a time: exit on the cover, home everywhere else.
        if (portada.activeInHierarchy)
        {
            btnSalir.gameObject.SetActive(true);
            btnInicio.gameObject.SetActive(false);
        }
        else
        {
            btnSalir.gameObject.SetActive(false);
            btnInicio.gameObject.SetActive(true);
        }
    }


    void movimientoMenu()
    {
        if (!m)
        {
            // The Animator is looked up again on each click rather than cached.
            Menu.transform.Find("desplegable").GetComponent<Animator>().Play("abrirMenu");
            m = true;
        }
        else
        {
            Menu.transform.Find("desplegable").GetComponent<Animator>().Play("cerrarMenu");
            m = false;
        }
    }


    void abrirExtras(Button bot)
    {
        // Dispatch is by the clicked GameObject's name, which must match the names passed to Find
        // in Start.
        if (bot.name == "ficha")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(true);
            Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(true);
        }
        else if (bot.name == "glosario")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(true);
            Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(true);
        }
        else if (bot.name == "creditos")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(true);
            Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(true);
        }
        else if (bot.name == "inicio")
        {
            // Home enables the Clon object of the Oda2_9_Reto1 on this same GameObject, then
            // destroys this GameObject along with its menu listeners.
            GetComponent<Oda2_9_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
        else if (bot.name == "salir")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(false);
            // Exit reloads the active scene by name, so all scene state starts over.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    void cerrarExtras()
    {
        // Hides the backdrop and all three panels, whichever one was opened.
        Menu.transform.Find("fondo").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(false);
    }
}
