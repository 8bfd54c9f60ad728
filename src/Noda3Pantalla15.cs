/*
 * Runs a five-question multiple-choice evaluation and uploads its result. Inicio caches the level
 * objects and starts obtenerRuta. That coroutine waits for a route, then picks the question pages
 * (Pops1 or Pops2) and the matching answer key, and wires the buttons. Answer buttons record right
 * or wrong per question, Siguiente and Anterior page through the questions, and Terminar grades
 * them at 2 points each. From the exit popup, btnInicioF appends a seven-field record to a
 * comma-joined queue in PlayerPrefs. subirColas then posts each queued record in turn, rewrites
 * the queue, and either reactivates the menu's clone and destroys this object or moves to level
 * 14.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Noda3Pantalla15 : MonoBehaviour, Noda3Pantalla
{
    Color verde = new Color32(17,148,17,255);
    Color rojo = new Color32(228,0,0,255);
    private int ruta;
    int noInstruccion;
    ANoda3Menu menu;
    Transform nivel, pops1, pops2, pops;
    Transform resultados, resultado,terminar,popSalir, calificacion;
    /// <summary>
    /// Each answer key holds one letter per question, in order. Route 0 uses respuestas1; any other
    /// route uses respuestas2.
    /// </summary>
    string[] respuestas1 = { "C", "A", "C", "B", "A" };
    string[] respuestas2 = { "B", "A", "C", "A", "B" };

    string[] respuestas;
    /// <summary>
    /// Holds correctness per question, at index = question number minus 1. An entry stays false
    /// until an answer is chosen, so an unanswered question scores 0.
    /// </summary>
    bool[] resp = new bool[5];
    /// <summary>
    /// Keeps the last chosen answer text per question, so its colour can be reset when another
    /// option is picked.
    /// </summary>
    Text[] selecciones = new Text[5];
    public GameObject cortina;
    string calificacion_S;
    string tiempoFin;
    
    bool trabajando;
    bool proy;
    int corr = 0, indexOda9;
    void Start()
    {
       
    }

    public void Inicio()
    {
        menu = GetComponent<ANoda3Menu>();
        nivel = transform.Find("Canvas").Find("15");
        pops1 = nivel.Find("Pops1");
        pops2 = nivel.Find("Pops2");
        resultados = nivel.Find("Resultado");
        resultado = nivel.Find("Resultado").Find("1");
        terminar = nivel.Find("Resultado").Find("Terminar");
        popSalir = nivel.Find("PopSalir");
        calificacion = nivel.Find("Resultado").Find("Calificacion");
        StartCoroutine(obtenerRuta());
    }

    /// <summary>
    /// One record, in the order iniCall reads it back: index, start time, end time, member id, oda
    /// id, grade, date.
    /// </summary>
    string[] cola = new string[7];
    string[] colas = new string[1];

    void AgregarMetodos()
    {
        terminar.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            popSalir.gameObject.SetActive(true);
        });
        popSalir.Find("Inicio").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            proy = false;
            btnInicioF();
        });
        popSalir.Find("Proyecto").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            proy = true;
            btnInicioF();
        });

        foreach (var btn in pops.GetComponentsInChildren<Button>(true))
        {
            Button tmp = btn;
            if (btn.name == "A")
            {
                verificarRespuesta(tmp, "A");
            }
            if (btn.name == "B")
            {
                verificarRespuesta(tmp, "B");
            }
            if (btn.name == "C")
            {
                verificarRespuesta(tmp, "C");
            }
            if (btn.name == "Siguiente")
            {
                btn.onClick.AddListener(delegate () {
                    // Each child of pops is one question page, and noInstruccion is the index of
                    // the page shown. Every click moves it by exactly 1.
                    pops.GetChild(noInstruccion).gameObject.SetActive(false);
                    noInstruccion++;
                    pops.GetChild(noInstruccion).gameObject.SetActive(true);
                });
            }
            if (btn.name == "Anterior")
            {
                btn.onClick.AddListener(delegate () {
                    pops.GetChild(noInstruccion).gameObject.SetActive(false);
                    noInstruccion--;
                    pops.GetChild(noInstruccion).gameObject.SetActive(true);
                });
            }
            if (btn.name == "Terminar")
            {
                btn.onClick.AddListener(delegate () {
                    pops.GetChild(noInstruccion).gameObject.SetActive(false);
                    resultados.gameObject.SetActive(true);
                    revisar();
                });
            }
        }
        
    }
	void btnInicioF(){
		cortina = nivel.Find("cortina").gameObject;
		cortina.SetActive(true);
		print ("Buscar Cortina");
        calificacion_S = calificacion.GetComponent<Text>().text.ToString();
        print("Calificacion "+calificacion_S.ToString());
        // The grade text has the form "8/10", and splitting on '/' keeps "8".
        string[] limpiar = calificacion_S.Split('/');
        calificacion_S = limpiar[0].ToString();
        print("Calificacion " + calificacion_S);
        tiempoFin = System.DateTime.Now.ToString("HH:mm");
        // The counter is seeded at -1, so the first record gets index 0 and each finished
        // evaluation adds 1.
        if (!PlayerPrefs.HasKey("indexOda2_3")) {
			PlayerPrefs.SetInt ("indexOda2_3", -1);
		}
        PlayerPrefs.SetInt("indexOda2_3", PlayerPrefs.GetInt("indexOda2_3") + 1);
        indexOda9 = PlayerPrefs.GetInt("indexOda2_3");
        cola[0] = indexOda9.ToString();
		cola[1] = GetComponent<ANoda3Menu>().tiempoInicio;
		cola[2] = tiempoFin;
        cola[3] = GetComponent<ANoda3Menu>().idMiembro;
		cola[4] = GetComponent<ANoda3Menu>().idOda;
		cola[5] = calificacion_S;
		cola[6] = GetComponent<ANoda3Menu>().fecha;
		
		string temporal = string.Join (",", cola);
		
		// Records are appended with a comma, so the stored queue is a flat list of fields. For
		// example, two records give 14 fields.
		if (PlayerPrefs.GetString ("colasOda2_3").Length > 0) {
			PlayerPrefs.SetString ("colasOda2_3", PlayerPrefs.GetString ("colasOda2_3") + "," + temporal);
		} else {
			PlayerPrefs.SetString ("colasOda2_3", temporal);
		}
        print("Terminar"+PlayerPrefs.GetString("colasOda2_3"));
        StartCoroutine(subirColas());
	}
    void verificarRespuesta(Button btn, string respuesta)
    {
        // The question index comes from the parent object's name, which must be a number starting
        // at 1. For example, a parent named "3" gives index 2.
        int noPregunta = int.Parse(btn.transform.parent.name)-1;
        Button temp = btn;
        btn.onClick.AddListener(delegate ()
        {
            menu.ReproducirSonido("click");
            if (selecciones[noPregunta] != null)
                selecciones[noPregunta].color = new Color32(28, 88, 147, 255);
            selecciones[noPregunta] = temp.GetComponent<Text>();
            temp.GetComponent<Text>().color = new Color32(62, 197, 230, 255);
            // Picking another option overwrites the entry, so only the last choice per question
            // counts.
            if (respuestas[noPregunta] == respuesta){
                resp[noPregunta] = true;
            }
            else {
                resp[noPregunta] = false;
            }
        });
    }
    IEnumerator obtenerRuta(){
        // Waits while the route is still -1, meaning no route has been chosen yet.
        yield return new WaitWhile(()=>menu.menu.ruta==-1);
        ruta = menu.ruta;
        pops = ruta == 0 ? pops1 : pops2;
        respuestas = ruta == 0 ? respuestas1 : respuestas2;
        pops.GetChild (0).gameObject.SetActive (true); 
        AgregarMetodos();
    }
    void revisar()
    {
        int calif = 0;
        
        // Reads resp at the same index as each result row. For example, three correct rows give 6,
        // shown as "6/10".
        for (int i = 0; i < resultado.childCount; i++)
        {
            
            Text txt = resultado.GetChild(i).GetComponent<Text>();
            if (resp[i])
            {
                txt.text = "Correcto";
                txt.color = verde;
                calif += 2;
                resultado.GetChild(i).GetChild(0).GetComponent<Text>().text = "2";

            }
            else
            {
                txt.text = "Incorrecto";
                txt.color = rojo;
                resultado.GetChild(i).GetChild(0).GetComponent<Text>().text = "0";
            }
        }
        calificacion.GetComponent<Text>().text = calif+"/10";
    }
	
	void Update () {
		
	}
    /// <summary>
    /// Runs after each POST. If the reply equals the first field (the record index) of the record
    /// in temporal, that record is removed from arreglos. On an error or any other reply the record
    /// stays queued. Either way trabajando is set, so subirColas can go on.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
       
        yield return www;
        // check for errors
        if (www.error == null)
        {
            print(www.text);
            if(www.text == temporal[0].ToString()){
				arreglos.Remove (temporal);
			}
        }
        else
        {
            print("sajsoijaosdjosdjoasi");
        }
		trabajando = true;
    }


	private ArrayList temporal = new ArrayList();

	private ArrayList arreglos = new ArrayList();

    IEnumerator subirColas()
    {
        print("subir colas");
        string txtCola = PlayerPrefs.GetString("colasOda2_3");
		string[] arreglo = txtCola.Split (',');
		trabajando =false;
       
        // Fields are regrouped into records. The date (dd-MM-yyyy) is the last field, so a record
        // closes once it holds as many fields as cola.
        for (int i = 0; i < arreglo.Length; i++)
        {
            temporal.Add(arreglo[i]);
			// Each record closes at 7 fields. For example, 14 fields become two records.
			if (temporal.Count == cola.Length) {
				arreglos.Add (temporal);
				temporal = new ArrayList ();
			}
        }
		
		// Records are sent from newest to oldest, one request at a time. The loop yields each
		// frame until WaitForRequest sets trabajando. Walking backwards keeps lower indexes valid
		// when a record is removed.
		for (int i = arreglos.Count-1; i >= 0 ; i--) {
			temporal = (ArrayList)arreglos [i];
			trabajando = false;
			StartCoroutine (iniCall ());
			while (!trabajando) {
				yield return null;
			}
		
		}

		// The records left in arreglos are joined back into the stored queue, so they are sent
		// again on the next upload.
		string txtFinal = string.Empty;
		for (int i = 0; i < arreglos.Count; i++) {
			
			temporal = (ArrayList)arreglos [i];
			string[] limit = new string[temporal.Count];
			
			for (int j = 0; j < temporal.Count; j++) {
				limit [j] = temporal [j].ToString ();
			}
			if (txtFinal != string.Empty)
				txtFinal += ",";
			txtFinal += string.Join (",", limit);
		}
		PlayerPrefs.SetString ("colasOda2_3",txtFinal);


        // The "Inicio" button leaves proy false and returns to the menu clone; "Proyecto" sets it
        // true and goes to level 14.
        if (!proy)
        {
            GetComponent<ANoda3Menu> ().clon.SetActive (true);
            Destroy (gameObject);
        } else
            menu.SiguienteNivel(14);
    }

    IEnumerator iniCall()
    {
        print("init cola");   
        WWWForm form = new WWWForm();
      
            // Field order must match the layout of cola, since fields are read by position.
            form.AddField("idCola", temporal[0].ToString());
            form.AddField("horaI", temporal[1].ToString());
            form.AddField("horaF", temporal[2].ToString());
            form.AddField("usuario", temporal[3].ToString());
            form.AddField("idOda", temporal[4].ToString());
            form.AddField("calificacion", temporal[5].ToString());
            form.AddField("fecha", temporal[6].ToString());
      
        print(colas);
        // The URL is the "Server" PlayerPrefs string followed by "user/saveReto".
        string url = PlayerPrefs.GetString("Server") + "user/saveReto";
        WWW localFile = new WWW(url, form);
        print("request ");
        // WaitForRequest runs as its own coroutine, so iniCall finishes at once. subirColas waits
        // on trabajando instead.
        StartCoroutine(WaitForRequest(localFile));
        if (localFile == null)
        {
            yield return null;
        }
       
    }
}
