/*
 * Runs a recipe book activity built on a fixed scene hierarchy. Start finds every screen and
 * button by child index or name under "Proyecto" and wires each button to a private handler. The
 * recipe path is: close the start screen, open the book (an animation, then the recipe list after
 * 1 s), pick a recipe so its text and picture fill the shared "hoja" sheet, then return. A side
 * menu with four buttons either opens info panels, which share one close zone, or returns control
 * by activating Oda2_4Reto1.Clon and destroying this GameObject. pSound loads an .ogg file from
 * disk and plays it on a given AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Oda2_4TProyecto : MonoBehaviour
{

    /// <summary>
    /// pantalla1 is the first grandchild of "Proyecto" and Menu the second; every lookup below is
    /// relative to one of them.
    /// </summary>
    GameObject ProyectoObj, pantallaInicio, pantalla1,  Menu;
    Button btnInicio, btnLicuadoFrutas, btnMalteada, btnJugo, btnLicuadoFresa, btnPiña, btnSmoo, btnRegresar, btnRecetario, btnSalir, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha,btnInicio1;

    /// <summary>
    /// Becomes true once the book has been opened and is not reset here, so the opening animation
    /// plays once per instance.
    /// </summary>
    bool a;
    /// <summary>
    /// Tracks whether the side menu is open, so one button both opens and closes it.
    /// </summary>
    bool m;

    // Use this for initialization
    void Start()
    {
        // Every lookup depends on child order and names in the scene; if a name is missing, Find
        // returns null and the chained call throws.
        ProyectoObj = transform.Find("Proyecto").gameObject;
        pantalla1 = ProyectoObj.transform.GetChild(0).GetChild(0).gameObject;
        pantallaInicio = pantalla1.transform.Find("pantallaInicio").gameObject;

        // The start button is the second child of the start screen.
        btnInicio = pantallaInicio.transform.GetChild(1).GetComponent<Button>();
        // The six recipe buttons sit under "receAbierto"; their GameObject names are what
        // abrirReceta compares, so renaming them in the scene stops them from matching.
        btnLicuadoFrutas = pantalla1.transform.Find("receAbierto").Find("licuadoFrutas").GetComponent<Button>();
        btnMalteada = pantalla1.transform.Find("receAbierto").Find("malteada").GetComponent<Button>();
        btnJugo = pantalla1.transform.Find("receAbierto").Find("jugo").GetComponent<Button>();
        btnLicuadoFresa = pantalla1.transform.Find("receAbierto").Find("licuadoFresa").GetComponent<Button>();
        btnPiña = pantalla1.transform.Find("receAbierto").Find("piña").GetComponent<Button>();
        btnSmoo = pantalla1.transform.Find("receAbierto").Find("smoo").GetComponent<Button>();
        btnRegresar = pantalla1.transform.Find("BtnRegresar").GetComponent<Button>();
        btnRecetario = pantalla1.transform.Find("recetario").GetComponent<Button>();
        btnSalir = pantalla1.transform.Find("BtnSalir").GetComponent<Button>();

        Menu = ProyectoObj.transform.GetChild(0).GetChild(1).gameObject;

        // Menu layout: child 0 is the toggle button; child 1 is the animated panel holding the
        // four option buttons at indices 0 to 3; child 2 is the extras container.
        btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();
        btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        btnInicio1 = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();

        // Child 4 of the extras container is a Button used as a close area; clicking it hides
        // every extras panel.
        zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();



        // Each recipe or menu button passes itself so that one handler can branch on its name.
        btnInicio.onClick.AddListener(() =>
        {
            cerrarPantallaIni();
        });
        btnLicuadoFrutas.onClick.AddListener(() => {
            abrirReceta(btnLicuadoFrutas);
        });
        btnMalteada.onClick.AddListener(() => {
            abrirReceta(btnMalteada);
        });
        btnJugo.onClick.AddListener(() => {
            abrirReceta(btnJugo);
        });
        btnLicuadoFresa.onClick.AddListener(() => {
            abrirReceta(btnLicuadoFresa);
        });
        btnPiña.onClick.AddListener(() => {
            abrirReceta(btnPiña);
        });
        btnSmoo.onClick.AddListener(() => {
            abrirReceta(btnSmoo);
        });

        btnRegresar.onClick.AddListener(()=> {
            regresar();
        });
        btnRecetario.onClick.AddListener(() => {
            abrirRecetario();
        });

        btnSalir.onClick.AddListener(() => {
            salir();
        });

        btnMenu.onClick.AddListener(() =>
        {
            AbrirMenu();
        });


        // abrirExtras branches on the GameObject names "1" to "4", not on these fields, so the
        // four menu buttons must carry those names.
        btnFicha.onClick.AddListener(() =>
        {
            abrirExtras(btnFicha);
        });
        btnGlosario.onClick.AddListener(() =>
        {
            abrirExtras(btnGlosario);
        });
        btnCreditos.onClick.AddListener(() =>
        {
            abrirExtras(btnCreditos);
        });
        zonaFicha.onClick.AddListener(() =>
        {
            cerrarExtras();
        });
        // The fourth menu button leaves the activity the same way as the exit button.
        btnInicio1.onClick.AddListener(() =>
        {
            abrirExtras(btnInicio1);
        });




    }

    // Update is called once per frame
    void Update()
    {

    }
    void cerrarPantallaIni()
    {
        pantallaInicio.SetActive(false);
    }

    void abrirRecetario()
    {
        // Clicks after the first are ignored because a stays true.
        if (!a)
        {
            pantalla1.transform.Find("recetario").GetComponent<Animator>().Play("abrir");
            a = true;
            // The 1 s delay lets "abrir" play before the list appears; the call depends on the
            // method name string matching recetarioAbierto.
            Invoke("recetarioAbierto", 1f);
        }

    }
    void recetarioAbierto()
    {
        // The animator is returned to "New State" before the open recipe list is shown.
        pantalla1.transform.Find("recetario").GetComponent<Animator>().Play("New State");
        pantalla1.transform.Find("receAbierto").gameObject.SetActive(true);
    }
    /// <summary>
    /// One sheet is reused for every recipe: the title and both text blocks are overwritten, and
    /// only the matching picture is switched on. Picture names do not all match button names:
    /// licuadoFrutas shows "licuado", licuadoFresa shows "fresa" and smoo shows "chocolate". A name
    /// with no branch still opens the sheet, with whatever text it last held.
    /// </summary>
    void abrirReceta(Button bot)
    {

        // While a recipe is open, exit is hidden and return is shown, so leaving must go through
        // regresar.
        pantalla1.transform.Find("BtnSalir").gameObject.SetActive(false);
        pantalla1.transform.Find("hoja").gameObject.SetActive(true);
        pantalla1.transform.Find("BtnRegresar").gameObject.SetActive(true);
        if (bot.name == "licuadoFrutas")
        {
            pantalla1.transform.Find("hoja").Find("titulo").GetComponent<Text>().text = "Licuado de frutas";
            pantalla1.transform.Find("hoja").Find("inst").GetComponent<Text>().text = "Ingredientes (para 1 persona):\n1 plátano\n4 guayabas\n1 cucharada de amaranto\n1 vaso de leche\n\nPreparación:\n1. Desinfecta las guayabas.\n2. Quita la cáscara del plátano.\n3. Pon las guayabas, el plátano, el amaranto y la leche en la licuadora y licua durante un minuto. \n4. Vacía la mezcla en un vaso.";
            pantalla1.transform.Find("hoja").Find("inst2").GetComponent<Text>().text = "Observa si es una mezcla heterogénea u homogénea, tómale una foto y ¡disfruta de un rico licuado!";
            pantalla1.transform.Find("hoja").Find("licuado").gameObject.SetActive(true);

        }
        else if (bot.name == "malteada")
        {
            pantalla1.transform.Find("hoja").Find("titulo").GetComponent<Text>().text = "Malteada de galleta";
            pantalla1.transform.Find("hoja").Find("inst").GetComponent<Text>().text = "Ingredientes (para 1 persona):\n- 1 vaso de leche\n- 1 bola de nieve de vainilla\n- 4 galletas de chocolate con relleno de crema\n- 1 cucharadita de jarabe de chocolate\nPreparación:\n1. En la licuadora vacía la leche y agrega las galletas, el jarabe y la nieve.\n2. Licua hasta obtener una mezcla cremosa.";
            pantalla1.transform.Find("hoja").Find("inst2").GetComponent<Text>().text = "3. Vacía la mezcla en un vaso.\n\nObserva si es una mezcla heterogénea u homogénea, tómale una foto y ¡disfruta de una rica malteada!";
            pantalla1.transform.Find("hoja").Find("malteada").gameObject.SetActive(true);
        }
        else if (bot.name == "jugo")
        {
            pantalla1.transform.Find("hoja").Find("titulo").GetComponent<Text>().text = "Jugo cítrico";
            pantalla1.transform.Find("hoja").Find("inst").GetComponent<Text>().text = "Ingredientes (para 1 persona):\n- 2 naranjas\n- 1 limón\n- 2 cucharadas de miel\n\nPreparación:\n1. Desinfecta las naranjas y el limón.\n2. Exprime las naranjas y el limón.\n3. Vacía la mezcla en un vaso.\n4. Agrega 2 cucharadas de miel y mezcla.\n";
            pantalla1.transform.Find("hoja").Find("inst2").GetComponent<Text>().text = "Observa si es una mezcla heterogénea u homogénea, tómale una foto y ¡disfruta de un rico jugo!";
            pantalla1.transform.Find("hoja").Find("jugo").gameObject.SetActive(true);
        }
        else if (bot.name == "licuadoFresa")
        {
            pantalla1.transform.Find("hoja").Find("titulo").GetComponent<Text>().text = "Licuado de fresas ";
            pantalla1.transform.Find("hoja").Find("inst").GetComponent<Text>().text = "Ingredientes (para 1 persona):\n1 taza de leche\n1/2 taza de fresas\n1 cucharadita de coco rallado\n \nPreparación:\n\nDesinfecta las fresas y quítales sus hojas.\nPon las fresas, la leche y el coco rallado en la licuadora. Licua todos los ingredientes.\nVacía la mezcla en un vaso.\n";
            pantalla1.transform.Find("hoja").Find("inst2").GetComponent<Text>().text = "Observa si es una mezcla heterogénea u homogénea, tómale una foto y ¡disfruta de un rico licuado!";
            pantalla1.transform.Find("hoja").Find("fresa").gameObject.SetActive(true);
        }
        else if (bot.name == "piña")
        {
            pantalla1.transform.Find("hoja").Find("titulo").GetComponent<Text>().text = "Yogur de piña";
            pantalla1.transform.Find("hoja").Find("inst").GetComponent<Text>().text = "Ingredientes (para 1 persona):\n1 yogurt natural\n3 rodajas de piña \n1 cucharadita de azúcar (opcional)\n\n\nPreparación:\nPon las 3 rodajas de piña en la licuadora.  Agrega el yogurt y una cucharadita de azúcar. Licua los ingredientes hasta que quede cremoso.\nVacía la mezcla en un vaso.\n";
            pantalla1.transform.Find("hoja").Find("inst2").GetComponent<Text>().text = "Observa si es una mezcla heterogénea u homogénea, tómale una foto y ¡disfruta de un rico yogur!";
            pantalla1.transform.Find("hoja").Find("piña").gameObject.SetActive(true);
        }
        else if (bot.name == "smoo")
        {
            pantalla1.transform.Find("hoja").Find("titulo").GetComponent<Text>().text = "Smoothie de chocolate";
            pantalla1.transform.Find("hoja").Find("inst").GetComponent<Text>().text = "Ingredientes (para 1 persona):\n- 1/2 taza de hielo\n- 1 taza de leche\n- 1 cucharada de chocolate en polvo\n- 1 bola de nieve de chocolate\n- chocolate rallado\n \nPreparación:\n1. Pon la leche y los hielos en la licuadora, agrega el chocolate en polvo y la bola de nieve y licúalos.\n2. Vacía en un vaso y decora con el chocolate rallado.\n";
            pantalla1.transform.Find("hoja").Find("inst2").GetComponent<Text>().text = "Observa si es una mezcla heterogénea u homogénea, tómale una foto y ¡disfruta de un rico smoothie de chocolate!";
            pantalla1.transform.Find("hoja").Find("chocolate").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// All six pictures are hidden because abrirReceta only switches one on; without this, a second
    /// recipe would also show the first one's picture.
    /// </summary>
    void regresar()
    {
        pantalla1.transform.Find("hoja").gameObject.SetActive(false);
        pantalla1.transform.Find("BtnRegresar").gameObject.SetActive(false);
        pantalla1.transform.Find("BtnSalir").gameObject.SetActive(true);

        pantalla1.transform.Find("hoja").Find("licuado").gameObject.SetActive(false);
        pantalla1.transform.Find("hoja").Find("malteada").gameObject.SetActive(false);
        pantalla1.transform.Find("hoja").Find("jugo").gameObject.SetActive(false);
        pantalla1.transform.Find("hoja").Find("fresa").gameObject.SetActive(false);
        pantalla1.transform.Find("hoja").Find("piña").gameObject.SetActive(false);
        pantalla1.transform.Find("hoja").Find("chocolate").gameObject.SetActive(false);
    }
    /// <summary>
    /// Clon is read before Destroy, which removes this GameObject and its components, ending the
    /// activity.
    /// </summary>
    void salir()
    {
        GetComponent<Oda2_4Reto1>().Clon.SetActive(true);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Plays "menuAbrir" or "menuCerrar" on the option panel according to m, then flips m.
    /// </summary>
    void AbrirMenu() {
        if (!m)
        {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m = true;
        }
        else {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m = false;
        }
    }
    /// <summary>
    /// Names "1" to "3" show the container and then panel 1, 2 or 3; opening one panel leaves any
    /// others already visible.
    /// </summary>
    void abrirExtras(Button bot)
    {
        if (bot.name == "1")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
        }

        else if (bot.name == "2")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
        }
        else if (bot.name == "3")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
        }
        else if (bot.name == "4")
        {
            // Same exit as salir: reactivates Clon, then destroys this GameObject.
            GetComponent<Oda2_4Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// The container and all three panels are hidden together, so the next open shows only the
    /// chosen panel.
    /// </summary>
    void cerrarExtras()
    {

        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);

    }


    /// <summary>
    /// Loading is asynchronous, so playback starts a few frames later, not during this call.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // In the macOS editor the file is read from streamingAssetsPath; on every other platform,
        // from persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }

        // Spaces become underscores, so "sonido uno" loads "<path>/sonido_uno.ogg".
        string newName = soundName.Replace(" ", "_");

        print("path: " + pathToDownload);
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Yielding the WWW suspends until loading ends; the clip is then made as a 3D, streamed
        // OGG Vorbis clip and played.
        yield return audio;
        audioSource.clip = WWWAudioExtensions.GetAudioClip(audio, true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
