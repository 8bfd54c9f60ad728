/*
 * Runs a five-question multiple-choice quiz that shows one of two randomly picked question sets,
 * grades it and queues the result for upload. Start looks up every panel, button and option by
 * child index and wires the buttons. Option clicks recolor labels in cambiarColor, and siguiente
 * reads those colors back to grade each question before moving on. After the fifth question the
 * results screen lists each verdict and a score of two points per correct answer. Either final
 * button appends a seven-field record to a comma-separated queue in PlayerPrefs, which subirColas
 * uploads one record at a time before leaving the quiz.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Purchasing = UnityEngine.Purchasing;
using System.Linq;
using System.Runtime;
public class Oda2_1_RetoFinal : MonoBehaviour {
	GameObject RetoFinalObj, ProyectoObj, PortadaObj;
	GameObject pantalla1, pantalla2;
	GameObject version1, version2;
	/// <summary>
	/// Answer option objects: names ending in 1 belong to version1 and names ending in 2 to
	/// version2; the digit after p is the question (1 to 5), and a, b, c are the option children at
	/// indices 1, 2 and 3 of that question.
	/// </summary>
	GameObject p1a1,p1b1,p1c1,p2a1,p2b1,p2c1,p3a1,p3b1,p3c1,p4a1,p4b1,p4c1,p5a1,p5b1,p5c1,p1a2,p1b2,p1c2,p2a2,p2b2,p2c2,p3a2,p3b2,p3c2,p4a2,p4b2,p4c2,p5a2,p5b2,p5c2;
	GameObject retros;
	/// <summary>
	/// Per-question grade filled by siguiente: 1 when the highlighted option was the correct one, 0
	/// otherwise.
	/// </summary>
	int[] array1 = new int[5];
		/// <summary>
		/// rand picks the question set for the whole session (0 for version1, 1 for version2);
		/// indice is the current question, 0 to 4, and reaches 5 only when the results screen
		/// opens.
		/// </summary>
		int rand,indice;
	/// <summary>
	/// Running score, two points per correct question, so 0 to 10 after one pass through the quiz.
	/// </summary>
	int cali;
	Button btnSiguiente,btnAtras,btnTerminar,btnProy,btnIni;
		/// <summary>
		/// cola holds the seven fields of one attempt in upload order; its Length also sets the
		/// group size subirColas uses when splitting the stored queue.
		/// </summary>
		string[] cola = new string[7], colas = new string[1];
		string calificacion, tiempoFin;
		/// <summary>
		/// temporal is the record currently being built or uploaded and arreglos holds all parsed
		/// records; both are shared by subirColas, iniCall and WaitForRequest.
		/// </summary>
		System.Collections.ArrayList temporal = new System.Collections.ArrayList();
		System.Collections.ArrayList arreglos = new System.Collections.ArrayList();
		AudioSource[] audios;
		/// <summary>
		/// Set by WaitForRequest once a response or error arrives; subirColas waits on it so only
		/// one upload runs at a time.
		/// </summary>
		bool trabajando = false;
		int indexOda9;
		/// <summary>
		/// Chosen by the final button: true opens the project panel after upload, false shows the
		/// clone and destroys this object.
		/// </summary>
		bool proy;
	// Use this for initialization
	void Start () {
			// Child indices are fixed by the scene hierarchy, so reordering children changes which
			// objects these lookups return.
			RetoFinalObj = transform.GetChild (6).gameObject;
			ProyectoObj = transform.GetChild (7).gameObject;
	pantalla1 = RetoFinalObj.transform.GetChild (0).GetChild (0).gameObject;
			version1 = pantalla1.transform.GetChild (1).GetChild (0).gameObject;
		pantalla2 = RetoFinalObj.transform.GetChild (0).GetChild (1).gameObject;
			retros = pantalla2.transform.GetChild (4).gameObject;
			PortadaObj = transform.GetChild (1).gameObject;

			version2 = pantalla1.transform.GetChild (1).GetChild (1).gameObject;
			btnSiguiente = pantalla1.transform.GetChild (2).GetComponent<Button> ();
			btnAtras = pantalla1.transform.GetChild (3).GetComponent<Button> ();
		p1a1 = version1.transform.GetChild (0).GetChild (1).gameObject;
		p1b1 = version1.transform.GetChild (0).GetChild (2).gameObject;
		p1c1 = version1.transform.GetChild (0).GetChild (3).gameObject;
		p2a1 = version1.transform.GetChild (1).GetChild (1).gameObject;
		p2b1 = version1.transform.GetChild (1).GetChild (2).gameObject;
		p2c1 = version1.transform.GetChild (1).GetChild (3).gameObject;
		p3a1 = version1.transform.GetChild (2).GetChild (1).gameObject;
		p3b1 = version1.transform.GetChild (2).GetChild (2).gameObject;
		p3c1 = version1.transform.GetChild (2).GetChild (3).gameObject;
		p4a1 = version1.transform.GetChild (3).GetChild (1).gameObject;
		p4b1 = version1.transform.GetChild (3).GetChild (2).gameObject;
		p4c1 = version1.transform.GetChild (3).GetChild (3).gameObject;
		p5a1 = version1.transform.GetChild (4).GetChild (1).gameObject;
		p5b1 = version1.transform.GetChild (4).GetChild (2).gameObject;
		p5c1 = version1.transform.GetChild (4).GetChild (3).gameObject;

		p1a2 = version2.transform.GetChild (0).GetChild (1).gameObject;
		p1b2 = version2.transform.GetChild (0).GetChild (2).gameObject;
		p1c2 = version2.transform.GetChild (0).GetChild (3).gameObject;
		p2a2 = version2.transform.GetChild (1).GetChild (1).gameObject;
		p2b2 = version2.transform.GetChild (1).GetChild (2).gameObject;
		p2c2 = version2.transform.GetChild (1).GetChild (3).gameObject;
		p3a2 = version2.transform.GetChild (2).GetChild (1).gameObject;
		p3b2 = version2.transform.GetChild (2).GetChild (2).gameObject;
		p3c2 = version2.transform.GetChild (2).GetChild (3).gameObject;
		p4a2 = version2.transform.GetChild (3).GetChild (1).gameObject;
		p4b2 = version2.transform.GetChild (3).GetChild (2).gameObject;
		p4c2 = version2.transform.GetChild (3).GetChild (3).gameObject;
		p5a2 = version2.transform.GetChild (4).GetChild (1).gameObject;
		p5b2 = version2.transform.GetChild (4).GetChild (2).gameObject;
		p5c2 = version2.transform.GetChild (4).GetChild (3).gameObject;
		btnTerminar = pantalla2.transform.GetChild (5).GetComponent<Button>();
		// indice is still 0 here, so both first questions are hidden before exactly one of them is
		// shown again below.
		version1.transform.GetChild (indice).gameObject.SetActive (false);
		version2.transform.GetChild (indice).gameObject.SetActive (false);
			btnIni = pantalla2.transform.GetChild (7).GetChild (3).GetComponent<Button> ();
			btnProy = pantalla2.transform.GetChild (7).GetChild (4).GetComponent<Button> ();
			// The integer overload of Range excludes its maximum, so rand is 0 or 1 with equal
			// odds.
			rand = UnityEngine.Random.Range (0,2);
			if (rand == 0) {
				version1.transform.GetChild (indice).gameObject.SetActive (true);
			} else {
				version2.transform.GetChild (indice).gameObject.SetActive (true);
			}
			// audios[1] plays the option-click sound, so this object needs at least two
			// AudioSource components.
			audios = GetComponents<AudioSource> ();
		btnSiguiente.onClick.AddListener(() =>{siguiente();});
			btnAtras.onClick.AddListener(() =>{atras();});
			// Each lambda captures its own option object, so cambiarColor receives the exact
			// option that was pressed.
			p1a1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p1a1);});
		p1b1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p1b1);});
		p1c1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p1c1);});
		p2a1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p2a1);});
		p2b1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p2b1);});
		p2c1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p2c1);});
		p3a1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p3a1);});
		p3b1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p3b1);});
		p3c1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p3c1);});
		p4a1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p4a1);});
		p4b1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p4b1);});
		p4c1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p4c1);});
		p5a1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p5a1);});
		p5b1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p5b1);});
		p5c1.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p5c1);});

		p1a2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p1a2);});
		p1b2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p1b2);});
		p1c2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p1c2);});
		p2a2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p2a2);});
		p2b2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p2b2);});
		p2c2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p2c2);});
		p3a2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p3a2);});
		p3b2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p3b2);});
		p3c2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p3c2);});
		p4a2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p4a2);});
		p4b2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p4b2);});
		p4c2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p4c2);});
		p5a2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p5a2);});
		p5b2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p5b2);});
		p5c2.GetComponent<Button>().onClick.AddListener(() =>{cambiarColor(p5c2);});
		btnTerminar.onClick.AddListener(() =>{terminar();});
			btnIni.onClick.AddListener(() =>{btnInicioF();});
			btnProy.onClick.AddListener(() =>{btnProyectoF();});
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Marks the pressed option by turning its label cyan and setting the other two options of the
	/// current question back to dark blue; siguiente detects the answer by this exact cyan, so the
	/// colors are the only record of the selection. The label child's name tells which siblings to
	/// reset, e.g. name "2" resets children 1 and 3.
	/// </summary>
	void cambiarColor(GameObject img){
			playSound ("arrastrar", audios [1]);
		if (rand == 0) {
			if (img.transform.GetChild (0).gameObject.name == "1") {
				img.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f);
				version1.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
				version1.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
			}else if (img.transform.GetChild (0).gameObject.name == "2") {
				img.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f);
				version1.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
				version1.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
			}else if (img.transform.GetChild (0).gameObject.name == "3") {
				img.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f);
				version1.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
				version1.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
			}
		} else {
			if (img.transform.GetChild (0).gameObject.name == "1") {
				img.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f);
				version2.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
				version2.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
			}else if (img.transform.GetChild (0).gameObject.name == "2") {
				img.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f);
				version2.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
				version2.transform.GetChild(indice).GetChild(3).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
			}else if (img.transform.GetChild (0).gameObject.name == "3") {
				img.transform.GetChild (0).GetComponent<Text> ().color = new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f);
				version2.transform.GetChild(indice).GetChild(1).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
				version2.transform.GetChild(indice).GetChild(2).GetChild(0).GetComponent<Text> ().color = new Color (9f / 255f, 74f / 255f, 179f / 255f, 1f);
			}
		}
	}
	/// <summary>
	/// Grades the current question, hides it and advances. The correct option differs per question
	/// and per set: for questions 0 to 4, version1 expects child 2, 2, 1, 2, 1 and version2 expects
	/// 2, 1, 1, 2, 3; a question with no option pressed grades 0 because no label is cyan.
	/// </summary>
	void siguiente(){
		// Moving forward always leaves a question behind, so Atras is drawn white and re-enabled.
		btnAtras.GetComponent<Image> ().color = new Color (255f / 255f, 255f / 255f, 255f / 255f, 1f);
		btnAtras.GetComponent<Button> ().enabled = true;
		if (rand == 0) {
			if (indice == 0) {
				if (version1.transform.GetChild (indice).GetChild (2).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			} else if (indice == 1) {
				if (version1.transform.GetChild (indice).GetChild (2).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			} else if (indice == 2) {
				if (version1.transform.GetChild (indice).GetChild (1).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			} else if (indice == 3) {
				if (version1.transform.GetChild (indice).GetChild (2).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
				// Leaving question 3 means the next one shown is the last, so the button label
				// changes to Terminar.
				btnSiguiente.transform.GetChild (0).GetComponent<Text> ().text = "Terminar";
			} else if (indice == 4) {
				if (version1.transform.GetChild (indice).GetChild (1).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			}
			version1.transform.GetChild (indice).gameObject.SetActive (false);
			indice++;
			// After the fifth question the quiz screen is replaced by the results screen.
			if (indice == 5) {
				pantalla1.SetActive (false);
				pantalla2.SetActive (true);
				// Example: grades 1, 0, 1, 1, 0 give three "Correcto" rows in green, two
				// "Incorrecto" rows in red, and a score of 6 shown in "cal".
				for (int i = 0; i < 5; i++) {
					if (array1 [i] == 1) {
						retros.transform.GetChild (i).GetComponent<Text> ().text = "Correcto";
								retros.transform.GetChild (i).GetChild (0).GetComponent<Text> ().text = "2";
						retros.transform.GetChild (i).GetComponent<Text> ().color = new Color (83f / 255f, 186f / 255f, 66f / 255f, 1f);
						cali = cali + 2;
					} else {
								retros.transform.GetChild (i).GetComponent<Text> ().text = "Incorrecto";
								retros.transform.GetChild (i).GetComponent<Text> ().color = new Color (255f / 255f, 51f / 255f, 51f / 255f, 1f);
					}
				}
				pantalla2.transform.Find("cal").GetComponent<Text>().text = cali.ToString ();
			} else {
				version1.transform.GetChild (indice).gameObject.SetActive (true);
			}
		}else{
			if (indice == 0) {
				if (version2.transform.GetChild (indice).GetChild (2).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			} else if (indice == 1) {
				if (version2.transform.GetChild (indice).GetChild (1).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			} else if (indice == 2) {
				if (version2.transform.GetChild (indice).GetChild (1).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			} else if (indice == 3) {
				if (version2.transform.GetChild (indice).GetChild (2).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
				btnSiguiente.transform.GetChild (0).GetComponent<Text> ().text = "Terminar";
			} else if (indice == 4) {
				if (version2.transform.GetChild (indice).GetChild (3).GetChild (0).GetComponent<Text> ().color ==  new Color (14f / 255f, 197f / 255f, 228f / 255f, 1f)) {
					array1 [indice] = 1;
				} else {
					array1 [indice] = 0;
				}
			}
			version2.transform.GetChild (indice).gameObject.SetActive (false);
			indice++;
			if (indice == 5) {
				pantalla1.SetActive (false);
				pantalla2.SetActive (true);
				for (int i = 0; i < 5; i++) {
					if (array1 [i] == 1) {
						retros.transform.GetChild (i).GetComponent<Text> ().text = "Correcto";
										retros.transform.GetChild (i).GetChild (0).GetComponent<Text> ().text = "2";
						retros.transform.GetChild (i).GetComponent<Text> ().color = new Color (83f / 255f, 186f / 255f, 66f / 255f, 1f);
						cali = cali + 2;
					} else {
						retros.transform.GetChild (i).GetComponent<Text> ().text = "Incorrecto";
						retros.transform.GetChild (i).GetComponent<Text> ().color = new Color (255f / 255f, 51f / 255f, 51f / 255f, 1f);
					}
				}
				pantalla2.transform.Find("cal").GetComponent<Text>().text = cali.ToString ();
			} else {
				version2.transform.GetChild (indice).gameObject.SetActive (true);
			}
		}

	}
	/// <summary>
	/// Reveals the panel under child 7 of the results screen, which holds the Inicio and Proyecto
	/// buttons.
	/// </summary>
	void terminar(){
		pantalla2.transform.GetChild (7).gameObject.SetActive (true);
	}
		/// <summary>
		/// Records the finished attempt and starts the upload; it differs from btnInicioF only in
		/// setting proy to true, which makes subirColas open the project panel afterwards.
		/// </summary>
		void btnProyectoF(){
			// "cortina" stays visible during the upload and is hidden again at the end of
			// subirColas.
			pantalla2.transform.Find("cortina").gameObject.SetActive(true);
		proy = true;
		calificacion = cali.ToString ();
		// 24-hour hours and minutes, e.g. "14:05".
		tiempoFin = System.DateTime.Now.ToString("HH:mm");
		// The counter starts at -1 so the first attempt gets id 0 after the increment; each later
		// attempt on the device gets the next integer.
		if(!PlayerPrefs.HasKey("indexOda1"))
		{
			PlayerPrefs.SetInt("indexOda1",-1);
		}
		PlayerPrefs.SetInt ("indexOda1", PlayerPrefs.GetInt ("indexOda1") + 1);
		indexOda9 = PlayerPrefs.GetInt ("indexOda1");
		cola [0] = indexOda9.ToString();
		// Start time, member, oda id and date come from the Oda2_1_Reto1 component, which must sit
		// on the same GameObject.
		cola [1] = GetComponent<Oda2_1_Reto1> ().tiempoInicio;
		cola [2] = tiempoFin;
		cola [3] = GetComponent<Oda2_1_Reto1> ().idMiembro;
		cola [4] = GetComponent<Oda2_1_Reto1> ().idOda;
		cola [5] = calificacion;
		cola [6] = GetComponent<Oda2_1_Reto1> ().fecha;
		// Example: id 3, start time, end time, member, oda, score 8 and date are joined into one
		// string of seven comma-separated fields.
		string cola1 = string.Join(",", cola);
		// Records share one flat comma list, so earlier unsent attempts stay queued ahead of this
		// one.
		if (PlayerPrefs.GetString ("colasOda1").Length > 0) {
			PlayerPrefs.SetString ("colasOda1", PlayerPrefs.GetString ("colasOda1") + "," + cola1);
		} else {
			PlayerPrefs.SetString ("colasOda1", cola1);
		}
		print ("Terminar");
		StartCoroutine (subirColas ());
	}

		/// <summary>
		/// Same recording as btnProyectoF but with proy false, so after the upload the clone is
		/// shown and this object destroyed.
		/// </summary>
		void btnInicioF(){
			proy = false;
			pantalla2.transform.Find("cortina").gameObject.SetActive(true);
			calificacion = cali.ToString ();
			tiempoFin = System.DateTime.Now.ToString("HH:mm");
			if(!PlayerPrefs.HasKey("indexOda1"))
			{
				PlayerPrefs.SetInt("indexOda1",-1);
			}
			PlayerPrefs.SetInt ("indexOda1", PlayerPrefs.GetInt ("indexOda1") + 1);
			indexOda9 = PlayerPrefs.GetInt ("indexOda1");
			cola [0] = indexOda9.ToString();
			cola [1] = GetComponent<Oda2_1_Reto1> ().tiempoInicio;
			cola [2] = tiempoFin;
			cola [3] = GetComponent<Oda2_1_Reto1> ().idMiembro;
			cola [4] = GetComponent<Oda2_1_Reto1> ().idOda;
			cola [5] = calificacion;
			cola [6] = GetComponent<Oda2_1_Reto1> ().fecha;
			string cola1 = string.Join(",", cola);
			if (PlayerPrefs.GetString ("colasOda1").Length > 0) {
				PlayerPrefs.SetString ("colasOda1", PlayerPrefs.GetString ("colasOda1") + "," + cola1);
			} else {
				PlayerPrefs.SetString ("colasOda1", cola1);
			}
			print ("Terminar");
			StartCoroutine (subirColas ());
		}

	/// <summary>
	/// Steps back one question without regrading; the label colors on the earlier question are
	/// untouched, so its previous choice stays selected. Does nothing on the first question.
	/// </summary>
	void atras(){
		if (indice == 0) {
			return;
		} else {
			if (rand == 0) {
				version1.transform.GetChild (indice).gameObject.SetActive (false);
				indice--;
				version1.transform.GetChild (indice).gameObject.SetActive (true);
			} else {
				version2.transform.GetChild (indice).gameObject.SetActive (false);
				indice--;
				version2.transform.GetChild (indice).gameObject.SetActive (true);
			}
			// Any step back leaves the last question, so the label returns to Siguiente.
			btnSiguiente.transform.GetChild (0).GetComponent<Text> ().text = "Siguiente";
			// On the first question there is nowhere to go back to, so Atras is greyed out and its
			// Button disabled.
			if (indice == 0) {
				btnAtras.GetComponent<Image> ().color = new Color (135f / 255f, 135f / 255f, 135f / 255f, 1f);
				btnAtras.GetComponent<Button> ().enabled = false;
			}

		}
	}
	/// <summary>
	/// Runs the load-and-play as a coroutine so the click handler returns immediately.
	/// </summary>
	void playSound (string soundName, AudioSource audioSource) {
		StartCoroutine (pSound (soundName, audioSource));
	}
	/// <summary>
	/// Loads soundName.ogg from local storage: the streaming assets folder in the macOS editor, the
	/// persistent data folder elsewhere. Spaces become underscores, so a name "a b" loads a_b.ogg.
	/// The loaded clip replaces whatever the source held before it plays.
	/// </summary>
	IEnumerator pSound (string soundName, AudioSource audioSource) {
		string pathToDownload = string.Empty;
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		string newName = soundName.Replace (" ", "_");
		WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");
		yield return audio;
		audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
		audioSource.Play ();
	}

	/// <summary>
	/// Waits for one upload response. The server confirms a record by replying with its id, and
	/// only then is the record removed from arreglos, so unconfirmed records stay queued.
	/// trabajando is set in both branches, which releases subirColas to the next record.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www; // wait until the download is done

		// check for errors
		if (www.error == null)
		{
			UnityEngine.MonoBehaviour.print (www.text);
			// temporal is still the record being sent, because subirColas does not reassign it
			// until trabajando is set.
			if (www.text == temporal[0].ToString ()) {
				// ArrayList does not override Equals, so Remove matches this exact group object by
				// reference.
				arreglos.Remove (temporal);
			}
		}
		else
		{
			UnityEngine.MonoBehaviour.print ("sajsoijaosdjosdjoasi");
		}
		trabajando = true;
	}
	/// <summary>
	/// Rebuilds the queue from PlayerPrefs, uploads each record in turn, writes back only the
	/// records that were not confirmed, and finally leaves the quiz screen.
	/// </summary>
	IEnumerator subirColas(){
		UnityEngine.MonoBehaviour.print ("subir colas");
		string txtCola = PlayerPrefs.GetString ("colasOda1");
		// Example: two queued attempts give fourteen fields, which the loop below splits into two
		// groups of seven.
		string[] arreglo = txtCola.Split (',');
		trabajando = false;
		for (int i = 0; i < arreglo.Length; i++) {
			temporal.Add (arreglo[i]);
			// A queued attempt ends at its seventh field (the fecha value), so every group is
			// cut once it holds seven fields, whatever year it was queued in.
			if (temporal.Count == cola.Length) {
				arreglos.Add (temporal);
				temporal = new System.Collections.ArrayList ();
			}
		}
		// Walking from the end lets WaitForRequest remove the current group without shifting the
		// indices still to be visited.
		for (int i = arreglos.Count - 1; i >= 0; i--) {
			temporal = (System.Collections.ArrayList)arreglos [i];
			trabajando = false;
			StartCoroutine (iniCall ());
			// Waiting a frame at a time keeps uploads one by one; iniCall and WaitForRequest both
			// read temporal, so overlapping requests would mix records.
			while (!trabajando) {
				yield return null;
			}
		}
		// Whatever remains in arreglos was not confirmed and is rejoined into the same flat
		// format; if every record was confirmed, the stored queue becomes empty.
		string txtFinal = string.Empty;
		for (int i = 0; i < arreglos.Count; i++) {
			temporal = (System.Collections.ArrayList)arreglos [i];
			string[] temp = new string[temporal.Count];
			for (int j = 0; j < temporal.Count; j++) {
				temp [j] = temporal [j].ToString ();
			}
			if (txtFinal != string.Empty) {
				txtFinal += ",";
			}
			txtFinal += string.Join (",", temp);
		}
		PlayerPrefs.SetString ("colasOda1", txtFinal);
		// With proy false the clone object held by Oda2_1_Reto1 is shown and this whole object is
		// destroyed; otherwise the quiz panel gives way to the project panel.
		if(!proy){
			GetComponent<Oda2_1_Reto1>().Clon.SetActive(true);
			Destroy (this.gameObject);
		}else{
			RetoFinalObj.SetActive (false);
			ProyectoObj.SetActive (true);
		}
		pantalla2.transform.Find ("cortina").gameObject.SetActive (false);
	}
	/// <summary>
	/// Posts the seven fields of temporal, in cola order, as a form to the URL stored under
	/// "Server" followed by "user/saveReto". The request is handed to WaitForRequest, which sets
	/// trabajando when it finishes.
	/// </summary>
	IEnumerator iniCall(){
		print ("init cola");
		WWWForm form = new WWWForm();
		form.AddField("idCola", temporal[0].ToString());
		form.AddField("horaI", temporal[1].ToString ());
		form.AddField("horaF", temporal[2].ToString ());
		form.AddField("usuario", temporal[3].ToString ());
		form.AddField("idOda", temporal[4].ToString ());
		form.AddField("calificacion", temporal[5].ToString ());
		form.AddField("fecha", temporal[6].ToString ());
		print (colas);
		string urlO = PlayerPrefs.GetString ("Server") +"user/saveReto";
		WWW www = new WWW(urlO, form);
		print ("request ");
		StartCoroutine(WaitForRequest(www));
		if (www == null) {
			yield return null;
		}
	}
}
