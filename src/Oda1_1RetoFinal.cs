/*
 * Runs the final quiz on a cloned challenge canvas. inicarReto builds a question pool from the
 * canvas children, draws five questions at random, wires the navigation buttons and shows the
 * first question. The Back and Next buttons move preguntaActual through respuestas, and Next on
 * the last question schedules the results panel with a score out of 10. The exit button appends a
 * seven-field record to a comma-separated queue in PlayerPrefs. subirColas then posts each queued
 * record to the server one at a time, writes back the records the server did not confirm, and
 * returns to the menu. Every button handler reads fields that inicarReto sets, so inicarReto must
 * run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


//un reto es e que VOY A CREAR POR script EN LA ESCENA

public class Oda1_1RetoFinal : MonoBehaviour{

	/// <summary>
	/// Both scripts are fetched in Start from this same GameObject, so they must sit beside this
	/// component.
	/// </summary>
	private Oda1_1GenericUI genericUIScript;
	private Oda1_1TMenu menuScript;

	//variables del cuestionario
	public GameObject retoActivo;	//el canvas del reto
	/// <summary>
	/// Index 0 is the question panel and index 1 the results panel; inicarReto adds them in that
	/// order.
	/// </summary>
	private List<GameObject> popUps = new List<GameObject>();	//cuestionario y resultados

	private Button btnAtras;
	private Button btnAceptar;
    private Button btnSalir;

    private List<Button> btnRespuestas = new List<Button>();
	private Text txtNumPregunta;
	private Text txtCalificacion;
	private GameObject respuestaCorrecta;
	private GameObject respuestaIncorrecta;

    public GameObject cortina;

    /// <summary>
    /// Indexes respuestas (the drawn questions), not the full pool in preguntas.
    /// </summary>
    int preguntaActual;

	/// <summary>
	/// preguntas is the pool built by crearCuestionario and shrinks as questions are drawn;
	/// respuestas holds the drawn questions with the player's pick, -1 until one is chosen.
	/// </summary>
	private List<Oda1_1PreguntaRetoFinal> preguntas = new List<Oda1_1PreguntaRetoFinal>();
	private List<Oda1_1RespuestaRetoFinal> respuestas = new List<Oda1_1RespuestaRetoFinal>();

	/// <summary>
	/// Score out of 10 (two points per correct answer), set by mostrarResultados and read by
	/// btnInicioF.
	/// </summary>
	private int corr;

	//perzonalizadores del reto final
	string[] cola = new string[7];
	string calificacion;
	public string tiempoInicio;
	string tiempoFin;
	public string fecha;
	public string idOda;
	public string idMiembro;
	/// <summary>
	/// Shared by subirColas, iniCall and WaitForRequest: temporal is the record being sent, and
	/// arreglos holds the records not yet confirmed by the server.
	/// </summary>
	private ArrayList temporal = new ArrayList();
	private ArrayList arreglos = new ArrayList();
	/// <summary>
	/// WaitForRequest sets this to true when a request ends, which lets subirColas move on to the
	/// next record.
	/// </summary>
	private bool trabajando;
	private int indexOda9;

	void Start(){
		genericUIScript = transform.GetComponent<Oda1_1GenericUI>();
		menuScript = transform.GetComponent<Oda1_1TMenu>();
	}

	void Update(){
	}

	/// <summary>
	/// The order of steps matters: crearCuestionario reads retoActivo, the draw needs the pool it
	/// builds, and popUps must be filled before mostrarPregunta, because asignarValores and
	/// ocultarExtras use popUps[0].
	/// </summary>
	public void inicarReto(GameObject reto){
		popUps = new List<GameObject> ();
		retoActivo = reto;
		crearCuestionario ();

		// The score in mostrarResultados (two points each, out of 10) assumes these five
		// questions.
		seleccionarPreguntasRandom (5);

		genericUIScript.soundManager.playSound("Sound_Fondoevaluacion", 0);

		popUps.Add (retoActivo.transform.Find ("preguntas").gameObject);
		popUps.Add (retoActivo.transform.Find ("resultados").gameObject);

		btnAtras = popUps [0].transform.Find("btnAtras").GetComponent<Button>();
		btnAceptar = popUps [0].transform.Find("btnSiguiente").GetComponent<Button>();
		btnSalir = popUps [1].transform.Find ("btnSalir").GetComponent<Button> ();

		txtNumPregunta = popUps [0].transform.Find ("txtNumPregunta").GetComponent<Text> ();
		txtCalificacion = popUps [1].transform.Find ("txtCalificacion").GetComponent<Text> ();

		respuestaCorrecta = popUps[1].transform.Find("imgCorrecto").gameObject;
		respuestaIncorrecta = popUps[1].transform.Find("imgIncorrecto").gameObject;

		preguntaActual = 0;

		popUps[0].SetActive (true);
		popUps[1].SetActive (false);

		btnAtras.onClick.AddListener(() => { regresar(); });
		btnAceptar.onClick.AddListener(() => { avanzar(); });
		btnSalir.onClick.AddListener(() => { btnInicioF(); });


        mostrarPregunta ();

        //reto final
        idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
		// GetInt returns 0 when a key is missing. The start time and date are taken now, when the
		// quiz opens, and go into the uploaded record.
		idOda = PlayerPrefs.GetInt("IdOda").ToString();
		tiempoInicio = DateTime.Now.ToString("HH:mm");
		fecha = DateTime.Now.ToString("dd-MM-yyyy");

        // btnInicioF shows this overlay while the upload runs, and subirColas hides it again.
        cortina = retoActivo.transform.Find("cortina").gameObject;
    }
	

	/// <summary>
	/// Waits, then acts on the name: "evaluar" shows the results and "salir" tears down the quiz
	/// and opens the menu. Any other name only waits.
	/// </summary>
	public IEnumerator secuenciaEventos(string secuencia, float tiempoEspera){
		
		yield return new WaitForSeconds(tiempoEspera);
		switch (secuencia) {

		case  "evaluar":
			mostrarResultados();
			break;
		case "salir":
			limpiarValores ();
			menuScript.abrirMenu ();
			break;
		}
	}

	/// <summary>
	/// Drops the panel, button and question references and destroys the canvas. After this, no
	/// handler can run until inicarReto is called again.
	/// </summary>
	private void limpiarValores(){
		popUps = new List<GameObject> ();
		btnAtras = null;
		btnAceptar = null;
        btnSalir = null;
        btnRespuestas = new List<Button> ();
		txtCalificacion = null;
		respuestaCorrecta = null;
		respuestaIncorrecta = null;

		preguntas = new List<Oda1_1PreguntaRetoFinal> ();
		respuestas = new List<Oda1_1RespuestaRetoFinal> ();

		Destroy (retoActivo);
		retoActivo = null;
		genericUIScript.reiniciarHerramientas ();
	}

	/// <summary>
	/// Hides every drawn question and shows the current one. It then binds that question's three
	/// buttons to seleccionarRespuesta with indices 0, 1 and 2, and shows the question's extra
	/// object if it has one.
	/// </summary>
	private void asignarValores(){
		ocultarPreguntas ();

		Oda1_1PreguntaRetoFinal pregunta = respuestas [preguntaActual].GetQuestion ();

		pregunta.GetPreguntaGO ().SetActive (true);
		btnRespuestas = new List<Button> ();
		btnRespuestas.Add (pregunta.GetRespuestasGO () [0]);
		btnRespuestas.Add (pregunta.GetRespuestasGO () [1]);
		btnRespuestas.Add (pregunta.GetRespuestasGO () [2]);

		btnRespuestas [0].onClick.AddListener(() => { seleccionarRespuesta (0); });
		btnRespuestas [1].onClick.AddListener(() => { seleccionarRespuesta (1); });
		btnRespuestas [2].onClick.AddListener(() => { seleccionarRespuesta (2); });

		ocultarExtras ();
		if (pregunta.GetExtraGO () != null) {
			pregunta.GetExtraGO ().SetActive (true);
		}

		// Labels the question from one: preguntaActual 0 shows "1.".
		txtNumPregunta.text = "" + (preguntaActual +1) + ".";
		RectTransform padreTransform = (RectTransform) pregunta.GetPreguntaGO ().transform.Find("pregunta");
		// Puts the number left of the question text: x = text x - half its width - 15. For
		// example, x 0 and width 600 give -315.
		txtNumPregunta.transform.localPosition =  new Vector3 (padreTransform.localPosition.x - padreTransform.rect.width/2f - 15 , padreTransform.localPosition.y);
	}

	/// <summary>
	/// Only the drawn questions are hidden here; the question objects that were not drawn are left
	/// untouched.
	/// </summary>
	private void ocultarPreguntas(){
		for (int i = 0; i < respuestas.Count; i++) {
			respuestas [i].GetQuestion ().GetPreguntaGO ().SetActive (false);
		}
	}

	/// <summary>
	/// Hides every child of extraInfo, so only the extra object that asignarValores re-enables
	/// stays visible.
	/// </summary>
	private void ocultarExtras(){
		Transform hijos = popUps [0].transform.Find ("extraInfo");
		foreach(Transform hijo in hijos){
			hijo.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Back is disabled on the first question. On the last one (index 4 of 5) the Next label
	/// becomes "TERMINAR", and avanzar then scores instead of advancing.
	/// </summary>
	private void mostrarPregunta(){
        asignarValores();
        colorearRespuestaSeleccionada();
		if (preguntaActual <= 0) {
			btnAtras.interactable = false;
		} else {
			btnAtras.interactable = true;
			btnAtras.transform.GetChild (0).GetComponent<Text> ().text = "ANTERIOR";
		}
		if (preguntaActual >= respuestas.Count - 1) {
			btnAceptar.transform.GetChild (0).GetComponent<Text> ().text = "TERMINAR";
		} else {
			btnAceptar.transform.GetChild (0).GetComponent<Text> ().text = "SIGUIENTE";
		}
	}

	private void colorearRespuestaSeleccionada(){
		for (int i = 0; i < btnRespuestas.Count; i++) {
			if (i == respuestas [preguntaActual].GetAnswer ()) {
				continue;
			}
		}
	}

	/// <summary>
	/// Clones the correct or incorrect template once per question and stacks each row 34 units
	/// below the template (row 2 sits 68 lower). The templates are switched on before cloning so
	/// the clones are active, then switched off again.
	/// </summary>
	private void mostrarResultados(){

		popUps[0].SetActive (false);
		popUps[1].SetActive (true);

		int respuestasCorrectas = 0;

		respuestaCorrecta.SetActive (true);
		respuestaIncorrecta.SetActive (true);

		for(int i = 0; i < respuestas.Count; i++) {
			GameObject temporal;
			if (respuestas [i].ReviewQuestion ()) {
				temporal = Instantiate(respuestaCorrecta);
				temporal.transform.SetParent (popUps[1].transform);
				temporal.transform.localScale = new Vector3 (1f, 1f, 1f);
				temporal.transform.localPosition = respuestaCorrecta.transform.localPosition + Vector3.down * i * 34f;
				respuestasCorrectas++;
			} else {
				temporal = Instantiate(respuestaIncorrecta);
				temporal.transform.SetParent (popUps[1].transform);
				temporal.transform.localScale = new Vector3 (1f, 1f, 1f);
				temporal.transform.localPosition = respuestaIncorrecta.transform.localPosition + Vector3.down * i * 34f;
			}
			temporal.name = "resultado";
		}
		respuestaCorrecta.SetActive (false);
		respuestaIncorrecta.SetActive (false);

		// For example, three correct answers show "6 / 10" and set corr to 6.
		txtCalificacion.text = "" + respuestasCorrectas*2 + " / 10";
		corr = respuestasCorrectas * 2;

	}

	/// <summary>
	/// Has no lower bound of its own; it relies on Back being non-interactable at index 0.
	/// </summary>
	private void regresar(){
		preguntaActual--;
		mostrarPregunta ();
	}

	/// <summary>
	/// On the last question it starts the evaluation after 0.1 s instead of moving past the end of
	/// respuestas.
	/// </summary>
	private void avanzar(){
		if (preguntaActual >= respuestas.Count - 1) {
			StartCoroutine (secuenciaEventos("evaluar" , 0.1F ));

		} else {
			preguntaActual++;
			mostrarPregunta ();
		}
	}

	/// <summary>
	/// Overwrites any earlier pick for the current question.
	/// </summary>
	private void seleccionarRespuesta(int boton){
		respuestas [preguntaActual].SetAnswer(boton);
		genericUIScript.soundManager.playSound("Sound_SeleccionarRespuesta", 1);
		colorearRespuestaSeleccionada ();
	}

	/// <summary>
	/// Draws without repeats because each picked question is removed from the pool. Random.Range
	/// excludes its upper bound for ints, so with 8 questions the first pick is 0 to 7 and the next
	/// is 0 to 6.
	/// </summary>
	private void seleccionarPreguntasRandom(int numeroPreguntas){
		respuestas = new List<Oda1_1RespuestaRetoFinal>();
		for (int i = 0; i < numeroPreguntas; i++) { 
			int preguntaRandom = UnityEngine.Random.Range (0, preguntas.Count);
			respuestas.Add (new Oda1_1RespuestaRetoFinal(preguntas[preguntaRandom], -1));
			preguntas.RemoveAt (preguntaRandom);
		}
	}

	/// <summary>
	/// Every child of "preguntas" except the last four becomes a question with buttons
	/// btnRespuesta1 to btnRespuesta3. The correct indices and extra objects below are tied to
	/// child order, and need at least eight question children.
	/// </summary>
	private void crearCuestionario(){
		preguntas = new List<Oda1_1PreguntaRetoFinal>();

		Transform preguntasTransform = retoActivo.transform.Find("preguntas");
		for (int i = 0; i < preguntasTransform.childCount - 4; i++) { 
			Transform hijo = preguntasTransform.GetChild (i);
			preguntas.Add (new Oda1_1PreguntaRetoFinal (hijo.gameObject, new Button[3] { 
				hijo.Find ("btnRespuesta1").GetComponent<Button> (), 
				hijo.Find ("btnRespuesta2").GetComponent<Button> (), 
				hijo.Find ("btnRespuesta3").GetComponent<Button> () }));
		}

		// These are zero-based positions in the three-button array, so 2 means btnRespuesta3.
		preguntas [0].SetRespuestaCorrecta (2);
		preguntas [1].SetRespuestaCorrecta (1);
		preguntas [2].SetRespuestaCorrecta (2);
		preguntas [3].SetRespuestaCorrecta (2);
		preguntas [4].SetRespuestaCorrecta (2);
		preguntas [5].SetRespuestaCorrecta (0);
		preguntas [6].SetRespuestaCorrecta (1);
		preguntas [7].SetRespuestaCorrecta (1);

		// The same image object is shared by several questions, which is why ocultarExtras hides
		// all of extraInfo between questions.
		GameObject gngURL = preguntasTransform.Find("extraInfo").Find("imgYogu").gameObject;
		GameObject bsoURL = preguntasTransform.Find("extraInfo").Find("imgBebe").gameObject;
		GameObject nraURL = preguntasTransform.Find("extraInfo").Find("imgNino").gameObject;

		preguntas [0].SetExtraGO (null);
		preguntas [1].SetExtraGO (gngURL);
		preguntas [2].SetExtraGO (gngURL);
		preguntas [3].SetExtraGO (gngURL);
		preguntas [4].SetExtraGO (bsoURL);
		preguntas [5].SetExtraGO (gngURL);
		preguntas [6].SetExtraGO (bsoURL);
		preguntas [7].SetExtraGO (nraURL); 
	}


	/// <summary>
	/// Shows the overlay, builds a seven-field record from the quiz data, appends it to the
	/// "colasOda1_1" queue and starts the upload.
	/// </summary>
	private void btnInicioF(){
        cortina.SetActive(true);
        calificacion = corr.ToString();

		tiempoFin = DateTime.Now.ToString("HH:mm");

		// On the first run the key is seeded with -1 so the increment below gives the first record
		// index 0, the next one 1, and so on.
		if (!PlayerPrefs.HasKey("indexOda1_1"))
		{
			PlayerPrefs.SetInt("indexOda1_1", -1);
		}

		PlayerPrefs.SetInt("indexOda1_1", PlayerPrefs.GetInt("indexOda1_1") + 1);
		indexOda9 = PlayerPrefs.GetInt("indexOda1_1"); 
		cola[0] = (indexOda9).ToString();
		cola[1] = tiempoInicio;
		cola[2] = tiempoFin;
		cola[3] = idMiembro;
		cola[4] = idOda;
		cola[5] = calificacion;
		cola[6] = fecha;

		// Records are joined with the same comma as their fields, so the queue is one flat list
		// that subirColas splits back into groups of seven. The time and date formats contain no
		// commas.
		string linea = string.Join(",", cola );
		if (PlayerPrefs.GetString("colasOda1_1").Length > 0) {
			PlayerPrefs.SetString("colasOda1_1", PlayerPrefs.GetString("colasOda1_1") + "," + linea);
		}
		else {
			PlayerPrefs.SetString("colasOda1_1", linea);
		}

		StartCoroutine (subirColas ());
	}

	/// <summary>
	/// Counts a record as saved only when there is no error and the reply equals the record's first
	/// field (its queue index); a saved record is removed from arreglos. trabajando is set either
	/// way, so one failed request does not stall the loop.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;

		if (www.error == null)
		{
			if (www.text == temporal[0].ToString())
			{ //Validacion del index de la cola
				arreglos.Remove(temporal);
			}
		}
		trabajando = true;
	}

	/// <summary>
	/// Splits the queue into records and sends them one at a time. It then writes back only the
	/// records still in arreglos, hides the overlay and returns to the menu.
	/// </summary>
	IEnumerator subirColas()
	{
		String txtCola = PlayerPrefs.GetString("colasOda1_1");
		string[] arreglo = txtCola.Split(',');
		trabajando = false;
		temporal = new ArrayList();
		arreglos = new ArrayList();

		// A trailing group of fewer than seven fields is never added to arreglos, so it is not
		// written back below.
		for (int i = 0; i < arreglo.Length; i++)
		{
			temporal.Add(arreglo[i]);
			// A record ends after as many fields as cola holds, the last being the date.
			if (temporal.Count == cola.Length)
			{
				arreglos.Add(temporal);
				temporal = new ArrayList();
			}
		}

		// Runs from the end because WaitForRequest removes confirmed records from arreglos; going
		// backwards keeps the indices still to visit valid. Each pass waits for trabajando, so
		// temporal is unchanged while its request is pending.
		for (int i = arreglos.Count - 1; i >= 0; i--)
		{
			temporal = (ArrayList)arreglos[i];
			trabajando = false;
			StartCoroutine(iniCall());
			while (!trabajando)
			{
				yield return null;
			}
		}

		string finalText = string.Empty;

		// Rebuilds the queue string in the same comma format from the unconfirmed records; if all
		// were confirmed, it stores an empty string.
		for (int i = 0; i < arreglos.Count; i++)
		{
			temporal = (ArrayList)arreglos[i];
			string[] nuevaCola = new string[temporal.Count];
			for (int j = 0; j < temporal.Count; j++)
			{
				nuevaCola[j] = temporal[j].ToString();
			}

			if (finalText != string.Empty)
			{
				finalText += ",";
			}
			finalText += string.Join(",", nuevaCola);
		}
		PlayerPrefs.SetString("colasOda1_1", finalText);

        //apago la cortina
        cortina.SetActive(false);

        limpiarValores();
        menuScript.abrirMenu ();
    }

    /// <summary>
    /// Posts the seven fields of temporal as form fields. WaitForRequest runs on the same request
    /// to handle the reply.
    /// </summary>
    IEnumerator iniCall()
    {
        WWWForm form = new WWWForm();
        form.AddField("idCola", temporal[0].ToString());
        form.AddField("horaI", temporal[1].ToString());
        form.AddField("horaF", temporal[2].ToString());
        form.AddField("usuario", temporal[3].ToString());
        form.AddField("idOda", temporal[4].ToString());
        form.AddField("calificacion", temporal[5].ToString());
        form.AddField("fecha", temporal[6].ToString());
        // The path is appended directly, so the stored "Server" value must end with its own
        // separator.
        string url = PlayerPrefs.GetString("Server") + "user/saveReto";

        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www));
        yield return www;
    }
}
