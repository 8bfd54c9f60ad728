/*
 * Runs the drop-down menu for an activity whose first child holds Menu, Index, Retos and
 * Evaluacion. Start finds the buttons by name and wires them. Update shows or hides the menu and
 * swaps Inicio and Salir depending on which section is active. abrirExtras turns a button's name
 * into an action: open a panel, hand over to a saved clone, or reload the scene. Start also sets
 * the same PlayerPrefs defaults as Noda5RMenu, with 6 as the default IdOda.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Oda2_6Menu : MonoBehaviour
{
    private GameObject Menu;
	private GameObject index;
    private GameObject portada;
    private GameObject retoF;

    //Menu
    bool m;
    /// <summary>
    /// m records whether the drop-down was last opened.
    /// </summary>
    UnityEngine.UI.Button btnMenu, zona, btnFicha, btnGlosario, btnCred, btnInicio, btnSalir;
	// Use this for initialization
	void Start () {
        Menu =transform.GetChild (0).transform.Find ("Menu").gameObject;
        index = transform.GetChild(0).transform.Find("Index").gameObject;
        portada = transform.GetChild(0).transform.Find("Retos").gameObject;
        retoF = transform.GetChild(0).transform.Find("Evaluacion").gameObject;

		btnMenu = Menu.transform.Find ("btnMenu").GetComponent<Button> ();
		zona = Menu.transform.Find ("fondo").Find ("zona").GetComponent<Button> ();
		btnFicha = Menu.transform.Find ("desplegable").Find ("ficha").GetComponent<Button> ();
		btnGlosario = Menu.transform.Find ("desplegable").Find ("glosario").GetComponent<Button> ();
		btnCred = Menu.transform.Find ("desplegable").Find ("creditos").GetComponent<Button> ();
        btnInicio = Menu.transform.Find("desplegable").Find("inicio").GetComponent<Button>();
        btnSalir = Menu.transform.Find("desplegable").Find("salir").GetComponent<Button>();

        btnMenu.onClick.AddListener(() =>
        {
            movimientoMenu();
        });

        // Clicking the background area hides the panel layer and all three panels.
        zona.onClick.AddListener(() =>
        {
            cerrarExtras();
        });

        btnFicha.onClick.AddListener(() =>
        {
            abrirExtras(btnFicha);
        });

        btnGlosario.onClick.AddListener(() =>
        {
            abrirExtras(btnGlosario);
        });

        btnCred.onClick.AddListener(() =>
        {
            abrirExtras(btnCred);
        });
        btnInicio.onClick.AddListener(() =>
        {
            abrirExtras(btnInicio);
        });
        btnSalir.onClick.AddListener(() =>
        {
            abrirExtras(btnSalir);
        });
		
        // Defaults are written only when missing, so saved values stand.
        if (!PlayerPrefs.HasKey("IdMiembro"))
        {
            PlayerPrefs.SetInt("IdMiembro", 0);
        }

        if (!PlayerPrefs.HasKey("IdOda"))
        {
            PlayerPrefs.SetInt("IdOda", 6);
        }
       
    }

    // Update is called once per frame
    void Update () {
        /*Desactivar boton menu en portada*/
        if (index.activeInHierarchy || retoF.activeInHierarchy)
        {
            // The menu is hidden on the Index cover and during Evaluacion, and shown everywhere
            // else.
            Menu.SetActive(false);
        }
        else
        {
            Menu.SetActive(true);
        }

        /*Desactivar salir menu en pantallas*/

        if (portada.activeInHierarchy)
        {
            // Salir shows only in the Retos section; Inicio takes its place everywhere else.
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
        // Plays Menu when m is false and Menu2 when it is true, then flips m.
        if (!m)
        {
			Menu.transform.Find ("desplegable").GetComponent<Animator> ().Play ("Menu");
            m = true;
        }
        else
        {
			Menu.transform.Find ("desplegable").GetComponent<Animator> ().Play ("Menu2");
            m = false;
        }
    }

    /// <summary>
    /// The fondo layer is turned on for every button before the name is checked. The names compared
    /// below must match the lowercase child names used in Start.
    /// </summary>
    void abrirExtras(Button bot)
    {
        Menu.transform.Find("fondo").gameObject.SetActive(true);
        if (bot.name == "ficha")
        {
            Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(true);
        }
        else if (bot.name == "glosario")
        {
            Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(true);
        }
        else if (bot.name == "creditos")
        {
            Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(true);
        }
        else if(bot.name == "inicio")
        {
            // Activates the Clon held by the Oda2_6Reto1 component on this object, then destroys
            // this object so the clone takes over.
            GetComponent<Oda2_6Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }else if(bot.name == "salir")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(false);
            // Reloading the active scene restarts the activity from its cover.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    void cerrarExtras()
    {
        Menu.transform.Find("fondo").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(false);
    }
}
