/*
 * Runs the second challenge of the activity: three screens under Canvas/Reto2 where the player
 * picks a kind of text, answers one of two table variants, and then answers a follow-up question,
 * earning bananas along the way. Start wires each button to one of four handlers. Revisar plays
 * feedback and a typed speech balloon, then a chain of Invoke calls (explosion, desaparecer,
 * quitarExplo, pasarPantalla) animates the scene and opens the table screen. The shared field rand
 * selects child "1" or "2" on both table screens and is drawn in pasarPantalla. The score is read
 * from PlayerPrefs in Revisar and written back before aceptar hands control to Reto3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Oda2_6Reto2 : MonoBehaviour {
	//---------------------------------------
	private GameObject reto2, reto3;
	/// <summary>
	/// Accept buttons on the popups; aceptar tells them apart by reference, so each field must keep
	/// the instance it was wired with.
	/// </summary>
	private Button btnAceptar0, btnAceptar1, btnAceptar2, btnAceptar3, btnAceptar4, btnAceptar5, btnAceptar6, btnAceptar7, btnAceptar8, btnAceptar9, btnAceptar10, btnAceptar11;
	private Button btnReporte, btnFabula, btnAnuncio, btnTabla1_1, btnTabla1_2, btnTabla2_1, btnTabla2_2, btnTabla2_3, btnAnterior, btnTabla3_1, btnTabla3_2, btnTabla3_3, btnTabla4_1, btnTabla4_2, btnTabla4_3;
	public AudioSource [] audios;
	/// <summary>
	/// Banana score. Revisar overwrites it from PlayerPrefs, each correct answer adds 2, and
	/// aceptar saves it again before leaving.
	/// </summary>
	private int platanos;
	/// <summary>
	/// Number of distinct selections made on table variant "2"; the answer is judged when it
	/// reaches 2.
	/// </summary>
	private int revision;
	/// <summary>
	/// How many of those selections are correct1/correct2 buttons; both counters return to 0 after
	/// a wrong pair.
	/// </summary>
	private int bien;
	/// <summary>
	/// Variant chosen in pasarPantalla, either 0 or 1 because Random.Range with ints excludes the
	/// upper bound; it stays 0 until that call.
	/// </summary>
	private int rand;
	//---------------------------------------
	Text label;
	private float timeAnimation; //Used to set the speed of the animation
	private float timeTotal; //Duration of the total animation, assigned automatically
	/// <summary>
	/// Never set back to false, so after the text finishes Update keeps writing the full string on
	/// every frame.
	/// </summary>
	private bool animationStarted;
	private string text; //The text to animate
	//---------------------------------------
	void Start () {
		// Transform.Find looks only at direct children, so each path must match the hierarchy
		// exactly; a missing child throws when .gameObject or GetComponent is used on the null
		// result.
		reto2 = this.transform.Find("Canvas").Find("Reto2").gameObject;
		reto3 = this.transform.Find("Canvas").Find("Reto3").gameObject;
		// Replaces any inspector value with the AudioSources on this object; every sound uses
		// audios[1], so at least two must exist.
		audios = GetComponents<AudioSource> ();

		//-----------paso 2------------
		btnReporte = reto2.transform.Find ("pantalla6").Find ("pop").Find ("reporte").GetComponent<Button> ();
		btnReporte.onClick.AddListener (() => {
			Revisar (btnReporte);
		});

		btnFabula = reto2.transform.Find ("pantalla6").Find ("pop").Find ("fabula").GetComponent<Button> ();
		btnFabula.onClick.AddListener (() => {
			Revisar (btnFabula);
		});

		btnAnuncio = reto2.transform.Find ("pantalla6").Find ("pop").Find ("anuncio").GetComponent<Button> ();
		btnAnuncio.onClick.AddListener (() => {
			Revisar (btnAnuncio);
		});

		//--------------paso 3.1-----------
		btnTabla1_1 = reto2.transform.Find ("pantalla7").Find ("1").Find ("mal").GetComponent<Button> ();
		btnTabla1_1.onClick.AddListener (() => {
			RevisarTablas (btnTabla1_1);
		});

		btnTabla1_2 = reto2.transform.Find ("pantalla7").Find ("1").Find ("correcta").GetComponent<Button> ();
		btnTabla1_2.onClick.AddListener (() => {
			RevisarTablas (btnTabla1_2);
		});

		btnTabla2_1 = reto2.transform.Find ("pantalla7").Find ("2").Find ("mal").GetComponent<Button> ();
		btnTabla2_1.onClick.AddListener (() => {
			RevisarTablas (btnTabla2_1);
		});

		btnTabla2_2 = reto2.transform.Find ("pantalla7").Find ("2").Find ("correcta1").GetComponent<Button> ();
		btnTabla2_2.onClick.AddListener (() => {
			RevisarTablas (btnTabla2_2);
		});

		btnTabla2_3 = reto2.transform.Find ("pantalla7").Find ("2").Find ("correcta2").GetComponent<Button> ();
		btnTabla2_3.onClick.AddListener (() => {
			RevisarTablas (btnTabla2_3);
		});

		//-------------------paso 3.2--------------------.
		btnTabla3_1 = reto2.transform.Find ("pantalla8").Find ("1").Find ("mal").GetComponent<Button> ();
		btnTabla3_1.onClick.AddListener (() => {
			revisarTablas2 (btnTabla3_1);
		});

		btnTabla3_2 = reto2.transform.Find ("pantalla8").Find ("1").Find ("bien").GetComponent<Button> ();
		btnTabla3_2.onClick.AddListener (() => {
			revisarTablas2 (btnTabla3_2);
		});

		btnTabla3_3 = reto2.transform.Find ("pantalla8").Find ("1").Find ("mal1").GetComponent<Button> ();
		btnTabla3_3.onClick.AddListener (() => {
			revisarTablas2 (btnTabla3_3);
		});

		btnTabla4_1 = reto2.transform.Find ("pantalla8").Find ("2").Find ("mal").GetComponent<Button> ();
		btnTabla4_1.onClick.AddListener (() => {
			revisarTablas2 (btnTabla4_1);
		});

		btnTabla4_2 = reto2.transform.Find ("pantalla8").Find ("2").Find ("bien").GetComponent<Button> ();
		btnTabla4_2.onClick.AddListener (() => {
			revisarTablas2 (btnTabla4_2);
		});

		btnTabla4_3 = reto2.transform.Find ("pantalla8").Find ("2").Find ("mal1").GetComponent<Button> ();
		btnTabla4_3.onClick.AddListener (() => {
			revisarTablas2 (btnTabla4_3);
		});

		//-------------aceptar--------------
		btnAceptar0 = reto2.transform.Find ("pantalla7").Find ("1").Find ("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar0.onClick.AddListener (() => {
			aceptar (btnAceptar0);
		});

		btnAceptar1 = reto2.transform.Find ("pantalla7").Find ("2").Find ("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar1.onClick.AddListener (() => {
			aceptar (btnAceptar1);
		});

		btnAceptar2 = reto2.transform.Find ("pantalla7").Find ("1").Find ("correcto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar2.onClick.AddListener (() => {
			aceptar (btnAceptar2);
		});

		btnAceptar3 = reto2.transform.Find ("pantalla7").Find ("2").Find ("correcto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar3.onClick.AddListener (() => {
			aceptar (btnAceptar3);
		});

		btnAceptar4 = reto2.transform.Find ("pantalla7").Find ("1").Find ("incorrecto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar4.onClick.AddListener (() => {
			aceptar (btnAceptar4);
		});

		btnAceptar5 = reto2.transform.Find ("pantalla7").Find ("2").Find ("incorrecto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar5.onClick.AddListener (() => {
			aceptar (btnAceptar5);
		});

		btnAceptar6 = reto2.transform.Find ("pantalla8").Find ("1").Find ("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar6.onClick.AddListener (() => {
			aceptar (btnAceptar6);
		});

		btnAceptar7 = reto2.transform.Find ("pantalla8").Find ("2").Find ("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar7.onClick.AddListener (() => {
			aceptar (btnAceptar7);
		});

		btnAceptar8 = reto2.transform.Find ("pantalla8").Find ("1").Find ("incorrecto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar8.onClick.AddListener (() => {
			aceptar (btnAceptar8);
		});

		btnAceptar9 = reto2.transform.Find ("pantalla8").Find ("2").Find ("incorrecto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar9.onClick.AddListener (() => {
			aceptar (btnAceptar9);
		});

		btnAceptar10 = reto2.transform.Find ("pantalla8").Find ("1").Find ("correcto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar10.onClick.AddListener (() => {
			aceptar (btnAceptar10);
		});

		btnAceptar11 = reto2.transform.Find ("pantalla8").Find ("2").Find ("correcto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar11.onClick.AddListener (() => {
			aceptar (btnAceptar11);
		});
	}

	void Update () {
		// Only the first active screen among pantalla6, 7 and 8 gets its counter refreshed, and
		// the lookup is repeated every frame.
		if (reto2.transform.Find ("pantalla6").gameObject.activeInHierarchy) {
			reto2.transform.Find ("pantalla6").Find ("bananas").GetChild (0).GetComponent<Text> ().text = "" + platanos;
		} else if(reto2.transform.Find("pantalla7").gameObject.activeInHierarchy) {
			// The counter is inside the variant group, so rand must match the group that
			// pasarPantalla turned on.
			if (rand == 0) {
				reto2.transform.Find ("pantalla7").Find ("1").Find ("bananas").GetChild (0).GetComponent<Text> ().text = "" + platanos;
			} else {
				reto2.transform.Find ("pantalla7").Find ("2").Find ("bananas").GetChild (0).GetComponent<Text> ().text = "" + platanos;
			}
		} else if (reto2.transform.Find ("pantalla8").gameObject.activeInHierarchy) {
			if (rand == 0) {
				reto2.transform.Find ("pantalla8").Find ("1").Find ("bananas").GetChild (0).GetComponent<Text> ().text = "" + platanos;
			} else {
				reto2.transform.Find ("pantalla8").Find ("2").Find ("bananas").GetChild (0).GetComponent<Text> ().text = "" + platanos;
			}
		}

		if(animationStarted)
		{
			// Countdown clamped at 0, so the prefix below reaches exactly text.Length and
			// Substring never runs past the end.
			timeAnimation -= Time.deltaTime;
			if(timeAnimation <= 0)
			{
				timeAnimation = 0;
			}

			// The shown length is proportional to elapsed time. For example, with timeTotal 7 and
			// a 100-character text, after 3.5 s it is (3.5*100)/7 = 50 characters.
			label.text = text.Substring(0, (int)(((timeTotal - timeAnimation) * text.Length)/timeTotal));
		}
	}

	void aceptar(Button boton){
		if (boton == btnAceptar0) {
			reto2.transform.Find ("pantalla7").Find ("1").Find ("pop").gameObject.SetActive(false);
		} else if (boton == btnAceptar1) {
			reto2.transform.Find ("pantalla7").Find ("2").Find ("pop").gameObject.SetActive(false);
		} else if (boton == btnAceptar2) {
			// Correct answer on variant "1": adds 2 bananas and opens the same variant on
			// pantalla8. The score is not saved here.
			reto2.transform.Find ("pantalla7").gameObject.SetActive(false);
			reto2.transform.Find ("pantalla7").Find ("1").Find ("correcto").gameObject.SetActive(false);
			platanos += 2;
			reto2.transform.Find ("pantalla8").gameObject.SetActive (true);
			reto2.transform.Find ("pantalla8").Find ("1").gameObject.SetActive (true);
		} else if (boton == btnAceptar3) {
			reto2.transform.Find ("pantalla7").gameObject.SetActive(false);
			reto2.transform.Find ("pantalla7").Find ("2").Find ("correcto").gameObject.SetActive(false);
			platanos+= 2;
			reto2.transform.Find ("pantalla8").gameObject.SetActive (true);
			reto2.transform.Find ("pantalla8").Find ("2").gameObject.SetActive (true);
		}  else if (boton == btnAceptar4) {
			// Wrong answer: no bananas, but the flow still moves on to pantalla8.
			reto2.transform.Find ("pantalla7").Find ("1").Find ("incorrecto").gameObject.SetActive(false);
			reto2.transform.Find ("pantalla7").gameObject.SetActive(false);
			reto2.transform.Find ("pantalla8").gameObject.SetActive (true);
			reto2.transform.Find ("pantalla8").Find ("1").gameObject.SetActive (true);
		} else if (boton == btnAceptar5) {
			reto2.transform.Find ("pantalla7").Find ("2").Find ("incorrecto").gameObject.SetActive(false);
			reto2.transform.Find ("pantalla7").gameObject.SetActive(false);
			reto2.transform.Find ("pantalla8").gameObject.SetActive (true);
			reto2.transform.Find ("pantalla8").Find ("2").gameObject.SetActive (true);
		} else if (boton == btnAceptar6) {
			reto2.transform.Find ("pantalla8").Find ("1").Find ("pop").gameObject.SetActive(false);
		} else if (boton == btnAceptar7){
			reto2.transform.Find ("pantalla8").Find ("2").Find ("pop").gameObject.SetActive(false);
		} else if (boton == btnAceptar8){
			// Wrong final answer: saves the score without a bonus, hides Reto2, and opens the
			// Reto3 panel that matches rand.
			PlayerPrefs.SetInt("oda2_oda6_platanos", platanos);
			reto2.transform.Find ("pantalla8").Find ("1").Find ("incorrecto").gameObject.SetActive(false);
			reto2.SetActive (false);

			playSound("winning", audios[1]); 
			reto3.SetActive (true);
			// The Reto3 script sits on this same GameObject; enabling it lets its per-frame logic
			// run.
			GetComponent<Oda2_6Reto3>().enabled = true;
			if (rand == 0) {
				reto3.transform.Find ("pantalla9").Find ("1").gameObject.SetActive (true);
			} else {
				reto3.transform.Find ("pantalla9").Find ("2").gameObject.SetActive (true);
			}
		}else if (boton == btnAceptar9){
			PlayerPrefs.SetInt("oda2_oda6_platanos", platanos);
			reto2.transform.Find ("pantalla8").Find ("2").Find ("incorrecto").gameObject.SetActive(false);
			reto2.SetActive (false);

			playSound("winning", audios[1]); 
			reto3.SetActive (true);
			GetComponent<Oda2_6Reto3>().enabled = true;
			if (rand == 0) {
				reto3.transform.Find ("pantalla9").Find ("1").gameObject.SetActive (true);
			} else {
				reto3.transform.Find ("pantalla9").Find ("2").gameObject.SetActive (true);
			}
		}else if (boton == btnAceptar10){
			// The bonus is added before saving, so the 2 bananas persist into the next challenge.
			platanos += 2;
			PlayerPrefs.SetInt("oda2_oda6_platanos", platanos);
			reto2.transform.Find ("pantalla8").Find ("1").Find ("correcto").gameObject.SetActive(false);
			reto2.SetActive (false);
			reto3.SetActive (true);
			GetComponent<Oda2_6Reto3>().enabled = true;
			if (rand == 0) {
				reto3.transform.Find ("pantalla9").Find ("1").gameObject.SetActive (true);
			} else {
				reto3.transform.Find ("pantalla9").Find ("2").gameObject.SetActive (true);
			}

		}else if (boton == btnAceptar11){
			platanos += 2;
			PlayerPrefs.SetInt("oda2_oda6_platanos", platanos);
			reto2.transform.Find ("pantalla8").Find ("2").Find ("correcto").gameObject.SetActive(false);
			reto2.SetActive (false);
			reto3.SetActive (true);
			GetComponent<Oda2_6Reto3>().enabled = true;
			if (rand == 0) {
				reto3.transform.Find ("pantalla9").Find ("1").gameObject.SetActive (true);
			} else {
				reto3.transform.Find ("pantalla9").Find ("2").gameObject.SetActive (true);
			}

		}
	}

	void Revisar(Button boton){
		// GetInt returns 0 when the key is missing. Both branches hide the choices, start a
		// 7-second typing animation, and schedule explosion at 7 s, so the effect begins once the
		// text is complete.
		platanos = PlayerPrefs.GetInt ("oda2_oda6_platanos");
		if (boton.name == "fabula") {
			reto2.transform.Find ("pantalla6").Find ("pop").gameObject.SetActive (false);
			// Only the fábula choice earns bananas; the other two just show the corrective
			// message.
			platanos+=2;

			audios[1].volume = 0.7f;
			playSound("Sound_correcto", audios[1]);
			reto2.transform.Find ("pantalla6").Find ("globo").gameObject.SetActive (true);
			label = reto2.transform.Find ("pantalla6").Find("globo").GetChild(0).GetComponent<Text> ();
			animateString (7, "Sí, la fábula es una forma de expresión popular pero es más divertida si aparecen animales en ellas, \n¡abracadabra! \n");

			// Invoke resolves the method by its name string, so renaming explosion would silently
			// stop the sequence.
			Invoke ("explosion", 7);
		} else {
			audios[1].volume = 0.7f;
			playSound("Sound_error", audios[1]);
			reto2.transform.Find ("pantalla6").Find ("pop").gameObject.SetActive (false);

			reto2.transform.Find ("pantalla6").Find ("globo").gameObject.SetActive (true);
			label = reto2.transform.Find ("pantalla6").Find("globo").GetChild(0).GetComponent<Text> ();
			animateString (7, "La fábula es una forma de expresión popular, aunque, es más divertido si aparecen animales en ellas, ¡abracadabra!” \n");

			Invoke ("explosion", 7);
		}
	}

	/// <summary>
	/// Turns on the first child of each of the first three children of niños and plays the conejo
	/// animation; desaparecer follows 0.8 s later.
	/// </summary>
	void explosion(){
		reto2.transform.Find ("pantalla6").Find ("niños").GetChild (0).GetChild (0).gameObject.SetActive (true);
		reto2.transform.Find ("pantalla6").Find ("niños").GetChild (1).GetChild (0).gameObject.SetActive (true);
		reto2.transform.Find ("pantalla6").Find ("niños").GetChild (2).GetChild (0).gameObject.SetActive (true);
		reto2.transform.Find ("pantalla6").Find ("explosion").gameObject.SetActive (true);

		audios[1].volume = 0.7f;
		playSound("Magic", audios[1]);
		reto2.transform.Find ("pantalla6").Find ("explosion").GetComponent<Animator>().Play("conejo");
		Invoke("desaparecer", 0.8f);
	}

	/// <summary>
	/// Swaps the children for the rabbits and plays the monkey laugh. From the click, the screen
	/// changes after 7 + 0.8 + 0.55 + 2 = 10.35 s.
	/// </summary>
	void desaparecer(){
		reto2.transform.Find ("pantalla6").Find ("niños").gameObject.SetActive(false);
		reto2.transform.Find ("pantalla6").Find ("conejos").gameObject.SetActive (true);
		Invoke ("quitarExplo", 0.55f);

		audios[1].volume = 0.7f;
		playSound("mono_risa", audios[1]);
		reto2.transform.Find ("pantalla6").Find ("chango").GetComponent<Animator> ().Play ("risaMono");
	}

	void quitarExplo(){
		reto2.transform.Find ("pantalla6").Find ("explosion").gameObject.SetActive (false);
		Invoke ("pasarPantalla", 2f);
	}

	void pasarPantalla(){
		reto2.transform.Find ("pantalla6").gameObject.SetActive (false);
		reto2.transform.Find ("pantalla7").gameObject.SetActive (true);
		// Both branches store rand under the same key, so after this call the key always holds the
		// latest draw.
		rand = Random.Range (0, 2);
		if (!PlayerPrefs.HasKey ("oda2_oda6_random")) {
			PlayerPrefs.SetInt ("oda2_oda6_random", rand);
		} else {
			PlayerPrefs.SetInt ("oda2_oda6_random", rand);
		}
		if (rand == 0) {
			reto2.transform.Find ("pantalla7").Find ("1").gameObject.SetActive (true);
		} else {
			reto2.transform.Find ("pantalla7").Find ("2").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Variant 0 decides on one click: it shows the clicked button's first child as a marker, hides
	/// the other button's marker, and reports after 0.5 s so the marker is visible first.
	/// </summary>
	void RevisarTablas(Button boton){
		if (rand == 0) {
			if (boton.name == "correcta") {

				boton.transform.GetChild (0).gameObject.SetActive (true);
				reto2.transform.Find ("pantalla7").Find ("1").Find ("mal").GetChild (0).gameObject.SetActive (false);
				Invoke ("correcto", 0.5f);
			} else {

				boton.transform.GetChild (0).gameObject.SetActive (true);
				reto2.transform.Find ("pantalla7").Find ("1").Find ("correcta").GetChild (0).gameObject.SetActive (false);
				Invoke ("incorrecto", 0.5f);
			}
		} else {
			// Variant 1 is multi-select, and btnAnterior holds the last button clicked. For
			// example, correcta1 then correcta2 gives revision 2 and bien 2, which leads to
			// correcto. Correcta1 then mal gives bien 1, which leads to incorrecto, clears all
			// three markers and resets both counters.
			if (btnAnterior == null) {
				btnAnterior = boton;
				revision += 1;
				boton.transform.GetChild (0).gameObject.SetActive (true);
				if (boton.name == "correcta1" || boton.name == "correcta2") {
					bien += 1;
				}
				if (revision == 2) {
					if (bien == 2) {
						Invoke ("correcto", 0.5f);
					} else {
						Invoke ("incorrecto", 0.5f);
						reto2.transform.Find ("pantalla7").Find("2").Find ("correcta1").GetChild (0).gameObject.SetActive (false);
						reto2.transform.Find ("pantalla7").Find("2").Find ("correcta2").GetChild (0).gameObject.SetActive (false);
						reto2.transform.Find ("pantalla7").Find("2").Find ("mal").GetChild (0).gameObject.SetActive (false);
						revision = 0;
						bien = 0;
					}
				}
			} else if (boton.name != btnAnterior.name) {
				btnAnterior = boton;
				revision += 1;
				boton.transform.GetChild (0).gameObject.SetActive (true);
				if (boton.name == "correcta1" || boton.name == "correcta2") {
					bien += 1;
				}
				if (revision == 2) {
					if (bien == 2) {
						Invoke ("correcto", 0.5f);
					} else {
						Invoke ("incorrecto", 0.5f);
						reto2.transform.Find ("pantalla7").Find("2").Find ("correcta1").GetChild (0).gameObject.SetActive (false);
						reto2.transform.Find ("pantalla7").Find("2").Find ("correcta2").GetChild (0).gameObject.SetActive (false);
						reto2.transform.Find ("pantalla7").Find("2").Find ("mal").GetChild (0).gameObject.SetActive (false);
						revision = 0;
						bien = 0;
					}
				}
			} else {
				// Clicking the same button twice hides its marker, sets revision to 0, clears bien
				// only if that button was a correct one, and forgets the previous button.
				boton.transform.GetChild (0).gameObject.SetActive (false);
				revision = 0;
				if (boton.name == "correcta1" || boton.name == "correcta2") {
					bien = 0;
				}
				btnAnterior = null;
			}
		}
	}

	/// <summary>
	/// Gives the result at once with sound and opens a popup; the bananas for a correct answer are
	/// added later, when its accept button is pressed.
	/// </summary>
	void revisarTablas2(Button boton){
		if (rand == 0) {
			if (boton.name == "bien") {
				audios[1].volume = 0.7f;
				playSound("winning", audios[1]);
				reto2.transform.Find ("pantalla8").Find ("1").Find ("correcto").gameObject.SetActive (true);
			} else {
				audios[1].volume = 0.7f;
				playSound("Sound_error", audios[1]);
				reto2.transform.Find ("pantalla8").Find ("1").Find ("incorrecto").gameObject.SetActive (true);
			}
		} else {
			if (boton.name == "bien") {
				audios[1].volume = 0.7f;
				playSound("winning", audios[1]);
				reto2.transform.Find ("pantalla8").Find ("2").Find ("correcto").gameObject.SetActive (true);
			} else {
				audios[1].volume = 0.7f;
				playSound("Sound_error", audios[1]);
				reto2.transform.Find ("pantalla8").Find ("2").Find ("incorrecto").gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Runs 0.5 s after a selection; the popup it shows is closed by btnAceptar2 or btnAceptar3.
	/// </summary>
	void correcto(){
		if (rand == 0) {
			audios[1].volume = 0.7f;;
			playSound("Sound_correcto", audios[1]);
			reto2.transform.Find ("pantalla7").Find ("1").Find ("correcto").gameObject.SetActive (true);
		} else {
			audios[1].volume = 0.7f;;
			playSound("Sound_correcto", audios[1]);
			reto2.transform.Find ("pantalla7").Find ("2").Find ("correcto").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// The popup it shows is closed by btnAceptar4 or btnAceptar5, which move on without awarding
	/// bananas.
	/// </summary>
	void incorrecto(){
		if (rand == 0) {
			audios[1].volume = 0.7f;
			playSound("Sound_error", audios[1]);
			reto2.transform.Find ("pantalla7").Find ("1").Find ("incorrecto").gameObject.SetActive (true);
		} else {
			audios[1].volume = 0.7f;
			playSound("Sound_error", audios[1]);
			reto2.transform.Find ("pantalla7").Find ("2").Find ("incorrecto").gameObject.SetActive (true);
		}
	}

	//Metodo para las animaciones de las letras escribiendose
	public void animateString(float time, string t)
	{
		// Restarts the countdown; Update derives the visible prefix from the fraction of timeTotal
		// that has elapsed.
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}

	void playSound(string soundName, AudioSource audioSource){
		// Runs the load as a coroutine so reading the file does not block the frame.
		StartCoroutine(pSound(soundName, audioSource));
	}

	IEnumerator pSound(string soundName, AudioSource audioSource){
		string pathToDownload="";
		// The macOS editor reads from StreamingAssets and every other platform from
		// persistentDataPath. Spaces in the name become underscores, so "Sound correcto" loads
		// Sound_correcto.ogg.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		string newName=soundName.Replace(" ","_");
		WWW audio = new WWW("file://"+pathToDownload+"/"+ newName + ".ogg");
		// Waits for the file to finish loading, then decodes it as an OGG Vorbis clip, 3D and
		// streamed.
		yield return audio;
		audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS); //gets awesome sound :3
		// Replaces the source's current clip, so because all sounds share audios[1], a newly
		// loaded sound cuts off the one playing before it.
		audioSource.Play ();


	}
}
