/*
 * A three-round riddle challenge in Unity UI. Start resolves scene objects by child index and
 * wires every button. cerrarPopIni picks one of two riddle sets and loads the star count, then a
 * chain of Invoke calls walks the character and shows the first riddle. Each answer goes to
 * validarRespuesta, which schedules RetrosBien or RetrosMal to show a feedback popup. Closing that
 * popup advances indice to the next riddle or, after the third, to a final popup whose button
 * saves the stars and switches to the next challenge object. rand, indice and estrellas are shared
 * by every step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Everything is found by position in the hierarchy, so reordering scene children silently changes
/// which object each field points to.
/// </summary>
public class Oda2_1_Reto3 : MonoBehaviour {

    /// <summary>
    /// Resolved once in Start and reused for the life of the component.
    /// </summary>
    GameObject Reto3Obj, Reto4Obj,pantalla1, cofre1, cofre2, cofre3, adivinanzas, popIni, version1, version2, niña, popRetro, popFinal, Menu;
    Text estrellasTxt;
    /// <summary>
    /// Each c-pair sits under one round's child of version1 or version2. Whether a click counts as
    /// right comes only from the button's GameObject name, not from which field holds it.
    /// </summary>
    Button btnPopIni, btnPopRet, c1B, c1M, c2B, c2M, c3B, c3M, c1B2, c1M2, c2B2, c2M2, c3B2, c3M2, btnFinal, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha,btnInicio;
    Sprite sprite;
    /// <summary>
    /// rand is 0 or 1 and picks the riddle set for the whole challenge. indice is the current
    /// round, 0 to 2, and reaches 3 when finished. estrellas is the running star count shown in
    /// estrellasTxt.
    /// </summary>
    int rand, indice, estrellas;
    /// <summary>
    /// True while the side menu is open; starts false, so the first menu click opens it.
    /// </summary>
    bool m;
    /// <summary>
    /// Every sound plays through audios[1], so this object needs at least two AudioSource
    /// components.
    /// </summary>
    AudioSource[] audios;

    // Use this for initialization
    void Start () {
        // Both challenge roots are siblings under this object: the fifth and sixth children.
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
        // Version 2 maps fields to child indices in a different order than version 1. Scoring does
        // not depend on this mapping, since validarRespuesta reads only the clicked button's name.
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
        // GetComponents returns the sources in their order on the GameObject, which fixes which
        // one is index 1.
        audios = GetComponents<AudioSource>();

        //BOTONES
        btnPopIni.onClick.AddListener(() =>
        {
            cerrarPopIni();
        });

        //VERSION 1
        c1B.onClick.AddListener(() =>
        {
            // All twelve answer buttons share one validator and pass themselves in, so it can read
            // their name.
            validarRespuesta(c1B);
        });

        c1M.onClick.AddListener(() =>
        {
            validarRespuesta(c1M);
        });

        c2B.onClick.AddListener(() =>
        {
            validarRespuesta(c2B);
        });

        c2M.onClick.AddListener(() =>
        {
            validarRespuesta(c2M);
        });

        c3B.onClick.AddListener(() =>
        {
            validarRespuesta(c3B);
        });

        c3M.onClick.AddListener(() =>
        {
            validarRespuesta(c3M);
        });

        //VERSION 2
        c1B2.onClick.AddListener(() =>
        {
            validarRespuesta(c1B2);
        });

        c1M2.onClick.AddListener(() =>
        {
            validarRespuesta(c1M2);
        });

        c2B2.onClick.AddListener(() =>
        {
            validarRespuesta(c2B2);
        });

        c2M2.onClick.AddListener(() =>
        {
            validarRespuesta(c2M2);
        });

        c3B2.onClick.AddListener(() =>
        {
            validarRespuesta(c3B2);
        });

        c3M2.onClick.AddListener(() =>
        {
            validarRespuesta(c3M2);
        });
        //RETROS

        btnPopRet.onClick.AddListener(() =>
        {
            // Closing a feedback popup is what advances to the next round.
            cerrarRetros();
        });

        btnFinal.onClick.AddListener(() =>
        {
            cerrarPopFinal();
        });

        btnMenu.onClick.AddListener(() =>
        {
            AbrirMenu();
        });

        btnFicha.onClick.AddListener(() =>
        {
            // The four menu buttons share abrirExtras; the button's own name, "1" to "4", decides
            // what opens.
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

        btnInicio.onClick.AddListener(() =>
        {
            abrirExtras(btnInicio);
        });
        // Image taken from pantalla1's ninth child; validarRespuesta puts it on a chest after a
        // correct answer. It is read here, before any click can occur.
        sprite = pantalla1.transform.GetChild(8).GetComponent<Image>().sprite;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void cerrarPopIni()
    {
        popIni.SetActive(false);
        // The int overload of Random.Range excludes the upper bound, so rand is 0 or 1 with equal
        // odds.
        rand = Random.Range(0, 2);

        //CONFIGURAR ESTRELLAS
        estrellasTxt.text = PlayerPrefs.GetInt("od2_od1_estrellas").ToString();
        estrellas = int.Parse(estrellasTxt.text);

        // Invoke targets methods by string, so renaming animCam or mostrarAdivinanza breaks the
        // chain without a compile error. The first riddle appears 2 s plus 1.2 s, or 3.2 s, after
        // the popup closes.
        Invoke("animCam", 2f);
    }

    private void animCam()
    {
        niña.GetComponent<Animator>().Play("Caminar");

        Invoke("mostrarAdivinanza", 1.2f);
    }

    private void mostrarAdivinanza()
    {
        // Runs only for round 0 (indice is still 0); mostrarCofre handles rounds 1 and 2.
        adivinanzas.SetActive(true);

        if (rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(true);
            adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Soy un organismo marino, me caracterizan mi belleza, mis formas únicas y mis impresionantes colores, soy...";
        }
        else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(true);
            adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Soy como un escudo protector de los moluscos marinos, puedo tener distintos colores, distintos tamaños.";
        }
    }

    //VALIDAR RESPUESTAS
    private void validarRespuesta(Button bot)
    {
        // Name "0" means correct and "1" means wrong. Any other name does nothing and leaves the
        // riddle open.
        if (rand == 0)
        {
            if (bot.name == "0")
            {
                // Hiding adivinanzas deactivates the answer buttons, so no second answer can
                // arrive during the 3 s delay.
                adivinanzas.SetActive(false);
                if (indice == 0)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre1.transform.GetChild(0).gameObject.SetActive(true);
                }
                else if (indice == 1)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre2.transform.GetChild(0).gameObject.SetActive(true);
                }
                else if (indice == 2)
                {
                    pantalla1.transform.GetChild(1).GetChild(indice).GetComponent<Image>().sprite = sprite;
                    cofre3.transform.GetChild(0).gameObject.SetActive(true);
                }

                // The 3 s pause leaves the opened chest on screen before the feedback popup covers
                // it.
                Invoke("RetrosBien", 3);
            }
            else if (bot.name == "1")
            {
                adivinanzas.SetActive(false);
                // A wrong answer gets no delay and goes straight to feedback.
                Invoke("RetrosMal", 0);
            }
        }
        else
        {
            if (bot.name == "0")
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

                Invoke("RetrosBien", 3);
            }
            else if (bot.name == "1")
            {
                adivinanzas.SetActive(false);
                Invoke("RetrosMal", 0);
            }
        }
    }

    private void cerrarRetros()
    {
        popRetro.SetActive(false);
        // indice advances whether the answer was right or wrong, so each round gets exactly one
        // answer.
        indice++;

        // Children 4 to 9 are the per-round wrong-answer images that RetrosMal turns on (4 to 6
        // for version 1, 7 to 9 for version 2). Clearing them stops a previous one from showing in
        // the next popup.
        for(int a = 4; a < 10; a++)
        {
            popRetro.transform.GetChild(a).gameObject.SetActive(false);
        }

        // Example: after round 0, indice becomes 1, "Caminar2" plays and the next riddle follows
        // 1.5 s later. After round 2, indice becomes 3, the final popup shows and the return skips
        // mostrarCofre.
        if (indice == 1)
        {
            niña.GetComponent<Animator>().Play("Caminar2");
        }
        else if (indice == 2)
        {
            niña.GetComponent<Animator>().Play("Caminar3");
        }
        else if (indice == 3)
        {
            popFinal.SetActive(true);
            playSound("TerminarReto", audios[1]);
            return;
        }
        Invoke("mostrarCofre", 1.5f);
    }

    /// <summary>
    /// Same role as mostrarAdivinanza but for rounds 1 and 2; it activates the round's button group
    /// and sets the riddle text.
    /// </summary>
    private void mostrarCofre()
    {
        adivinanzas.SetActive(true);

        if (rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(true);

            if (indice == 1)
            {
                adivinanzas.transform.GetChild(2).GetComponent<Text>().text = "Soy un animal marino, de cuerpo gelatinoso (como gelatina), tengo una forma como de campana, me conocen porque puedo picar.";
            }
            else if (indice == 2)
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
    /// Hides the finished round's buttons, sets the success text for this version and round, and
    /// adds one star. Example: 4 stars loaded and three correct answers display 7. The total is
    /// only written to PlayerPrefs in cerrarPopFinal.
    /// </summary>
    private void RetrosBien()
    {
        playSound("GanarEstrella", audios[1]);
        popRetro.SetActive(true);

        if (rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(false);
            if (indice == 0)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar un coral! Es muy importante en el ecosistema porque es un habitat para muchas especies marinas.";
            }
            else if (indice == 1)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una medusa! Aunque ella puede picarnos, es esencial para el ecosistema marino.";
            }
            else if (indice == 2)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien! Acabas de salvar un pelícano.";
            }
        }
        else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(false);
            if (indice == 0)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una concha marina! Ellas ayudan a disminuir la erosión de la zona y provee posibles escondites a las especies marinas de menor tamaño.";
            }
            else if (indice == 1)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una estrella de mar! ";
            }
            else if (indice == 2)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "¡Muy bien, acabas de salvar una tortuga! Son un elemento imprescindible para los arrecifes y pastos marinos.";
            }
        }
        estrellas++;
        estrellasTxt.text = estrellas.ToString();
    }

    /// <summary>
    /// No star is given. Besides the text, it enables one extra popRetro child: 4 + indice for
    /// version 1 or 7 + indice for version 2. cerrarRetros turns these off again.
    /// </summary>
    private void RetrosMal()
    {
        popRetro.SetActive(true);
        playSound("Sound_error", audios[1]);

        if (rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(false);
            if (indice == 0)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Las algas no tienen impresionantes colores, los corales sí tenemos impresionantes colores.";
                popRetro.transform.GetChild(4).gameObject.SetActive(true);
            }
            else if (indice == 1)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Las tortugas no pican y no tienen formas de campana y las medusas sí tenemos cuerpos gelatinosos.";
                popRetro.transform.GetChild(5).gameObject.SetActive(true);
            }
            else if (indice == 2)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "En el ecosistema marino, no hay sólo peces, pero el águila no es un ave marina, no tiene sus dedos palmeados ni un enorme pico, los pelícanos sí los tenemos.";
                popRetro.transform.GetChild(6).gameObject.SetActive(true);
            }
        }
        else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(false);

            if (indice == 0)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "El Cangrejo no es un escudo protector de moluscos, las concha marinas sí. Además, ayudamos a disminuir la erosión y proveemos escondites a las especies marinas de menor tamaño.";
                popRetro.transform.GetChild(7).gameObject.SetActive(true);
            }
            else if (indice == 1)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "El erizo de mar no tiene brazos y suele ser de color café oscuro. Las estrellas de mar en cambio sí podemos ser de color rojo, naranja o azul por ejemplo.";
                popRetro.transform.GetChild(8).gameObject.SetActive(true);
            }
            else if (indice == 2)
            {
                popRetro.transform.GetChild(2).GetComponent<Text>().text = "Los flamencos viven en aguas de poca profundidad y no tienen caparazón. Las tortugas sí tenemos caparazón y vivimos en el mar.";
                popRetro.transform.GetChild(9).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The only place the star total is saved. Leaving through the menu's fourth button before this
    /// keeps only the value stored by the earlier challenge.
    /// </summary>
    private void cerrarPopFinal()
    {
        Reto3Obj.SetActive(false);
        PlayerPrefs.SetInt("od2_od1_estrellas", estrellas);
        Reto4Obj.SetActive(true);
    }

    //MÉTODOS COMUNES


    private void AbrirMenu()
    {
        // Each click alternates between the open and close animations on the menu's second child.
        if (!m)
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

    private void abrirExtras(Button bot)
    {
        
        // Names "1" to "3" show the extras panel (the menu's third child) plus one of its
        // sub-panels.
        if(bot.name == "1")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
        }
        else if(bot.name == "2")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
        }
        else if(bot.name == "3")
        {
            Menu.transform.GetChild(2).gameObject.SetActive(true);
            Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
        }
        else if(bot.name == "4")
        {
            // Reads Clon from an Oda2_1_Reto1 component on this same GameObject and activates it,
            // then destroys this GameObject.
            GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
            Destroy(gameObject);
        }
    }

    private void cerrarExtras()
    {
        // Hides the panel and all three sub-panels, so whichever was opened is reset without
        // tracking which.
        Menu.transform.GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
        Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
    }

    void playSound(string soundName, AudioSource audioSource)
    {
        // Runs as a coroutine so that loading the file from disk happens across frames instead of
        // inside the caller.
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // In the macOS editor sounds come from StreamingAssets; on every other platform they come
        // from persistentDataPath, so the .ogg files must already exist there.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }
        // Example: "Sound error" would load "Sound_error.ogg"; names without spaces pass through
        // unchanged.
        var newName = soundName.Replace(" ", "_");
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Yielding the WWW waits until the load finishes before the clip is read.
        yield return audio;
        // Arguments are threeD true, stream true and Ogg Vorbis format; playback starts on the
        // given source as soon as the clip is assigned.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();
    }
}
