/*
 * Runs a three-round riddle challenge in Unity. Start finds the UI by fixed child indices and
 * wires every button. Closing the intro popup picks one of two riddle sets at random and loads the
 * saved star count. A chain of delayed Invoke calls then animates the character and shows a
 * riddle. Each answer opens a feedback popup, and closing it advances the round. After the third
 * round a final popup saves the stars and switches to the next challenge object. The shared fields
 * rand (set), indice (round) and estrellas (stars) carry state between these callbacks, and a side
 * menu and file-loaded sounds run alongside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Demo_Reto3 : MonoBehaviour
{
    /// <summary>
    /// The challenge roots are the fifth and sixth children of this object; the first is hidden and
    /// the second shown when the challenge ends.
    /// </summary>
    GameObject Reto3Obj, Reto4Obj;
    GameObject pantalla1, cofre1, cofre2, cofre3, adivinanzas, popIni, version1, version2, niña, popRetro, popFinal, Menu;
    Text estrellasTxt;
    Button btnPopIni, btnPopRet, c1B, c1M, c2B, c2M, c3B, c3M, c1B2, c1M2, c2B2, c2M2, c3B2, c3M2, btnFinal, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnInicio;
    Sprite sprite;
    /// <summary>
    /// rand is 0 or 1 and chooses the riddle set. indice is the current round and also the child
    /// index of the active answer row and of the chest image. estrellas is the running star total.
    /// </summary>
    int rand, indice, estrellas;
    /// <summary>
    /// Holds whether the side menu is open. It starts false, so the first click opens the menu.
    /// </summary>
    bool m;
    /// <summary>
    /// Every AudioSource on this object. Only index 1 is used, so at least two must be attached.
    /// </summary>
    AudioSource[] audios;

    // Start is called before the first frame update
    void Start()
    {
        // Every lookup below depends on the exact child order in the scene hierarchy. Reordering
        // children either throws here or quietly binds the wrong object.
        Reto3Obj = transform.GetChild(4).gameObject;
        Reto4Obj = transform.GetChild(5).gameObject;
        pantalla1 = Reto3Obj.transform.GetChild(0).GetChild(0).gameObject;
        cofre1 = pantalla1.transform.GetChild(1).GetChild(0).gameObject;
        cofre2 = pantalla1.transform.GetChild(1).GetChild(1).gameObject;
        cofre3 = pantalla1.transform.GetChild(1).GetChild(2).gameObject;
        Menu = Reto3Obj.transform.GetChild(0).GetChild(1).gameObject;
        btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();

        adivinanzas = pantalla1.transform.GetChild(7).gameObject;
        version1 = adivinanzas.transform.GetChild(3).gameObject;
        version2 = adivinanzas.transform.GetChild(4).gameObject;
        popIni = pantalla1.transform.GetChild(4).gameObject;
        niña = pantalla1.transform.GetChild(3).gameObject;

        btnPopIni = popIni.transform.GetChild(3).GetComponent<Button>();
        // Correctness is decided by each button's GameObject name in validarRespuesta, not by
        // which field holds it. The differing child orders per row therefore affect only which
        // button gets which listener.
        c1B = version1.transform.GetChild(0).GetChild(1).GetComponent<Button>();
        c1M = version1.transform.GetChild(0).GetChild(0).GetComponent<Button>();
        c2B = version1.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        c2M = version1.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        c3B = version1.transform.GetChild(2).GetChild(0).GetComponent<Button>();
        c3M = version1.transform.GetChild(2).GetChild(1).GetComponent<Button>();
        c1B2 = version2.transform.GetChild(0).GetChild(0).GetComponent<Button>();
        c1M2 = version2.transform.GetChild(0).GetChild(1).GetComponent<Button>();
        c2B2 = version2.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        c2M2 = version2.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        c3B2 = version2.transform.GetChild(2).GetChild(1).GetComponent<Button>();
        c3M2 = version2.transform.GetChild(2).GetChild(0).GetComponent<Button>();
        popRetro = pantalla1.transform.GetChild(5).gameObject;
        popFinal = pantalla1.transform.GetChild(6).gameObject;
        btnFinal = popFinal.transform.GetChild(3).GetComponent<Button>();
        btnPopRet = popRetro.transform.GetChild(3).GetComponent<Button>();

        btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
        btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
        zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();
        estrellasTxt = pantalla1.transform.GetChild(2).GetChild(1).GetComponent<Text>();
        btnInicio = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();
        audios = GetComponents<AudioSource>();

        // Each listener passes its own button so one shared handler can read the button's name.
        btnPopIni.onClick.AddListener(delegate { cerrarPopIni();});
        c1B.onClick.AddListener(delegate { validarRespuesta(c1B);});
        c1M.onClick.AddListener(delegate { validarRespuesta(c1M); });
        c2B.onClick.AddListener(delegate { validarRespuesta(c2B); });
        c2M.onClick.AddListener(delegate { validarRespuesta(c2M); });
        c3B.onClick.AddListener(delegate { validarRespuesta(c3B); });
        c3M.onClick.AddListener(delegate { validarRespuesta(c3M); });
        c1B2.onClick.AddListener(delegate { validarRespuesta(c1B2); });
        c1M2.onClick.AddListener(delegate { validarRespuesta(c1M2); });
        c2B2.onClick.AddListener(delegate { validarRespuesta(c2B2); });
        c2M2.onClick.AddListener(delegate { validarRespuesta(c2M2); });
        c3B2.onClick.AddListener(delegate { validarRespuesta(c3B2); });
        c3M2.onClick.AddListener(delegate { validarRespuesta(c3M2); });
        btnPopRet.onClick.AddListener(delegate { cerrarRetros(); });
        btnFinal.onClick.AddListener(delegate { cerrarPopFinal(); });
        btnMenu.onClick.AddListener(delegate { AbrirMenu(); });
        btnFicha.onClick.AddListener(delegate { abrirExtras(btnFicha); });
        btnGlosario.onClick.AddListener(delegate { abrirExtras(btnGlosario); });
        btnCreditos.onClick.AddListener(delegate { abrirExtras(btnCreditos); });
        zonaFicha.onClick.AddListener(delegate { cerrarExtras(); });
        btnInicio.onClick.AddListener(delegate { abrirExtras(btnInicio); });
        // Cached once so a solved round can copy this sprite onto its chest image.
        sprite = pantalla1.transform.GetChild(8).GetComponent<Image>().sprite;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void cerrarPopIni()
    {
        popIni.SetActive(false);
        // The int overload of Random.Range excludes the upper bound, so this yields only 0 or 1.
        rand = Random.Range(0,2);
        // Reads the stars saved by an earlier challenge, or 0 if the key is absent. The value is
        // shown first and then parsed back from the label into estrellas.
        estrellasTxt.text = PlayerPrefs.GetInt("demo_estrellas").ToString();
        estrellas = int.Parse(estrellasTxt.text);
        // Methods are scheduled by string name, so renaming animCam, mostrarAdivinanza and the
        // others breaks the chain without a compile error. The timeline runs the walk after 2 s
        // and the riddle 1.2 s later.
        Invoke("animCam", 2f);
    }

    void animCam()
    {
        niña.GetComponent<Animator>().Play("Caminar");
        Invoke("mostrarAdivinanza", 1.2f);
    }

    void mostrarAdivinanza()
    {
        adivinanzas.SetActive(true);
        if(rand == 0)
        {
            // indice is still 0 here, so this opens the first answer row of the chosen set. Rounds
            // 1 and 2 are opened and labelled by mostrarCofre instead.
            version1.transform.GetChild(indice).gameObject.SetActive(true);
            adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Soy un organismo marino, me caracterizan mi belleza, mis formas únicas y mis impresionantes colores, soy...";
        }
        else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(true);
            adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Soy como un escudo protector de los moluscos marinos, puedo tener distintos colores, distintos tamaños.";
        }
    }

    /// <summary>
    /// Buttons named "0" count as correct and "1" as wrong. Any other name does nothing and leaves
    /// the riddle open.
    /// </summary>
    void validarRespuesta(Button bot)
    {
        if(rand == 0)
        {
            if(bot.name == "0") // correcta
            {
                adivinanzas.SetActive(false);
                if(indice == 0)
                {
                    // Swaps the chest image for round indice to the cached sprite. Set 0 then
                    // reveals the chest's child 0, while set 1 reveals child 1.
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre1.transform.GetChild(0).gameObject.SetActive(true);
                } else if (indice == 1)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre2.transform.GetChild(0).gameObject.SetActive(true);
                } else if (indice == 2)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre3.transform.GetChild(0).gameObject.SetActive(true);
                }
                // A correct answer waits 3 s before the praise popup, which leaves time for the
                // chest reveal. A wrong answer schedules its feedback with no delay.
                Invoke("RetrosBien", 3f);
            } else if (bot.name == "1") //incorrecta
            {
                adivinanzas.SetActive(false);
                Invoke("RetrosMal", 0f);
            }
        } else
        {
            if (bot.name == "0") // correcta
            {
                adivinanzas.SetActive(false);
                if (indice == 0)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre1.transform.GetChild(1).gameObject.SetActive(true);
                }
                else if (indice == 1)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre2.transform.GetChild(1).gameObject.SetActive(true);
                }
                else if (indice == 2)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre3.transform.GetChild(1).gameObject.SetActive(true);
                }
                Invoke("RetrosBien", 3f);
            }
            else if (bot.name == "1") //incorrecta
            {
                adivinanzas.SetActive(false);
                Invoke("RetrosMal", 0f);
            }
        }
    }

    /// <summary>
    /// Advances the round whether the answer was right or wrong, so each riddle gets exactly one
    /// attempt. Children 4 to 9 are the explanation images RetrosMal may have enabled, and they are
    /// reset here.
    /// </summary>
    void cerrarRetros()
    {
        popRetro.SetActive(false);
        indice++;
        for(int a = 4; a < 10; a++)
        {
            popRetro.transform.GetChild(a).gameObject.SetActive(false);
        }
        // Example: closing round 0 feedback makes indice 1, plays Caminar2 and shows riddle 1
        // after 1.5 s. Closing round 2 makes indice 3, which opens the final popup and returns
        // without scheduling another riddle.
        if(indice == 1)
        {
            niña.GetComponent<Animator>().Play("Caminar2");
        } else if (indice == 2)
        {
            niña.GetComponent<Animator>().Play("Caminar3");
        } else if(indice == 3)
        {
            popFinal.SetActive(true);
            playSound("TerminarReto", audios[1]);
            return;
        }
       Invoke("mostrarCofre",1.5f);   
    }

    /// <summary>
    /// Sets riddle text only for indice 1 and 2, since round 0 is handled by mostrarAdivinanza.
    /// </summary>
    void mostrarCofre()
    {
        adivinanzas.SetActive(true);
        if (rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(true);
            if(indice == 1)
            {
                adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Soy un animal marino, de cuerpo gelatinoso (como gelatina), tengo una forma como de campana, me conocen porque puedo picar.";

            } else if(indice == 2)
            {
                adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Soy un ave marina conocida por mi enorme pico y mis cuatro dedos palmeados, me alimento de peces que atrapo en el mar.";
            }
        }
        else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(true);
            if (indice == 1)
            {
                adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "No soy un pez, pero vivo en el agua marina, puedo ser de color rojo, naranja, azul, gris o café, generalmente tengo 5 brazos, pero puedo llegar a tener más.";

            }
            else if (indice == 2)
            {
                adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Tengo un caparazón y me gusta vivir en el mar.";
            }
        }
    }

    /// <summary>
    /// Hides the answered row and shows praise text chosen by set and round. It then adds one star
    /// and refreshes the label. The total stays in memory until cerrarPopFinal saves it.
    /// </summary>
    void RetrosBien()
    {
        playSound("GanarEstrella", audios[1]);
        popRetro.SetActive(true);
        if (rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(false);
            if(indice == 0)
            { //coral

                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar un coral! Es muy importante en el ecosistema porque es un habitat para muchas especies marinas.";
            } else if (indice == 1)
            {//medusa
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una medusa! Aunque ella puede picarnos, es esencial para el ecosistema marino.";
            }
            else if (indice == 2)
            {//pelicano
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien! Acabas de salvar un pelícano.";
            }
        } else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(false);
            if (indice == 0)
            { //concha

                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una concha marina! Ellas ayudan a disminuir la erosión de la zona y provee posibles escondites a las especies marinas de menor tamaño.";
            }
            else if (indice == 1)
            {//estrella
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una estrella de mar! ";
            }
            else if (indice == 2)
            {//tortuga
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una tortuga! Son un elemento imprescindible para los arrecifes y pastos marinos.";
            }
        }
        estrellas++;
        estrellasTxt.text = estrellas.ToString();
    }
    /// <summary>
    /// Gives no star. It also turns on one explanation child, index 4 plus indice for set 0 or 7
    /// plus indice for set 1; for example, set 1 round 2 shows child 9.
    /// </summary>
    void RetrosMal()
    {
        popRetro.SetActive(true);
        playSound("Sound_error", audios[1]);
        if (rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(false);
            if (indice == 0)
            { //coral

                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Las algas no tienen impresionantes colores, los corales sí tenemos impresionantes colores.";
                popRetro.transform.GetChild(4).gameObject.SetActive(true);

            }
            else if (indice == 1)
            {//medusa
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Las tortugas no pican y no tienen formas de campana y las medusas sí tenemos cuerpos gelatinosos.";
                popRetro.transform.GetChild(5).gameObject.SetActive(true);
            }
            else if (indice == 2)
            {//pelicano
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "En el ecosistema marino, no hay sólo peces, pero el águila no es un ave marina, no tiene sus dedos palmeados ni un enorme pico, los pelícanos sí los tenemos.";
                popRetro.transform.GetChild(6).gameObject.SetActive(true);
            }
        } else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(false);
            if (indice == 0)
            { //concha

                popRetro.transform.GetChild(2).GetComponent<Text>().text = "El Cangrejo no es un escudo protector de moluscos, las concha marinas sí. Además, ayudamos a disminuir la erosión y proveemos escondites a las especies marinas de menor tamaño.";
                popRetro.transform.GetChild(7).gameObject.SetActive(true);
            }
            else if (indice == 1)
            {//estrella
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "El erizo de mar no tiene brazos y suele ser de color café oscuro. Las estrellas de mar en cambio sí podemos ser de color rojo, naranja o azul por ejemplo.";
                popRetro.transform.GetChild(8).gameObject.SetActive(true);
            }
            else if (indice == 2)
            {//tortuga
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Los flamencos viven en aguas de poca profundidad y no tienen caparazón. Las tortugas sí tenemos caparazón y vivimos en el mar.";
                popRetro.transform.GetChild(9).gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The only place the star total is written back. Leaving through the menu's start button
    /// destroys this object without saving.
    /// </summary>
    void cerrarPopFinal()
    {
        Reto3Obj.SetActive(false);
        PlayerPrefs.SetInt("demo_estrellas", estrellas);
        Reto4Obj.SetActive(true);
    }

    /// <summary>
    /// Toggles the menu panel between its open and close animations, using m to remember which one
    /// played last.
    /// </summary>
    void AbrirMenu()
    {
        if (!m)
        {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
            m = true;
        } else
        {
            Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
            m = false;
        }
    }

    /// <summary>
    /// Chosen by the button's name: "1", "2" and "3" open the extras panel along with its child of
    /// the same index. "4" activates Clon on the Demo_Reto1 component of this same object and then
    /// destroys this whole GameObject.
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
            GetComponent<Demo_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Hides the panel and all three content children, so the next open shows only the one content
    /// that abrirExtras enables.
    /// </summary>
    void cerrarExtras()
    {
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the load as a coroutine so reading the file does not block the frame.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;
        // Sounds come from StreamingAssets in the macOS editor and from persistentDataPath
        // everywhere else. Each must exist there as an .ogg file, with spaces in its name replaced
        // by underscores; for example, "Sound_error" loads Sound_error.ogg.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }
        string newName = soundName.Replace(" ", "_");
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Waits until the file request finishes, then assigns the result as a streamed 3D OGG
        // Vorbis clip and plays it.
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
