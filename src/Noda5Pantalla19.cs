/*
 * Runs a five-question multiple-choice quiz with two answer keys chosen by the menu's ruta, scores
 * it out of 10, and saves the result as a comma-separated record queued in PlayerPrefs before
 * sending each complete queued record to the server. Inicio caches the scene objects and starts
 * obtenerRuta, which waits for a route, shows the first page and only then attaches the button
 * handlers. Answer buttons update resp, Terminar fills the results panel through revisar, and the
 * exit popup leads to btnInicioF, which appends the record and starts subirColas. subirColas
 * uploads records one at a time through iniCall and WaitForRequest, which share temporal, arreglos
 * and the trabajando flag, then rewrites the queue with the records not confirmed and changes
 * level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class Noda5Pantalla19 : MonoBehaviour, Noda5Pantalla
{

    /// <summary>
    /// Copied from the menu once it is no longer -1; 0 selects pops1 and respuestas1, any other
    /// value selects the second set.
    /// </summary>
    private int ruta;

    /// <summary>
    /// Index of the visible child of pops; Siguiente and Anterior move it one step at a time.
    /// </summary>
    private int noInstruccion=0;

    private Noda5RMenu menu;

    private Transform nivel,
        pops1, pops2,
        pops,
        resultados, resultado,
        terminar,
        popSalir,
        calificacion;

    private Color verde = new Color32(17, 148, 17, 255),
            rojo = new Color32(228, 0, 0, 255);

    private string[] respuestas;
    /// <summary>
    /// Answer keys indexed by question number minus one, matching resp and selecciones.
    /// </summary>
    private string[] respuestas1 = new string[] { "B", "B", "A", "A", "C" };
    private string[] respuestas2 = new string[] { "B", "B", "C", "C", "C" };

    /// <summary>
    /// Stays false for a question never answered, so revisar counts it as incorrect.
    /// </summary>
    private bool[] resp = new bool[5];

    private int corr;
    /// <summary>
    /// Holds the option Text last picked for each question so its colour can be reset when another
    /// option is chosen.
    /// </summary>
    private Text[] selecciones = new Text[5];

    /// <summary>
    /// One record's seven fields, in the order iniCall reads them: index, start time, end time,
    /// member id, oda id, grade and date.
    /// </summary>
    private string[] cola = new string[7];
    private string[] colas = new string[1];

    private string calificacion_S;
    private string tiempoFin;
    private ArrayList temporal = new ArrayList();
    private ArrayList arreglos = new ArrayList();

    private int indexOda9;
    private bool proy;
    private GameObject cortina;

    public string tiempoInicio;
    public string fecha;
    public string idOda;
    public string idMiembro;

    // Use this for initialization
    void Start()
    {
    }

    public void Inicio()
    {
        // menu must be set before obtenerRuta starts, because that coroutine's first step reads
        // menu.ruta.
        menu = GetComponent<Noda5RMenu>();
        nivel = transform.Find("Canvas").Find("19");
        pops1 = nivel.Find("Pops1");
        pops2 = nivel.Find("Pops2");
        resultados = nivel.Find("Resultado");
        resultado = nivel.Find("Resultado").Find("1");
        terminar = nivel.Find("Resultado").Find("Terminar");
        popSalir = nivel.Find("PopSalir");
        calificacion = nivel.Find("Resultado").Find("Calificacion");
        StartCoroutine(obtenerRuta());
        cortina = nivel.Find("cortina").gameObject;
    }

    void AgregarMetodos()
    {
        terminar.GetComponent<Button>().onClick.AddListener(() =>
        {
            popSalir.gameObject.SetActive(true);
        });

        popSalir.Find("Inicio").GetComponent<Button>().onClick.AddListener(() =>
        {
            // proy picks where subirColas goes afterwards: false leads to level 2, true to level
            // 20.
            proy = false;
            btnInicioF();
        });

        popSalir.Find("Proyecto").GetComponent<Button>().onClick.AddListener(() =>
        {
            proy = true;
            btnInicioF();
        });

        // Passing true includes inactive buttons, so pages not yet shown also get their handlers.
        foreach (Button btn in pops.GetComponentsInChildren<Button>(true))
        {

            if (btn.name == "A")
            {
                verificarRespuesta(btn, "A");
            }

            if (btn.name == "B")
            {
                verificarRespuesta(btn, "B");
            }
            if (btn.name == "C")
            {
                verificarRespuesta(btn, "C");
            }
            if (btn.name == "Siguiente")
            {
                btn.onClick.AddListener(() =>
                {
                    pops.GetChild(noInstruccion).gameObject.SetActive(false);
                    noInstruccion++;
                    pops.GetChild(noInstruccion).gameObject.SetActive(true);
                });
            }
            if (btn.name == "Anterior")
            {
                btn.onClick.AddListener(() =>
                {
                    pops.GetChild(noInstruccion).gameObject.SetActive(false);
                    noInstruccion--;
                    pops.GetChild(noInstruccion).gameObject.SetActive(true);
                });
            }
            if (btn.name == "Terminar")
            {
                btn.onClick.AddListener(() =>
                {
                    resultados.gameObject.SetActive(true);
                    revisar();
                });
            }
        }
    }
    void verificarRespuesta(Button btn, string respuesta)
    {
        // The question index comes from the parent's name and is parsed once here: a button under
        // an object named "3" answers index 2.
        int noPregunta = int.Parse(btn.transform.parent.name) - 1;

        btn.onClick.AddListener(() =>
        {
            // Returns the previously chosen option for this question to the base colour before
            // highlighting the new one.
            if (selecciones[noPregunta] != null)
            {
                selecciones[noPregunta].color = new Color32(28, 88, 147, 255);
            }

            selecciones[noPregunta] = btn.GetComponent<Text>();
            btn.GetComponent<Text>().color = new Color32(62, 197, 230, 255);

            // The last pick wins, so changing from a right option to a wrong one sets the entry
            // back to false.
            if (respuestas[noPregunta] == respuesta)
            {
                resp[noPregunta] = true;
            }
            else
            {
                resp[noPregunta] = false;
            }
        });
    }

    IEnumerator obtenerRuta()
    {
        // Checks every frame until the menu has a route.
        yield return new WaitWhile(() => menu.ruta == -1);

        ruta = menu.ruta;

        pops = ruta == 0 ? pops1 : pops2;
        respuestas = ruta == 0 ? respuestas1 : respuestas2;

        // The first page is shown before AgregarMetodos wires the buttons.
        pops.GetChild(0).gameObject.SetActive(true);
        AgregarMetodos();
    }

    void revisar()
    {
        int correctas = 0;
        // Each child of resultado is a row read with the same index into resp, and each correct
        // answer is worth 2: three correct gives "6/10".
        for (int c = 0; c < resultado.childCount; c++)
        {
            Text t = resultado.GetChild(c).GetComponent<Text>();
            if (resp[c])
            {
                t.text = "Correcto";
                t.color = verde;
                correctas += 2;
                resultado.GetChild(c).GetChild(0).GetComponent<Text>().text = "2";
            }
            else {
                t.text = "Incorrecto";
                t.color = rojo;
                resultado.GetChild(c).GetChild(0).GetComponent<Text>().text = "0";
            }
        }

        calificacion.GetComponent<Text>().text = correctas + "/10";
    }

    // Update is called once per frame
    void Update()
    {

    }

    

    void btnProyectoF()
    {
        cortina.SetActive(true);
        proy = true;
        // Same record-building steps as btnInicioF, except proy is set to true here.
        calificacion_S = calificacion.GetComponent<Text>().text.ToString();
        print("Calificacion " + calificacion_S.ToString());

        // Keeps only the points before the slash: "8/10" becomes "8".
        string[] partitions = calificacion_S.Split('/');
        calificacion_S = partitions[0].ToString();
        print("Calificacion " + calificacion_S);

        tiempoFin = System.DateTime.Now.ToString("HH:mm");

        // The counter starts at -1 so the first record gets index 0, then 1, and so on; it
        // persists across sessions in PlayerPrefs.
        if (!PlayerPrefs.HasKey("indexOda2_5"))
        {
            PlayerPrefs.SetInt("indexOda2_5", -1);
        }
        PlayerPrefs.SetInt("indexOda2_5", PlayerPrefs.GetInt("indexOda2_5") + 1);

        indexOda9 = PlayerPrefs.GetInt("indexOda2_5");
        cola[0] = indexOda9.ToString();
        cola[1] = GetComponent<Noda5RMenu>().tiempoInicio;
        cola[2] = tiempoFin;
        cola[3] = GetComponent<Noda5RMenu>().idMiembro;
        cola[4] = GetComponent<Noda5RMenu>().idOda;
        cola[5] = calificacion_S;
        cola[6] = GetComponent<Noda5RMenu>().fecha;

        string txtColas = string.Join(",", cola);

        // Records are joined with a comma, so the queue stays one flat list of fields, seven per
        // record.
        if (PlayerPrefs.GetString("colasOda2_5").Length > 0)
        {
            PlayerPrefs.SetString("colasOda2_5", PlayerPrefs.GetString("colasOda2_5") + "," + txtColas);
        }
        else {
            PlayerPrefs.SetString("colasOda2_5", txtColas);
        }

        print("Terminar");
        StartCoroutine(subirColas());
    } // Invocar el metodo que mande la call


    /// <summary>
    /// Builds and queues the record like btnProyectoF, but leaves proy as set by the popup button
    /// that called it.
    /// </summary>
    void btnInicioF() {
        cortina.SetActive(true);
        calificacion_S = calificacion.GetComponent<Text>().text.ToString();
        print("Calificacion " + calificacion_S.ToString());

        string[] partitions = calificacion_S.Split('/');
        calificacion_S = partitions[0].ToString();
        print("Calificacion " + calificacion_S);

        tiempoFin = System.DateTime.Now.ToString("HH:mm");

        if (!PlayerPrefs.HasKey("indexOda2_5"))
        {
            PlayerPrefs.SetInt("indexOda2_5", -1);
        }
        PlayerPrefs.SetInt("indexOda2_5", PlayerPrefs.GetInt("indexOda2_5") + 1);

        indexOda9 = PlayerPrefs.GetInt("indexOda2_5");
        cola[0] = indexOda9.ToString();
        cola[1] = GetComponent<Noda5RMenu>().tiempoInicio;
        cola[2] = tiempoFin;
        cola[3] = GetComponent<Noda5RMenu>().idMiembro;
        cola[4] = GetComponent<Noda5RMenu>().idOda;
        cola[5] = calificacion_S;
        cola[6] = GetComponent<Noda5RMenu>().fecha;

        string txtColas = string.Join(",", cola);

        if (PlayerPrefs.GetString("colasOda2_5").Length > 0)
        {
            PlayerPrefs.SetString("colasOda2_5", PlayerPrefs.GetString("colasOda2_5") + "," + txtColas);
        }
        else {
            PlayerPrefs.SetString("colasOda2_5", txtColas);
        }

        print("Terminar");
        StartCoroutine(subirColas());
    } // Invocar el metodo que mande la call

    /// <summary>
    /// A record counts as sent only when there is no error and the reply text equals its first
    /// field, the index. Remove then matches that same ArrayList object, because temporal still
    /// refers to arreglos[k]. trabajando is set in both outcomes so subirColas moves on, and an
    /// unconfirmed record stays queued.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {

        yield return www;
        // check for errors
        if (www.error == null)
        {
            print(www.text);
            if (www.text == temporal[0].ToString())
            {
                arreglos.Remove(temporal);
            }
        }
        else {
            print("sajsoijaosdjosdjoasi");
        }
        trabajando = true;
    }
    // Mandar los resultados a la base de datos y regresar a la pantalla principal
     bool trabajando;
    IEnumerator subirColas()
    {
        print("subir colas");
        //Obtener la informacion de la ultima cola que falto por enviar a la base de datos

        
        string txtCola = PlayerPrefs.GetString("colasOda2_5");
       
        // Splits the whole queue into single fields, to be regrouped into seven-field records.
        string[] arreglo = txtCola.Split(',');
        trabajando = false;
        temporal = new ArrayList();
        arreglos = new ArrayList();
        for (int c = 0; c <= arreglo.Length - 1; c++)
        {
            temporal.Add(arreglo[c]);
            // A record is taken to end after its seventh field, the date in slot 6. Trailing
            // fields that do not make up a whole record stay left over in temporal.
            if (temporal.Count == cola.Length)
            {
                arreglos.Add(temporal);
                temporal = new ArrayList();
            }
        }

        // Going backwards means removing arreglos[k] in WaitForRequest does not shift the records
        // still to send. Waiting on trabajando keeps temporal unchanged while its request is
        // pending, since WaitForRequest compares against it.
        for (int k = arreglos.Count - 1; k >= 0; k--)
        {
            temporal = (ArrayList)arreglos[k];
            trabajando = false;
            StartCoroutine(iniCall());
            while (!trabajando)
            {
                yield return null;
            }

        }
        // Rebuilds the queue from the records still in arreglos. Fields left over from an
        // incomplete record are not written back.
        string txtFinal = string.Empty;
        for (int z = 0; z < arreglos.Count; z++)
        {
            temporal = (ArrayList)arreglos[z];
            string[] arreglo2 = new string[temporal.Count];
            for (int c = 0; c < temporal.Count; c++)
            {
                arreglo2[c] = temporal[c].ToString();
            }
            if (txtFinal != string.Empty)
            {
                txtFinal += ",";
            }
            txtFinal += string.Join(",", arreglo2);
        }

        PlayerPrefs.SetString("colasOda2_5", txtFinal);

        cortina.SetActive(false);
        if (!proy)
        {
            menu.SiguienteNivel(2);
            menu.reproducirMusicaFondo("Sound_selva");
        }
        else
        {
            menu.SiguienteNivel(20);
            menu.reproducirMusicaFondo("Fondoevaluacion");
        }
    }

     IEnumerator iniCall()
    {
        print("init cola");
        // Defaults are written only if missing; the form below does not read them.
        if (!PlayerPrefs.HasKey("IdMiembro"))
        {
            PlayerPrefs.SetInt("IdMiembro", 0);
        }

        if (!PlayerPrefs.HasKey("IdOda"))
        {
            PlayerPrefs.SetInt("IdOda", 5);
        }

        // Fields are read by position from temporal, so the record order in cola must match.
        WWWForm form = new WWWForm();
        form.AddField("idCola", temporal[0].ToString());
        form.AddField("horaI", temporal[1].ToString());
        form.AddField("horaF", temporal[2].ToString());
        form.AddField("usuario", temporal[3].ToString());
        form.AddField("idOda", temporal[4].ToString());
        form.AddField("calificacion", temporal[5].ToString());
        form.AddField("fecha", temporal[6].ToString());

        print(colas.ToString());
        string urlo = PlayerPrefs.GetString("Server") + "user/saveReto";
         
      
        WWW w = new WWW(urlo, form);
        print("request ");
        // iniCall ends right after starting the request; completion is signalled through
        // trabajando, not by this coroutine finishing.
        StartCoroutine(WaitForRequest(w)); // Mandar la información a la base de datos 

        if (w == null)
        {
            yield return null;
        }
    }

}
