/*
 * Runs a four-question animal search along one of two routes chosen by menu.ruta. Inicio caches
 * the Canvas/7 transforms, hooks the GloboNino button to Noda5QAnimateText.endAnimation, and
 * starts obtenerRuta. That coroutine waits for a route, then picks the arrays and the Ruta1 or
 * Ruta2 container and registers the listeners. Each animal tap opens PopRetro with feedback for
 * the current index, and closing PopRetro advances noPregunta and asks the next question. Running
 * past the last index ends the activity with PopFinal, whose close saves the stars and moves to
 * the next level.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class Noda5EPantalla7 : MonoBehaviour, Noda5Pantalla
{
    private Noda5RMenu menu;
    private Transform nivel, pops, actividad, globo;
    private Button btnGlobo;
    /// <summary>
    /// ruta is copied from the menu once. noPregunta starts at 0 and indexes all four current
    /// arrays together.
    /// </summary>
    private int ruta, noPregunta;

    #region Arrays Preguntas Correctas e Incorrectas y Animales

    /// <summary>
    /// All four are assigned together in obtenerRuta from the A or B group. No listener that reads
    /// them exists before that point.
    /// </summary>
    private string[] preguntas, retrosCorrectas, retrosIncorrectas, animales;

    //ARRAYS RUTA 1
    private string[] preguntasA =
    {
        "Ayúdame a buscar un animal que mide aproximadamente 90 cm de largo y tiene un plumaje muy llamativo por sus colores rojos y verdes.",
        "Busquemos un animal con pelaje gris o amarillento, con orejas grandes, rectas y de punta. Por lo general se comunica con aullidos.",
        "Busquemos un animal considerado uno de los felinos más grandes, con pelaje en tonos anaranjados y manchas negras irregulares.",
        "Por último busquemos un animal que tiene una cara fina y orejas pequeñas, con un hocico puntiagudo y fino pero con dientes filosos. El color de su pelaje puede variar."
    };

    /// <summary>
    /// Entry i of preguntasA, retrosCorrectasA, retrosIncorrectasA and animalesA all describe the
    /// same animal. Each A array has four entries.
    /// </summary>
    private string[] retrosCorrectasA =
    {
        "¡Bien hecho! La guacamaya roja es un animal en peligro de extinción que vive en las selvas de Centroamérica.",
        "¡Buen trabajo!, el lobo mexicano hoy en día es considerado en peligro de extinción y está protegido por las leyes.",
        "¡Bien hecho! El jaguar es un animal en peligro de extinción, su desaparición puede causar cambios en los ecosistemas.",
        "¡Buen trabajo! El coyote es un animal muy cazado pero a pesar de esto su existencia ha perdurado por mucho tiempo."
    };

    /// <summary>
    /// Shown when the tap misses. The text names the animal that was sought.
    /// </summary>
    private string[] retrosIncorrectasA =
    {
        "El animal que buscábamos era la guacamaya roja, que habita en las selvas de Centroamérica y está en peligro de extinción. ",
        "El animal que buscábamos era el lobo mexicano. Hoy en día es considerado en peligro de extinción y está protegido por las leyes.",
        "El animal que buscábamos era el jaguar, un animal en peligro de extinción, su desaparición puede causar cambios en los ecosistemas.",
        "El animal que buscábamos era el coyote, un animal muy cazado pero a pesar de esto su existencia ha perdurado por mucho tiempo."
    };

    /// <summary>
    /// Each name must match a button under Ruta1. The correct check and the Find that reveals the
    /// target both use it.
    /// </summary>
    private string[] animalesA = {"Guacamaya", "Lobo", "Jaguar", "Coyote"};

    //ARRAYS DE LA RUTA 2
    private string[] preguntasB =
    {
        "Ayúdame a buscar un animal con pelaje gris o amarillento, con orejas grandes, rectas y de punta. Por lo general se comunica con aullidos.",
        "Busquemos un animal que tiene una cara fina y orejas pequeñas, con un hocico puntiagudo y fino pero con dientes filosos. El color de su pelaje puede variar.",
        "Busquemos un animal enorme, su pelaje es muy duro como escoba en tonos que van desde el blanco hasta el negro, tiene unas garras largas y fuertes. Su cabeza tiene un hocico largo en forma de tubo donde se encuentra su nariz y boca.",
        "Por último busquemos un animal de coloración marrón oscuro con algunas plumas claras en la parte de su cabeza y cuello, posee poderosas garras y su vuelo es verdaderamente rápido cuando de capturar presas se trata."
    };

    private string[] retrosCorrectasB =
    {
        "¡Buen trabajo!, el lobo mexicano hoy en día es considerado en peligro de extinción y está protegido por las leyes.",
        "¡Buen trabajo! El coyote es un animal muy cazado pero a pesar de esto su existencia ha perdurado por mucho tiempo.",
        "¡Buen trabajo! El oso hormiguero está en peligro de extinción por la deforestación principalmente.",
        "¡Bien hecho! El águila real es un animal en peligro de extinción. En lugares como en México está totalmente penada la distribución de esta especie."
    };

    private string[] retrosIncorrectasB =
    {
        "El animal que buscábamos era el lobo mexicano. Hoy en día es considerado en peligro de extinción y está protegido por las leyes.",
        "El animal que buscábamos era el coyote, un animal muy cazado pero a pesar de esto su existencia ha perdurado por mucho tiempo.",
        "El animal que buscábamos era el oso hormiguero, que está en peligro de extinción por la deforestación principalmente.",
        "El animal que buscábamos era el Águila real, está en peligro de extinción, en lugares como en México está totalmente penada la distribución de esta especie."
    };

    /// <summary>
    /// Route B reuses Lobo and Coyote, so Ruta2 needs buttons with those names as well as Oso and
    /// Aguila.
    /// </summary>
    private string[] animalesB = {"Lobo", "Coyote", "Oso", "Aguila"};

    #endregion

    /// <summary>
    ///     Use this for initialization
    /// </summary>
    private void Start() { }

    /// <summary>
    ///     Update is called once per frame
    /// </summary>
    private void Update() { }

    /// <summary>
    ///     Inits this instance.
    /// </summary>
    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("7");
        pops = nivel.Find("Pops");
        menu = GetComponent<Noda5RMenu>();
        globo = nivel.Find("GloboNino");
        // Tapping the bubble only calls endAnimation. It does not change noPregunta.
        btnGlobo = globo.GetComponent<Button>();
        btnGlobo.onClick.AddListener(() =>
        {
            Noda5QAnimateText animateText = GetComponent<Noda5QAnimateText>();
            animateText.endAnimation();
        });
        // The arrays and actividad stay unset until this coroutine resumes, which is why
        // agregarMetodos is called from it rather than here.
        StartCoroutine(obtenerRuta());
    }


    /// <summary>
    ///     Metodo para agregar eventos
    /// </summary>
    private void agregarMetodos()
    {
        //Eventos de los botones del canvas
        foreach (var button in pops.GetComponentsInChildren<Button>(true))
        {
            var btn = button;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);
                if (btn.transform.parent.name == "PopFinal")
                {
                    // Stars are saved before SiguienteNivel is called.
                    menu.marcador.GuardarEstrellas();
                    menu.SiguienteNivel();
                    menu.reproducirMusicaFondo("Sound_aventuraviajereto");
                }
                if (btn.transform.parent.name == "PopRetro")
                {
                    // The end of the quiz is detected through the exception. After the fourth
                    // answer, noPregunta becomes 4, preguntas[4] is out of range for the
                    // four-entry arrays, and control jumps to the catch. The MensajesGlobo sound
                    // has already played by then.
                    try
                    {
                        noPregunta++;
                        menu.ReproducirSonido("MensajesGlobo");
                        StartCoroutine(mostrarTexto(0f, 3.2f, preguntas[noPregunta],
                            globo.GetComponentInChildren<Text>()));
                    }
                    catch (System.Exception)
                    {
                        //Terminar Reto + Pop
                        foreach (var but in actividad.GetComponentsInChildren<Button>())
                        {
                            // Removes every remaining active answer button, so no tap can read an
                            // index beyond the arrays.
                            Destroy(but);
                        }
                        pops.Find("PopFinal").gameObject.SetActive(true);
                        menu.ReproducirSonido("TerminarReto");
                    }
                }
            });
        }

        //Eventos de los botones de la actividad
        foreach (var button in actividad.GetComponentsInChildren<Button>())
        {
            var btn = button;
            btn.onClick.AddListener(() =>
            {
                // Compares the tapped button's name with the sought animal at the current index.
                // For example, on route 0 at index 2 only the button named Jaguar counts.
                if (btn.name == animales[noPregunta])
                {
                    // Feedback always goes into PopRetro, right or wrong, because closing PopRetro
                    // is what moves to the next question.
                    pops.Find("PopRetro").gameObject.SetActive(true);
                    pops.Find("PopRetro").Find("Text").GetComponent<Text>().text = retrosCorrectas[noPregunta];
                    menu.marcador.AgregarEstrellas();
                }
                else
                {
                    pops.Find("PopRetro").Find("Text").GetComponent<Text>().text = retrosIncorrectas[noPregunta];
                    pops.Find("PopRetro").gameObject.SetActive(true);
                    menu.ReproducirSonido("Error");
                }
                // Whatever was tapped, the sought animal's image is set to opaque white and its
                // Button is destroyed, so it cannot be chosen again. A wrongly tapped button keeps
                // its Button.
                actividad.Find(animales[noPregunta]).GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Destroy(actividad.Find(animales[noPregunta]).GetComponent<Button>());
            });
        }
    }

    /// <summary>
    ///     Obtener Ruta para saber que array usar
    /// </summary>
    private IEnumerator obtenerRuta()
    {
        // Any value other than -1 ends the wait. A value of 0 picks the A arrays and Ruta1, and
        // every other value picks B and Ruta2.
        yield return new WaitWhile(() => menu.ruta == -1);
        ruta = menu.ruta;
        preguntas = ruta == 0 ? preguntasA : preguntasB;
        retrosCorrectas = ruta == 0 ? retrosCorrectasA : retrosCorrectasB;
        retrosIncorrectas = ruta == 0 ? retrosIncorrectasA : retrosIncorrectasB;
        animales = ruta == 0 ? animalesA : animalesB;
        actividad = ruta == 0 ? nivel.Find("Ruta1") : nivel.Find("Ruta2");
        // Must come before agregarMetodos, which collects only active buttons. Otherwise an
        // inactive container would get no listeners.
        actividad.gameObject.SetActive(true);
        agregarMetodos();
        menu.ReproducirSonido("MensajesGlobo");
        // Shows preguntas[0]. Later questions are shown from the PopRetro close handler.
        StartCoroutine(mostrarTexto(0f, 3.2f, preguntas[noPregunta], globo.GetComponentInChildren<Text>()));
    }

    /// <summary>
    ///     Mostrars the texto.
    /// </summary>
    /// <returns>The texto.</returns>
    /// <param name="tiempoEmpezar">Tiempo empezar.</param>
    /// <param name="tiempo">Tiempo.</param>
    /// <param name="text">Text.</param>
    /// <param name="globo">Globo.</param>
    private IEnumerator mostrarTexto(float tiempoEmpezar, float tiempo, string text, Text globo)
    {
        // Waits tiempoEmpezar seconds and activates the bubble holding the Text, then passes the
        // text and duration to Noda5QAnimateText on this GameObject.
        yield return new WaitForSeconds(tiempoEmpezar);
        globo.transform.parent.gameObject.SetActive(true);
        var textAnim = GetComponent<Noda5QAnimateText>();
        textAnim.animateString(tiempo, text, globo);
    }
}
