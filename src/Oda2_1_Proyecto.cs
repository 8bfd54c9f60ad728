/*
 * Runs a stepped project popup and a slide-out menu inside this GameObject's hierarchy. Start
 * finds every object by fixed child index, caches four sprites and wires button listeners.
 * siguiete and atras move the shared step counter indice between 0 and 5, swapping popup text,
 * image, font size and the forward button label to match. Reaching step 5, the inicio pop button,
 * or the menu button named "4" reactivates the Clon held by the Oda2_1_Reto1 component on this
 * same GameObject and then destroys this GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class Oda2_1_Proyecto : MonoBehaviour {
    /// <summary>
    /// Current popup step: 0 shows pop's intro child, 1 to 4 show text and image pages, 5 exits;
    /// only siguiete and atras change it.
    /// </summary>
    int indice;
    GameObject pop, ProyectoObj, pantalla1, PortadaObj, Menu;
    /// <summary>
    /// Sprites are read from images already placed in the scene; img18 is the popup's starting
    /// picture, kept so atras can restore it at step 1 after siguiete replaced it.
    /// </summary>
    Sprite img19, img20, img21, img18;
    Button btnSiguiente, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnInicio, btnPopInicio, btnPopProyecto, btnAtras, btnIniciar;
    /// <summary>
    /// Whether the menu was last opened; starts false, so the first menu press plays the opening
    /// animation.
    /// </summary>
    bool m = false;
    void Start () {
        // Every lookup depends on sibling order; reordering children under this object,
        // ProyectoObj, Menu, pantalla1 or pop changes which object or component is fetched.
        ProyectoObj = this.transform.GetChild(7).gameObject;
        PortadaObj = this.transform.GetChild(1).gameObject;
        Menu = ProyectoObj.transform.GetChild(0).GetChild(1).gameObject;
        btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();

        pop = ProyectoObj.transform.GetChild(0).GetChild(0).GetChild(1).gameObject;
        pantalla1 = ProyectoObj.transform.GetChild(0).GetChild(0).gameObject;

        // Read before any step swaps the popup image, so img18 holds the original sprite.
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
        // The four menu buttons share abrirExtras, which tells them apart by their GameObject name
        // rather than by which reference is passed.
        btnSiguiente.onClick.AddListener(() => siguiete());
        btnMenu.onClick.AddListener(() => AbrirMenu());
        btnFicha.onClick.AddListener(() => abrirExtras(btnFicha));
        btnGlosario.onClick.AddListener(() => abrirExtras(btnGlosario));
        btnCreditos.onClick.AddListener(() => abrirExtras(btnCreditos));

        zonaFicha.onClick.AddListener(() => cerrarExtras());

        btnInicio.onClick.AddListener(() => abrirExtras(btnInicio));
        btnPopInicio.onClick.AddListener(() => ClickInicio());
        btnPopProyecto.onClick.AddListener(() => ClickProyecto());

        btnAtras.onClick.AddListener(() => atras());

        btnIniciar.onClick.AddListener(() => iniciar());
    }
    void Update () {
		
	}
    void ClickInicio()
    {
        // Clon is reactivated before Destroy, which only takes effect at the end of the frame, so
        // the rest of this method still runs.
        this.GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
        Destroy(this.gameObject);

    }
    void ClickProyecto()
    {
        // Hides pantalla1 child 6, the panel holding both pop buttons, so choosing the project
        // just dismisses it.
        pantalla1.transform.GetChild(6).gameObject.SetActive(false);
    }
    void siguiete() {

        // Resets the back button to full white on every forward press, undoing the grey tint atras
        // applies at step 0; Color takes 0 to 1 channels, so 255/255 is 1.
        pop.transform.Find("btnAtras").GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        // Example: from 0 a press gives 1, hiding intro child 0 and showing text, image and back
        // button; presses to 2, 3 and 4 only replace text and sprite; a press at 4 gives 5 and
        // leaves the activity.
        indice++;
        if (indice==1)
        {
            pop.transform.GetChild(0).gameObject.SetActive(false);
            pop.transform.GetChild(1).gameObject.SetActive(true);
            pop.transform.GetChild(2).gameObject.SetActive(true);
            pop.transform.GetChild(3).gameObject.SetActive(true);
        }else if (indice == 2)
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
            // The next forward press exits, so the label reads "Terminar"; atras puts "Siguiente"
            // back when returning to step 3.
            pantalla1.transform.GetChild(2).GetChild(0).GetComponent<Text>().text="Terminar";
        }
        else if (indice == 5)
        {
            this.GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
    }
    void atras()
    {
        // At step 0 nothing changes, so indice never goes below zero.
        if (indice==0)
        {
            return;
        }
        // Example: at 3, back gives 2, writing the step-2 text and img19 again.
        indice--;
        if (indice == 1)
        {
            pop.transform.GetChild(0).gameObject.SetActive(false);
            pop.transform.GetChild(1).gameObject.SetActive(true);
            // Step 1 text and img18 are rewritten here because the forward path to step 1 shows
            // whatever the scene already holds.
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
            pantalla1.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "Siguiente";
        }
        else if (indice == 4)
        {
            pop.transform.GetChild(1).GetComponent<Text>().text = "Delante de los compañeros, cada quien:\n-Describe el aspecto (color, forma, textura) del elemento que eligió.\n-Explica su importancia en el ecosistema.\n-Propone una forma de protegerlo.\n Puedes completar tu descripción con un dibujo o una imagen del elemento que presentas.";
            pop.transform.GetChild(2).GetComponent<Image>().sprite = img21;
            pop.transform.GetChild(1).GetComponent<Text>().fontSize = 27;
            pantalla1.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "Terminar";
        }
        else if (indice == 0)
        {
            // Back at the intro: the text and image are hidden and the back button is tinted to
            // 125/255, about 0.49 grey, while staying active.
            pop.transform.GetChild(0).gameObject.SetActive(true);
            pop.transform.GetChild(1).gameObject.SetActive(false);
            pop.transform.GetChild(2).gameObject.SetActive(false);
            pop.transform.Find("btnAtras").GetComponent<Image>().color = new Color(125.0f / 255.0f, 125.0f / 255.0f, 125.0f / 255.0f, 255.0f / 255.0f);

        }
    }
    /// <summary>
    /// Toggles the animator on Menu child 1 by state name, alternating "menuAbrir" and "menuCerrar"
    /// with m.
    /// </summary>
    void AbrirMenu() {
        if (m == false)
        {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m = true;
        }
        else
        {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m = false;
        }
    }
    /// <summary>
    /// Menu child 2 is an overlay; names "1", "2" and "3" activate it plus its child 1, 2 or 3, "4"
    /// leaves like step 5, and any other name does nothing.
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
            this.GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
        
    }
    /// <summary>
    /// Called from zonaFicha, the overlay's child 4; hides the overlay and all three content
    /// children so the next abrirExtras shows only the chosen one.
    /// </summary>
    void cerrarExtras()
    {
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides pantalla1 child 7, the panel that contains btnIniciar itself.
    /// </summary>
    void iniciar()
    {
        pantalla1.transform.GetChild(7).gameObject.SetActive(false);
    }
}
