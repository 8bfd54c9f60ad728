/*
 * Runs a short two-bubble dialogue screen: Inicio must be called first, because it finds the
 * screen "3" under "Canvas", its two speech bubbles and the pop-ups, stores both lines of
 * dialogue, wires the click listeners and starts a coroutine that blinks the "mano" hint. The
 * first tap on the child's bubble hides the hint, starts animating its line and schedules the
 * grandfather's bubble to appear after 5 s. A tap while the text is only partly there calls
 * endAnimation and skips ahead. The grandfather's bubble works the same way, but ends by calling
 * menu.SiguienteNivel after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class Noda5APantalla3 : MonoBehaviour, Noda5Pantalla {

    string textoNino;
    string textoAbuelo;

    Noda5RMenu menu;
    Transform nivel, globoNino, globoAbuelo, pops;
    bool v;
        
    /// <summary>
    /// While true, SpawnObjects keeps blinking the hint; the first tap on the child's bubble clears
    /// it.
    /// </summary>
    bool ciclo;
    void Start () {
		
	}
	
	void Update () {
		
	}

    public void Inicio()
    {
        // These references and both texts are set only here, so the listeners and coroutines below
        // need Inicio to have run.
        nivel = transform.Find("Canvas").Find("3");
        menu = GetComponent<Noda5RMenu>();
        globoNino = nivel.Find("GloboNino");
        globoAbuelo = nivel.Find("GloboAbuelo");
        pops = nivel.Find("Pops");
        textoNino = "¡Abuelo esta tarea está muy difícil! ¿Has oído hablar de los cinco reinos de los seres vivos?";
        textoAbuelo = "Sí, te invito a un picnic y te explico de qué se trata.";

        agregarMetodos();
        ciclo = true;
        StartCoroutine(SpawnObjects());
    }

    void agregarMetodos()
    {
        globoNino.GetComponent<Button>().onClick.AddListener(() =>
        {
            menu.ReproducirSonido("MensajesGlobo");
            // Each bubble's state is read from its Text: the full line means finished, so only the
            // sound plays; empty means not started.
            if (globoNino.GetComponentInChildren<Text>().text == textoNino)
                return;
            if (globoNino.GetComponentInChildren<Text>().text == string.Empty)
            {
                StartCoroutine(mostrarTexto(0, 3.5f, textoNino, globoNino.GetComponentInChildren<Text>()));
                ciclo = false;
                nivel.Find("mano").gameObject.SetActive(false);
                // The grandfather's bubble appears 5 s after this unless a second tap on this
                // bubble shows it sooner.
                Invoke("activarGlobo", 5f);
            }
            else
            {
                print("llenar");
                Noda5QAnimateText texto = GetComponent<Noda5QAnimateText>();
                texto.endAnimation();
                // The pending timed call is cancelled and the bubble is shown at once, so it is
                // not shown a second time later.
                CancelInvoke("activarGlobo");
                globoAbuelo.gameObject.SetActive(true);
                activarGlobo();
            }
        });

        globoAbuelo.GetComponent<Button>().onClick.AddListener(() =>
        {
            menu.ReproducirSonido("MensajesGlobo");
            if (globoAbuelo.GetComponentInChildren<Text>().text == textoAbuelo)
                return;
            if (globoAbuelo.GetComponentInChildren<Text>().text == string.Empty)
            {
                StartCoroutine(mostrarTexto(0, 3f, textoAbuelo, globoAbuelo.GetComponentInChildren<Text>()));

                Invoke("terminarPantalla", 5);

            }
            else
            {
                print("llenar");
                Noda5QAnimateText texto = GetComponent<Noda5QAnimateText>();
                texto.endAnimation();
                CancelInvoke("terminarPantalla");
                // Replacing the pending call resets the wait: a tap 1 s after the first one moves
                // the level change to 3 s after that tap, not 4 s after.
                Invoke("terminarPantalla", 3f);
                   
            }


        });
        // Passing true includes inactive buttons; each listener captures its own loop variable and
        // hides that button's parent.
        Button[] botonesP = pops.GetComponentsInChildren<Button>(true);
        foreach (Button item in botonesP)
        {
            item.onClick.AddListener(() =>
            {
                item.transform.parent.gameObject.SetActive(false);
            });
        }

    }

 

    IEnumerator SpawnObjects()
    {
        // ciclo is checked only between 0.8 s waits, so the loop ends on the first check after it
        // turns false and leaves the hint hidden.
        while (ciclo) {
            if (!nivel.Find("mano").gameObject.activeInHierarchy)
            {
                nivel.Find("mano").gameObject.SetActive(true);
            }
            else {
                nivel.Find("mano").gameObject.SetActive(false);

            }

            yield return new WaitForSeconds(.8f);
        }
    }
    void activarGlobo()
    {
        
        globoAbuelo.gameObject.SetActive(true);
        
    }
    
    void terminarPantalla()
    {

        menu.SiguienteNivel();
        
    }
    IEnumerator mostrarTexto(float tiempoEmpezar,float tiempo, string text, Text globo)
    {
        yield return new WaitForSeconds(tiempoEmpezar);

        // The bubble is the Text's parent and must be active before its text is animated over
        // tiempo seconds.
        globo.transform.parent.gameObject.SetActive(true);


        Noda5QAnimateText textAnim = GetComponent<Noda5QAnimateText>();
        textAnim.animateString(tiempo,text, globo);





    }
}
