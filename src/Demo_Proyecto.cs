/*
 * Runs a step-by-step activity popup on a project screen, plus a side menu with extra panels.
 * Start finds every UI object by fixed child indices under this GameObject and wires the buttons
 * to the handlers below. siguiete and atras share the step counter indice and rewrite the popup's
 * text, image and button label for each step. Reaching step 5, pressing the menu button named "4",
 * or the popup's inicio button each reactivate the Clon object held by a Demo_Reto1 component on
 * this same GameObject and then destroy this GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Demo_Proyecto : MonoBehaviour
{
    /// <summary>
    /// Current popup step: 0 is the intro view, 1 to 4 are instruction pages, and 5 ends the
    /// activity. siguiete raises it and atras lowers it, never below 0.
    /// </summary>
    int indice = 0;
    GameObject pop,ProyectoObj, pantalla1, PortadaObj, Menu;
    
    /// <summary>
    /// Sprites are read from the scene in Start so the popup image can be swapped to any of them
    /// later; img18 is the popup's own starting image, used again when stepping back to step 1.
    /// </summary>
    Sprite img19,img20,img21,img18;
    Button btnSiguiente, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnInicio, btnPopInicio, btnPopProyecto, btnAtras, btnIniciar;
    void Start()
    {
        // Every lookup here depends on child order in the scene hierarchy, so reordering or
        // inserting children under these objects changes which object each field gets.
        ProyectoObj = transform.GetChild(7).gameObject;
        PortadaObj = transform.GetChild(1).gameObject;
        Menu = ProyectoObj.transform.GetChild(0).GetChild(1).gameObject;
        btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();
        pop = ProyectoObj.transform.GetChild(0).GetChild(0).GetChild(1).gameObject;
        pantalla1 = ProyectoObj.transform.GetChild(0).GetChild(0).gameObject;
        img19 = pantalla1.transform.GetChild(3).GetComponent<Image>().sprite;
        img18 = pop.transform.GetChild(2).GetComponent<Image>().sprite;
        img20 = pantalla1.transform.GetChild(4).GetComponent<Image>().sprite;
        img21 = pantalla1.transform.GetChild(5).GetComponent<Image>().sprite;
        btnSiguiente = pantalla1.transform.GetChild(2).GetComponent<Button>();
        btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();
        btnInicio = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();
        btnPopInicio = pantalla1.transform.GetChild(6).GetChild(3).GetComponent<Button>();
        btnPopProyecto = pantalla1.transform.GetChild(6).GetChild(4).GetComponent<Button>();
        btnAtras = pop.transform.GetChild(3).GetComponent<Button>();
        btnIniciar = pantalla1.transform.GetChild(7).GetChild(1).GetComponent<Button>();

        
        // Listeners are added only once, when Start runs, and the handlers read the fields found
        // above.
        btnSiguiente.onClick.AddListener(() => { siguiete(); });
        btnMenu.onClick.AddListener(() => { AbrirMenu(); });
        btnFicha.onClick.AddListener(() => { abrirExtras(btnFicha); });
        btnGlosario.onClick.AddListener(() => { abrirExtras(btnGlosario); });
        btnCreditos.onClick.AddListener(() => { abrirExtras(btnCreditos); });
        zonaFicha.onClick.AddListener(() => { cerrarExtras(); });
        btnInicio.onClick.AddListener(() => { abrirExtras(btnInicio); });
        btnPopInicio.onClick.AddListener(() => { ClickInicio(); });
        btnPopProyecto.onClick.AddListener(() => { ClickProyecto(); });
        btnAtras.onClick.AddListener(() => { atras(); });
        btnIniciar.onClick.AddListener(() => { iniciar(); });
    }

    void Update()
    {
        
    }
    /// <summary>
    /// Whether the side menu is open. It starts false, so the first AbrirMenu call plays the
    /// opening animation.
    /// </summary>
    bool m = false;
    void ClickInicio() {
        GetComponent<Demo_Reto1>().Clon.SetActive(true);
        Destroy(gameObject);
    }
    void ClickProyecto() {
        // Hides child 6 of pantalla1, the panel that holds both btnPopInicio and btnPopProyecto,
        // so the activity screen stays.
        pantalla1.transform.GetChild(6).gameObject.SetActive(false);
    }
    void siguiete()
    {
        // Restores the back button to full white, because atras greys it out when returning to
        // step 0.
        pop.transform.Find("btnAtras").GetComponent<Image>().color = new Color(1,1,1,1);
        
        indice++;
        // Step 1 only swaps visibility: it hides the intro child 0 and shows the text, image and
        // back button with whatever content they hold in the scene.
        if (indice == 1)
        {
            pop.transform.GetChild(0).gameObject.SetActive(false);
            pop.transform.GetChild(1).gameObject.SetActive(true);
            pop.transform.GetChild(2).gameObject.SetActive(true);
            pop.transform.GetChild(3).gameObject.SetActive(true);
        }
        else if (indice == 2)
        {
            pop.transform.GetChild(1).GetComponent<Text>().text = "Escriban en su bloc de notas  los elementos de la fauna y flora que creen que viven en este ecosistema. \n\n Comparen sus notas.";
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img19;
        }
        else if (indice == 3)
        {
            pop.transform.GetChild(1).GetComponent<Text>().text = "Cada quien escoge el elemento de la fauna o flora que más le gusta (un sólo elemento).\nCada quien investiga: \n-El aspecto (color, forma, textura).\n-Su importancia en el ecosistema.\n";
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img20;
        }
        else if (indice == 4)
        {
            pop.transform.GetChild(1).GetComponent<Text>().text = "Delante de los compañeros, cada quien:\n-Describe el aspecto (color, forma, textura) del elemento que eligió.\n-Explica su importancia en el ecosistema.\n-Propone una forma de protegerlo.\n Puedes completar tu descripción con un dibujo o una imagen del elemento que presentas.";
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img21;
            pop.transform.GetChild(1).GetComponent<Text>().fontSize = 27;
            // The next button's label becomes "Terminar" because the following click reaches step
            // 5 and ends the activity.
            pantalla1.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "Terminar";
        }
        else if (indice == 5) {
            // Step 5: same exit as ClickInicio.
            GetComponent<Demo_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
    }
    void atras()
    {
        // At step 0 the back button does nothing, which keeps indice from going negative.
        if (indice == 0) { return; }
        indice--;
        if (indice == 1)
        {
            pop.transform.GetChild(0).gameObject.SetActive(false);
            pop.transform.GetChild(1).gameObject.SetActive(true);
            // Step 1 text and img18 are written back here because going forward to step 2
            // overwrote them, and siguiete's step 1 does not set them.
            pop.transform.GetChild(1).GetComponent<Text>().text = "Escoge el que te llama más la atención y junto con uno o dos compañeros";
            pop.transform.GetChild(2).gameObject.SetActive(true);
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img18;
        }
        else if (indice == 2)
        {
            pop.transform.GetChild(1).GetComponent<Text>().text = "Escriban en su bloc de notas  los elementos de la fauna y flora que creen que viven en este ecosistema. \n\n Comparen sus notas.";
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img19;
        }
        else if (indice == 3)
        {
            pop.transform.GetChild(1).GetComponent<Text>().text = "Cada quien escoge el elemento de la fauna o flora que más le gusta (un sólo elemento).\nCada quien investiga: \n-El aspecto (color, forma, textura).\n-Su importancia en el ecosistema.\n";
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img20;
            // Coming back from step 4, the label returns to "Siguiente", since the next click no
            // longer finishes.
            pantalla1.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "Siguiente";
        }
        else if (indice == 4)
        {
            pop.transform.GetChild(1).GetComponent<Text>().text = "Delante de los compañeros, cada quien:\n-Describe el aspecto (color, forma, textura) del elemento que eligió.\n-Explica su importancia en el ecosistema.\n-Propone una forma de protegerlo.\n Puedes completar tu descripción con un dibujo o una imagen del elemento que presentas.";
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img21;
            pop.transform.GetChild(1).GetComponent<Text>().fontSize = 27;
            pantalla1.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "Terminar";
        }else if (indice == 0) {
            // Back to the intro: text and image are hidden and the back button is greyed, but it
            // stays active. The grey is undone by the next siguiete call.
            pop.transform.GetChild(0).gameObject.SetActive(true);
            pop.transform.GetChild(1).gameObject.SetActive(false);
            pop.transform.GetChild(2).gameObject.SetActive(false);
            pop.transform.Find("btnAtras").GetComponent<Image>().color = new Color(0.49019608f,0.49019608f, 0.49019608f, 1);
        }
    }
    void AbrirMenu() {
        // Toggles between the open and close animations of Menu child 1, the panel holding the
        // ficha, glosario, creditos and inicio buttons.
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
    /// Chooses by the clicked button's GameObject name, not by which field was passed. Names "1" to
    /// "3" show the overlay at Menu child 2 and its panel at the same child index. For example, a
    /// button named "2" shows overlay child 2. "4" exits the activity, and any other name does
    /// nothing.
    /// </summary>
    void abrirExtras(Button bot) {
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
            GetComponent<Demo_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Hides the overlay and all three extra panels, so whichever one abrirExtras opened is reset.
    /// It is bound to zonaFicha, child 4 of the overlay.
    /// </summary>
    void cerrarExtras()
    {
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }
    void iniciar()
    {
        // Hides child 7 of pantalla1, the start panel that contains btnIniciar.
        pantalla1.transform.GetChild(7).gameObject.SetActive(false);
    }
}
