/*
 * Runs one challenge of an activity as a chain of screens, pantalla9 to pantalla12, under
 * Canvas/Reto3, each in a variant "1" or "2". Start finds every button by its hierarchy path and
 * routes its clicks into a few handlers that switch panels on and off and play sounds. A stored
 * random value picks the variant for screens 9 and 10. A banana count loaded from PlayerPrefs
 * grows by two per accepted right answer, is redrawn each frame by Update, and is saved when
 * control passes to Reto4. Update also drives a typewriter effect for the final speech bubble.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Oda2_6Reto3 : MonoBehaviour {

	//parent objets
	private GameObject reto3, reto4;

	//Botones pregunta pantalla 9 ---------------------------------
	//boton_1
	private Button btnContinuar1;

	//boton_2
	private Button btnContinuar2;

	//boton_3
	private Button btnContinuar3;

	//boton_4
	private Button btnContinuar4;

	//boton cigarra
	private Button btnCigarra;

	//Respuestas
	private Button btnPregunta1_1, btnPregunta1_2, btnPregunta1_3;
	/// <summary>
	/// Answer buttons of pantalla9; Revisar tells them apart by GameObject name, not by field.
	/// </summary>
	private Button btnPregunta2_1, btnPregunta2_2, btnPregunta2_3;

	//Respuestas
	private Button btnPregunta3_1, btnPregunta3_2, btnPregunta3_3;
	private Button btnPregunta4_1, btnPregunta4_2, btnPregunta4_3;
	/// <summary>
	/// Case buttons on the pop panels of pantalla10, one pair per variant; Casos judges them by
	/// name only.
	/// </summary>
	private Button btnPregunta5_1, btnPregunta5_2;
	private Button btnPregunta6_1, btnPregunta6_2;

	//Botones revision
	private Button btnAceptar0, btnAceptar1, btnAceptar2, btnAceptar3, btnAceptar4, btnAceptar5, btnAceptar6, btnAceptar7, btnAceptar8, btnAceptar9, btnAceptar10, btnAceptar11, btnAceptar12, btnAceptar13;

	//boton globo
	private Button btnGlobo1, btnGlobo2;
	/// <summary>
	/// Variant selector read from PlayerPrefs. A value of 0 shows the "1" children of pantalla9 and
	/// pantalla10; any other value shows the "2" children.
	/// </summary>
	private int rand;

	/// <summary>
	/// Filled in Start from the AudioSources on this GameObject, so at least two are needed. Index
	/// 0 carries background music and wind; index 1 carries short effects.
	/// </summary>
	public AudioSource[] audios;

	/// <summary>
	/// Banana score. It is loaded from PlayerPrefs on the first continue of pantalla9 and raised by
	/// 2 for each accepted right answer. It is written back on leaving pantalla12; for example, a
	/// stored 5 with both questions right ends as 9.
	/// </summary>
	private int platanos;

	// Texto animado del globo
	private Text label;

	// Remaining time of text animation
	private float timeAnimation;

	// Total time of animation
	private float timeTotal;

	// if start animation
	private bool animationStarted = false;
	/// <summary>
	/// One-shot latch, so the cicada guitar plays only on the first click.
	/// </summary>
	private bool guitarrra = false;

	/// <summary>
	/// Latch, so rand is read from PlayerPrefs only on the first frame pantalla9 is active and not
	/// on every frame after.
	/// </summary>
	private bool R2;

	/// <summary>
	/// Full sentence being typed into label; Update shows a growing prefix of it.
	/// </summary>
	private string text;
	/// <summary>
	/// Set by the first Terminar to finish. The continue button and win sound then appear only
	/// once, even if several Terminar coroutines run out.
	/// </summary>
	private bool final;

	/// <summary>
	/// Resolves each button by its fixed child path under Reto3 and attaches a click listener.
	/// Transform.Find returns null for a missing child, so a renamed panel makes the chained
	/// lookups throw here. Each lambda reads its field when clicked, and each field is assigned
	/// before its listener is added.
	/// </summary>
	void Start(){
		reto3 = transform.Find ("Canvas").Find ("Reto3").gameObject;

		reto4 = transform.Find ("Canvas").Find ("Reto4").gameObject;

		// The order GetComponents returns decides which source is index 0 and which is index 1 in
		// every playSound call below.
		audios = GetComponents<AudioSource> ();

		//Boton 1
		btnContinuar1 = reto3.transform.Find ("pantalla9").Find ("1").Find ("pregunta").Find ("continuar").GetComponent<Button> ();
		btnContinuar1.onClick.AddListener (() => {
			Continuar(btnContinuar1);
		});

		//Boton 2
		btnContinuar2 = reto3.transform.Find ("pantalla9").Find ("2").Find ("pregunta").Find ("continuar").GetComponent<Button> ();
		btnContinuar2.onClick.AddListener (() => {
			Continuar(btnContinuar2);
		});

		//Boton 3
		btnContinuar3 = reto3.transform.Find ("pantalla10").Find ("1").Find ("cartel").Find ("continuar").GetComponent<Button> ();
		btnContinuar3.onClick.AddListener (() => {
			Continuar(btnContinuar3);
		});

		//Boton 4
		btnContinuar4 = reto3.transform.Find ("pantalla10").Find ("2").Find ("cartel").Find ("continuar").GetComponent<Button> ();
		btnContinuar4.onClick.AddListener (() => {
			Continuar(btnContinuar4);
		});

		//Cigarra
		btnCigarra = reto3.transform.Find ("pantalla11").Find ("1").Find ("cigarra").GetComponent<Button> ();
		btnCigarra.onClick.AddListener (() => {
			tocarGuitarra();
		});

		//Botones pregunta pantalla 9-------------------------------------------
		///Pregunta 1_1
		btnPregunta1_1 = reto3.transform.Find ("pantalla9").Find ("1").Find ("pop").Find ("mal1").GetComponent<Button> ();
		// Revisar judges by the button's GameObject name, so only the child named "bien" counts as
		// right; "mal1" and "mal2" both count as wrong.
		btnPregunta1_1.onClick.AddListener (() => {
			Revisar(btnPregunta1_1);
		});

		///Pregunta 1_2
		btnPregunta1_2 = reto3.transform.Find ("pantalla9").Find ("1").Find ("pop").Find ("mal2").GetComponent<Button> ();
		btnPregunta1_2.onClick.AddListener (() => {
			Revisar(btnPregunta1_2);
		});

		///Pregunta 1_3
		btnPregunta1_3 = reto3.transform.Find ("pantalla9").Find ("1").Find ("pop").Find ("bien").GetComponent<Button> ();
		btnPregunta1_3.onClick.AddListener (() => {
			Revisar(btnPregunta1_3);
		});

		///Pregunta 2_1
		btnPregunta2_1 = reto3.transform.Find ("pantalla9").Find ("2").Find ("pop").Find ("bien").GetComponent<Button> ();
		btnPregunta2_1.onClick.AddListener (() => {
			Revisar(btnPregunta2_1);
		});

		///Pregunta 2_2
		btnPregunta2_2 = reto3.transform.Find ("pantalla9").Find ("2").Find ("pop").Find ("mal1").GetComponent<Button> ();
		btnPregunta2_2.onClick.AddListener (() => {
			Revisar(btnPregunta2_2);
		});

		///Pregunta 2_3
		btnPregunta2_3 = reto3.transform.Find ("pantalla9").Find ("2").Find ("pop").Find ("mal2").GetComponent<Button> ();
		btnPregunta2_3.onClick.AddListener (() => {
			Revisar(btnPregunta2_3);
		});

		//Botones pregunta pantalla 10-------------------------------------------
		///Pregunta BIEN Primera
		btnPregunta3_1 = reto3.transform.Find ("pantalla10").Find ("1").Find ("pregunta").Find ("bien").GetComponent<Button> ();
		// On pantalla10 the answers sit under the "pregunta" panel, which Revisar2 hides on a
		// right answer.
		btnPregunta3_1.onClick.AddListener (() => {
			Revisar2(btnPregunta3_1);
		});

		///Pregunta MAL1 Primera
		btnPregunta3_2 = reto3.transform.Find ("pantalla10").Find ("1").Find ("pregunta").Find ("mal1").GetComponent<Button> ();
		btnPregunta3_2.onClick.AddListener (() => {
			Revisar2(btnPregunta3_2);
		});

		///Pregunta MAL2 Primera
		btnPregunta3_3 = reto3.transform.Find ("pantalla10").Find ("1").Find ("pregunta").Find ("mal2").GetComponent<Button> ();
		btnPregunta3_3.onClick.AddListener (() => {
			Revisar2(btnPregunta3_3);
		});

		///Pregunta BIEN Segunda
		btnPregunta4_1 = reto3.transform.Find ("pantalla10").Find ("2").Find ("pregunta").Find ("bien").GetComponent<Button> ();
		btnPregunta4_1.onClick.AddListener (() => {
			Revisar2(btnPregunta4_1);
		});

		///Pregunta MAL1 Segunda
		btnPregunta4_2 = reto3.transform.Find ("pantalla10").Find ("2").Find ("pregunta").Find ("mal1").GetComponent<Button> ();
		btnPregunta4_2.onClick.AddListener (() => {
			Revisar2(btnPregunta4_2);
		});

		///Pregunta MAL2 Segunda
		btnPregunta4_3 = reto3.transform.Find ("pantalla10").Find ("2").Find ("pregunta").Find ("mal2").GetComponent<Button> ();
		btnPregunta4_3.onClick.AddListener (() => {
			Revisar2(btnPregunta4_3);
		});

		///Pregunta CASO 1 Primera
		btnPregunta5_1 = reto3.transform.Find ("pantalla10").Find ("1").Find ("pop").Find ("caso1").GetComponent<Button> ();
		btnPregunta5_1.onClick.AddListener (() => {
			// Casos ignores the variant, so caso1 in either variant leads to pantalla11/1 and
			// caso2 leads to pantalla11/2.
			Casos(btnPregunta5_1);
		});

		///Pregunta CASO 2 Primera
		btnPregunta5_2 = reto3.transform.Find ("pantalla10").Find ("1").Find ("pop").Find ("caso2").GetComponent<Button> ();
		btnPregunta5_2.onClick.AddListener (() => {
			Casos(btnPregunta5_2);
		});

		///Pregunta CASO 1 Segunda
		btnPregunta6_1 = reto3.transform.Find ("pantalla10").Find ("2").Find ("pop").Find ("caso1").GetComponent<Button> ();
		btnPregunta6_1.onClick.AddListener (() => {
			Casos(btnPregunta6_1);
		});

		///Pregunta CASO 2 Segunda
		btnPregunta6_2 = reto3.transform.Find ("pantalla10").Find ("2").Find ("pop").Find ("caso2").GetComponent<Button> ();
		btnPregunta6_2.onClick.AddListener (() => {
			Casos(btnPregunta6_2);
		});

		//globo
		btnGlobo1 = reto3.transform.Find ("pantalla12").Find ("1").Find ("globo").GetComponent<Button> ();
		btnGlobo1.onClick.AddListener (() => {
			// Each bubble button passes itself, so globo knows which variant's label to animate.
			globo(btnGlobo1);
		});
		btnGlobo2 = reto3.transform.Find ("pantalla12").Find ("2").Find ("globo").GetComponent<Button> ();
		btnGlobo2.onClick.AddListener (() => {
			globo(btnGlobo2);
		});

		//Botones de revision-------------------------------------------
		//Pantalla 9.1 Boton aceptar Correcto
		btnAceptar0 = reto3.transform.Find("pantalla9").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
		btnAceptar0.onClick.AddListener(()=>{
			// Aceptar tells the accept buttons apart by reference, so each one needs its own
			// field.
			Aceptar(btnAceptar0);
		});

		//Pantalla 9.1 Boton aceptar INCorrecto
		btnAceptar1 = reto3.transform.Find("pantalla9").Find("1").Find("incorrecto").Find("aceptar").GetComponent<Button>();
		btnAceptar1.onClick.AddListener(()=>{
			Aceptar(btnAceptar1);
		});

		//Pantalla 9.2 Boton aceptar Correcto
		btnAceptar2 = reto3.transform.Find("pantalla9").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
		btnAceptar2.onClick.AddListener(()=>{
			Aceptar(btnAceptar2);
		});

		//Pantalla 9.2 Boton aceptar INcorrecto
		btnAceptar3 = reto3.transform.Find("pantalla9").Find("2").Find("incorrecto").Find("aceptar").GetComponent<Button>();
		btnAceptar3.onClick.AddListener(()=>{
			Aceptar(btnAceptar3);
		});

		//Pantalla 10.1 Boton aceptar Correcto
		btnAceptar4 = reto3.transform.Find("pantalla10").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
		btnAceptar4.onClick.AddListener(()=>{
			Aceptar(btnAceptar4);
		});

		//Pantalla 10.1 Boton aceptar INCorrecto
		btnAceptar5 = reto3.transform.Find("pantalla10").Find("1").Find("incorrecto").Find("aceptar").GetComponent<Button>();
		btnAceptar5.onClick.AddListener(()=>{
			Aceptar(btnAceptar5);
		});

		//Pantalla 10.2 Boton aceptar Correcto
		btnAceptar6 = reto3.transform.Find("pantalla10").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
		btnAceptar6.onClick.AddListener(()=>{
			Aceptar(btnAceptar6);
		});

		//Pantalla 10.2 Boton aceptar INcorrecto
		btnAceptar7 = reto3.transform.Find("pantalla10").Find("2").Find("incorrecto").Find("aceptar").GetComponent<Button>();
		btnAceptar7.onClick.AddListener(()=>{
			Aceptar(btnAceptar7);
		});

		//Pantalla 10.2 Boton Aceptar Aaaa!
		btnAceptar8 = reto3.transform.Find("pantalla10").Find("2").Find("inicio").Find("aceptar").GetComponent<Button>();
		btnAceptar8.onClick.AddListener(()=>{
			// Dismisses the "inicio" panel inside variant 2 of pantalla10.
			Aceptar(btnAceptar8);
		});

		//Pantalla 11.1 Boton Aceptar popUp
		btnAceptar9 = reto3.transform.Find("pantalla11").Find("1").Find("pop").Find("aceptar").GetComponent<Button>();
		btnAceptar9.onClick.AddListener(()=>{
			Aceptar(btnAceptar9);
		});

		//Pantalla 11.1 Boton Aceptar continuar
		btnAceptar10 = reto3.transform.Find("pantalla11").Find("1").Find("continuar").Find("aceptar").GetComponent<Button>();
		btnAceptar10.onClick.AddListener(()=>{
			Aceptar(btnAceptar10);
		});

		//Pantalla 11.2 Boton Aceptar continuar
		btnAceptar11 = reto3.transform.Find("pantalla11").Find("2").Find("continuar").Find("aceptar").GetComponent<Button>();
		btnAceptar11.onClick.AddListener(()=>{
			Aceptar(btnAceptar11);
		});

		//Pantalla 12.1 Boton Aceptar final
		btnAceptar12 = reto3.transform.Find("pantalla12").Find("1").Find("continuar").Find("aceptar").GetComponent<Button>();
		btnAceptar12.onClick.AddListener(() => {
			Aceptar(btnAceptar12);
		});

		//Pantalla 12.2 Boton Aceptar final
		btnAceptar13 = reto3.transform.Find("pantalla12").Find("2").Find("continuar").Find("aceptar").GetComponent<Button>();
		btnAceptar13.onClick.AddListener(() => {
			Aceptar(btnAceptar13);
		});
	}

	void Update(){
		// Rewrites the banana label of whichever screen is active. It checks pantalla9, 10, 11 and
		// 12 in that order and stops at the first active one, then advances the typewriter if one
		// is running. Every lookup is a fresh Find each frame.
		if (reto3.transform.Find ("pantalla9").gameObject.activeInHierarchy) 
		{
			if (!R2) {
				rand = PlayerPrefs.GetInt ("oda2_oda6_random");
				R2 = true;
			}
			
			// On pantalla9 and pantalla10 only the variant chosen by rand is updated; the banana
			// text is the first child of the "bananas" object.
			if (rand == 0) {
				reto3.transform.Find ("pantalla9").Find ("1").Find ("bananas").GetChild(0)
					.GetComponent<Text> ().text = "" + platanos;
			} else {
				reto3.transform.Find ("pantalla9").Find ("2").Find ("bananas").GetChild(0)
					.GetComponent<Text> ().text = "" + platanos;
			}
		} 

		else if (reto3.transform.Find ("pantalla10").gameObject.activeInHierarchy) {
			
			if (rand == 0) {
				reto3.transform.Find ("pantalla10").Find ("1").Find ("bananas").GetChild(0)
					.GetComponent<Text> ().text = "" + platanos;
			} else {
				reto3.transform.Find ("pantalla10").Find ("2").Find ("bananas").GetChild(0)
					.GetComponent<Text> ().text = "" + platanos;
			}
		} 

		else if (reto3.transform.Find ("pantalla11").gameObject.activeInHierarchy) {
			// Screens 11 and 12 are reached by case or accept buttons rather than by rand, so the
			// labels of both variants are refreshed.
			reto3.transform.Find ("pantalla11").Find ("1").Find ("bananas").GetChild(0)
				.GetComponent<Text> ().text = "" + platanos;
			reto3.transform.Find ("pantalla11").Find ("2").Find ("bananas").GetChild(0)
				.GetComponent<Text> ().text = "" + platanos;
		} 

		else if (reto3.transform.Find ("pantalla12").gameObject.activeInHierarchy) {
			reto3.transform.Find ("pantalla12").Find ("1").Find ("bananas").GetChild(0)
				.GetComponent<Text> ().text = "" + platanos;
			reto3.transform.Find ("pantalla12").Find ("2").Find ("bananas").GetChild(0)
				.GetComponent<Text> ().text = "" + platanos;
		}

		// Nothing below runs until animateString has been called. globo assigns label before
		// calling it, so label is set whenever this point is passed.
		if (!animationStarted)
			return;

		timeAnimation -= Time.deltaTime;

		// Clamping keeps the computed prefix length from passing text.Length once the time is up.
		if (timeAnimation <= 0)
			timeAnimation = 0;

		// Shows a prefix in proportion to elapsed time. With timeTotal 3 and a 50-character text,
		// after 1.5 seconds (3 - 1.5) * 50 / 3 = 25 characters show, and the int cast truncates
		// fractions. After time runs out, the whole sentence is reassigned every frame until
		// animationStarted is cleared.
		label.text = text.Substring (0, (int)((timeTotal-timeAnimation) * text.Length / timeTotal));
	}

	//METODO CONTINUAR BOTONES
	private void Continuar(Button boton){
		// On pantalla9 the continue buttons swap the question panel for the answer choices; on
		// pantalla10 they swap the sign for the question.
		if (boton == btnContinuar1) {

			// The banana count enters this class here. Until this first continue, platanos is 0,
			// and Update shows 0.
			platanos = PlayerPrefs.GetInt ("oda2_oda6_platanos");
			PlayerPrefs.SetInt ("oda2_oda6_platanos" , platanos);
			reto3.transform.Find ("pantalla9").Find("1").Find ("pregunta").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").Find("1").Find ("pop").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("Sound_OpenPopUp", audios[1]);
		} 
		else if (boton == btnContinuar2) {
			// Variant 2 loads the same stored count, so the score does not depend on which variant
			// was drawn.
			platanos = PlayerPrefs.GetInt ("oda2_oda6_platanos");
			reto3.transform.Find ("pantalla9").Find ("2").Find ("pregunta").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").Find ("2").Find ("pop").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("Sound_OpenPopUp", audios[1]);
		}
		else if (boton == btnContinuar3) {
			reto3.transform.Find ("pantalla10").Find ("1").Find ("cartel").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").Find ("1").Find ("pregunta").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("Sound_OpenPopUp", audios[1]);
		} 
		else if (boton == btnContinuar4) {
			reto3.transform.Find ("pantalla10").Find ("2").Find ("cartel").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").Find ("2").Find ("pregunta").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("Sound_OpenPopUp", audios[1]);
		}
	}

	//Metodo para los botones 9
	private void Revisar(Button boton){
		// Judges a pantalla9 answer: rand selects whose correcto or incorrecto panel opens, and
		// the name "bien" decides which one. Neither the choices nor the screen are hidden here;
		// Aceptar does that when the verdict is dismissed.
		if (rand == 0) {
			if (boton.name == "bien") 
			{
				audios[1].volume = 0.7f;
				playSound("Sound_correcto", audios[1]);
				reto3.transform.Find ("pantalla9").Find("1").Find ("correcto").gameObject.SetActive (true);
			} 
			else 
			{
				audios[1].volume = 0.7f;
				playSound("Sound_error", audios[1]);
				reto3.transform.Find ("pantalla9").Find("1").Find ("incorrecto").gameObject.SetActive (true);
			}
		} 
		else if (boton.name == "bien") 
		{
			audios[1].volume = 0.7f;
			playSound("Sound_correcto", audios[1]);
			reto3.transform.Find ("pantalla9").Find("2").Find ("correcto").gameObject.SetActive (true);
		} 
		else 
		{
			audios[1].volume = 0.7f;
			playSound("Sound_error", audios[1]);
			reto3.transform.Find ("pantalla9").Find("2").Find ("incorrecto").gameObject.SetActive (true);
		}
	}

	//Metodo para los botones 10
	private void Revisar2(Button boton){
		///PRIMERA
		if (rand == 0) 
		{
			// Works like Revisar for pantalla10, except that a right answer also hides the
			// question panel. A wrong one leaves the question behind the incorrecto panel.
			if (boton.name == "bien") 
			{
				audios[1].volume = 0.7f;
				playSound("Sound_correcto", audios[1]);
				reto3.transform.Find("pantalla10").Find("1").Find("correcto").gameObject.SetActive (true);
				reto3.transform.Find ("pantalla10").Find("1").Find ("pregunta").gameObject.SetActive (false);
			} 
			else 
			{
				audios[1].volume = 0.7f;
				playSound("Sound_error", audios[1]);
				reto3.transform.Find("pantalla10").Find("1").Find("incorrecto").gameObject.SetActive (true);
			}
		}
		///SEGUNDA
		else if (boton.name == "bien") 
		{
			audios[1].volume = 0.7f;
			playSound("Sound_correcto", audios[1]);
			reto3.transform.Find("pantalla10").Find("2").Find("correcto").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla10").Find("2").Find ("pregunta").gameObject.SetActive (false);
		} 
		else 
		{
			audios[1].volume = 0.7f;
			playSound("Sound_error", audios[1]);
			reto3.transform.Find("pantalla10").Find("2").Find("incorrecto").gameObject.SetActive (true);
		}
	}

	//METODO ACEPTAR BOTONES
	private void Aceptar(Button boton){
		
		//PANTALLA 9.1 ------------------------------------------------
		if (boton == btnAceptar0) {
			// On pantalla9, accepting either verdict moves on to pantalla10 in the same variant.
			// Only the correcto path adds 2 bananas.
			reto3.transform.Find ("pantalla9").Find("1").Find("correcto").gameObject.SetActive (false);
			platanos = platanos + 2;
			reto3.transform.Find ("pantalla9").Find("1").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla10").Find ("1").gameObject.SetActive (true);
		} else if (boton == btnAceptar1) {
			reto3.transform.Find ("pantalla9").Find("1").Find("incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").Find("1").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla10").Find ("1").gameObject.SetActive (true);
		}

		//PANTALLA 9.2 ------------------------------------------------
		else if (boton == btnAceptar2) {
			reto3.transform.Find ("pantalla9").Find("2").Find("correcto").gameObject.SetActive (false);
			platanos = platanos + 2;
			reto3.transform.Find ("pantalla9").Find("2").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla10").Find ("2").gameObject.SetActive (true);
		} else if (boton == btnAceptar3) {
			reto3.transform.Find ("pantalla9").Find("2").Find("incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").Find("2").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla9").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla10").Find ("2").gameObject.SetActive (true);
		}

		//PANTALLA 10.1 -----------------------------------------------
		else if (boton == btnAceptar4) {
			// On pantalla10, accepting either verdict opens the pop panel that holds the two case
			// buttons. Again, only the correct path scores.
			reto3.transform.Find ("pantalla10").Find ("1").Find ("correcto").gameObject.SetActive (false);
			platanos = platanos + 2;
			reto3.transform.Find ("pantalla10").Find ("1").Find ("pop").gameObject.SetActive (true);
		} else if (boton == btnAceptar5) {
			reto3.transform.Find ("pantalla10").Find ("1").Find ("incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").Find ("1").Find ("pop").gameObject.SetActive (true);
		}

		//PANTALLA 10.2 ------------------------------------------------
		else if (boton == btnAceptar6) {
			reto3.transform.Find ("pantalla10").Find ("2").Find ("correcto").gameObject.SetActive (false);
			platanos = platanos + 2;
			reto3.transform.Find ("pantalla10").Find ("2").Find ("pop").gameObject.SetActive (true);
		} else if (boton == btnAceptar7) {
			reto3.transform.Find ("pantalla10").Find ("2").Find ("incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla10").Find ("2").Find ("pop").gameObject.SetActive (true);
		} else if (boton == btnAceptar8) {
			reto3.transform.Find ("pantalla10").Find ("2").Find ("inicio").gameObject.SetActive (false);
		} 

		//PANTALLA 11.1 ---------------------------------------------------
		else if (boton == btnAceptar9) {
			// Closes the pop panel of pantalla11 variant 1; its continue button is revealed later
			// by pararGuitarra.
			reto3.transform.Find ("pantalla11").Find ("1").Find ("pop").gameObject.SetActive (false);
		}
		else if (boton == btnAceptar10) {
			// Leaves pantalla11 variant 1 for pantalla12 variant 1. The wind sound is scheduled at
			// 0.5 seconds and the bubble appears at 1 second; the pressed button tells
			// ActivarGlobo which variant to show.
			reto3.transform.Find ("pantalla11").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla12").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla12").Find("1").gameObject.SetActive (true);
			Invoke ("viento", 0.5f);
			StartCoroutine (ActivarGlobo (btnAceptar10, 1f));
		}

		//PANTALLA 11.2 ----------------------------------------------------
		else if (boton == btnAceptar11) {
			// Same as the branch above, but for variant 2; passing btnAceptar11 makes ActivarGlobo
			// pick the "2" bubble.
			reto3.transform.Find ("pantalla11").gameObject.SetActive (false);
			reto3.transform.Find ("pantalla12").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla12").Find("2").gameObject.SetActive (true);
			Invoke ("viento", 0.5f);
			StartCoroutine (ActivarGlobo (btnAceptar11, 1f));
		}

		//PANTALLA 12.1 ------------------------------------------------
		else if (boton == btnAceptar12) {
			// Saves the running total under the key it was loaded from before this challenge is
			// hidden and the Oda2_6Reto4 component is enabled. The variant 2 branch below does the
			// same.
			PlayerPrefs.SetInt ("oda2_oda6_platanos", platanos);
			reto3.SetActive (false);
			reto4.SetActive (true);
			GetComponent<Oda2_6Reto4>().enabled = true;

			// Background music restarts on index 0, the source that tocarGuitarra stops.
			audios [0].volume = 0.4f;
			playSound ("Tropical_Jazz_Paradise", audios[0]);

		}

		//PANTALLA 12.2 ------------------------------------------------
		else if (boton == btnAceptar13) {
			PlayerPrefs.SetInt ("oda2_oda6_platanos", platanos);
			reto3.SetActive (false);
			reto4.SetActive (true);
			GetComponent<Oda2_6Reto4>().enabled = true;

			audios [0].volume = 0.4f;
			playSound ("Tropical_Jazz_Paradise", audios[0]);
		}
	}

	private void Casos(Button boton){
		// caso1 opens pantalla11 variant 1, where the continue button comes from pararGuitarra
		// after the cicada is clicked. Any other name opens variant 2, which reveals its continue
		// button by itself via popUp after 7 seconds.
		if (boton.name == "caso1") {
			reto3.transform.Find ("pantalla11").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla11").Find ("1").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla10").gameObject.SetActive (false);

			audios[1].volume = 0.7f;
			playSound("Sound_OpenPopUp", audios[1]);
		} 
		else {
			reto3.transform.Find ("pantalla11").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla11").Find ("2").gameObject.SetActive (true);
			reto3.transform.Find ("pantalla10").gameObject.SetActive (false);

			Invoke ("popUp", 7);
		}
	}

	//Activar globo
	IEnumerator ActivarGlobo(Button boton, float delayTime){
		// Waits delayTime, then shows the bubble with the bubble sound. It shows variant 1 when
		// called for btnAceptar10 and variant 2 for any other button.
		yield return new WaitForSeconds (delayTime);
		if (boton == btnAceptar10) {
			reto3.transform.Find ("pantalla12").Find ("1").Find ("globo").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("bubble", audios[1]);
		} else {
			reto3.transform.Find ("pantalla12").Find ("2").Find ("globo").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("bubble", audios[1]);
		}
	}
		
	//ACTIVACION DE GLOBO
	private void globo(Button boton){
		//GLOBO 1
		if (boton == btnGlobo1) {
			// A bubble click has three outcomes, judged from its label text. If the label already
			// holds the full sentence, nothing happens. If it is empty, 3 seconds of typing start
			// and Terminar is scheduled 5 seconds out. If it is partly typed, the full sentence is
			// set at once and Terminar is scheduled 3 seconds out.
			if (reto3.transform.Find ("pantalla12").Find ("1").Find ("globo").GetChild(0).GetComponent<Text> ().text == "Ya aprendí la lección, trabajaré para no pasar hambre.") {
				return;
			}
			else if (reto3.transform.Find ("pantalla12").Find ("1").Find ("globo").GetChild(0).GetComponent<Text> ().text == string.Empty) {
				label = reto3.transform.Find ("pantalla12").Find ("1").Find ("globo").GetChild(0).GetComponent<Text> ();
				animateString (3f, "Ya aprendí la lección, trabajaré para no pasar hambre.");
				StartCoroutine (Terminar (btnGlobo1, 5));
			} 
			else {
				// Clearing animationStarted first keeps Update from overwriting the full sentence
				// with a shorter prefix on the next frame.
				animationStarted = false;
				reto3.transform.Find ("pantalla12").Find("1").Find ("globo").GetChild(0).GetComponent<Text> ().text ="Ya aprendí la lección, trabajaré para no pasar hambre.";
				StopCoroutine ("Terminar");
				StartCoroutine (Terminar (btnGlobo1, 3));
			}
		} 

		//GLOBO 2
		else {
			// Variant 2 follows the same three outcomes with its own sentence; the comparison
			// strings must match the animated text exactly for the first check to stop repeat
			// clicks.
			if (reto3.transform.Find ("pantalla12").Find ("2").Find ("globo").GetChild(0).GetComponent<Text> ().text == "Ya aprendí la lección, trabajé y esta vez, no paso hambre.") {
				return;
			}
			else if (reto3.transform.Find ("pantalla12").Find ("2").Find ("globo").GetChild(0).GetComponent<Text> ().text == string.Empty) {
				label = reto3.transform.Find ("pantalla12").Find ("2").Find ("globo").GetChild(0).GetComponent<Text> ();
				animateString (3f, "Ya aprendí la lección, trabajé y esta vez, no paso hambre.");
				StartCoroutine (Terminar (btnGlobo2, 5));
			} else {
				animationStarted = false;
				reto3.transform.Find ("pantalla12").Find("2").Find ("globo").GetChild(0).GetComponent<Text> ().text ="Ya aprendí la lección, trabajé y esta vez, no paso hambre.";
				StopCoroutine ("Terminar");
				StartCoroutine (Terminar (btnGlobo2, 3));
			}
		}
	}

	IEnumerator Terminar(Button boton, float delayTime){
		yield return new WaitForSeconds (delayTime);
		// Reveals the continue button of the bubble's variant with the win sound. Any button other
		// than btnGlobo1 selects variant 2, and final lets only the first call through.
		if (boton == btnGlobo1 && !final) {
			reto3.transform.Find ("pantalla12").Find ("1").Find ("continuar").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("winning", audios[1]);
			final = true;
		} else if (!final){
			reto3.transform.Find ("pantalla12").Find ("2").Find ("continuar").gameObject.SetActive (true);

			audios[1].volume = 0.7f;
			playSound("winning", audios[1]);
			final = true;
		}
	}

	//Activacion pop final
	private void popUp(){
		// Invoked by name from Casos 7 seconds after caso2 is chosen.
		reto3.transform.Find ("pantalla11").Find ("2").Find ("continuar").gameObject.SetActive (true);

		audios[1].volume = 0.7f;
		playSound("Sound_OpenPopUp", audios[1]);
	}

	/// <summary>
	/// Invoked by name 0.5 seconds after entering pantalla12; the wind plays on index 0, the music
	/// source.
	/// </summary>
	private void viento(){
		audios [1].volume = 0.7f;
		playSound ("viento", audios [0]);
	}

	private void tocarGuitarra(){
		// On the first click only, this plays the guitar sound and the "Guitarra" animator state
		// and stops the background music. After 11 seconds, pararGuitarra runs.
		if (guitarrra == false) {
			audios [1].volume = 0.7f;
			playSound ("classical_guitar_spanish", audios[1]);
			reto3.transform.Find ("pantalla11").Find ("1").Find ("cigarra").GetComponent<Animator> ().Play ("Guitarra");
			audios [0].Stop ();
			Invoke ("pararGuitarra", 11);
			guitarrra = true;
		}
	}

	private void pararGuitarra(){
		audios[1].volume = 0.7f;
		playSound("Sound_OpenPopUp", audios[1]);
		// Returns the cicada animator to "New State" and reveals the continue button of pantalla11
		// variant 1; background music stays stopped until pantalla12 is left.
		reto3.transform.Find ("pantalla11").Find ("1").Find ("cigarra").GetComponent<Animator> ().Play ("New State");
		reto3.transform.Find ("pantalla11").Find ("1").Find ("continuar").gameObject.SetActive (true);
	}

	//metodo para animacion en cadena
	public void animateString(float time,string t){
		// Arms the typewriter that Update reads: the whole of t is revealed over time seconds.
		// label must already point at the target Text before this call.
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}

	//metodo que invoca al audio de back
	void playSound(string soundName, AudioSource audioSource) {
		// Loading is asynchronous, so the sound starts a frame or more after this call, and the
		// caller does not wait for it.
		StartCoroutine (pSound (soundName, audioSource));
	}

	//metodo que reproduce el audio de back
	IEnumerator pSound(string soundName , AudioSource audioSource) {

		// Builds a local file URL. On the macOS editor the sounds come from StreamingAssets;
		// everywhere else they come from persistentDataPath, so the .ogg files must already be
		// present there.
		string pathToDownload = string.Empty;

		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		}
		else {
			pathToDownload = Application.persistentDataPath;
		}

		// Spaces become underscores, so "Sound OpenPopUp" and "Sound_OpenPopUp" both load
		// Sound_OpenPopUp.ogg.
		string newName = soundName.Replace (" ", "_");
		WWW audio = new WWW ("file://" + pathToDownload + "/" + newName +".ogg");
		// Yielding the WWW suspends this coroutine until the file has been read.
		yield return audio;

		// The clip is decoded as Ogg Vorbis and replaces whatever the source held. A later sound
		// on the same source therefore cuts off the earlier one once it loads.
		audioSource.clip = audio.GetAudioClip(true,true,AudioType.OGGVORBIS);
		audioSource.Play ();

	}

}
