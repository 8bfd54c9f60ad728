/*
 * Runs a five-question multiple-choice quiz drawn at random from nine question panels, scores it,
 * and queues and uploads the result. Start wires every answer and navigation button and shuffles
 * the panels. Aceptar shows the first panel, Siguiente and Atras move through the shared index,
 * Color records each pick into respuestas, and Terminar turns those picks into a score out of 10.
 * Inicio appends a seven-field record to a comma-separated queue in PlayerPrefs and starts
 * subirColas. subirColas posts each queued record one at a time through iniCall and
 * WaitForRequest, writes back the records that were not confirmed, then destroys this object and
 * activates Clon from Oda2_6Reto1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Oda2_6RetoFinal : MonoBehaviour {

	/// <summary>
	/// p holds the question panel currently shown; Siguiente and Atras hide it before showing the
	/// next one.
	/// </summary>
	private GameObject evaluacion, p;
	/// <summary>
	/// audios[0] plays the background track and audios[1] the click and popup effects; both come
	/// from this object's AudioSource components in Start.
	/// </summary>
	public AudioSource[] audios;
	/// <summary>
	/// index is the position in the shuffled order, 0 to 4, shared by navigation, Color and
	/// Terminar; cali accumulates 2 points per correct answer.
	/// </summary>
	private int cali, index;
	private ArrayList preguntas = new ArrayList();
	private ArrayList preguntasRandom = new ArrayList();
	private Button inicio, siguiente, atras, terminar;
	private Button btnAceptar0;
	private Button btnP11, btnP12, btnP13, 
	btnP21, btnP22, btnP23,
	btnP31, btnP32, btnP33, 
	btnP41, btnP42, btnP43, 
	btnP51, btnP52, btnP53, 
	btnP61, btnP62, btnP63, 
	btnP71, btnP72, btnP73,
	btnP81, btnP82, btnP83, 
	btnP91, btnP92, btnP93;
	private string calificacion, tiempoFin;
	/// <summary>
	/// One slot per shown position, not per question: 1 for a correct pick, 0 otherwise. Unanswered
	/// positions stay 0 and score as wrong.
	/// </summary>
	int[] respuestas = new int[5];
	/// <summary>
	/// Indexed by the numeric name of each question panel, so panel "3" always shows the fourth
	/// text, wherever the shuffle placed it.
	/// </summary>
	private string[] preguntasTexto = {"Una fábula es:",
		"Las fábulas son:",
		"El refrán y la fábula tienen en común que:",
		"El refrán “No es caro el bien cuando llega” significa:",
		"En las fábulas, los personajes suelen ser:",
		"Una moraleja es:",
		"El refrán “Por un borrego no se juzga la manada” significa:",
		"El refrán “Un brindis vale más que una batalla” significa:",
		"Una fábula se escribe:"
	};
	/// <summary>
	/// Set false before each upload and true by WaitForRequest once the request completes, which
	/// lets subirColas send records one at a time.
	/// </summary>
	private bool trabajando;
	private int indexOda2_6;
	private GameObject cortina;
	/// <summary>
	/// Its Length of seven also sets the group size that subirColas uses when parsing the queue.
	/// </summary>
	string[] cola = new string[7];
	/// <summary>
	/// temporal is the record being built or sent; arreglos holds every parsed record, and those
	/// still in it after uploading are written back to the queue.
	/// </summary>
	private ArrayList temporal = new ArrayList();
	private ArrayList arreglos = new ArrayList();

	// Use this for initialization
	void Start () {

		evaluacion = transform.Find ("Canvas").Find ("Evaluacion").gameObject;

		audios = GetComponents<AudioSource> ();
		playSound ("Fondo_evaluacion", audios [0]);

		cortina = evaluacion.transform.Find ("evaluacion").gameObject;
		btnAceptar0 = evaluacion.transform.Find ("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar0.onClick.AddListener (() => {
			Aceptar (btnAceptar0);
		});




		// Each of the 27 answer buttons passes itself to Color, which tells them apart by the
		// button name and the name of its parent panel.
		btnP11 = evaluacion.transform.Find ("preguntas").Find ("0").Find ("bien").GetComponent<Button> ();
		btnP11.onClick.AddListener (() => {
			Color (btnP11);	
		});
		btnP12 = evaluacion.transform.Find ("preguntas").Find ("0").Find ("mal1").GetComponent<Button> ();
		btnP12.onClick.AddListener (() => {
			Color (btnP12);	
		});
		btnP13 = evaluacion.transform.Find ("preguntas").Find ("0").Find ("mal2").GetComponent<Button> ();
		btnP13.onClick.AddListener (() => {
			Color (btnP13);	
		});
		btnP21 = evaluacion.transform.Find ("preguntas").Find ("1").Find ("bien").GetComponent<Button> ();
		btnP21.onClick.AddListener (() => {
			Color (btnP21);	
		});
		btnP22 = evaluacion.transform.Find ("preguntas").Find ("1").Find ("mal1").GetComponent<Button> ();
		btnP22.onClick.AddListener (() => {
			Color (btnP22);	
		});
		btnP23 = evaluacion.transform.Find ("preguntas").Find ("1").Find ("mal2").GetComponent<Button> ();
		btnP23.onClick.AddListener (() => {
			Color (btnP23);	
		});
		btnP31 = evaluacion.transform.Find ("preguntas").Find ("2").Find ("bien").GetComponent<Button> ();
		btnP31.onClick.AddListener (() => {
			Color (btnP31);	
		});
		btnP32 = evaluacion.transform.Find ("preguntas").Find ("2").Find ("mal1").GetComponent<Button> ();
		btnP32.onClick.AddListener (() => {
			Color (btnP32);	
		});
		btnP33 = evaluacion.transform.Find ("preguntas").Find ("2").Find ("mal2").GetComponent<Button> ();
		btnP33.onClick.AddListener (() => {
			Color (btnP33);	
		});
		btnP41 = evaluacion.transform.Find ("preguntas").Find ("3").Find ("bien").GetComponent<Button> ();
		btnP41.onClick.AddListener (() => {
			Color (btnP41);	
		});
		btnP42 = evaluacion.transform.Find ("preguntas").Find ("3").Find ("mal1").GetComponent<Button> ();
		btnP42.onClick.AddListener (() => {
			Color (btnP42);	
		});
		btnP43 = evaluacion.transform.Find ("preguntas").Find ("3").Find ("mal2").GetComponent<Button> ();
		btnP43.onClick.AddListener (() => {
			Color (btnP43);	
		});
		btnP51 = evaluacion.transform.Find ("preguntas").Find ("4").Find ("bien").GetComponent<Button> ();
		btnP51.onClick.AddListener (() => {
			Color (btnP51);	
		});
		btnP52 = evaluacion.transform.Find ("preguntas").Find ("4").Find ("mal1").GetComponent<Button> ();
		btnP52.onClick.AddListener (() => {
			Color (btnP52);	
		});
		btnP53 = evaluacion.transform.Find ("preguntas").Find ("4").Find ("mal2").GetComponent<Button> ();
		btnP53.onClick.AddListener (() => {
			Color (btnP53);	
		});
		btnP61 = evaluacion.transform.Find ("preguntas").Find ("5").Find ("bien").GetComponent<Button> ();
		btnP61.onClick.AddListener (() => {
			Color (btnP61);	
		});
		btnP62 = evaluacion.transform.Find ("preguntas").Find ("5").Find ("mal1").GetComponent<Button> ();
		btnP62.onClick.AddListener (() => {
			Color (btnP62);	
		});
		btnP63 = evaluacion.transform.Find ("preguntas").Find ("5").Find ("mal2").GetComponent<Button> ();
		btnP63.onClick.AddListener (() => {
			Color (btnP63);	
		});
		btnP71 = evaluacion.transform.Find ("preguntas").Find ("6").Find ("bien").GetComponent<Button> ();
		btnP71.onClick.AddListener (() => {
			Color (btnP71);	
		});
		btnP72 = evaluacion.transform.Find ("preguntas").Find ("6").Find ("mal1").GetComponent<Button> ();
		btnP72.onClick.AddListener (() => {
			Color (btnP72);	
		});
		btnP73 = evaluacion.transform.Find ("preguntas").Find ("6").Find ("mal2").GetComponent<Button> ();
		btnP73.onClick.AddListener (() => {
			Color (btnP73);	
		});
		btnP81 = evaluacion.transform.Find ("preguntas").Find ("7").Find ("bien").GetComponent<Button> ();
		btnP81.onClick.AddListener (() => {
			Color (btnP81);	
		});
		btnP82 = evaluacion.transform.Find ("preguntas").Find ("7").Find ("mal1").GetComponent<Button> ();
		btnP82.onClick.AddListener (() => {
			Color (btnP82);	
		});
		btnP83 = evaluacion.transform.Find ("preguntas").Find ("7").Find ("mal2").GetComponent<Button> ();
		btnP83.onClick.AddListener (() => {
			Color (btnP83);	
		});
		btnP91 = evaluacion.transform.Find ("preguntas").Find ("8").Find ("bien").GetComponent<Button> ();
		btnP91.onClick.AddListener (() => {
			Color (btnP91);	
		});
		btnP92 = evaluacion.transform.Find ("preguntas").Find ("8").Find ("mal1").GetComponent<Button> ();
		btnP92.onClick.AddListener (() => {
			Color (btnP92);	
		});
		btnP93 = evaluacion.transform.Find ("preguntas").Find ("8").Find ("mal2").GetComponent<Button> ();
		btnP93.onClick.AddListener (() => {
			Color (btnP93);	
		});

		siguiente = evaluacion.transform.Find ("siguiente").GetComponent<Button> ();
		siguiente.onClick.AddListener (() => {
			Siguiente ();	
		});
		atras = evaluacion.transform.Find ("atras").GetComponent<Button> ();
		atras.onClick.AddListener (() => {
			Atras ();	
		});
		terminar = evaluacion.transform.Find ("terminar").GetComponent<Button> ();
		terminar.onClick.AddListener (() => {
			Terminar ();	
		});

		inicio = evaluacion.transform.Find ("inicio").GetComponent<Button> ();
		inicio.onClick.AddListener (() => {
			Inicio ();	
		});

		// Collects the nine question panels in hierarchy order; the count matches the nine entries
		// of preguntasTexto.
		for (int j = 0; j <= 8; j++) {
			preguntas.Add (evaluacion.transform.Find ("preguntas").GetChild (j).gameObject);
		}
		// ShuffleList removes items from its input as it goes, so preguntas is empty afterwards
		// and only preguntasRandom holds the panels.
		preguntasRandom = ShuffleList (preguntas);

	}

	// Update is called once per frame
	void Update () {

	}

	private void Inicio()
	{

		// Shows the saving panel, which subirColas hides when the upload pass ends.
		evaluacion.transform.Find ("guardar").gameObject.SetActive (true);
		calificacion = cali.ToString ();
		tiempoFin = System.DateTime.Now.ToString ("HH:mm");
		// Seeding -1 before the increment gives the first saved attempt index 0; later attempts
		// count up 1, 2 and so on across sessions.
		if (!PlayerPrefs.HasKey("indexOda2_6")) {
			PlayerPrefs.SetInt ("indexOda2_6", -1);
		}
		PlayerPrefs.SetInt ("indexOda2_6", PlayerPrefs.GetInt ("indexOda2_6") + 1);
		indexOda2_6 = PlayerPrefs.GetInt ("indexOda2_6");

		// These seven fields must keep this order. iniCall reads them by position, and subirColas
		// regroups the stored list into records of seven fields each.
		cola [0] = indexOda2_6.ToString ();
		cola [1] = GetComponent<Oda2_6Reto1> ().tiempoInicio;
		cola [2] = tiempoFin;
		cola [3] = GetComponent<Oda2_6Reto1> ().idMiembro;
		cola [4] = GetComponent<Oda2_6Reto1> ().idOda;
		cola [5] = calificacion;
		cola [6] = GetComponent<Oda2_6Reto1> ().fecha;
		// Fields are joined with commas, so no field may contain one, or the split in subirColas
		// would shift every following field into the wrong record.
		string linea = String.Join (",", cola);

		// GetString returns an empty string for a missing key, so the first record is stored
		// without a leading comma and later records are appended after one.
		if (PlayerPrefs.GetString ("colasOda2_6").Length > 0) {
			PlayerPrefs.SetString ("colasOda2_6", PlayerPrefs.GetString ("colasOda2_6") + "," + linea);
		} else {
			PlayerPrefs.SetString ("colasOda2_6", linea);	
		}
		StartCoroutine (subirColas ());
	}
	private void Aceptar(Button boton){
		if (boton == btnAceptar0) {
			evaluacion.transform.Find ("pop").gameObject.SetActive (false);
			// Shows the first shuffled panel; index is still 0 here.
			p = (GameObject)preguntasRandom [index];
			p.SetActive (true);

			// Panels must be named 0 to 8 for Int32.Parse to pick the matching text. The shown
			// number is the position, so the first panel always reads "1. ..." whatever its name.
			p.transform.Find ("Text").GetComponent<Text> ().text = (index+1)+". "+preguntasTexto[Int32.Parse(p.name)];
		}
	}
	private void Color(Button btn){
		// Only the "bien" button counts as correct. The picked label takes the highlight color and
		// the other two are reset, so only one option looks chosen at a time.
		if (btn.name == "bien") {
			audios [1].volume = 0.7f;
			playSound ("Sound_SeleccionarRespuesta", audios [1]);
			btn.transform.GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color(14f/255, 197/255f, 228/255f);
			// The sibling labels are found by parsing the parent name as a child index of
			// "preguntas", which requires panel "n" to be the n-th child.
			evaluacion.transform.Find ("preguntas").GetChild (Int32.Parse(btn.transform.parent.name)).Find ("mal1").GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (9f/255, 74/255f, 139/255f);
			evaluacion.transform.Find ("preguntas").GetChild (Int32.Parse(btn.transform.parent.name)).Find ("mal2").GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (9f/255, 74/255f, 139/255f);
			// Stored by position, so changing the answer on a revisited question overwrites the
			// earlier pick.
			respuestas [index] = 1;

		} else if (btn.name == "mal1") {
			audios [1].volume = 0.7f;
			playSound ("Sound_SeleccionarRespuesta", audios [1]);
			btn.transform.GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (14f/255, 197/255f, 228/255f);
			evaluacion.transform.Find ("preguntas").GetChild (Int32.Parse(btn.transform.parent.name)).Find ("bien").GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (9f/255, 74/255f, 139/255f);
			evaluacion.transform.Find ("preguntas").GetChild (Int32.Parse(btn.transform.parent.name)).Find ("mal2").GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (9f/255, 74/255f, 139/255f);
			respuestas [index] = 0;
		} else if (btn.name == "mal2") {
			audios [1].volume = 0.7f;
			playSound ("Sound_SeleccionarRespuesta", audios [1]);
			btn.transform.GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (14f/255, 197/255f, 228/255f);
			evaluacion.transform.Find ("preguntas").GetChild (Int32.Parse(btn.transform.parent.name)).Find ("mal1").GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (9f/255, 74/255f, 139/255f);
			evaluacion.transform.Find ("preguntas").GetChild (Int32.Parse(btn.transform.parent.name)).Find ("bien").GetChild (0).GetComponent<Text> ().color = new UnityEngine.Color (9f/255, 74/255f, 139/255f);
			respuestas [index] = 0;
		}
	}

	private void Siguiente()
	{
		index++;
		if (index > 0) {
			atras.GetComponent<Image>().color = new UnityEngine.Color(255/255f, 255/255f, 255/255f);
			atras.enabled = true;
		}
		// Position 4 is the fifth question, so only five of the nine shuffled panels are ever
		// asked; from here Terminar replaces Siguiente.
		if (index == 4) {
			siguiente.gameObject.SetActive (false);
			terminar.gameObject.SetActive (true);

		}
		p.SetActive (false);
		p = (GameObject)preguntasRandom [index];
		p.SetActive (true);
		p.transform.Find ("Text").GetComponent<Text> ().text = (index+1)+". "+preguntasTexto[Int32.Parse(p.name)];
	}
	private void Atras()
	{
		index--;
		if (index == 0) {
			atras.GetComponent<Image>().color = new UnityEngine.Color(135/255f, 135/255f, 135/255f);
			atras.enabled = false;

		}
		// Any step back from the last position restores Siguiente in place of Terminar.
		if (index < 4) {
			terminar.gameObject.SetActive (false);
			siguiente.gameObject.SetActive (true);
		}
		// The heading is not rewritten here. A panel can only be reached backwards after Aceptar
		// or Siguiente has already set its text.
		p.SetActive (false);
		p = (GameObject)preguntasRandom [index];
		p.SetActive (true);
	}
	private void Terminar()
	{
		// Each correct position adds 2, so the maximum is 10; for example, picks 1,0,1,1,0 give
		// 6/10. GetChild(2) is the row's points label.
		for (int a = 0; a <= 4; a++) {
			if (respuestas [a] == 1) {
				
				evaluacion.transform.Find ("resultados").Find ("respuestas").Find (a.ToString ()).Find ("correcto").gameObject.SetActive (true);
				evaluacion.transform.Find ("resultados").Find ("respuestas").Find (a.ToString ()).GetChild (2).GetComponent<Text> ().text = "2";

				cali = cali + 2;
			} else {
				
				evaluacion.transform.Find ("resultados").Find ("respuestas").Find (a.ToString ()).Find ("incorrecto").gameObject.SetActive (true);
				evaluacion.transform.Find ("resultados").Find ("respuestas").Find (a.ToString ()).GetChild (2).GetComponent<Text> ().text = "0";
			}
		}
		audios [1].volume = 0.7f;
		playSound ("Sound_OpenPopUp", audios[1]);
		evaluacion.transform.Find ("resultados").Find ("calificacion").GetComponent<Text> ().text = cali + "/10";
		evaluacion.transform.Find ("preguntas").gameObject.SetActive(false);
		evaluacion.transform.Find ("resultados").gameObject.SetActive(true);
		terminar.gameObject.SetActive(false);
		inicio.gameObject.SetActive (true);
		atras.gameObject.SetActive (false);
		inicio.GetComponent<RectTransform>().localPosition = new Vector3 (0, -304, 0);


	}
	//SOUND
	void playSound(String soundName, AudioSource audioSource)
	{
		StartCoroutine (pSound (soundName, audioSource));

	}
	IEnumerator pSound(string soundName, AudioSource audioSource)
	{
		string pathToDownload = string.Empty;
		// In the macOS editor sounds are read from StreamingAssets; on every other platform they
		// are read from persistentDataPath, where the .ogg files must already exist.
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			pathToDownload = (Application.streamingAssetsPath);
		}
		else 
		{
			pathToDownload = (Application.persistentDataPath);
		}

		// Spaces become underscores, so "Fondo evaluacion" and "Fondo_evaluacion" load the same
		// file.
		string newName = soundName.Replace(" ", "_");
		WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
		yield return audio;
		// Both flags set to true request a 3D, streamed clip; playback starts only once the file
		// has loaded.
		audioSource.clip = audio.GetAudioClip (true, true, AudioType.OGGVORBIS);
		audioSource.Play ();
	}
	//--------
	//RANDOMIZAR ARRAY
	ArrayList ShuffleList(ArrayList inputList)
	{
		ArrayList randomList = new ArrayList();

		int randomIndex = 0;
		while (inputList.Count > 0)
		{
			// Integer Range excludes the upper bound, so randomIndex is always valid. Each pass
			// moves one item, so nine panels take nine passes and leave the input empty.
			randomIndex = UnityEngine.Random.Range(0, inputList.Count); //Choose a random object in the list
			randomList.Add(inputList[randomIndex]); //add it to the new, random list
			inputList.RemoveAt(randomIndex); //remove to avoid duplicates
		}
		return randomList;
	}

	//ENVIAR CALIFICACIONES
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		// Only a successful response that echoes the record's index, temporal[0], removes the
		// record from arreglos; any other reply keeps it queued for the next upload pass.
		if (www.error == null) {
			if (www.text == temporal[0].ToString()) {
				// ArrayList.Remove compares with Equals, which for an ArrayList is reference
				// equality, so the exact record object sent is the one removed.
				arreglos.Remove (temporal);
			}
		}
		// Set in every case, so subirColas moves on even when the request fails.
		trabajando = true;
	}
	private IEnumerator subirColas(){

		cortina.SetActive (true);
		string txtCola = PlayerPrefs.GetString ("colasOda2_6");
		string[] arreglo = txtCola.Split (',');
		trabajando = false;

		// Fields left over after the last full group of seven stay in temporal, are never added to
		// arreglos, and are dropped when the queue is rewritten.
		for (var i = 0; i < arreglo.Length; i++) {
			temporal.Add (arreglo [i]);
			// Records are stored as one flat comma list, so they are regrouped here. Every
			// seventh field closes a group. This depends on each record having the seven fields
			// written in Inicio.
			if (temporal.Count == cola.Length) {
				this.arreglos.Add (temporal);
				temporal = new ArrayList();
			}

		}
		// Walks backwards because WaitForRequest may remove the current record, and that removal
		// only shifts entries already visited.
		for (var i = arreglos.Count - 1; i >= 0; i--) {

			temporal = (ArrayList)this.arreglos [i];
			trabajando = false;
			StartCoroutine (iniCall ());
			// Waits one frame at a time until WaitForRequest flags completion, so requests never
			// overlap and temporal stays on this record.
			while (!trabajando) {
				yield return null;
			}
		}
		string txtFinal = string.Empty;

		// Rebuilds the queue from unconfirmed records only; if every record was confirmed, the
		// stored queue becomes empty.
		for (var t = 0; t < arreglos.Count; t++) {
			temporal = (ArrayList)this.arreglos[t];
			string[] nuevaCola = new string[temporal.Count];

			for (var a = 0; a < temporal.Count; a++) {
				nuevaCola [a] = temporal [a].ToString ();
			}
			if (txtFinal != string.Empty) {
				txtFinal +=",";
			}
			txtFinal += string.Join (",", nuevaCola);
		}
		PlayerPrefs.SetString ("colasOda2_6",txtFinal);
		evaluacion.transform.Find ("guardar").gameObject.SetActive (false);
		cortina.SetActive (false);
		// Destroy takes effect at the end of the frame, so the following line still runs on this
		// component.
		Destroy (this.gameObject);
		GetComponent<Oda2_6Reto1> ().Clon.SetActive (true);
	}
	private IEnumerator iniCall(){
		WWWForm form = new WWWForm ();
		// Fields are read by position in the order Inicio wrote them.
		form.AddField ("idCola", temporal[0].ToString());
		form.AddField ("horaI", temporal[1].ToString());
		form.AddField ("horaF", temporal[2].ToString());
		form.AddField ("usuario", temporal[3].ToString());
		form.AddField ("idOda", temporal[4].ToString());
		form.AddField ("calificacion", temporal[5].ToString());
		form.AddField ("fecha", temporal[6].ToString());
		// The path is appended directly to the Server preference, so that value must end with a
		// slash for the address to join correctly.
		string urlo = PlayerPrefs.GetString("Server")+ "user/saveReto" ;

		WWW www = new WWW(urlo, form);

		// The response check runs in its own coroutine, which sets trabajando when it finishes.
		StartCoroutine(WaitForRequest(www));
		if (www == null)
			yield return null;
	}

}
