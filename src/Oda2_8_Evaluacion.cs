/*
 * Runs a five-question quiz in one of two variants, scores it, and queues and uploads the attempt.
 * Start looks up the buttons and question panels by hierarchy path and sends every answer click to
 * Color. Color records a 1 or 0 per slot in respuestas. Siguiente and Atras move the shared index
 * and swap the visible panel. SiTerminar turns the answers into a score out of 10. Inicio appends
 * a seven-field record to the comma-separated "colasOda8" PlayerPrefs string, and subirColas posts
 * every queued record, keeps only those the server did not confirm, then destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class Oda2_8_Evaluacion : MonoBehaviour {
	/// <summary>
	/// Root "Evaluacion" child; every later lookup starts from its Canvas, so renaming anything on
	/// these paths breaks Start or the handlers at run time.
	/// </summary>
	private GameObject evaluacion;

	/// <summary>
	/// The five question panels of variant group "1", in child order; p1..p5 are typed shortcuts to
	/// the same objects.
	/// </summary>
	private ArrayList preguntas1 = new ArrayList();
	private GameObject p1, p2, p3, p4, p5;

	/// <summary>
	/// The five question panels of group "2", shown instead of group "1" when rand is not 0.
	/// </summary>
	private ArrayList preguntas2 = new ArrayList();
	private GameObject p11, p22, p33, p44, p55;

	/// <summary>
	/// Variant chosen elsewhere and read from PlayerPrefs in Update: 0 drives p1..p5, any other
	/// value drives p11..p55.
	/// </summary>
	private int rand;

	/// <summary>
	/// Position 0–4 of the visible question; Color stores the answer at this slot, so it must stay
	/// in step with the panel Siguiente and Atras activate.
	/// </summary>
	private int index;
	/// <summary>
	/// Score built in SiTerminar at 2 points per correct answer, then formatted into the record by
	/// Inicio.
	/// </summary>
	private int cali;

	/// <summary>
	/// One slot per question: 1 when "bien" was the last choice, 0 for a wrong choice; unanswered
	/// slots keep the default 0 and count as incorrect.
	/// </summary>
	private int[] respuestas = new int[5];

	private Button siguiente, atras, terminar, btnSi,btnInicioEv;

	private Button btnBienP1V1,btnMal1P1V1,btnMal2P1V1;
	private Button btnBienP2V1,btnMal1P2V1,btnMal2P2V1;
	private Button btnBienP3V1,btnMal1P3V1,btnMal2P3V1;
	private Button btnBienP4V1,btnMal1P4V1,btnMal2P4V1;
	private Button btnBienP5V1,btnMal1P5V1,btnMal2P5V1;

	private Button btnBienP1V2,btnMal1P1V2,btnMal2P1V2;
	private Button btnBienP2V2,btnMal1P2V2,btnMal2P2V2;
	private Button btnBienP3V2,btnMal1P3V2,btnMal2P3V2;
	private Button btnBienP4V2,btnMal1P4V2,btnMal2P4V2;
	private Button btnBienP5V2,btnMal1P5V2,btnMal2P5V2;

	private AudioSource[] audios;


	/// <summary>
	/// Latch so Update reads rand only once, on the first frame the evaluation is active.
	/// </summary>
	bool actividad = false;

	private string calificacion;
	private string tiempoFin;

	/// <summary>
	/// Handshake between subirColas and WaitForRequest: cleared before each post and set when its
	/// response arrives, so records are sent one at a time.
	/// </summary>
	bool trabajando = false;
	/// <summary>
	/// Seven fields of one attempt, in the order iniCall posts them; its Length also sets how many
	/// split fields make one record in subirColas.
	/// </summary>
	string[] cola = new string[7];
	string[] colas = new string[1];

	/// <summary>
	/// temporal holds the record being grouped or sent; arreglos holds the parsed records still
	/// pending upload.
	/// </summary>
	ArrayList temporal = new ArrayList();
	ArrayList arreglos = new ArrayList();
	/// <summary>
	/// Per-attempt id taken from the "indexOda8" counter and written as the record's first field.
	/// </summary>
	int indexOda9;

	private GameObject cortina;

	// Use this for initialization
	void Start () {
		evaluacion = transform.Find ("Evaluacion").gameObject;
		audios = GetComponents<AudioSource> ();

		// Each Transform.Find returns null when a name is missing, so the next call in the chain
		// throws during Start.
		siguiente = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("siguiente").GetComponent<Button>();
		atras = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("atras").GetComponent<Button>();
		terminar = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("terminar").GetComponent<Button>();
		btnSi = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("popTerminar").Find ("si").GetComponent<Button>();
		btnInicioEv = evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("Inicio").GetComponent<Button>();

		// Answer buttons follow the path group ("1" or "2") / question ("0".."4") / "respuestas" /
		// "bien", "mal1" or "mal2".
		btnBienP1V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("0").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P1V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("0").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P1V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("0").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP2V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("1").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P2V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("1").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P2V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("1").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP3V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("2").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P3V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("2").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P3V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("2").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP4V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("3").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P4V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("3").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P4V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("3").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP5V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("4").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P5V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("4").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P5V1 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").Find ("4").Find("respuestas").Find("mal2").GetComponent<Button> ();



		btnBienP1V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("0").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P1V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("0").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P1V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("0").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP2V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("1").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P2V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("1").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P2V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("1").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP3V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("2").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P3V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("2").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P3V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("2").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP4V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("3").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P4V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("3").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P4V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("3").Find("respuestas").Find("mal2").GetComponent<Button> ();

		btnBienP5V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("4").Find("respuestas").Find("bien").GetComponent<Button> ();
		btnMal1P5V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("4").Find("respuestas").Find("mal1").GetComponent<Button> ();
		btnMal2P5V2 = evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").Find ("4").Find("respuestas").Find("mal2").GetComponent<Button> ();

		// The Inicio button on the results screen triggers the save and upload.
		btnInicioEv.onClick.AddListener (() => {
			Inicio();
		});

		terminar.onClick.AddListener (()=>{
			Terminar();
		});

		atras.onClick.AddListener (()=>{
			Atras();
		});

		siguiente.onClick.AddListener(()=>{
			Siguiente();
		});

		// Both terminar and the popup's "si" end up in SiTerminar.
		btnSi.onClick.AddListener(()=>{
			SiTerminar();
		});

		// === 1 X ===

		btnBienP1V1.onClick.AddListener (() => {
			// Each answer button passes its own GameObject; Color tells the correct answer from a
			// wrong one only by the object's name.
			Color(btnBienP1V1.gameObject);
		});

		btnMal1P1V1.onClick.AddListener (() => {
			Color(btnMal1P1V1.gameObject);
		});

		btnMal2P1V1.onClick.AddListener (() => {
			Color(btnMal2P1V1.gameObject);
		});

		// === 2 X ===

		btnBienP2V1.onClick.AddListener (() => {
			Color(btnBienP2V1.gameObject);
		});

		btnMal1P2V1.onClick.AddListener (() => {
			Color(btnMal1P2V1.gameObject);
		});

		btnMal2P2V1.onClick.AddListener (() => {
			Color(btnMal2P2V1.gameObject);
		});

		// === 3 X ===

		btnBienP3V1.onClick.AddListener (() => {
			Color(btnBienP3V1.gameObject);
		});

		btnMal1P3V1.onClick.AddListener (() => {
			Color(btnMal1P3V1.gameObject);
		});

		btnMal2P3V1.onClick.AddListener (() => {
			Color(btnMal2P3V1.gameObject);
		});

		// === 4 X ===

		btnBienP4V1.onClick.AddListener (() => {
			Color(btnBienP4V1.gameObject);
		});

		btnMal1P4V1.onClick.AddListener (() => {
			Color(btnMal1P4V1.gameObject);
		});

		btnMal2P4V1.onClick.AddListener (() => {
			Color(btnMal2P4V1.gameObject);
		});

		// === 5 X ===

		btnBienP5V1.onClick.AddListener (() => {
			Color(btnBienP5V1.gameObject);
		});

		btnMal1P5V1.onClick.AddListener (() => {
			Color(btnMal1P5V1.gameObject);
		});

		btnMal2P5V1.onClick.AddListener (() => {
			Color(btnMal2P5V1.gameObject);
		});


		// === 1 Y ===

		btnBienP1V2.onClick.AddListener (() => {
			Color(btnBienP1V2.gameObject);
		});

		btnMal1P1V2.onClick.AddListener (() => {
			Color(btnMal1P1V2.gameObject);
		});

		btnMal2P1V2.onClick.AddListener (() => {
			Color(btnMal2P1V2.gameObject);
		});

		// === 2 Y ===

		btnBienP2V2.onClick.AddListener (() => {
			Color(btnBienP2V2.gameObject);
		});

		btnMal1P2V2.onClick.AddListener (() => {
			Color(btnMal1P2V2.gameObject);
		});

		btnMal2P2V2.onClick.AddListener (() => {
			Color(btnMal2P2V2.gameObject);
		});

		// === 3 Y ===

		btnBienP3V2.onClick.AddListener (() => {
			Color(btnBienP3V2.gameObject);
		});

		btnMal1P3V2.onClick.AddListener (() => {
			Color(btnMal1P3V2.gameObject);
		});

		btnMal2P3V2.onClick.AddListener (() => {
			Color(btnMal2P3V2.gameObject);
		});

		// === 4 Y ===

		btnBienP4V2.onClick.AddListener (() => {
			Color(btnBienP4V2.gameObject);
		});

		btnMal1P4V2.onClick.AddListener (() => {
			Color(btnMal1P4V2.gameObject);
		});

		btnMal2P4V2.onClick.AddListener (() => {
			Color(btnMal2P4V2.gameObject);
		});

		// === 5 Y ===

		btnBienP5V2.onClick.AddListener (() => {
			Color(btnBienP5V2.gameObject);
		});

		btnMal1P5V2.onClick.AddListener (() => {
			Color(btnMal1P5V2.gameObject);
		});

		btnMal2P5V2.onClick.AddListener (() => {
			Color(btnMal2P5V2.gameObject);
		});


		// GetChild uses sibling order, so panel i under "1" must be question i.
		for (int i = 0; i <= 4; i++) {
			preguntas1.Add (evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("1").GetChild (i).gameObject);
		}

		// Casts are needed because ArrayList stores object.
		p1 = (GameObject)preguntas1 [0];
		p2 = (GameObject)preguntas1 [1];
		p3 = (GameObject)preguntas1 [2];
		p4 = (GameObject)preguntas1 [3];
		p5 = (GameObject)preguntas1 [4];

		for (int i = 0; i <= 4; i++) {
			preguntas2.Add (evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("2").GetChild (i).gameObject);
		}

		p11 = (GameObject)preguntas2 [0];
		p22 = (GameObject)preguntas2 [1];
		p33 = (GameObject)preguntas2 [2];
		p44 = (GameObject)preguntas2 [3];
		p55 = (GameObject)preguntas2 [4];
	}

	// Update is called once per frame
	void Update () {
		// Reading rand here rather than in Start picks up a value stored before the evaluation was
		// shown.
		if (evaluacion.activeInHierarchy && !actividad) {
			rand = PlayerPrefs.GetInt ("oda2_oda8_random");
			actividad = true;
		}
	}

	void Inicio(){
		// Inicio shows the "guardar" panel while uploading and stamps the end time as
		// hours:minutes.
		evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("guardar").gameObject.SetActive (true);
		calificacion = cali.ToString();
		tiempoFin = System.DateTime.Now.ToString("HH:mm");

		// The counter starts at -1, so the first attempt gets id 0, the next 1, and so on; the
		// incremented value is stored before it is read.
		if (!PlayerPrefs.HasKey ("indexOda8")) {
			PlayerPrefs.SetInt ("indexOda8", -1);
		}
		PlayerPrefs.SetInt ("indexOda8", PlayerPrefs.GetInt ("indexOda8") + 1);

		indexOda9 = PlayerPrefs.GetInt ("indexOda8");

		// Start time, member id, ODA id and date come from the Oda2_8_Reto1 component on this same
		// object, which must be present.
		cola[0] = (indexOda9).ToString();
		cola[1] = GetComponent<Oda2_8_Reto1> ().tiempoInicio;
		cola[2] = tiempoFin;
		cola[3] = GetComponent<Oda2_8_Reto1> ().idMiembro;
		cola[4] = GetComponent<Oda2_8_Reto1> ().idOda;
		cola[5] = calificacion;
		cola[6] = GetComponent<Oda2_8_Reto1> ().fecha;

		// Records are stored as one flat comma list, so no field may contain a comma or the
		// seven-field grouping in subirColas shifts.
		string linea = string.Join(",", cola);
		if (PlayerPrefs.GetString ("colasOda8").Length > 0) {
			PlayerPrefs.SetString ("colasOda8", PlayerPrefs.GetString ("colasOda8") + "," + linea);
		} else {
			PlayerPrefs.SetString ("colasOda8",linea);
		}

		print ("Terminar");
		// The upload runs as a coroutine; this object is destroyed at its end.
		StartCoroutine (subirColas ());
	}

    void Siguiente() {
		// Siguiente advances index first, then hides the previous panel and shows the new one; for
		// example, from question 2 (index 1) it moves to index 2 and swaps p2 for p3.
		index++;
		if (index == 1) {
			// The back button is greyed and disabled at index 0, so it is restored when leaving
			// the first question.
			atras.GetComponent<Image> ().color = new Color (1f, 1f, 1f);
			atras.enabled = true;
			if (rand == 0) {
				p1.SetActive (false);
				p2.SetActive (true);
			} else {
				p11.SetActive (false);
				p22.SetActive (true);
			}
		}else if(index == 2){
			if (rand == 0) {
				p2.SetActive (false);
				p3.SetActive (true);
			} else {
				p22.SetActive (false);
				p33.SetActive (true);
			}
		}else if(index == 3){
			if (rand == 0) {
				p3.SetActive (false);
				p4.SetActive (true);
			} else {
				p33.SetActive (false);
				p44.SetActive (true);
			}
		}else if(index == 4){
			// On the last question, terminar replaces siguiente, so index never goes past 4
			// through this path.
			terminar.gameObject.SetActive (true);
			siguiente.gameObject.SetActive (false);
			if (rand == 0) {
				p4.SetActive (false);
				p5.SetActive (true);
			} else {
				p44.SetActive (false);
				p55.SetActive (true);
			}
		}
	}
	void Atras(){
		// Atras mirrors Siguiente: it decrements and shows the lower panel; at index 3 it also
		// brings siguiente back in place of terminar.
		index--;
		if(index == 3){
			terminar.gameObject.SetActive (false);
			siguiente.gameObject.SetActive (true);
			if (rand == 0) {
				p5.SetActive (false);
				p4.SetActive (true);
			} else {
				p55.SetActive (false);
				p44.SetActive (true);
			}
		}else if(index == 2){
			if (rand == 0) {
				p4.SetActive (false);
				p3.SetActive (true);
			} else {
				p44.SetActive (false);
				p33.SetActive (true);
			}
		}else if(index == 1){
			if (rand == 0) {
				p3.SetActive (false);
				p2.SetActive (true);
			} else {
				p33.SetActive (false);
				p22.SetActive (true);
			}
		}else if(index == 0){
			// At the first question the back button gets a grey tint (135/255 per channel) and
			// stops taking clicks.
			atras.GetComponent<Image> ().color = new Color(135 / 255f, 135 / 255f, 135 / 255f);
			atras.enabled = false;
			if (rand == 0) {
				p2.SetActive (false);
				p1.SetActive (true);
			} else {
				p22.SetActive (false);
				p11.SetActive (true);
			}
		}
	}

	void Color(GameObject btn){
		// Debug trace of the clicked button's question panel, name, index and variant.
		print ("pregunta " + btn.transform.parent.parent.name + "/respuestas " + btn.name + " Index:" + index + " rand:" + rand);

		if (btn.name == "bien") {
			// audios[1] requires at least two AudioSource components on this object.
			audios[1].volume = 0.7f;
			playSound ("Sound_SeleccionarRespuesta", audios[1]);
			// The chosen answer's label turns light blue.
			btn.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f);
			// The other two answers in the same panel are reset to dark blue, so only the last
			// choice stays highlighted; the panel is reached by child position rand under
			// pantalla24, then position index.
			evaluacion.transform.Find ("Canvas").Find ("pantalla24").GetChild (rand).GetChild (index).Find ("respuestas").Find ("mal1").GetChild (0).GetComponent<Text> ().color = new Color (9/255f,74/255f,139/255f);
			evaluacion.transform.Find ("Canvas").Find ("pantalla24").GetChild (rand).GetChild (index).Find ("respuestas").Find ("mal2").GetChild (0).GetComponent<Text> ().color = new Color (9/255f,74/255f,139/255f);
			// A later click on the same question overwrites this slot, so only the final choice
			// counts.
			respuestas [index] = 1;

		} else if (btn.name == "mal1") {
			audios[1].volume = 0.7f;
			playSound ("Sound_SeleccionarRespuesta", audios[1]);
			btn.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f);
			evaluacion.transform.Find ("Canvas").Find ("pantalla24").GetChild (rand).GetChild (index).Find ("respuestas").Find ("bien").GetChild (0).GetComponent<Text> ().color = new Color (9/255f,74/255f,139/255f);
			evaluacion.transform.Find ("Canvas").Find ("pantalla24").GetChild (rand).GetChild (index).Find ("respuestas").Find ("mal2").GetChild (0).GetComponent<Text> ().color = new Color (9/255f,74/255f,139/255f);
			respuestas [index] = 0;

		} else if (btn.name == "mal2") {
			audios[1].volume = 0.7f;
			playSound ("Sound_SeleccionarRespuesta", audios[1]);
			btn.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f);
			evaluacion.transform.Find ("Canvas").Find ("pantalla24").GetChild (rand).GetChild (index).Find ("respuestas").Find ("mal1").GetChild (0).GetComponent<Text> ().color = new Color (9/255f,74/255f,139/255f);
			evaluacion.transform.Find ("Canvas").Find ("pantalla24").GetChild (rand).GetChild (index).Find ("respuestas").Find ("bien").GetChild (0).GetComponent<Text> ().color = new Color (9/255f,74/255f,139/255f);
			respuestas [index] = 0;

		}
	}


	void Terminar(){
		SiTerminar ();
	}
	/// <summary>
	/// Each of the five result rows gets "Correcto" with 2 points or "Incorrecto" with 0, and cali
	/// adds 2 per correct answer; for example, answers 1,0,1,1,0 give 6, shown as "6/10".
	/// </summary>
	void SiTerminar(){
		for (int i = 0; i <= 4; i++) {
			if (respuestas [i] == 1) {
				evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("popTerminar").Find ("respuestas").Find (i.ToString()).GetComponent<Text> ().color = new Color (83f / 255f, 186f / 255f, 66f / 255f);
				evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("popTerminar").Find ("respuestas").Find (i.ToString()).GetComponent<Text> ().text = "Correcto";
				evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("popTerminar").Find ("respuestas").Find (i.ToString()).GetChild(0).GetComponent<Text> ().text = "2";
				cali = cali + 2;
			} else {
				evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("popTerminar").Find ("respuestas").Find (i.ToString()).GetComponent<Text> ().color = new Color(255f / 255f, 51f / 255f, 51f / 255f);
				evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("popTerminar").Find ("respuestas").Find (i.ToString()).GetComponent<Text> ().text = "Incorrecto";
				evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("popTerminar").Find ("respuestas").Find (i.ToString()).GetChild(0).GetComponent<Text> ().text = "0";
			}
		}

		audios[1].volume = 0.7f;
		playSound ("Sound_OpenPopUp", audios[1]);

		evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("calificacion").GetComponent<Text> ().text = cali + "/10";
		// The confirmation popup and question screen are hidden and the results screen is shown in
		// their place.
		evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find ("popTerminar").gameObject.SetActive (false);
		evaluacion.transform.Find ("Canvas").Find ("pantalla24").gameObject.SetActive (false);
		evaluacion.transform.Find ("Canvas").Find ("resultados").gameObject.SetActive(true);
	}

	/// <summary>
	/// Sounds are loaded from disk each time they are played, so playback starts only after the
	/// file finishes loading.
	/// </summary>
	private void playSound(string soundName, AudioSource audioSource){
		StartCoroutine (pSound (soundName, audioSource));
	}
	private IEnumerator pSound(string soundName, AudioSource audioSource)
	{
		string pathToDownload = string.Empty;

		// In the macOS editor sounds come from StreamingAssets; on every other platform they come
		// from persistentDataPath, where the .ogg files must already exist.
		if (Application.platform == RuntimePlatform.OSXEditor) { //LEER
			pathToDownload = Application.streamingAssetsPath; //LEER
		} else {
			pathToDownload = Application.persistentDataPath; //LEER
		}

		string newName = soundName.Replace (" ", "_");
		print ("path: " + pathToDownload);
		WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");
		yield return audio;

		// The clip is built as Ogg Vorbis once the load finishes, then played on the given source,
		// replacing its previous clip.
		audioSource.clip = audio.GetAudioClip (true, true, AudioType.OGGVORBIS);
		audioSource.Play ();

	}

	/// <summary>
	/// Waits for one upload and drops its record from arreglos only when the server's reply text
	/// equals the record's first field, its id.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.error == null) {
			print (www.text);
			// temporal still points at the record that was posted, because subirColas does not
			// change it until trabajando is set.
			if (www.text == temporal [0].ToString ()) {
				arreglos.Remove (temporal);
			}
		} else {
			print ("sajsoijaosdjosdjoasi");
		}
		// Set on both success and error, so subirColas always moves to the next record; a failed
		// record simply stays in arreglos.
		trabajando = true;
	}

	IEnumerator subirColas(){
		print ("subir colas");
		string txtCola = PlayerPrefs.GetString ("colasOda8");
		// The whole queue, including records left by earlier failed uploads, is split into single
		// fields and regrouped into seven-field records.
		string[] arreglo = txtCola.Split (',');

		trabajando = false;
		// A record closes once it holds as many fields as Inicio writes per attempt (cola.Length),
		// the date being the seventh and last field.
		for (int i = 0; i < arreglo.Length; i++) {
			temporal.Add (arreglo [i]);
			if (temporal.Count == cola.Length) {
				arreglos.Add (temporal);
				temporal = new ArrayList ();
			}
		}

		// Records are sent last to first, so a removal in WaitForRequest does not shift the
		// records still to be visited.
		for (int i = arreglos.Count -1; i >= 0; i--) {
			temporal = (ArrayList)arreglos [i];
			trabajando = false;
			StartCoroutine (iniCall ());
			// Polling once per frame until the response arrives makes uploads strictly sequential.
			while (!trabajando) {
				yield return null;
			}
		}

		// Only records the server did not confirm are joined back into the queue string, so they
		// are retried on the next save.
		string txtFinal = string.Empty;
		for(int i = 0 ; i < arreglos.Count; i++){
			temporal = (ArrayList)arreglos [i];
			string[] temp = new string[temporal.Count];
			for(int j = 0; j < temporal.Count; j++){
				temp [j] = temporal [j].ToString ();
			}
			if (txtFinal != string.Empty) {
				txtFinal += ",";
			}
			txtFinal += string.Join (",", temp);
		}
		PlayerPrefs.SetString ("colasOda8", txtFinal);
		evaluacion.transform.Find ("Canvas").Find ("resultados").Find ("guardar").gameObject.SetActive (false);
		// Destroy takes effect at the end of the frame, so the clone-activation line below still
		// runs.
		Destroy (gameObject);
		GetComponent<Oda2_8_Reto1> ().Clon.SetActive (true);
	}
	/// <summary>
	/// Builds and posts one record; it is started per record from subirColas and returns after one
	/// frame while WaitForRequest waits for the reply.
	/// </summary>
	IEnumerator iniCall(){
		print ("init cola");
		WWWForm form = new WWWForm ();
		// All seven fields are read from temporal before the first yield, matching the order
		// Inicio writes them.
		form.AddField ("idCola", temporal [0].ToString ());
		form.AddField ("horaI", temporal [1].ToString ());
		form.AddField ("horaF", temporal [2].ToString ());
		form.AddField ("usuario", temporal [3].ToString ());
		form.AddField ("idOda", temporal [4].ToString ());
		form.AddField ("calificacion", temporal [5].ToString ());
		form.AddField ("fecha", temporal [6].ToString ());
		print (colas.ToString ());

		// The endpoint is the "Server" PlayerPrefs value with "user/saveReto" appended, so that
		// value must end with a slash.
		string url = PlayerPrefs.GetString ("Server") + "user/saveReto";
		WWW cola = new WWW (url, form);
		print ("request ");
		StartCoroutine (WaitForRequest (cola));
		yield return null;
	}
}
