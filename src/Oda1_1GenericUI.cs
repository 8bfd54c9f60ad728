/*
 * Manages the shared game UI. Start finds the GenericUI panels and pop-ups; info pop-ups then
 * forward a named event from their accept button to one of the four challenge scripts. Won tools
 * are recorded in PlayerPrefs (value 1) and in the herramientasObtenidas dictionary, which
 * actualizarMochila reads every frame while the backpack is visible to set each tool animator's
 * activo integer. Pop-up events are action_target strings delayed through the eventosUI coroutine,
 * and effects play on sound source 1, leaving the looping source 0 for music.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Oda1_1GenericUI : MonoBehaviour
{
    Oda1_1Reto1 reto1Script;
    Oda1_1Reto2 reto2Script;
    Oda1_1Reto3 reto3Script;
    Oda1_1Reto4 reto4Script;

    [HideInInspector]
    public Oda1_1ASoundManager soundManager;
    [HideInInspector]
    public GameObject genericUI;
    [HideInInspector]
    public GameObject gameUI;
    [HideInInspector]
    public GameObject herramientas;
    [HideInInspector]
    public GameObject herramientasActivas;
    [HideInInspector]
    public GameObject herramientasInactivas;
    GameObject imgBlockScreen;

    GameObject popUpInfo;
    GameObject popUp2Button;
    public GameObject popUpNoReto4;

    Button btnAceptar;
    Button btnMochila;
    Button btnPopUpNoReto4;
    Text txtInfo;

    /// <summary>
    /// Maps each tool name to 1 when won and 0 otherwise; names missing from it read as 0 in
    /// actualizarMochila.
    /// </summary>
    Dictionary<String, int> herramientasObtenidas;

    /// <summary>
    /// Member names double as PlayerPrefs keys and as GameObject names under the tool containers,
    /// because lookups compare against ToString.
    /// </summary>
    public enum Herramientas { pinceles, vaso, godete, pinturas, lapiz, letras, goma, sacapuntas, libreta };

    public GameObject[] arrayHerramientas = new GameObject[9];
    public GameObject[] arrayHerramientasObtenidas = new GameObject[9];
    public GameObject[] arrayHerramientasInactivas = new GameObject[9];

    void Start()
    {
        // Created here so the dictionary exists before Update first reads it through
        // actualizarMochila.
        herramientasObtenidas = new Dictionary<string, int>();

        reto1Script = transform.GetComponent<Oda1_1Reto1>();
        reto2Script = transform.GetComponent<Oda1_1Reto2>();
        reto3Script = transform.GetComponent<Oda1_1Reto3>();
        reto4Script = transform.GetComponent<Oda1_1Reto4>();
        soundManager = transform.GetComponent<Oda1_1ASoundManager>();

        genericUI = transform.Find("GenericUI").gameObject;
        gameUI = genericUI.transform.Find("gameUI").gameObject;
        herramientas = gameUI.transform.Find("herramientas").gameObject;
        herramientasActivas = gameUI.transform.Find("herramientasActivas").gameObject;
        herramientasInactivas = gameUI.transform.Find("herramientasInactivas").gameObject;
        imgBlockScreen = genericUI.transform.Find("imgBlockScreen").gameObject;

        popUpInfo = imgBlockScreen.transform.Find("popUpInfo").gameObject;
        popUp2Button = imgBlockScreen.transform.Find("popUp2Button").gameObject;
        popUpNoReto4 = imgBlockScreen.transform.Find("PopUpNoReto4").gameObject;
        btnAceptar = popUpInfo.transform.Find("btnAceptar").GetComponent<Button>();
        btnMochila = gameUI.transform.Find("mochila").GetComponent<Button>();
        btnPopUpNoReto4 = popUpNoReto4.transform.GetChild(1).GetComponent<Button>();
        txtInfo = popUpInfo.transform.Find("txtInfo").GetComponent<Text>();

        btnMochila.onClick.AddListener(() => { mostrarOcultarMochila(); });
        // Closing this notice hides both the pop-up and its parent, the blocking overlay.
        btnPopUpNoReto4.onClick.AddListener(() => { popUpNoReto4.transform.parent.gameObject.SetActive(false); popUpNoReto4.SetActive(false); });

        // The loop reads children 0 to 8 of each container, so all three containers need at least
        // nine children in the same tool order; the three arrays line up by index.
        arrayHerramientas = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            arrayHerramientas[i] = herramientas.transform.GetChild(i).gameObject;
            arrayHerramientasObtenidas[i] = herramientasActivas.transform.GetChild(i).gameObject;
            arrayHerramientasInactivas[i] = herramientasInactivas.transform.GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// Waits tiempo seconds, then splits evento on underscores and uses the first two parts. For
    /// example, closePopUp_nada gives closePopUp and nada; nada matches no pop-up, so only the
    /// blocking screen is hidden and the close sound plays. Known actions need a part after the
    /// underscore.
    /// </summary>
    public IEnumerator eventosUI(String evento, float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        String[] instrucciones = evento.Split('_');
        switch (instrucciones[0])
        {
            case "openPopUp":
                openPopUp(instrucciones[1]);
                break;
            case "closePopUp":
                closePopUp(instrucciones[1]);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes the tool animators every frame while the backpack is shown, so tools won
        // meanwhile appear without reopening it.
        if (herramientas.activeInHierarchy)
            actualizarMochila();
    }

    private void openPopUp(String popUpName)
    {
        imgBlockScreen.SetActive(true);
        switch (popUpName)
        {
            case "popUpInfo":
                popUpInfo.gameObject.SetActive(true);
                break;
            case "popUp2Button":
                popUp2Button.gameObject.SetActive(true);
                break;
        }
        // The sound plays after the switch, so it also plays for an unknown pop-up name.
        soundManager.playSound("Sound_OpenPopUp_10", 1);
    }

    private void closePopUp(String popUpName)
    {
        switch (popUpName)
        {
            case "popUpInfo":
                popUpInfo.gameObject.SetActive(false);
                break;
            case "popUp2Button":
                popUp2Button.gameObject.SetActive(false);
                break;
        }
        imgBlockScreen.SetActive(false);
        soundManager.playSound("Sound_Cerrar_3", 1);
    }

    public void irMenu()
    {
        // Each close plays the close sound and hides the blocking screen, whether or not that
        // pop-up was open.
        closePopUp("popUpInfo");
        closePopUp("popUp2Button");

        gameUI.SetActive(false);
        transform.GetComponent<Oda1_1TMenu>().abrirMenu();

        // Stops the looping music on source 0 before destroying the active challenge object held
        // by Oda1_1TMenu.
        soundManager.stopSound(0);
        Destroy(transform.GetComponent<Oda1_1TMenu>().retoActivo);
    }

    public void mostrarInfoPopUp(String texto, String funcion, int reto, float tiempoEspera)
    {
        imgBlockScreen.SetActive(true);
        popUpInfo.SetActive(true);
        soundManager.playSound("Sound_OpenPopUp_10", 1);
        txtInfo.text = texto;
        // Clears listeners left by earlier pop-ups so one click runs only this pop-up's callback;
        // a reto outside 0 to 4 leaves the button with no listener.
        btnAceptar.onClick.RemoveAllListeners();
        switch (reto)
        {
            case 0:
                btnAceptar.onClick.AddListener(() => {
                    // For reto 0, funcion goes back through eventosUI, so it must use the
                    // action_target form.
                    StartCoroutine(eventosUI(funcion, 0.01f));
                    closePopUp("popUpInfo");
                });
                break;
            case 1:
                btnAceptar.onClick.AddListener(() => {
                    StartCoroutine(reto1Script.secuenciaEventos(funcion, tiempoEspera));
                    closePopUp("popUpInfo");
                    // Only when funcion is longer than 23 characters does challenge 1 get its
                    // advance button back and noAvanzar cleared.
                    if (funcion.Length > 23)
                    {
                        reto1Script.noAvanzar = false;
                        reto1Script.btnAvanzar.gameObject.SetActive(true);
                    }
                });
                break;
            case 2:
                btnAceptar.onClick.AddListener(() => {
                    StartCoroutine(reto2Script.secuenciaEventos(funcion, tiempoEspera));
                    closePopUp("popUpInfo");
                });
                break;
            case 3:
                btnAceptar.onClick.AddListener(() => {
                    StartCoroutine(reto3Script.secuenciaEventos(funcion, tiempoEspera));
                    closePopUp("popUpInfo");
                });
                break;
            case 4:
                btnAceptar.onClick.AddListener(() => {
                    StartCoroutine(reto4Script.secuenciaEventos(funcion, tiempoEspera));
                    closePopUp("popUpInfo");
                });
                break;
        }
    }

    /// <summary>
    /// Creates each missing PlayerPrefs key with 0, then copies every stored value into the
    /// dictionary, adding or overwriting the entry.
    /// </summary>
    private void checarHerramientasGanadas()
    {
        foreach (String nombreHerramienta in Enum.GetNames(typeof(Herramientas)))
        {
            if (!PlayerPrefs.HasKey(nombreHerramienta))
                PlayerPrefs.SetInt(nombreHerramienta, 0);
            if (!herramientasObtenidas.ContainsKey(nombreHerramienta))
                herramientasObtenidas.Add(nombreHerramienta, PlayerPrefs.GetInt(nombreHerramienta));
            else
                herramientasObtenidas[nombreHerramienta] = PlayerPrefs.GetInt(nombreHerramienta);
        }
    }

    /// <summary>
    /// recibe una herramienta (enumerador)
    /// se encarga de mostrar la herramienta obtenida en el popUp de herramientas
    /// de mandar a llamar a la animación con el pop de la herramienta para que se
    /// le muestra al jugador que obtuvo la herramienta.
    /// También se encarga de guardar que el jugador posee la nueva herramienta para
    /// que pueda ser desplegada al abrir la mochila más tarde.
    /// </summary>
    /// <param name="herramienta"></param>
    public void ganarHerramienta(Herramientas herramienta)
    {
        // Matches the slot by its current GameObject name. On a match, the slot takes the sprite
        // and name of the same index under herramientasActivas; ResetHerramientas later restores
        // the inactive name and sprite.
        for(int i = 0; i < arrayHerramientas.Length; i++)
        {
            if(arrayHerramientas[i].name == herramienta.ToString())
            {
                arrayHerramientas[i].GetComponent<Image>().sprite = arrayHerramientasObtenidas[i].GetComponent<Image>().sprite;
                arrayHerramientas[i].name = arrayHerramientasObtenidas[i].gameObject.name;
            }
        }

        imgBlockScreen.SetActive(true);
        // Plays the pop animation on the same-named child of the blocking screen's herramientas
        // group; the closePopUp_nada event below hides the blocking screen after 2.2 seconds.
        imgBlockScreen.transform.Find("herramientas").Find(herramienta.ToString()).GetComponent<Animator>().Play("herramientaTamanio");
        // The win is written to both PlayerPrefs and the dictionary, since actualizarMochila reads
        // only the dictionary.
        PlayerPrefs.SetInt(herramienta.ToString(), 1);
        if (herramientasObtenidas.ContainsKey(herramienta.ToString()))
        {
            herramientasObtenidas[herramienta.ToString()] = 1;
        }
        else
        {
            herramientasObtenidas.Add(herramienta.ToString(), 1);
        }
        StartCoroutine(eventosUI("closePopUp_nada", 2.2f));
    }

    private void actualizarMochila()
    {
        foreach (Transform herramienta in herramientas.transform)
            if (herramientasObtenidas.ContainsKey(herramienta.name))
                herramienta.GetComponent<Animator>().SetInteger("activo", herramientasObtenidas[herramienta.name]);
            else
                herramienta.GetComponent<Animator>().SetInteger("activo", 0);
    }

    public void mostrarOcultarMochila()
    {
        GameObject tempObject = herramientas.gameObject;
        // Toggles by activeInHierarchy, so when a parent is hidden the panel is set active even if
        // its own flag was already true.
        tempObject.SetActive(!tempObject.activeInHierarchy);
        if (tempObject.activeInHierarchy)
            actualizarMochila();
    }

    public void reiniciarHerramientas()
    {
        // Replaces the dictionary and writes 0 for every tool, so all tools read as not won; slot
        // sprites and names are reset separately by ResetHerramientas.
        herramientasObtenidas = new Dictionary<string, int>();
        foreach (String nombreHerramienta in Enum.GetNames(typeof(Herramientas)))
        {
            PlayerPrefs.SetInt(nombreHerramienta, 0);
            herramientasObtenidas.Add(nombreHerramienta, PlayerPrefs.GetInt(nombreHerramienta));
        }
    }

    public void parpadearMochila()
    {
        btnMochila.gameObject.GetComponent<Animator>().Play("mochilaParpadea");
    }

    public void ResetHerramientas()
    {
        for(int i = 0; i < arrayHerramientas.Length; i++)
        {
            arrayHerramientas[i].name = arrayHerramientasInactivas[i].name;
            arrayHerramientas[i].GetComponent<Image>().sprite = arrayHerramientasInactivas[i].GetComponent<Image>().sprite;
        }
    }
}
