/*
 * Builds a slide-out menu for an activity screen, wiring its buttons in Start and then adjusting
 * its visibility every frame. Update hides the whole menu while the Index or Evaluacion objects
 * are active, and shows the salir button only while Retos is active, with inicio shown otherwise.
 * Menu buttons open ficha, glosario or creditos panels inside a shared "fondo" overlay, and
 * clicking the overlay's zona closes all of them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Oda2_8_Menu : MonoBehaviour
{
    GameObject Menu, index, portada, retoF;
    bool m;
    Button btnMenu, zona, btnFicha, btnGlosario, btnCred, btnInicio, btnSalir;

    private void Start()
    {
        // The menu root is reached through child index 7, so reordering this object's children
        // changes which menu is found.
        Menu = this.transform.GetChild(7).transform.Find("Menu").gameObject;
        index = this.transform.Find("Index").gameObject;
        portada = this.transform.Find("Retos").gameObject;
        retoF = this.transform.Find("Evaluacion").gameObject;
        btnMenu = Menu.transform.Find("btnMenu").GetComponent<Button>();
        zona = Menu.transform.Find("fondo").Find("zona").GetComponent<Button>();
        btnFicha = Menu.transform.Find("desplegable").Find("ficha").GetComponent<Button>();
        btnGlosario = Menu.transform.Find("desplegable").Find("glosario").GetComponent<Button>();
        btnCred = Menu.transform.Find("desplegable").Find("creditos").GetComponent<Button>();
        btnInicio = Menu.transform.Find("desplegable").Find("inicio").GetComponent<Button>();
        btnSalir = Menu.transform.Find("desplegable").Find("salir").GetComponent<Button>();

        btnMenu.onClick.AddListener(()=>movimientoMenu());
        zona.onClick.AddListener(() => cerrarExtras());
        btnFicha.onClick.AddListener(() => abrirExtras(btnFicha));
        btnGlosario.onClick.AddListener(() => abrirExtras(btnGlosario));
        btnCred.onClick.AddListener(() => abrirExtras(btnCred));
        btnInicio.onClick.AddListener(() => abrirExtras(btnInicio));
        btnSalir.onClick.AddListener(() => abrirExtras(btnSalir));

        // Defaults are written only when the keys are absent, so values stored earlier are kept.
        if (!PlayerPrefs.HasKey("IdMiembro"))
        {
            PlayerPrefs.SetInt("IdMiembro", 0);
        }
        if (!PlayerPrefs.HasKey("IdOda"))
        {
            PlayerPrefs.SetInt("IdOda", 8);
        }
    }
    private void Update()
    {
        // This runs every frame, so any SetActive call made on Menu elsewhere is overwritten on
        // the next frame.
        if (index.activeInHierarchy || retoF.activeInHierarchy)
            Menu.SetActive(false);
        else
            Menu.SetActive(true);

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
        // m starts false, so the first click plays "Menu" and each later click alternates with
        // "Menu2".
        if (!m)
        {
            Menu.transform.Find("desplegable").GetComponent<Animator>().Play("Menu");
            m = true;
        }
        else
        {
            Menu.transform.Find("desplegable").GetComponent<Animator>().Play("Menu2");
            m = false;
        }
    }

    void abrirExtras(Button bot)
    {
        // Dispatch compares the GameObject names of the buttons, so renaming them in the scene
        // silently disables their branch.
        if (bot.name == "ficha")
        {
            Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(true);
            Menu.transform.Find("fondo").gameObject.SetActive(true);
        }
        else if (bot.name == "glosario")
        {
            Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(true);
            Menu.transform.Find("fondo").gameObject.SetActive(true);
        }
        else if (bot.name == "creditos")
        {
            Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(true);
            Menu.transform.Find("fondo").gameObject.SetActive(true);
        }
        else if (bot.name == "inicio")
        {
            // Activates the Clon object held by the Oda2_8_Reto1 component on this same object,
            // then destroys this whole object along with that component.
            this.GetComponent<Oda2_8_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
        else if (bot.name == "salir")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(false);
            // Reloads the active scene by name, which resets every object in it.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    /// <summary>
    /// Hides the overlay and all three panels, so the next abrirExtras call shows only the panel it
    /// activates.
    /// </summary>
    void cerrarExtras()
    {
        Menu.transform.Find("fondo").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(false);
    }
}
