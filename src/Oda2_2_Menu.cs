using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Attach to the object whose first child holds the Menu, index, portada, Reto1-4 and RetoFinal
/// panels; Start fails if any of those names is missing.
/// </summary>
public class Oda2_2_Menu : MonoBehaviour
{
    /*
                 
        Se usa en los canvas de la escena la cual idicamos si se debe acivar o no el boton de 
        inicio o salir, estos botones muestran el menú 

                 */

    GameObject Menu;
    GameObject index;
    GameObject portada;
    GameObject reto1;
    GameObject reto2;
    GameObject reto3;
    GameObject reto4;
    GameObject retoF;

    /// <summary>
    /// Tracks whether the drop-down is open, so each press of btnMenu toggles between the two
    /// animations.
    /// </summary>
    bool m = false;

    Button btnMenu;
    Button zona;
    Button btnFicha;
    Button btnGlosario;
    Button btnCred;
    Button btnInicio;
    Button btnSalir;



    void Start()
    {
        //asignacion de objetos de la escena
        Menu = transform.GetChild(0).transform.Find("Menu").gameObject;
        index = transform.GetChild(0).transform.Find("index").gameObject;
        portada = transform.GetChild(0).transform.Find("portada").gameObject;
        reto1 = transform.GetChild(0).transform.Find("Reto1").gameObject;
        reto2 = transform.GetChild(0).transform.Find("Reto2").gameObject;
        reto3 = transform.GetChild(0).transform.Find("Reto3").gameObject;
        reto4 = transform.GetChild(0).transform.Find("Reto4").gameObject;
        retoF = transform.GetChild(0).transform.Find("RetoFinal").gameObject;


        btnMenu = Menu.transform.Find("btnMenu").GetComponent<Button>();
        zona = Menu.transform.Find("fondo").Find("zona").GetComponent<Button>();

        btnFicha = Menu.transform.Find("desplegable").Find("ficha").GetComponent<Button>();
        btnGlosario = Menu.transform.Find("desplegable").Find("glosario").GetComponent<Button>();
        btnCred = Menu.transform.Find("desplegable").Find("creditos").GetComponent<Button>();
        btnInicio = Menu.transform.Find("desplegable").Find("inicio").GetComponent<Button>();
        btnSalir = Menu.transform.Find("desplegable").Find("salir").GetComponent<Button>();

        //eventos para los botones

        btnMenu.onClick.AddListener(() =>
        {
            movimientoMenu();
        });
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


    }

    
    void Update()
    {
        // Runs every frame, so the menu follows whichever panel is currently showing without other
        // scripts having to notify it.
        if (index.activeInHierarchy || retoF.activeInHierarchy)//si se usa en la portada o en la finalizacion del ODA no de activara el botón 
        {
            Menu.SetActive(false);
        }
        else
        {
            Menu.SetActive(true);
        }

        // On the cover only "salir" is offered; on any other panel only "inicio" is offered, so
        // the two are never visible together.
        if (portada.activeInHierarchy == true)//dependiendo de la opcion del menu asi se mostrara los botones de inicio o salir
        {
            btnSalir.gameObject.SetActive(true);
            btnInicio.gameObject.SetActive(false);
        } else
        {
            btnSalir.gameObject.SetActive(false);
            btnInicio.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// The flag flips only here, so closing panels through zona leaves the drop-down state
    /// unchanged.
    /// </summary>
    void movimientoMenu()
    {
        //movimiento para desplegar tanto el panel de menu como los botones de el
        if(m == false)
        {
            Menu.transform.Find("desplegable").GetComponent<Animator>().Play("abrirMenu");
            m = true;
        }
        else
        {
            Menu.transform.Find("desplegable").GetComponent<Animator>().Play("cerrarMenu");
            m = false;
        }
    }

    /// <summary>
    /// Dispatches on the button's GameObject name, so renaming a button in the scene silently
    /// disables its branch.
    /// </summary>
    void abrirExtras(Button bot)
    {
        //mostrara los apartados del menú dependiendo de la opción seleccionada del botón cuates
        if (bot.name == "ficha")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(true);
            Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(true);
        }
        else if(bot.name == "glosario")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(true);
            Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(true);
        } 
        else if (bot.name == "creditos")
        {
            Menu.transform.Find("fondo").gameObject.SetActive(true);
            Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(true);
        }
        else if(bot.name == "inicio")//regresara al inicio del ejercicio
        {
            // Restarting depends on an Oda2_2_Reto1 on the same object; its Clon is activated
            // before this object is destroyed, because after Destroy this script's references are
            // no longer usable.
            GetComponent<Oda2_2_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        } 
        else if(bot.name == "salir")//vuelve a cargar la escena actual
        {
            // Reloads by name, which requires the active scene to be in the build settings.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Closes every panel regardless of which one was opened, so opening two in a row cannot leave
    /// one behind.
    /// </summary>
    void cerrarExtras()
    {
        //todos los paneles que el usuario puede abrir se cierran
        Menu.transform.Find("fondo").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("ficha").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("glosario").gameObject.SetActive(false);
        Menu.transform.Find("fondo").Find("creditos").gameObject.SetActive(false);
    }
}
