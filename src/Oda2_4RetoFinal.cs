/*
 * Runs a five-question multiple-choice final challenge, shown in one of two versions picked at
 * random, then scores it and sends the result to a server. Start finds every screen, question and
 * button by fixed child positions and wires the clicks. Clicking an option recolors the answer
 * texts, and siguiente reads those colors back to mark each answer right or wrong, so the
 * highlight color is the only record of a choice. After the fifth question the score screen shows
 * feedback for each question, with two points per correct answer. One of two end buttons then
 * appends a seven-field record to a comma-separated PlayerPrefs queue and uploads each queued
 * record in turn, keeping only the ones the server did not confirm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oda2_4RetoFinal : MonoBehaviour {

    /// <summary>
    /// The p fields follow one pattern: the first digit is the question (child 0 to 4 of a
    /// version), the letter is the option (child 1, 2 or 3 of that question), and the last digit is
    /// the version. retros holds one feedback Text per question on the score screen.
    /// </summary>
    GameObject RetoFinalObj, ProyectoObj, pantalla1, pantalla2, version1, version2, p1a1, p1b1, p1c1, p2a1, p2b1, p2c1, p3a1, p3b1, p3c1, p4a1, p4b1, p4c1, p5a1, p5b1, p5c1, p1a2, p1b2, p1c2, p2a2, p2b2, p2c2, p3a2, p3b2, p3c2, p4a2, p4b2, p4c2, p5a2, p5b2, p5c2, retros;
    /// <summary>
    /// One slot per question, set by siguiente to 1 when the expected option is highlighted and 0
    /// otherwise; the score loop reads all five.
    /// </summary>
    int[] array1 = new int[5];
    /// <summary>
    /// 0 shows version1 and 1 shows version2; every method that touches a question branches on this
    /// value.
    /// </summary>
    int rand;
    /// <summary>
    /// Index of the question on screen, 0 to 4; it reaches 5 only when siguiente switches to the
    /// score screen.
    /// </summary>
    int indice;
    Button btnSiguiente, btnAtras, btnTerminar, btnProy, btnIni;
    AudioSource[] audios;
    /// <summary>
    /// Score, two points per correct answer, so it ranges from 0 to 10.
    /// </summary>
    int cal;
    /// <summary>
    /// One record of seven fields, in the order iniCall sends them: counter, start time, end time,
    /// member, activity id, score, date.
    /// </summary>
    string[] cola = new string[7];
    string[] colas = new string[1];
    string calificacion, tiempoFin;
    /// <summary>
    /// Shared with iniCall and WaitForRequest: while parsing it collects fields, and during upload
    /// it holds the record being sent.
    /// </summary>
    ArrayList temporal = new ArrayList();
    /// <summary>
    /// Complete seven-field records parsed from the queue; WaitForRequest removes the ones the
    /// server confirms.
    /// </summary>
    ArrayList arreglos = new ArrayList();
    /// <summary>
    /// Set to true by WaitForRequest once a request finishes, success or not; subirColas waits on
    /// it before sending the next record.
    /// </summary>
    private bool trabajando;

    int indexOda9;
    /// <summary>
    /// Chooses what subirColas does after uploading: true opens the project screen, false brings
    /// back the clone and destroys this object.
    /// </summary>
    bool proy;
    public GameObject cortina;

    // Use this for initialization
    void Start () {
        // The layout must keep these exact child positions; moving a child in the scene breaks
        // every lookup below.
        RetoFinalObj = transform.GetChild(6).gameObject;
        ProyectoObj = transform.GetChild(7).gameObject;
        pantalla1 = RetoFinalObj.transform.GetChild(0).GetChild(0).gameObject;
        version1 = pantalla1.transform.GetChild(1).GetChild(0).gameObject;
        pantalla2 = RetoFinalObj.transform.GetChild(0).GetChild(1).gameObject;
        retros = pantalla2.transform.GetChild(3).gameObject;
        version2 = pantalla1.transform.GetChild(1).GetChild(1).gameObject;
        btnSiguiente = pantalla1.transform.GetChild(2).GetComponent<Button>();
        btnAtras = pantalla1.transform.GetChild(3).GetComponent<Button>();
        
        p1a1 = version1.transform.GetChild(0).GetChild(1).gameObject;
        p1b1 = version1.transform.GetChild(0).GetChild(2).gameObject;
        p1c1 = version1.transform.GetChild(0).GetChild(3).gameObject;
        p2a1 = version1.transform.GetChild(1).GetChild(1).gameObject;
        p2b1 = version1.transform.GetChild(1).GetChild(2).gameObject;
        p2c1 = version1.transform.GetChild(1).GetChild(3).gameObject;
        p3a1 = version1.transform.GetChild(2).GetChild(1).gameObject;
        p3b1 = version1.transform.GetChild(2).GetChild(2).gameObject;
        p3c1 = version1.transform.GetChild(2).GetChild(3).gameObject;
        p4a1 = version1.transform.GetChild(3).GetChild(1).gameObject;
        p4b1 = version1.transform.GetChild(3).GetChild(2).gameObject;
        p4c1 = version1.transform.GetChild(3).GetChild(3).gameObject;
        p5a1 = version1.transform.GetChild(4).GetChild(1).gameObject;
        p5b1 = version1.transform.GetChild(4).GetChild(2).gameObject;
        p5c1 = version1.transform.GetChild(4).GetChild(3).gameObject;

        p1a2 = version2.transform.GetChild(0).GetChild(1).gameObject;
        p1b2 = version2.transform.GetChild(0).GetChild(2).gameObject;
        p1c2 = version2.transform.GetChild(0).GetChild(3).gameObject;
        p2a2 = version2.transform.GetChild(1).GetChild(1).gameObject;
        p2b2 = version2.transform.GetChild(1).GetChild(2).gameObject;
        p2c2 = version2.transform.GetChild(1).GetChild(3).gameObject;
        p3a2 = version2.transform.GetChild(2).GetChild(1).gameObject;
        p3b2 = version2.transform.GetChild(2).GetChild(2).gameObject;
        p3c2 = version2.transform.GetChild(2).GetChild(3).gameObject;
        p4a2 = version2.transform.GetChild(3).GetChild(1).gameObject;
        p4b2 = version2.transform.GetChild(3).GetChild(2).gameObject;
        p4c2 = version2.transform.GetChild(3).GetChild(3).gameObject;
        p5a2 = version2.transform.GetChild(4).GetChild(1).gameObject;
        p5b2 = version2.transform.GetChild(4).GetChild(2).gameObject;
        p5c2 = version2.transform.GetChild(4).GetChild(3).gameObject;

        btnTerminar = pantalla2.transform.GetChild(4).GetComponent<Button>();
        // indice is still 0 here, so both versions hide their first question before the chosen
        // version shows it again.
        version1.transform.GetChild(indice).gameObject.SetActive(false);
        version2.transform.GetChild(indice).gameObject.SetActive(false);
        btnIni = pantalla2.transform.GetChild(6).GetChild(3).GetComponent<Button>();
        btnProy = pantalla2.transform.GetChild(6).GetChild(4).GetComponent<Button>();
        // The integer overload of Random.Range excludes the upper bound, so rand is 0 or 1.
        rand = Random.Range(0, 2);
        
        if(rand == 0)
        {
            version1.transform.GetChild(indice).gameObject.SetActive(true);
        }
        else
        {
            version2.transform.GetChild(indice).gameObject.SetActive(true);
        }


        audios = GetComponents<AudioSource>();

        btnSiguiente.onClick.AddListener(delegate { siguiente(); });
        btnAtras.onClick.AddListener(delegate { atras(); });

        // Each option passes its own GameObject, so one handler serves all thirty buttons.
        p1a1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p1a1); });
        p1b1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p1b1); });
        p1c1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p1c1); });

        p2a1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p2a1); });
        p2b1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p2b1); });
        p2c1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p2c1); });

        p3a1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p3a1); });
        p3b1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p3b1); });
        p3c1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p3c1); });

        p4a1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p4a1); });
        p4b1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p4b1); });
        p4c1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p4c1); });

        p5a1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p5a1); });
        p5b1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p5b1); });
        p5c1.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p5c1); });



        p1a2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p1a2); });
        p1b2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p1b2); });
        p1c2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p1c2); });

        p2a2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p2a2); });
        p2b2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p2b2); });
        p2c2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p2c2); });

        p3a2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p3a2); });
        p3b2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p3b2); });
        p3c2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p3c2); });

        p4a2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p4a2); });
        p4b2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p4b2); });
        p4c2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p4c2); });

        p5a2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p5a2); });
        p5b2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p5b2); });
        p5c2.GetComponent<Button>().onClick.AddListener(delegate { cambiarColor(p5c2); });




        btnTerminar.onClick.AddListener(delegate { terminar(); });
        // Both end buttons run the same upload; only the proy flag they set first decides where
        // subirColas goes afterwards.
        btnIni.onClick.AddListener(delegate { proy = false; btnInicioF(); });
        btnProy.onClick.AddListener(delegate { proy = true; btnInicioF(); });
        // Find searches only direct children of pantalla2, so the curtain must sit directly under
        // it.
        cortina = pantalla2.transform.Find("cortina").gameObject;
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Marks a choice purely by color: the option's label takes the highlight color and the other
    /// two options of the on-screen question are reset to the dark color. The option is identified
    /// by the name "1", "2" or "3" of its first child, and the siblings are found through indice,
    /// not through the clicked object.
    /// </summary>
    void cambiarColor(GameObject img)
    {
        // The sound is loaded from disk by pSound, so the recolor below happens before the sound
        // plays.
        playSound("seleccionarResp", audios[1]);
        if(rand == 0)
        {
            // An option whose first child has any other name plays the sound but changes no
            // colors.
            if(img.transform.GetChild(0).gameObject.name == "1")
            {
                img.transform.GetChild(0).GetComponent<Text>().color = new Color(0.05490196f, 0.77254903f, 0.89411765f, 1);
                version1.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
                version1.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
            }
            
            else if (img.transform.GetChild(0).gameObject.name == "2")
            {
                img.transform.GetChild(0).GetComponent<Text>().color = new Color(0.05490196f, 0.77254903f, 0.89411765f, 1);
                version1.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
                version1.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
            }
            else if (img.transform.GetChild(0).gameObject.name == "3")
            {
                img.transform.GetChild(0).GetComponent<Text>().color = new Color(0.05490196f, 0.77254903f, 0.89411765f, 1);
                version1.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
                version1.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
            }
        }
        else
        {
            if (img.transform.GetChild(0).gameObject.name == "1")
            {
                img.transform.GetChild(0).GetComponent<Text>().color = new Color(0.05490196f, 0.77254903f, 0.89411765f, 1);
                version2.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
                version2.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
            }

            else if (img.transform.GetChild(0).gameObject.name == "2")
            {
                img.transform.GetChild(0).GetComponent<Text>().color = new Color(0.05490196f, 0.77254903f, 0.89411765f, 1);
                version2.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
                version2.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
            }
            else if (img.transform.GetChild(0).gameObject.name == "3")
            {
                img.transform.GetChild(0).GetComponent<Text>().color = new Color(0.05490196f, 0.77254903f, 0.89411765f, 1);
                version2.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
                version2.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color = new Color(0.03529412f, 0.2901961f, 0.54509807f, 1);
            }
        }
        
    }

    /// <summary>
    /// Grades the on-screen question by checking whether its expected option holds the highlight
    /// color, then moves on. Each question has a fixed expected option: in version1 they are
    /// children 2, 1, 3, 2, 3 and in version2 they are 2, 2, 2, 3, 3. If the player never picked an
    /// option, the color check fails and the question scores 0.
    /// </summary>
    void siguiente()
    {

        // Leaving any question means a previous one now exists, so the back button that atras
        // disables on the first question is turned back on.
        btnAtras.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        btnAtras.GetComponent<Button>().enabled = true;
        if (rand == 0)
        {
            if (indice == 0)
            {
                // The color must match the constant written by cambiarColor exactly; changing one
                // of them without the other makes every answer score as wrong.
                if (version1.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            else if (indice == 1)
            {
                if (version1.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            else if (indice == 2)
            {
                if (version1.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            else if (indice == 3)
            {
                if (version1.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
                // Question index 3 is the second-to-last, so the next press will finish the quiz,
                // and the label changes early.
                btnSiguiente.transform.GetChild(0).GetComponent<Text>().text = "Terminar";

            }
            else if (indice == 4)
            {
                if (version1.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            version1.transform.GetChild(indice).gameObject.SetActive(false);
            // Going back with atras and pressing again overwrites array1 for that question, so
            // only the last answer given before each forward move counts.
            indice++;
            // Example: with array1 = {1,0,1,1,0} the loop adds 2 three times and shows 6, writing
            // "2" into the three correct feedback rows.
            if (indice == 5)
            {
                pantalla1.SetActive(false);
                pantalla2.SetActive(true);

                for (int a = 0; a < 5; a++)
                {
                    if (array1[a] == 1)
                    {
                        retros.transform.GetChild(a).GetComponent<Text>().text = "Correcto";
                        cal += 2;
                        retros.transform.GetChild(a).GetChild(0).GetComponent<Text>().text = "2";
                        retros.transform.GetChild(a).GetComponent<Text>().color = new Color(0.3254902f, 0.7294118f, 0.25882354f, 1);
                        // The total label is written only inside the correct branch, so with no
                        // correct answers this loop never writes it.
                        pantalla2.transform.Find("Cal").GetComponent<Text>().text = "" + cal;
                    }
                    else
                    {
                        retros.transform.GetChild(a).GetComponent<Text>().text = "Incorrecto";                        
                        retros.transform.GetChild(a).GetComponent<Text>().color = new Color(1, 0.2f, 0.2f, 1);
                    }
                }

                // Returning here skips showing a sixth question, which does not exist.
                return;
            }
            version1.transform.GetChild(indice).gameObject.SetActive(true);

        }
        else
        {
            // Same flow as the version1 branch, with the version2 set of expected options.
            if (indice == 0)
            {
                if (version2.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            else if (indice == 1)
            {
                if (version2.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            else if (indice == 2)
            {
                if (version2.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            else if (indice == 3)
            {
                if (version2.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
                btnSiguiente.transform.GetChild(0).GetComponent<Text>().text = "Terminar";

            }
            else if (indice == 4)
            {
                if (version2.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text>().color == new Color(0.05490196f, 0.77254903f, 0.89411765f, 1))
                {
                    array1[indice] = 1;
                }
                else
                {
                    array1[indice] = 0;
                }
            }
            version2.transform.GetChild(indice).gameObject.SetActive(false);
            indice++;
            if (indice == 5)
            {
                pantalla1.SetActive(false);
                pantalla2.SetActive(true);

                for (int a = 0; a < 5; a++)
                {
                    if (array1[a] == 1)
                    {
                        retros.transform.GetChild(a).GetComponent<Text>().text = "Correcto";
                        cal += 2;
                        retros.transform.GetChild(a).GetChild(0).GetComponent<Text>().text = "2";
                        pantalla2.transform.Find("Cal").GetComponent<Text>().text = "" + cal;
                        retros.transform.GetChild(a).GetComponent<Text>().color = new Color(0.3254902f, 0.7294118f, 0.25882354f, 1);
                    }
                    else
                    {
                        retros.transform.GetChild(a).GetComponent<Text>().text = "Incorrecto";
                        retros.transform.GetChild(a).GetComponent<Text>().color = new Color(1, 0.2f, 0.2f, 1);
                    }
                }

                return;
            }
            version2.transform.GetChild(indice).gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Hides the score and shows the panel that holds the two end buttons wired in Start.
    /// </summary>
    void terminar()
    {
        pantalla2.transform.Find("Cal").gameObject.SetActive(false);
        pantalla2.transform.GetChild(6).gameObject.SetActive(true);
    }

    /// <summary>
    /// Does the same work as btnInicioF but sets proy itself, so subirColas ends on the project
    /// screen.
    /// </summary>
    void btnProyectoF()
    {
        cortina.SetActive(true);
        proy = true;
        calificacion = cal.ToString();
        tiempoFin = System.DateTime.Now.ToString("HH:mm");
        // The counter starts at -1 so the first saved record gets index 0; it keeps growing across
        // sessions because it lives in PlayerPrefs.
        if (!PlayerPrefs.HasKey("indexOda2_4"))
        {
            PlayerPrefs.SetInt("indexOda2_4", -1);
        }
        PlayerPrefs.SetInt("indexOda2_4", PlayerPrefs.GetInt("indexOda2_4") + 1);
        indexOda9 = PlayerPrefs.GetInt("indexOda2_4");
        cola[0] = "" + indexOda9;
        // Start time, member, activity id and date come from the Oda2_4Reto1 component on the same
        // object, which must be present.
        cola[1] = GetComponent<Oda2_4Reto1>().tiempoInicio;
        cola[2] = tiempoFin;
        cola[3] = GetComponent<Oda2_4Reto1>().idMiembro;
        cola[4] = GetComponent<Oda2_4Reto1>().idOda;
        cola[5] = calificacion;
        cola[6] = GetComponent<Oda2_4Reto1>().fecha;


        string linea = string.Join(",", cola);
        if (PlayerPrefs.GetString("colasOda2_4").Length > 0)
        {
            PlayerPrefs.SetString("colasOda2_4", PlayerPrefs.GetString("colasOda2_4") + "," + linea);
        }
        else
        {
            PlayerPrefs.SetString("colasOda2_4", linea);
        }
        print("Terminar");
        StartCoroutine(subirColas());

    }

    /// <summary>
    /// Builds this attempt's record and appends it to the stored queue before uploading. Example:
    /// counter 3, start 10:00, end 10:15, score 8 gives
    /// "3,10:00,10:15,&lt;member&gt;,&lt;oda&gt;,8,&lt;date&gt;". No field may contain a comma,
    /// because subirColas splits the queue on commas and regroups every seven fields.
    /// </summary>
    void btnInicioF()
    {
        cortina.SetActive(true);
        calificacion = cal.ToString();
        tiempoFin = System.DateTime.Now.ToString("HH:mm");
        if (!PlayerPrefs.HasKey("indexOda2_4"))
        {
            PlayerPrefs.SetInt("indexOda2_4", -1);
        }
        PlayerPrefs.SetInt("indexOda2_4", PlayerPrefs.GetInt("indexOda2_4") + 1);
        indexOda9 = PlayerPrefs.GetInt("indexOda2_4");
        cola[0] = "" + indexOda9;
        cola[1] = GetComponent<Oda2_4Reto1>().tiempoInicio;
        cola[2] = tiempoFin;
        cola[3] = GetComponent<Oda2_4Reto1>().idMiembro;
        cola[4] = GetComponent<Oda2_4Reto1>().idOda;
        cola[5] = calificacion;
        cola[6] = GetComponent<Oda2_4Reto1>().fecha;
        string linea = string.Join(",", cola);
        // A comma goes between records only when the queue already holds one, so the stored text
        // never starts with a comma.
        if (PlayerPrefs.GetString("colasOda2_4").Length > 0)
        {
            PlayerPrefs.SetString("colasOda2_4", PlayerPrefs.GetString("colasOda2_4") + "," + linea);
        }
        else
        {
            PlayerPrefs.SetString("colasOda2_4", linea);
        }
        print("Terminar");
        StartCoroutine(subirColas());
    }



    /// <summary>
    /// Steps back one question while keeping the answer colors, so the earlier choice is still
    /// shown highlighted.
    /// </summary>
    void atras()
    {
        // On the first question there is nothing to go back to.
        if (indice == 0)
            return;
        if (rand == 0)
        {
            // Any step back leaves at least one question after the current one, so the label
            // returns to "Siguiente".
            btnSiguiente.transform.GetChild(0).GetComponent<Text>().text = "Siguiente";
            version1.transform.GetChild(indice).gameObject.SetActive(false);
            indice--;
            version1.transform.GetChild(indice).gameObject.SetActive(true);
        }
        else
        {
            btnSiguiente.transform.GetChild(0).GetComponent<Text>().text = "Siguiente";
            version2.transform.GetChild(indice).gameObject.SetActive(false);
            indice--;
            version2.transform.GetChild(indice).gameObject.SetActive(true);
        }
        // Back on the first question the button is greyed out and disabled until siguiente turns
        // it on again.
        if (indice == 0)
        {
            btnAtras.GetComponent<Image>().color = new Color(0.5294118f, 0.5294118f, 0.5294118f, 1);
            btnAtras.GetComponent<Button>().enabled = false;
            btnSiguiente.transform.GetChild(0).GetComponent<Text>().text = "Siguiente";
        }
    }

    private void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));

    }

    /// <summary>
    /// Loads an OGG file named after the sound, with spaces turned into underscores, from streaming
    /// assets in the macOS editor and from persistent data elsewhere, then plays it. Example:
    /// "seleccionarResp" becomes &lt;path&gt;/seleccionarResp.ogg.
    /// </summary>
    private IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        if (Application.platform == RuntimePlatform.OSXEditor)
            pathToDownload = Application.streamingAssetsPath;
        else
            pathToDownload = Application.persistentDataPath;

        string newName = soundName.Replace(" ", "_");
        print("path: " + pathToDownload);

        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");

        // wait until the download is done
        yield return audio;
        // add the audioclip to your scene
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);

        // play the imported sound
        audioSource.Play();
    }

    /// <summary>
    /// Counts an upload as confirmed only when the response body equals the record's first field,
    /// its counter; only then is the record removed from arreglos. temporal still points to the
    /// same list here, because subirColas does not move on until trabajando is set.
    /// </summary>
    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            print(www.text);
            if (www.text == temporal[0].ToString())
            {
                // ArrayList.Remove uses Equals, which for ArrayList compares references; temporal
                // was taken from arreglos, so the matching entry is removed.
                arreglos.Remove(temporal);
            }
        }
        else
        {
            print("sajsoijaosdjosdjoasi");
        }
        // Set on both success and error so the upload loop never waits forever on a failed
        // request.
        trabajando = true;
    }
    /// <summary>
    /// Uploads every queued record one at a time, then saves back only the ones that were not
    /// confirmed. An empty queue splits into one empty field, which never fills a record, so
    /// nothing is sent.
    /// </summary>
    IEnumerator subirColas()
    {
        print("subir colas");
        string txtCola = PlayerPrefs.GetString("colasOda2_4");
        string[] arreglo = txtCola.Split(new char[] { ',' });
        trabajando = false;
        for (int a = 0; a < arreglo.Length; a++)
        {
            temporal.Add(arreglo[a]);
            // Every seven fields close a record. Example:
            // "0,10:00,10:15,m,a,8,<date>" becomes one seven-field group. Fields after the last
            // complete group stay in temporal and are not uploaded.
            if (temporal.Count == cola.Length)
            {
                arreglos.Add(temporal);
                temporal = new ArrayList();
            }

        }
        // Walks from the end so removing record a does not shift the records still to be sent at
        // lower indices.
        for (int a = arreglos.Count - 1; a >= 0; a--)
        {
            temporal = (ArrayList)arreglos[a];
            trabajando = false;
            StartCoroutine(iniCall());
            // Yielding one frame at a time keeps the requests in order and keeps temporal on one
            // record until its response is checked.
            while (!trabajando)
                yield return null;
        }
        // Rebuilds the queue from the records left in arreglos, in their original order, with
        // commas between them.
        string txtFinal = string.Empty;
        for (int a = 0; a < arreglos.Count; a++)
        {
            temporal = (ArrayList)arreglos[a];
            string[] nuevaCola = new string[temporal.Count];
            for (int i = 0; i < temporal.Count; i++)
            {
                nuevaCola[i] = temporal[i].ToString();
            }

            if (txtFinal != string.Empty)
            {
                txtFinal += ",";
            }
            txtFinal += string.Join(",", nuevaCola);
        }
        PlayerPrefs.SetString("colasOda2_4", txtFinal);
        // With proy false the challenge object is destroyed, so this must be the last step.
        if (!proy)
        {

            GetComponent<Oda2_4Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }
        else
        {
            RetoFinalObj.SetActive(false);
            ProyectoObj.SetActive(true);
            cortina.SetActive(false);
        }
    }
    /// <summary>
    /// Sends the record held in temporal as a form to the stored server address plus
    /// "user/saveReto", with field names in the same order as cola. WaitForRequest checks the
    /// response, and the yield here only keeps this coroutine alive until the download is finished.
    /// </summary>
    IEnumerator iniCall()
    {
        print("init cola");
        WWWForm form = new WWWForm();
        form.AddField("idCola", temporal[0].ToString());
        form.AddField("horaI", temporal[1].ToString());
        form.AddField("horaF", temporal[2].ToString());
        form.AddField("usuario", temporal[3].ToString());
        form.AddField("idOda", temporal[4].ToString());
        form.AddField("calificacion", temporal[5].ToString());
        form.AddField("fecha", temporal[6].ToString());
        print(colas.ToString());
        string url = PlayerPrefs.GetString("Server") + "user/saveReto";
        WWW download = new WWW(url, form);
        print("request ");

        StartCoroutine(WaitForRequest(download));
        yield return download;
    }
}
