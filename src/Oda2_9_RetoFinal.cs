/*
 * Runs a five-question multiple-choice quiz drawn at random from ten question panels, scores it
 * out of 10, queues the result in PlayerPrefs and uploads every queued result to a server. Start
 * caches the buttons and shuffles the panel order, Update triggers the first mostrarPregunta once
 * the quiz object becomes active, and the next and back buttons move a shared index through the
 * shuffled order. A choice is remembered only as the text colour that cambiarColor gives the
 * chosen button's label, and mostrarPregunta grades by reading those colours back. The finish
 * button calls terminar, which appends a seven-field record to the queue and starts subirColas.
 * subirColas posts each queued record one at a time, keeps the ones the server did not confirm,
 * then destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oda2_9_RetoFinal : MonoBehaviour {
	GameObject retoFinalObj;
	/// <summary>
	/// Panel names "0" to "9" in shuffled order; only positions 0 to 4 are ever shown as questions.
	/// </summary>
	ArrayList preguntas;
	public GameObject o1;
	public GameObject o2;

	/// <summary>
	/// Set once the first question has been scheduled, so Update schedules it only once.
	/// </summary>
	bool b;

	/// <summary>
	/// One slot per shown question: 1 when graded correct, 0 otherwise, filled as the player moves
	/// past each question.
	/// </summary>
	int[] respuestas = new int[5];

	/// <summary>
	/// Starts at -1 so the first mostrarPregunta call raises it to 0, the first shuffled panel.
	/// </summary>
	int indice = -1;

	/// <summary>
	/// Running score, raised by 2 for each correct slot during grading, so five correct answers
	/// give 10.
	/// </summary>
	int cali;


	Button btnAtras;
	Button btnSiguiente;

	Button b01, b02, b03;
	Button b11, b12, b13;
	Button b21, b22, b23;
	Button b31, b32, b33;
	Button b41, b42, b43;
	Button b51, b52, b53;
	Button b61, b62, b63;
	Button b71, b72, b73;
	Button b81, b82, b83;
	Button b91, b92, b93;

	Button btnTerminar;

	AudioSource[] audios;

	string calificacion;
	string tiempoFin;

	/// <summary>
	/// Cleared before each upload and set by WaitForRequest when the request finishes, so
	/// subirColas can wait for one upload before starting the next.
	/// </summary>
	bool trabajando;
	int indexOda9;

	/// <summary>
	/// One result record of seven fields; its length also sets the group size when subirColas
	/// splits the stored queue.
	/// </summary>
	string[] cola = new string[7];
	string[] colas = new string[1];

	/// <summary>
	/// Holds the record being built or uploaded; iniCall and WaitForRequest read it, so it must not
	/// change while an upload is pending.
	/// </summary>
	ArrayList temporal = new ArrayList();
	/// <summary>
	/// Complete records parsed from the queue; WaitForRequest removes each record the server
	/// confirms.
	/// </summary>
	ArrayList arreglos = new ArrayList();

	void Start(){
		// Assumes the first child of this object holds a "RetoFinal" node with btnAtras,
		// btnSiguiente, btnTerminar, cortina, calificaciones and a "pop" node holding panels "0"
		// to "9".
		retoFinalObj = transform.GetChild(0).Find("RetoFinal").gameObject;

		btnAtras = retoFinalObj.transform.Find("btnAtras").GetComponent<Button>();
		btnSiguiente = retoFinalObj.transform.Find("btnSiguiente").GetComponent<Button>();

		// Each panel must contain children named resp1, resp2 and resp3 with a Button;
		// cambiarColor later relies on these exact names.
		b01 = retoFinalObj.transform.Find("pop").Find("0").Find("resp1").GetComponent<Button>();
		b02 = retoFinalObj.transform.Find("pop").Find("0").Find("resp2").GetComponent<Button>();
		b03 = retoFinalObj.transform.Find("pop").Find("0").Find("resp3").GetComponent<Button>();

		b11 = retoFinalObj.transform.Find("pop").Find("1").Find("resp1").GetComponent<Button>();
		b12 = retoFinalObj.transform.Find("pop").Find("1").Find("resp2").GetComponent<Button>();
		b13 = retoFinalObj.transform.Find("pop").Find("1").Find("resp3").GetComponent<Button>();

		b21 = retoFinalObj.transform.Find("pop").Find("2").Find("resp1").GetComponent<Button>();
		b22 = retoFinalObj.transform.Find("pop").Find("2").Find("resp2").GetComponent<Button>();
		b23 = retoFinalObj.transform.Find("pop").Find("2").Find("resp3").GetComponent<Button>();

		b31 = retoFinalObj.transform.Find("pop").Find("3").Find("resp1").GetComponent<Button>();
		b32 = retoFinalObj.transform.Find("pop").Find("3").Find("resp2").GetComponent<Button>();
		b33 = retoFinalObj.transform.Find("pop").Find("3").Find("resp3").GetComponent<Button>();

		b41 = retoFinalObj.transform.Find("pop").Find("4").Find("resp1").GetComponent<Button>();
		b42 = retoFinalObj.transform.Find("pop").Find("4").Find("resp2").GetComponent<Button>();
		b43 = retoFinalObj.transform.Find("pop").Find("4").Find("resp3").GetComponent<Button>();

		b51 = retoFinalObj.transform.Find("pop").Find("5").Find("resp1").GetComponent<Button>();
		b52 = retoFinalObj.transform.Find("pop").Find("5").Find("resp2").GetComponent<Button>();
		b53 = retoFinalObj.transform.Find("pop").Find("5").Find("resp3").GetComponent<Button>();

		b61 = retoFinalObj.transform.Find("pop").Find("6").Find("resp1").GetComponent<Button>();
		b62 = retoFinalObj.transform.Find("pop").Find("6").Find("resp2").GetComponent<Button>();
		b63 = retoFinalObj.transform.Find("pop").Find("6").Find("resp3").GetComponent<Button>();

		b71 = retoFinalObj.transform.Find("pop").Find("7").Find("resp1").GetComponent<Button>();
		b72 = retoFinalObj.transform.Find("pop").Find("7").Find("resp2").GetComponent<Button>();
		b73 = retoFinalObj.transform.Find("pop").Find("7").Find("resp3").GetComponent<Button>();

		b81 = retoFinalObj.transform.Find("pop").Find("8").Find("resp1").GetComponent<Button>();
		b82 = retoFinalObj.transform.Find("pop").Find("8").Find("resp2").GetComponent<Button>();
		b83 = retoFinalObj.transform.Find("pop").Find("8").Find("resp3").GetComponent<Button>();

		b91 = retoFinalObj.transform.Find("pop").Find("9").Find("resp1").GetComponent<Button>();
		b92 = retoFinalObj.transform.Find("pop").Find("9").Find("resp2").GetComponent<Button>();
		b93 = retoFinalObj.transform.Find("pop").Find("9").Find("resp3").GetComponent<Button>();

		btnTerminar = retoFinalObj.transform.Find("btnTerminar").GetComponent<Button>();


		// cambiarColor plays its sound on the second AudioSource, so at least two must be attached
		// to this object.
		audios = GetComponents<AudioSource>();

		preguntas = new ArrayList();
		preguntas.Add(0);
		preguntas.Add(1);
		preguntas.Add(2);
		preguntas.Add(3);
		preguntas.Add(4);
		preguntas.Add(5);
		preguntas.Add(6);
		preguntas.Add(7);
		preguntas.Add(8);
		preguntas.Add(9);
		// ShuffleList empties the list it receives, so the result replaces the field rather than
		// sitting beside it.
		preguntas = ShuffleList(preguntas);

		btnTerminar.onClick.AddListener(delegate { terminar(); });
		btnAtras.onClick.AddListener(delegate { atras(); });
		btnSiguiente.onClick.AddListener(delegate { mostrarPregunta(); });

		b01.onClick.AddListener(delegate { cambiarColor(b01); });
		b02.onClick.AddListener(delegate { cambiarColor(b02); });
		b03.onClick.AddListener(delegate { cambiarColor(b03); });
		b11.onClick.AddListener(delegate { cambiarColor(b11); });
		b12.onClick.AddListener(delegate { cambiarColor(b12); });
		b13.onClick.AddListener(delegate { cambiarColor(b13); });
		b21.onClick.AddListener(delegate { cambiarColor(b21); });
		b22.onClick.AddListener(delegate { cambiarColor(b22); });
		b23.onClick.AddListener(delegate { cambiarColor(b23); });
		b31.onClick.AddListener(delegate { cambiarColor(b31); });
		b32.onClick.AddListener(delegate { cambiarColor(b32); });
		b33.onClick.AddListener(delegate { cambiarColor(b33); });
		b41.onClick.AddListener(delegate { cambiarColor(b41); });
		b42.onClick.AddListener(delegate { cambiarColor(b42); });
		b43.onClick.AddListener(delegate { cambiarColor(b43); });
		b51.onClick.AddListener(delegate { cambiarColor(b51); });
		b52.onClick.AddListener(delegate { cambiarColor(b52); });
		b53.onClick.AddListener(delegate { cambiarColor(b53); });
		b61.onClick.AddListener(delegate { cambiarColor(b61); });
		b62.onClick.AddListener(delegate { cambiarColor(b62); });
		b63.onClick.AddListener(delegate { cambiarColor(b63); });
		b71.onClick.AddListener(delegate { cambiarColor(b71); });
		b72.onClick.AddListener(delegate { cambiarColor(b72); });
		b73.onClick.AddListener(delegate { cambiarColor(b73); });
		b81.onClick.AddListener(delegate { cambiarColor(b81); });
		b82.onClick.AddListener(delegate { cambiarColor(b82); });
		b83.onClick.AddListener(delegate { cambiarColor(b83); });
		b91.onClick.AddListener(delegate { cambiarColor(b91); });
		b92.onClick.AddListener(delegate { cambiarColor(b92); });
		b93.onClick.AddListener(delegate { cambiarColor(b93); });
	}

	void Cambio(){
	}

	// Update is called once per frame
	void Update () {
		// The quiz object may start inactive; the first question is scheduled only once it appears
		// in the hierarchy.
		if(retoFinalObj.activeInHierarchy && !b){
			Invoke("mostrarPregunta", 0.1f);
			b = true;
		}
	}

	/// <summary>
	/// Advances one question, grading the one being left and swapping panels; on the sixth call it
	/// grades the last question and shows the score.
	/// </summary>
	void mostrarPregunta(){
		indice++;
		// Prefixes the question text with its position, e.g. "3. ", unless its second character is
		// already "." so that revisiting a question does not add the number twice.
		retoFinalObj.transform.Find("pop").Find(preguntas[indice].ToString()).Find("pregunta").GetComponent<Text>().text = ((retoFinalObj.transform.Find("pop").Find(preguntas[indice].ToString()).Find("pregunta").GetComponent<Text>().text.Substring(1, 1) == ".") ? string.Empty : (indice + 1) + ". ") + retoFinalObj.transform.Find("pop").Find(preguntas[indice].ToString()).Find("pregunta").GetComponent<Text>().text;
		if(indice == 0){
			retoFinalObj.transform.Find("pop").Find(preguntas[indice].ToString()).gameObject.SetActive(true);
		}else{
			retoFinalObj.transform.Find("btnAtras").GetComponent<Image>().color = new Color(1, 1, 1, 1);

			// A question counts as correct when the label of its designated button has the
			// highlight colour that cambiarColor gives the selected button; panels 0 and 5 check
			// resp3, panels 4 and 9 check resp2 and the rest check resp1.
			if(preguntas[indice - 1].ToString() == "0" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp3").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "1" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp1").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "2" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp1").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "3" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp1").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "4" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp2").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "5" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp3").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "6" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp1").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "7" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp1").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "8" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp1").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else if(preguntas[indice - 1].ToString() == "9" && retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).Find("resp2").GetChild(0).GetComponent<Text>().color == new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f)){
				respuestas[indice - 1] = 1;
			}else{
				// Also reached when nothing was selected, so an unanswered question scores 0;
				// going back and forward again regrades it.
				respuestas[indice - 1] = 0;
			}

			// Reaching the fifth question relabels the next button, and the following press grades
			// instead of opening another question.
			if(indice == 4){
				retoFinalObj.transform.Find("btnSiguiente").GetChild(0).GetComponent<Text>().text = "Terminar";
				retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).gameObject.SetActive(false);
				retoFinalObj.transform.Find("pop").Find(preguntas[indice].ToString()).gameObject.SetActive(true);
			}else if(indice == 5){
				retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).gameObject.SetActive(false);

				// Example: answers graded 1,0,1,1,0 give three "Correcto" rows worth 2 each and
				// two "Incorrecto" rows worth 0, so cali becomes 6.
				for(int i = 0; i < 5; i++){
					if(respuestas[i] == 1){
						retoFinalObj.transform.Find("calificaciones").Find("opciones").GetChild(i).GetComponent<Text>().color = new Color(83f / 255f, 186f / 255f, 66f / 255f, 255f / 255f);
						retoFinalObj.transform.Find("calificaciones").Find("opciones").GetChild(i).GetComponent<Text>().text = "Correcto";
						retoFinalObj.transform.Find("calificaciones").Find("opciones").GetChild(i).GetChild(0).GetComponent<Text>().text = "2";
						cali += 2;
					}else{
						retoFinalObj.transform.Find("calificaciones").Find("opciones").GetChild(i).GetComponent<Text>().color = new Color(255f / 255f, 51f / 255f, 51f / 255f, 255f / 255f);
						retoFinalObj.transform.Find("calificaciones").Find("opciones").GetChild(i).GetComponent<Text>().text = "Incorrecto";
						retoFinalObj.transform.Find("calificaciones").Find("opciones").GetChild(i).GetChild(0).GetComponent<Text>().text = "0";
					}
					
					retoFinalObj.transform.Find("btnAtras").gameObject.SetActive(false);
					retoFinalObj.transform.Find("btnSiguiente").gameObject.SetActive(false);
					retoFinalObj.transform.Find("btnTerminar").gameObject.SetActive(true);
				}

				// With the example above the final text reads "6/10".
				retoFinalObj.transform.Find("calificaciones").Find("final").GetComponent<Text>().text = cali.ToString()+"/10";
				retoFinalObj.transform.Find("calificaciones").gameObject.SetActive(true);
			}else{
				retoFinalObj.transform.Find("pop").Find(preguntas[indice - 1].ToString()).gameObject.SetActive(false);
				retoFinalObj.transform.Find("pop").Find(preguntas[indice].ToString()).gameObject.SetActive(true);
			}
			
		}
	}

	/// <summary>
	/// Steps back one question, greying the back button on reaching the first and restoring the
	/// next button's label.
	/// </summary>
	void atras(){
		indice--;

		if(indice == 0){
			retoFinalObj.transform.Find("btnAtras").GetComponent<Image>().color = new Color(125f / 255f, 125f / 255f, 125f / 255f, 255f / 255f);
		}

		retoFinalObj.transform.Find("btnSiguiente").GetChild(0).GetComponent<Text>().text = "Siguiente";
		// Pressing back on the first question drives indice to -1, so it is clamped to 0 and no
		// panel changes; otherwise the later panel is hidden and the earlier one shown.
		if(indice < 0){
			indice = 0;
		}else{
			retoFinalObj.transform.Find("pop").Find(preguntas[indice + 1].ToString()).gameObject.SetActive(false);
			retoFinalObj.transform.Find("pop").Find(preguntas[indice].ToString()).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Marks an answer by colouring the clicked button's label with the highlight colour and its
	/// two siblings with the plain colour; this colour is the only record of the choice.
	/// </summary>
	void cambiarColor(Button bot){
		playSound("seleccionarResp", audios[1]);

		GameObject padre = bot.transform.parent.gameObject;

		// Matching on the button's name lets one handler serve all thirty buttons, each sibling
		// found through the shared parent panel.
		if(bot.name == "resp1"){
			padre.transform.Find("resp1").GetChild(0).GetComponent<Text>().color = new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f);
			padre.transform.Find("resp2").GetChild(0).GetComponent<Text>().color = new Color(9f / 255f, 74f / 255f, 179f / 255f, 255f / 255f);
			padre.transform.Find("resp3").GetChild(0).GetComponent<Text>().color = new Color(9f / 255f, 74f / 255f, 179f / 255f, 255f / 255f);
		}else if(bot.name == "resp2"){
			padre.transform.Find("resp2").GetChild(0).GetComponent<Text>().color = new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f);
			padre.transform.Find("resp1").GetChild(0).GetComponent<Text>().color = new Color(9f / 255f, 74f / 255f, 179f / 255f, 255f / 255f);
			padre.transform.Find("resp3").GetChild(0).GetComponent<Text>().color = new Color(9f / 255f, 74f / 255f, 179f / 255f, 255f / 255f);
		}else if(bot.name == "resp3"){
			padre.transform.Find("resp3").GetChild(0).GetComponent<Text>().color = new Color(14f / 255f, 197f / 255f, 228f / 255f, 255f / 255f);
			padre.transform.Find("resp1").GetChild(0).GetComponent<Text>().color = new Color(9f / 255f, 74f / 255f, 179f / 255f, 255f / 255f);
			padre.transform.Find("resp2").GetChild(0).GetComponent<Text>().color = new Color(9f / 255f, 74f / 255f, 179f / 255f, 255f / 255f);
		}
	}

	/// <summary>
	/// Shows the cortina overlay, builds a record from this score and the data on Oda2_9_Reto1
	/// attached to the same object, appends it to the stored queue and starts the upload.
	/// </summary>
	void terminar(){

		retoFinalObj.transform.Find("cortina").gameObject.SetActive(true);

		calificacion = cali.ToString();
		tiempoFin = System.DateTime.Now.ToString("HH:mm");

		// The counter starts at -1 so the first stored record gets id 0; each finish adds one.
		if(!PlayerPrefs.HasKey("indexOda9")){
			PlayerPrefs.SetInt("indexOda9", -1);
		}

		PlayerPrefs.SetInt("indexOda9", PlayerPrefs.GetInt("indexOda9") + 1);
		indexOda9 = PlayerPrefs.GetInt("indexOda9");

		cola[0] = indexOda9.ToString();
		cola[1] = GetComponent<Oda2_9_Reto1>().tiempoInicio;
		cola[2] = tiempoFin;
		cola[3] = GetComponent<Oda2_9_Reto1>().idMiembro;
		cola[4] = GetComponent<Oda2_9_Reto1>().idOda;
		cola[5] = calificacion;
		cola[6] = GetComponent<Oda2_9_Reto1>().fecha;

		// Fields are joined with commas and subirColas splits on commas, so a field containing a
		// comma would shift every later field.
		string temp = string.Join(",", cola);

		// Records are appended with a comma, keeping the whole queue one flat list whose fields
		// group by seven.
		if(PlayerPrefs.GetString("colasOda9").Length > 0){
			PlayerPrefs.SetString("colasOda9", PlayerPrefs.GetString("colasOda9") + "," + temp);
		}else{
			PlayerPrefs.SetString("colasOda9", temp);
		}

		print("Terminar");
		// Uploading also restores the scene and destroys this object once all queued records have
		// been tried.
		StartCoroutine(subirColas());
	}

	/// <summary>
	/// Moves a random remaining element into a new list until the input is empty, giving every
	/// order equal chance; the input list ends up empty.
	/// </summary>
	ArrayList ShuffleList(ArrayList inputList){
		ArrayList shuffledList = new ArrayList();
		int randomIndex = 0;
		while (inputList.Count > 0){
			randomIndex = Random.Range(0, inputList.Count); //Choose a random object in the list
			shuffledList.Add(inputList[randomIndex]); //Add it to the new, random list
			inputList.RemoveAt(randomIndex); //Remove to avoid duplicates
		}

		return shuffledList; //Return the new random list
	}

	/// <summary>
	/// Loads and plays the sound asynchronously, so the click handler returns before the clip is
	/// ready.
	/// </summary>
	void playSound(string soundName, AudioSource audioSource){
		StartCoroutine(pSound(soundName, audioSource));
	}

	/// <summary>
	/// Loads soundName as an OGG file from disk into the given AudioSource and plays it once
	/// loading completes.
	/// </summary>
	IEnumerator pSound(string soundName, AudioSource audioSource){

		string pathToDownload = string.Empty;

		// In the macOS editor files come from StreamingAssets; on every other platform they come
		// from the persistent data folder.
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			pathToDownload = Application.streamingAssetsPath;
		}
		else
		{
			pathToDownload = Application.persistentDataPath;
		}

		// Spaces become underscores, so "a b" loads "a_b.ogg".
		string newName = soundName.Replace (" ", "_");

		WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
		yield return audio;
		audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
		audioSource.Play();
	}

	/// <summary>
	/// Posts the record held in temporal as form fields, in the same field order terminar writes,
	/// and hands the request to WaitForRequest.
	/// </summary>
	IEnumerator iniCall(){
		print("init ");

		WWWForm form = new WWWForm();
		form.AddField("idCola", temporal [0].ToString());
		form.AddField("horaI", temporal [1].ToString());
		form.AddField("horaF", temporal [2].ToString());
		form.AddField("usuario", temporal [3].ToString());
		form.AddField("idOda", temporal [4].ToString());
		form.AddField("calificacion", temporal [5].ToString());
		form.AddField("fecha", temporal [6].ToString());

		print(colas.ToString());

		// The base address comes from the "Server" PlayerPrefs key, which this code reads but
		// never sets.
		string urlo = PlayerPrefs.GetString("Server") + "user/saveReto";
		WWW www = new WWW(urlo, form);
		print("request ");
		StartCoroutine(WaitForRequest(www));

		if(www == null){
			yield return null;
		}
	}

	/// <summary>
	/// Waits for the upload to finish; the record is dropped from the queue only when there is no
	/// error and the server replies with exactly the record's id.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		// check for errors
		yield return www;
		if (www.error == null)
		{
			if(www.text == temporal [0].ToString()){
				arreglos.Remove (temporal);
			}
		} else {
			print("sa");
		}
		// Set after both success and failure so subirColas moves on either way; a failed record
		// stays in arreglos and is saved again.
		trabajando = true;
	}

	/// <summary>
	/// Rebuilds records from the stored queue, uploads them one at a time, writes back the ones
	/// still unconfirmed and then hands control back to the scene.
	/// </summary>
	IEnumerator subirColas(){
		string txtCola = PlayerPrefs.GetString("colasOda9");
		string[] arreglo = txtCola.Split(',');

		trabajando = false;

		for(int i = 0; i < arreglo.Length; i++){
			temporal.Add(arreglo[i]);
			// A record ends after its seventh field, the date stored last in each seven-field
			// record. Fields after the last complete record stay in temporal and are not grouped.
			if(temporal.Count == cola.Length){
				arreglos.Add (temporal);
				temporal = new ArrayList ();		
			}
		}

		// Going from the last index down means a removal in WaitForRequest never shifts a record
		// that has not been uploaded yet.
		for(int i = arreglos.Count - 1; i >= 0; i--){
			temporal = (ArrayList)arreglos[i];
			trabajando = false;
			StartCoroutine(iniCall());

			// Polls once per frame until WaitForRequest signals completion, so only one request is
			// pending at a time.
			while(trabajando == false){
				yield return null;
			}
		}

		// Re-serialises the remaining records in their stored order; if all were confirmed the
		// queue is saved as an empty string.
		string txtFinal = string.Empty;

		for(int m = 0; m < arreglos.Count; m++){
			temporal = (ArrayList)arreglos [m];
			string[] ar = new string[temporal.Count];
			for(int t = 0; t < temporal.Count; t++){
				ar [t] = temporal [t].ToString();
			}
			if (txtFinal != string.Empty) {
				txtFinal += ",";
			}
			txtFinal += string.Join (",", ar);
		}

		// Incomplete trailing fields left in temporal are not written back, so only whole
		// seven-field records remain in the queue.
		PlayerPrefs.SetString ("colasOda9", txtFinal);

		retoFinalObj.transform.Find("cortina").gameObject.SetActive(false);
		// Reactivates the object referenced by Clon on Oda2_9_Reto1 before this object is
		// destroyed, ending this quiz run.
		GetComponent<Oda2_9_Reto1> ().Clon.SetActive (true);
		Destroy(gameObject);
	}
}
