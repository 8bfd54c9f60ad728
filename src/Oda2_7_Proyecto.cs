/*
 * Runs a scripted project screen: the entry button opens two speech balloons in turn, each typing
 * out its text, then a paged panel of images and instructions appears, with a side menu for extra
 * panels. Start finds every UI element by fixed child indices and names and wires the button
 * listeners. Update starts background audio once the screen is active and advances the typing
 * effect that animateString arms. The balloons chain through delayed Invoke calls: balloon one
 * schedules globo2 and balloon two schedules abrirEva. Finishing the pages, or menu entry "4",
 * activates the Clon of Oda2_7_Reto1 and destroys this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Oda2_7_Proyecto : MonoBehaviour
{
    /// <summary>
    /// pop1 and pop2 are the two balloons, and pop is the paged panel that abrirEva reveals.
    /// </summary>
    private GameObject ProyectoObj, pantalla1, pop1, pop2, pop, Menu;
    private Button btnEntrar, btnSiguiente, btnAtras, btnMenu, btnFicha, btnGlosario, btnCreditos, btnInicio, zona, btnG1, btnG2;
    private Text label;
    private string text;
    /// <summary>
    /// These two values drive the typing effect: timeAnimation counts down from timeTotal, and the
    /// visible share of text grows as it falls.
    /// </summary>
    private float timeAnimation, timeTotal;
    private bool animationStarted;
    /// <summary>
    /// m records whether the menu is open, so AbrirMenu can toggle it. b latches once the
    /// background sound has started, so Update starts it only once.
    /// </summary>
    private bool m, b;
    /// <summary>
    /// indice is the current page of the panel, from 0 to 3. Reaching 4 leaves the screen.
    /// </summary>
    private int indice;
    private AudioSource[] audios;

    void Start()
    {
        // The lookups depend on the exact hierarchy order. ProyectoObj is the eighth child, so
        // reordering the children breaks every reference.
        ProyectoObj = transform.GetChild(7).gameObject;
        pantalla1 = ProyectoObj.transform.GetChild(0).GetChild(0).gameObject;
        btnEntrar = pantalla1.transform.Find("pantallaInicio").Find("Button").GetComponent<Button>();
        pop1 = pantalla1.transform.Find("pop1").gameObject;
        pop2 = pantalla1.transform.Find("pop2").gameObject;
        pop = pantalla1.transform.Find("pop").gameObject;
        btnSiguiente = pantalla1.transform.Find("pop").Find("btnSiguiente").GetComponent<Button>();
        btnAtras = pantalla1.transform.Find("pop").Find("btnAtras").GetComponent<Button>();
        Menu = ProyectoObj.transform.GetChild(0).Find("Menu").gameObject;
        btnMenu = Menu.transform.GetChild(0).Find("menu").GetComponent<Button>();
        btnFicha = Menu.transform.GetChild(0).Find("Desplegable").Find("1").GetComponent<Button>();
        btnGlosario = Menu.transform.GetChild(0).Find("Desplegable").Find("2").GetComponent<Button>();
        btnCreditos = Menu.transform.GetChild(0).Find("Desplegable").Find("3").GetComponent<Button>();
        zona = Menu.transform.GetChild(0).Find("pop").Find("area").GetComponent<Button>();
        btnInicio = Menu.transform.GetChild(0).Find("Desplegable").Find("4").GetComponent<Button>();
        // Sources are used by index: [0] plays background music and [1] plays the balloon sound,
        // so the object needs at least two AudioSource components.
        audios = GetComponents<AudioSource>();
        audios[0].volume = 0.2f;
        
        btnEntrar.onClick.AddListener(() => { entrarProyecto(); });

        btnSiguiente.onClick.AddListener(() => { siguiente(); });

        btnAtras.onClick.AddListener(() => { atras(); });

        btnMenu.onClick.AddListener(() => { AbrirMenu(); });

        // The three extra buttons and the exit button share one handler, which branches on the
        // button's GameObject name, "1" to "4".
        btnFicha.onClick.AddListener(() => { abrirExtras(btnFicha); });
        btnGlosario.onClick.AddListener(() => { abrirExtras(btnGlosario); });
        btnCreditos.onClick.AddListener(() => { abrirExtras(btnCreditos); });
        zona.onClick.AddListener(() => { cerrarExtras(); });
        btnInicio.onClick.AddListener(() => { abrirExtras(btnInicio); });

        btnG1 = pop1.GetComponent<Button>();
        btnG1.onClick.AddListener(() => { accionGlobo1(); });

        btnG2 = pop2.GetComponent<Button>();
        btnG2.onClick.AddListener(() => { accionGlobo2(); });

    }

    void Update()
    {
        // The check runs every frame until ProyectoObj is active in the hierarchy. The volume is
        // raised from the 0.2 set in Start to 1 when the music begins.
        if (ProyectoObj.activeInHierarchy && !b)
        {
            playSound("Fondoevaluacion", audios[0]);
            audios[0].volume = 1;
            b = true;
        }

        // Only the typing effect follows. animationStarted is never cleared here, so once the
        // countdown reaches 0 the full text is reassigned each frame.
        if (!animationStarted) return;
        timeAnimation -= Time.deltaTime;
        if (timeAnimation <= 0) timeAnimation = 0;
        // The visible length is elapsed/total × length. For example, with 4 s total, 3 s remaining
        // and a 40-character text, (4−3)·40/4 gives the first 10 characters.
        label.text = text.Substring(0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal));

    }

    void entrarProyecto()
    {
        pantalla1.transform.Find("pantallaInicio").gameObject.SetActive(false);
        pop1.SetActive(true);
        playSound("MensajesGlobo", audios[1]);
    }

    void accionGlobo1()
    {
        // Clicking a balloon whose text is already complete does nothing. This stops the chained
        // Invoke from being scheduled twice.
        if (pop1.transform.GetChild(0).GetComponent<Text>().text == "Es el momento de aplicar lo que aprendimos.")
            return;
        label = pop1.transform.GetChild(0).GetComponent<Text>();
        // The first click starts a 4 s typing animation and schedules the second balloon 5 s
        // later. A click during typing goes to the else branch.
        if (label.text == string.Empty)
        {
            Invoke("globo2", 5f);
            animateString(4, "Es el momento de aplicar lo que aprendimos.");
        }
        else
        {
            // CancelInvoke drops the pending globo2 call, then the text is completed at once and
            // the next balloon follows after a shorter 1.5 s.
            CancelInvoke();
            animationStarted = false;
            label.text = "Es el momento de aplicar lo que aprendimos.";
            Invoke("globo2", 1.5f);
        }
    }

    void globo2()
    {
        pop2.SetActive(true);
        playSound("MensajesGlobo", audios[1]);
    }

    void accionGlobo2()
    {
        // This repeats accionGlobo1's pattern: empty text types over 4 s and opens the panel after
        // 8 s, and a click mid-typing completes the text and opens it after 2 s.
        if (pop2.transform.GetChild(0).GetComponent<Text>().text == "¡Salgamos a concientizar a los demás!")
            return;
        label = pop2.transform.GetChild(0).GetComponent<Text>();
        if (label.text == string.Empty)
        {
            Invoke("abrirEva", 8f);
            animateString(4, "¡Salgamos a concientizar a los demás!");
        }
        else
        {
            CancelInvoke();
            animationStarted = false;
            label.text = "¡Salgamos a concientizar a los demás!";
            Invoke("abrirEva", 2f);
        }
    }

    /// <summary>
    /// Replaces both balloons with the paged panel, which starts at indice 0 with img1 showing.
    /// </summary>
    void abrirEva()
    {
        pantalla1.transform.Find("pop").gameObject.SetActive(true);
        pop1.SetActive(false);
        pop2.SetActive(false);
    }

    void siguiente()
    {
        // Each step hides the previous page's image, shows the next one and swaps the caption. On
        // page 3 the button label becomes "Terminar", and one more press (indice 4) exits.
        indice++;
        if (indice == 1)
        {
            pop.transform.Find("img1").gameObject.SetActive(false);
            pop.transform.Find("img2").gameObject.SetActive(true);
            pop.transform.Find("Text").GetComponent<Text>().text = "Pueden acudir al centro de salud más cercano, con su médico familiar o al nutriólogo para saber más antes de iniciar la campaña.";
        }
        else if (indice == 2)
        {
            pop.transform.Find("img2").gameObject.SetActive(false);
            pop.transform.Find("img3").gameObject.SetActive(true);
            pop.transform.Find("Text").GetComponent<Text>().text = "Además de hacer propaganda para que la gente cultive buenos hábitos, recuerda que no sólo se trata de la alimentación:  la actividad física también es importante. Piensa en sugerir menús y actividades.";
        }
        else if (indice == 3)
        {
            pop.transform.Find("img3").gameObject.SetActive(false);
            pop.transform.Find("img4").gameObject.SetActive(true);
            pop.transform.Find("Text").GetComponent<Text>().text = "Elaboren un cartel para informar sobre la importancia de mantener buenos hábitos y con ejemplos de dietas saludables para el desayuno, la comida y la cena. Peguen el cartel en su escuela o comunidad.";
            pantalla1.transform.Find("pop").Find("btnSiguiente").GetChild(0).GetComponent<Text>().text = "Terminar";
        }
        else if (indice == 4)
        {
            // Before this object is destroyed, the Clon held by the Oda2_7_Reto1 component on the
            // same GameObject is activated.
            GetComponent<Oda2_7_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
    }

    void atras()
    {
        // Nothing happens at page 0. Otherwise indice is decremented first, so each branch
        // restores the page it now points to.
        if (indice == 0)
            return;
        indice--;
        if (indice == 1)
        {
            pop.transform.Find("img3").gameObject.SetActive(false);
            pop.transform.Find("img2").gameObject.SetActive(true);
            pop.transform.Find("Text").GetComponent<Text>().text = "Pueden acudir al centro de salud más cercano, con su médico familiar o al nutriólogo para saber más antes de iniciar la campaña.";
        }
        else if (indice == 2)
        {
            pop.transform.Find("img4").gameObject.SetActive(false);
            pop.transform.Find("img3").gameObject.SetActive(true);
            pop.transform.Find("Text").GetComponent<Text>().text = "Además de hacer propaganda para que la gente cultive buenos hábitos, recuerden que no sólo se trata de la alimentación:  la actividad física también es importante. Piensen en sugerir menús y actividades.";
            // Going back from the last page restores the "Siguiente" label that siguiente replaced
            // with "Terminar".
            pantalla1.transform.Find("pop").Find("btnSiguiente").GetChild(0).GetComponent<Text>().text = "Siguiente";
        }
        else if (indice == 3)
        {
            pop.transform.Find("img3").gameObject.SetActive(false);
            pop.transform.Find("img4").gameObject.SetActive(true);
            pop.transform.Find("Text").GetComponent<Text>().text = "Elaboren un cartel para informar sobre la importancia de mantener buenos hábitos y con ejemplos de dietas saludables para el desayuno, la comida y la cena. Peguen el cartel en su escuela o comunidad.";
        }
        else if (indice == 0)
        {
            pop.transform.Find("img1").gameObject.SetActive(true);
            pop.transform.Find("img2").gameObject.SetActive(false);
            pop.transform.Find("Text").GetComponent<Text>().text = "En equipos de 3 a 5 personas, organicen una campaña para fomentar hábitos saludables para mantener un peso y una dieta saludables.";

        }
    }

    /// <summary>
    /// Arms the typing effect that Update runs. The caller must set label first, because Update
    /// writes into it.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }
    void AbrirMenu()
    {
        // The menu panel has no query of its state, so the m flag decides whether the open or the
        // close animation plays.
        if (!m)
        {
            Menu.transform.GetChild(0).GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m = true;
        }
        else
        {
            Menu.transform.GetChild(0).GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m = false;
        }
    }
    void abrirExtras(Button bot)
    {
        // Child 2 is the overlay that holds the extra panels. Its children 1 to 3 match buttons
        // "1" to "3", and the overlay's "area" button closes it through cerrarExtras.
        Menu.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        if (bot.name == "1")
        {
            Menu.transform.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(true);
        }
        else if (bot.name == "2")
        {
            Menu.transform.GetChild(0).GetChild(2).GetChild(2).gameObject.SetActive(true);
        }
        else if (bot.name == "3")
        {
            Menu.transform.GetChild(0).GetChild(2).GetChild(3).gameObject.SetActive(true);
        }
        else if(bot.name == "4")
        {
            // Menu entry "4" leaves the screen the same way the last page does.
            GetComponent<Oda2_7_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
    }
    void cerrarExtras()
    {
        // This hides the overlay and all three panels, so whichever one was opened is closed.
        Menu.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(0).GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(0).GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(0).GetChild(2).GetChild(1).gameObject.SetActive(false);
    }
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }
    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // Only in the macOS editor are files read from StreamingAssets. Every other platform reads
        // from persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }

        else
        {
            pathToDownload = Application.persistentDataPath;
        }

        string newName = soundName.Replace(" ", "_");
        print("path: " + pathToDownload);
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Yielding the WWW suspends the coroutine until the file has loaded. Only then is the clip
        // built as non-streamed Ogg Vorbis and played.
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
