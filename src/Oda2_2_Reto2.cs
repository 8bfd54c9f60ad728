/*
 * Runs one challenge screen of a Unity activity as a fixed chain of five panels: an intro popup, a
 * speech balloon, a card-matching game, two more balloons, and a drag-and-drop concept map. Button
 * listeners wired in Start move the player from panel to panel. Update handles the map dragging
 * and the letter-by-letter balloon text, and it reads the star total from PlayerPrefs when the
 * challenge first becomes active. The variant number drawn when the matching popup closes picks
 * the v1 or v2 content for both the cards and the map. Stars earned in both games are written back
 * to PlayerPrefs when the final popup closes, and the next challenge is then shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class Oda2_2_Reto2 : MonoBehaviour {

	/// <summary>
	/// The canvas must be the first child of this GameObject, and Reto2 and Reto3 must be children
	/// of it, because Start looks them up by those exact names and positions.
	/// </summary>
	private GameObject canvas,reto2Obj,reto3Obj;
	private GameObject pantalla1, pantalla2, pantalla3, pantalla4, pantalla5, elem;
	/// <summary>
	/// op1 to op8 are the target slots on the map panel; Update measures the dragged pieces against
	/// them by distance.
	/// </summary>
	private GameObject op1, op2, op3, op4, op5, op6, op7, op8;
	private Button btnAcepP1, btnGlobo1, btnAcepP3, tarj1, tarj2, tarj3, tarj4, tarj5, tarj6, resp1, resp2, resp3, resp4, resp5, resp6, btnSi, btnNo, btnAcepAvanza, btnGlobo2, btnAcepP5, btnFinal,btnGlobo3;

	string text = string.Empty;
	/// <summary>
	/// tarj and resp mean a card and an answer are currently face up; each blocks a second pick of
	/// its kind until validation clears it. opcion and opcion2 mark the two shared map slots as
	/// filled, b makes the star load run only once, and Iniciar makes the advance popup show only
	/// on the first pick.
	/// </summary>
	bool animationStarted,tarj = false, resp = false, dragging = false, opcion=false,opcion2=false,b,Iniciar = false;
	/// <summary>
	/// timeTotal holds the full length of the current text animation, and timeAnimation counts down
	/// from it to zero; Update uses both to work out how many characters to reveal.
	/// </summary>
	float timeAnimation, timeTotal;
	Text label,estrellasObj4,estrellasObj5;
	/// <summary>
	/// rand is 0 or 1 and chooses between the v1 and v2 children everywhere. pares counts matched
	/// pairs, and six advance the game. mapa counts pieces placed correctly, and seven finish the
	/// map.
	/// </summary>
	int rand = 0, intentos = 0, pares = 0, mapa = 0, estrellas;
	Vector3 posIni;
	/// <summary>
	/// These hold the starting positions of the six cards and the six answers so that they can be
	/// shuffled and given back to the buttons.
	/// </summary>
	ArrayList posicionesT = new ArrayList ();
	ArrayList posicionesR = new ArrayList ();

	/// <summary>
	/// Index 0 receives the tracks started on panel changes, and index 1 receives per-action sounds
	/// such as openPop, GanarEstrella and Sound_error. At least two AudioSource components are
	/// needed.
	/// </summary>
	AudioSource[] audios;

	void Start () {
		// Every Find below expects a fixed hierarchy of names. A missing child makes Find return
		// null, so the chained .gameObject or GetComponent call throws and the rest of Start does
		// not run.
		canvas = transform.GetChild(0).gameObject;
		// Actividad 2
		reto2Obj = canvas.transform.Find("Reto2").gameObject;
		reto3Obj = canvas.transform.Find("Reto3").gameObject;
		pantalla1 = reto2Obj.transform.Find("pantalla1").gameObject;
		pantalla2 = reto2Obj.transform.Find("pantalla2").gameObject;
		pantalla3 = reto2Obj.transform.Find("pantalla3").gameObject;
		pantalla4 = reto2Obj.transform.Find("pantalla4").gameObject;
		pantalla5 = reto2Obj.transform.Find("pantalla5").gameObject;
		estrellasObj4 = pantalla4.transform.Find("estrellas").Find("Text").GetComponent<Text>();
		btnAcepP1 = pantalla1.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
		// Each lambda only forwards the click. The card and answer lambdas pass their own Button
		// so that one handler can serve all six of each.
		btnAcepP1.onClick.AddListener(() => {cerrarPopP1();});
		btnGlobo1 = pantalla2.transform.Find("globo").GetComponent<Button>();
		btnGlobo1.onClick.AddListener(() => {globo1();});
		btnAcepP3 = pantalla3.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
		btnAcepP3.onClick.AddListener(() => {cerrarPopP3();});
		// A card and an answer form a pair only when they share a number, such as tarj3 with
		// resp3; validacionSi checks matches by these names, not by where the buttons sit on
		// screen.
		tarj1 = pantalla3.transform.Find("juego").Find("tarj1").GetComponent<Button>();
		tarj1.onClick.AddListener(() => {btnTarjeta(tarj1);});
		tarj2 = pantalla3.transform.Find("juego").Find("tarj2").GetComponent<Button>();
		tarj2.onClick.AddListener(() => {btnTarjeta(tarj2);});
		tarj3 = pantalla3.transform.Find("juego").Find("tarj3").GetComponent<Button>();
		tarj3.onClick.AddListener(() => {btnTarjeta(tarj3);});
		tarj4 = pantalla3.transform.Find("juego").Find("tarj4").GetComponent<Button>();
		tarj4.onClick.AddListener(() => {btnTarjeta(tarj4);});
		tarj5 = pantalla3.transform.Find("juego").Find("tarj5").GetComponent<Button>();
		tarj5.onClick.AddListener(() => {btnTarjeta(tarj5);});
		tarj6 = pantalla3.transform.Find("juego").Find("tarj6").GetComponent<Button>();
		tarj6.onClick.AddListener(() => {btnTarjeta(tarj6);});
		resp1 = pantalla3.transform.Find("juego").Find("resp1").GetComponent<Button>();
		resp1.onClick.AddListener(() => {btnResp(resp1);});
		resp2 = pantalla3.transform.Find("juego").Find("resp2").GetComponent<Button>();
		resp2.onClick.AddListener(() => {btnResp(resp2);});
		resp3 = pantalla3.transform.Find("juego").Find("resp3").GetComponent<Button>();
		resp3.onClick.AddListener(() => {btnResp(resp3);});
		resp4 = pantalla3.transform.Find("juego").Find("resp4").GetComponent<Button>();
		resp4.onClick.AddListener(() => {btnResp(resp4);});
		resp5 = pantalla3.transform.Find("juego").Find("resp5").GetComponent<Button>();
		resp5.onClick.AddListener(() => {btnResp(resp5);});
		resp6 = pantalla3.transform.Find("juego").Find("resp6").GetComponent<Button>();
		resp6.onClick.AddListener(() => {btnResp(resp6);});
		btnSi = pantalla3.transform.Find("pregunta").Find("btnSi").GetComponent<Button>();
		btnSi.onClick.AddListener(() => {validacionSi();});
		btnNo = pantalla3.transform.Find("pregunta").Find("btnNo").GetComponent<Button>();
		btnNo.onClick.AddListener(() => {validacionNo();});
		btnAcepAvanza = pantalla3.transform.Find("popAvanza").Find("btnAceptar").GetComponent<Button>();
		btnAcepAvanza.onClick.AddListener(() => {cerrarPopAvanza();});
		btnGlobo2 = pantalla4.transform.Find("globo").GetComponent<Button>();
		btnGlobo2.onClick.AddListener(() => {globo2();});
		btnGlobo3 = pantalla4.transform.Find("globo2").GetComponent<Button>();
		btnGlobo3.onClick.AddListener(() => {globo3();});
		btnAcepP5 = pantalla5.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
		btnAcepP5.onClick.AddListener(() => {cerrarPopP5();});
		btnFinal = pantalla5.transform.Find("popFinal").Find("btnAceptar").GetComponent<Button>();
		btnFinal.onClick.AddListener(() => {cerrarPopFinal();});
		op1 = pantalla5.transform.Find("op1").gameObject;
		op2 = pantalla5.transform.Find("op2").gameObject;
		op3 = pantalla5.transform.Find("op3").gameObject;
		op4 = pantalla5.transform.Find("op4").gameObject;
		op5 = pantalla5.transform.Find("op5").gameObject;
		op6 = pantalla5.transform.Find("op6").gameObject;
		op7 = pantalla5.transform.Find("op7").gameObject;
		op8 = pantalla5.transform.Find("op8").gameObject;
		/*Aleatorio Posiciones Reto 2*/
		posicionesT.Add (tarj1.transform.position);
		// Cards and answers are shuffled in two separate lists, so cards only trade places with
		// cards and answers only with answers, and the pairing by number stays the same.
		posicionesT.Add (tarj2.transform.position);
		posicionesT.Add (tarj3.transform.position);
		posicionesT.Add (tarj4.transform.position);
		posicionesT.Add (tarj5.transform.position);
		posicionesT.Add (tarj6.transform.position);
		posicionesR.Add (resp1.transform.position);
		posicionesR.Add (resp2.transform.position);
		posicionesR.Add (resp3.transform.position);
		posicionesR.Add (resp4.transform.position);
		posicionesR.Add (resp5.transform.position);
		posicionesR.Add (resp6.transform.position);
		// ShuffleList empties the list it is given, so the field is reassigned to the shuffled
		// copy it returns.
		posicionesT = ShuffleList (posicionesT);
		posicionesR = ShuffleList (posicionesR);
		// The casts are needed because ArrayList stores Vector3 values as object. Each button gets
		// the position at its index in the shuffled list.
		tarj1.transform.position = (Vector3)posicionesT [0];
		tarj2.transform.position = (Vector3)posicionesT [1];
		tarj3.transform.position = (Vector3)posicionesT [2];
		tarj4.transform.position = (Vector3)posicionesT [3];
		tarj5.transform.position = (Vector3)posicionesT [4];
		tarj6.transform.position = (Vector3)posicionesT [5];
		resp1.transform.position = (Vector3)posicionesR [0];
		resp2.transform.position = (Vector3)posicionesR [1];
		resp3.transform.position = (Vector3)posicionesR [2];
		resp4.transform.position = (Vector3)posicionesR [3];
		resp5.transform.position = (Vector3)posicionesR [4];
		resp6.transform.position = (Vector3)posicionesR [5];

		audios = GetComponents<AudioSource> ();
	}

	/// <summary>
	/// Runs each frame. It loads the stars once, handles map dragging while the challenge is
	/// active, and then advances the balloon text animation when one is running.
	/// </summary>
	void Update () {

		// b stops this from running again, so the stored star count is read only once, on the
		// first frame the challenge is active. After that, estrellas is kept in memory until
		// cerrarPopFinal saves it.
		if (reto2Obj.activeInHierarchy && !b) {
			b = true;
			estrellas = PlayerPrefs.GetInt("od2_od2_estrellas");
			pantalla1.transform.Find("estrellas").Find("Text").GetComponent<Text>().text = estrellas.ToString ();
		}

		if (reto2Obj.activeInHierarchy) { //Retos 2
			// The default point is far outside the view, so the raycast below hits nothing on
			// frames with no touch and no mouse.
			Vector3 fingerPos = new Vector3(-100000,-100000,0);
			if (Input.touchCount > 0)
			{
				// A touch takes priority over the mouse. Only the first touch is followed.
				fingerPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			}
			else if (Input.mousePresent)
			{
				fingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
			// A zero direction makes the ray a point test: it reports the 2D collider under the
			// finger or pointer, if there is one.
			RaycastHit2D hit = Physics2D.Raycast (fingerPos, Vector2.zero);

			if (((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) || (Input.GetMouseButtonDown (0)))) {
				// When nothing is under the pointer, hit.collider is null and reading its
				// gameObject throws. The empty catch absorbs that, so a press on empty space
				// simply starts no drag.
				try {
					if (hit.collider.gameObject.name.Contains ("opcion")) {
						// posIni keeps the starting world position of the piece, so a wrong drop
						// can send it back there.
						posIni = hit.collider.transform.position;
						elem = hit.collider.gameObject;
						dragging = true;
					}
				}catch (System.Exception) {}
			}

			if(((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || (Input.GetMouseButton(0)))){
				if (dragging) {
					// The piece takes the z value of the map so it stays in the same depth plane.
					// On touch it is lifted 0.5 units above the finger so that it can still be
					// seen.
					elem.transform.position = new Vector3 (fingerPos.x, fingerPos.y+(Input.touchCount > 0? 0.5f:0), pantalla5.transform.Find ("mapa").transform.position.z);
				}
			}

			if (((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) || (Input.GetMouseButtonUp (0)))) {
				if (dragging) {
					// A drop counts as correct only if the piece is less than 80 local units from
					// its own slot. For example, opcion2 released 60 units from op2 snaps into
					// place and adds one to mapa, but released 90 units away it goes back to
					// posIni.
					if (Vector3.Distance (elem.transform.localPosition, op1.transform.localPosition) < 80 && elem.name == "opcion1") {
						elem.transform.localPosition = op1.transform.localPosition;
						mapa += 1;
						playSound ("GanarEstrella", audios [1]);
					} else if (Vector3.Distance (elem.transform.localPosition, op2.transform.localPosition) < 80 && elem.name == "opcion2") {
						elem.transform.localPosition = op2.transform.localPosition;
						mapa += 1;
						playSound ("GanarEstrella", audios [1]);
					} else if (Vector3.Distance (elem.transform.localPosition, op4.transform.localPosition) < 80 && elem.name == "opcion4") {
						elem.transform.localPosition = op4.transform.localPosition;
						mapa += 1;
						playSound ("GanarEstrella", audios [1]);
					} else if (Vector3.Distance (elem.transform.localPosition, op5.transform.localPosition) < 80 && elem.name == "opcion5") {
						elem.transform.localPosition = op5.transform.localPosition;
						mapa += 1;
						playSound ("GanarEstrella", audios [1]);
					} else if (Vector3.Distance (elem.transform.localPosition, op6.transform.localPosition) < 80 && (elem.name == "opcion6" || elem.name == "opcion7") && !opcion) {
						elem.transform.localPosition = op6.transform.localPosition;
						opcion = true;
						mapa += 1;
						playSound ("GanarEstrella", audios [1]);
					} else if (Vector3.Distance (elem.transform.localPosition, op7.transform.localPosition) < 80 && (elem.name == "opcion7" || elem.name == "opcion6") && !opcion2) {
						elem.transform.localPosition = op7.transform.localPosition;
						opcion2 = true;
						mapa += 1;
						playSound ("GanarEstrella", audios [1]);
					} else if (Vector3.Distance (elem.transform.localPosition, op8.transform.localPosition) < 80 && elem.name == "opcion8") {
						elem.transform.localPosition = op8.transform.localPosition;
						mapa += 1;
						playSound ("GanarEstrella", audios [1]);
					} else {
						playSound ("Sound_error", audios [1]);
						elem.transform.position = posIni;
					}
					// Seven correct drops finish the map: op3 has no branch, so opcion3 can never
					// snap and is not counted. A piece that snapped loses its collider, so it
					// cannot be picked up and counted again.
					if (elem.transform.position != posIni) {
						elem.GetComponent<Collider2D> ().enabled = false;
					}
					if (mapa == 7) {
						pantalla5.transform.Find ("popFinal").gameObject.SetActive (true);
						// The map is worth 14 stars. They are only added in memory here and saved
						// later in cerrarPopFinal.
						estrellas += 14;
						playSound ("TerminarReto",audios[1]);
					}
					dragging = false;
				}
				// dragging is cleared on every release, even one that did not start a drag, so the
				// next press starts from a clean state.
				dragging = false;
			}
		}
		// All the code below drives the balloon text animation started by animateString. It does
		// nothing while animationStarted is false.
		if(!animationStarted){
			return;
		}
		timeAnimation -= Time.deltaTime;

		// The countdown is held at zero so the elapsed time never passes timeTotal, and the
		// substring below never asks for more characters than the text has.
		if(timeAnimation <= 0.0f){
			timeAnimation = 0;
		}

		// The number of characters shown grows in step with elapsed time. With an 80-character
		// text over 5 seconds, 2.5 seconds in gives (5 - 2.5) * 80 / 5 = 40 characters; at zero
		// remaining time the whole text is shown.
		label.text = text.Substring(0, (int)(((timeTotal - timeAnimation) * text.Length) / timeTotal));
	}

	/// <summary>
	/// Closes the intro popup, switches to the balloon panel, and shows the current star count
	/// there.
	/// </summary>
	private void cerrarPopP1(){
		pantalla1.transform.Find("pop").gameObject.SetActive(false);
		pantalla1.SetActive(false);
		playSound("Sound_futurista",audios[0]);
		pantalla2.SetActive(true);
		pantalla2.transform.Find("estrellas").Find("Text").GetComponent<Text>().text = estrellas.ToString ();
		playSound ("openPop", audios [1]);
	}
	/// <summary>
	/// The first click types out the balloon text over 5 seconds and moves on after 7. A click
	/// while it is still typing cancels the pending Invoke, shows the full text at once, and moves
	/// on after 2. Once the full text is showing, further clicks return early, so nothing is
	/// scheduled twice.
	/// </summary>
	private void globo1(){
		if (pantalla2.transform.Find("globo").Find("Text").GetComponent<Text>().text == "Para saber en qué planeta están ubicados necesitan resolver el siguiente memorama.") {
			return;
		}
		label = pantalla2.transform.Find("globo").Find("Text").GetComponent<Text>();
		if(label.text == string.Empty){
			animateString(5, "Para saber en qué planeta están ubicados necesitan resolver el siguiente memorama.");
			Invoke ("avanzarP3", 7);
		} else {
			// CancelInvoke with no arguments cancels every pending Invoke on this component,
			// including the avanzarP3 that the first click scheduled.
			CancelInvoke ();
			animationStarted = false;
			label.text = "Para saber en qué planeta están ubicados necesitan resolver el siguiente memorama.";
			Invoke ("avanzarP3", 2);
		}
	}
	/// <summary>
	/// Shows the matching-game panel. The star count written here is for pantalla4's display, which
	/// is shown later.
	/// </summary>
	private void avanzarP3(){
		pantalla2.SetActive (false);
		playSound("Tropical_Jazz_Paradise",audios[0]);
		pantalla3.SetActive (true);
		pantalla4.transform.Find("estrellas").Find("Text").GetComponent<Text>().text = estrellas.ToString ();
		playSound ("openPop", audios [1]);
	}
	private void cerrarPopP3(){
		pantalla3.transform.Find ("pop").gameObject.SetActive (false);
		// An int Random.Range excludes its upper bound, so rand is 0 or 1. If this popup is never
		// closed, rand stays 0 and the v1 content is used.
		rand = Random.Range (0, 2);
	}
	/// <summary>
	/// Turns up one card and copies the face of the chosen variant into img1 of the confirm box.
	/// While a card is already up, a click on another card is ignored. Once both a card and an
	/// answer are up, the yes/no question is shown.
	/// </summary>
	private void btnTarjeta(Button bot){
		if (!tarj) {
			tarj = true;
			if (rand == 0) {
				bot.transform.Find("v1").gameObject.SetActive (true);
				pantalla3.transform.Find("pregunta").Find("img1").GetComponent<Image>().sprite = bot.gameObject.transform.Find("v1").GetComponent<Image>().sprite;
				pantalla3.transform.Find("pregunta").Find("img1").Find("Text").GetComponent<Text>().text = bot.gameObject.transform.Find("v1").GetComponentInChildren<Text>().text;
			} else {
				bot.transform.Find("v2").gameObject.SetActive (true);
				pantalla3.transform.Find("pregunta").Find("img1").GetComponent<Image>().sprite = bot.gameObject.transform.Find("v2").GetComponent<Image>().sprite;
				pantalla3.transform.Find("pregunta").Find("img1").Find("Text").GetComponent<Text>().text = bot.gameObject.transform.Find("v2").GetComponentInChildren<Text>().text;
			}
			if (tarj && resp) {
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (true);
			}
		}
		// The advance popup is shown on the first card or answer click only; Iniciar keeps it from
		// coming back.
		if (!Iniciar) {
			pantalla3.transform.Find ("popAvanza").gameObject.SetActive (true);
			Iniciar = true;
		}
	}
	/// <summary>
	/// Works like btnTarjeta for the answer side. It also shows the answer's Image child and copies
	/// only the text of the variant into img2.
	/// </summary>
	private void btnResp(Button bot){
		if (!resp) {
			resp = true;
			bot.transform.Find("Image").gameObject.SetActive (true);
			if (rand == 0) {
				bot.transform.Find("v1").gameObject.SetActive (true);
				pantalla3.transform.Find("pregunta").Find("img2").Find("Text").GetComponent<Text>().text = bot.gameObject.transform.Find("v1").GetComponent<Text>().text;
			} else {
				bot.transform.Find("v2").gameObject.SetActive (true);
				pantalla3.transform.Find("pregunta").Find("img2").Find("Text").GetComponent<Text>().text = bot.gameObject.transform.Find("v2").GetComponent<Text>().text;
			}
			if (tarj && resp) {
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (true);
			}
		}		
		if (!Iniciar) {
			pantalla3.transform.Find ("popAvanza").gameObject.SetActive (true);
			Iniciar = true;
		}
	}
	/// <summary>
	/// Handles a yes in the confirm box. It looks for the first number N where card N and answer N
	/// both have the current variant face showing and are still enabled; that counts as a correct
	/// match.
	/// </summary>
	private void validacionSi(){
		if (rand == 0) {
			if (tarj1.transform.Find ("v1").gameObject.activeInHierarchy && resp1.transform.Find ("v1").gameObject.activeInHierarchy && tarj1.gameObject.GetComponent<Button> ().enabled) {
				// A matched pair is greyed out and its Buttons disabled. That keeps it out of
				// later checks and out of the reset loop, so it stays face up.
				tarj1.transform.Find ("v1").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp1.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj1.gameObject.GetComponent<Button> ().enabled = false;
				resp1.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj2.transform.Find ("v1").gameObject.activeInHierarchy && resp2.transform.Find ("v1").gameObject.activeInHierarchy && tarj2.gameObject.GetComponent<Button> ().enabled) {
				tarj2.transform.Find ("v1").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp2.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj2.gameObject.GetComponent<Button> ().enabled = false;
				resp2.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj3.transform.Find ("v1").gameObject.activeInHierarchy && resp3.transform.Find ("v1").gameObject.activeInHierarchy && tarj3.gameObject.GetComponent<Button> ().enabled) {
				tarj3.transform.Find ("v1").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp3.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj3.gameObject.GetComponent<Button> ().enabled = false;
				resp3.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj4.transform.Find ("v1").gameObject.activeInHierarchy && resp4.transform.Find ("v1").gameObject.activeInHierarchy && tarj4.gameObject.GetComponent<Button> ().enabled) {
				tarj4.transform.Find ("v1").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp4.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj4.gameObject.GetComponent<Button> ().enabled = false;
				resp4.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj5.transform.Find ("v1").gameObject.activeInHierarchy && resp5.transform.Find ("v1").gameObject.activeInHierarchy && tarj5.gameObject.GetComponent<Button> ().enabled) {
				tarj5.transform.Find ("v1").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp5.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj5.gameObject.GetComponent<Button> ().enabled = false;
				resp5.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj6.transform.Find ("v1").gameObject.activeInHierarchy && resp6.transform.Find ("v1").gameObject.activeInHierarchy && tarj6.gameObject.GetComponent<Button> ().enabled) {
				tarj6.transform.Find ("v1").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp6.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj6.gameObject.GetComponent<Button> ().enabled = false;
				resp6.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else {
				playSound ("Sound_error", audios [1]);
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				resp = false;
				tarj = false;
				// This loop expects at least 12 children in juego, each with a Button, v1 and v2,
				// and with an Image child as well on the answer side. Any name without "tarj" is
				// treated as an answer.
				for (int i = 0; i < 12; i++) {
					if (pantalla3.transform.Find ("juego").GetChild (i).GetComponent<Button> ().enabled) {
						if (pantalla3.transform.Find ("juego").GetChild (i).name.Contains ("tarj")) {
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v1").gameObject.SetActive (false);
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v2").gameObject.SetActive (false);
						} else {
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v1").gameObject.SetActive (false);
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v2").gameObject.SetActive (false);
							pantalla3.transform.Find ("juego").GetChild (i).Find ("Image").gameObject.SetActive (false);
						}
					}
				}
			}
			// Six pairs complete the game. The panel moves on, 12 stars are added and shown on the
			// next panel.
			if (pares == 6) {
				Avanzar ();
				estrellas += 12;
				estrellasObj4.text = estrellas.ToString ();
				playSound ("openPop", audios [1]);
			}
		} else {
			if (tarj1.transform.Find ("v2").gameObject.activeInHierarchy && resp1.transform.Find ("v2").gameObject.activeInHierarchy && tarj1.gameObject.GetComponent<Button> ().enabled) {
				tarj1.transform.Find ("v2").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp1.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj1.gameObject.GetComponent<Button> ().enabled = false;
				resp1.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				playSound ("GanarEstrella", audios [1]);
				resp = false;
				tarj = false;
			} else if (tarj2.transform.Find ("v2").gameObject.activeInHierarchy && resp2.transform.Find ("v2").gameObject.activeInHierarchy && tarj2.gameObject.GetComponent<Button> ().enabled) {
				tarj2.transform.Find ("v2").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp2.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj2.gameObject.GetComponent<Button> ().enabled = false;
				resp2.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj3.transform.Find ("v2").gameObject.activeInHierarchy && resp3.transform.Find ("v2").gameObject.activeInHierarchy && tarj3.gameObject.GetComponent<Button> ().enabled) {
				tarj3.transform.Find ("v2").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp3.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj3.gameObject.GetComponent<Button> ().enabled = false;
				resp3.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj4.transform.Find ("v2").gameObject.activeInHierarchy && resp4.transform.Find ("v2").gameObject.activeInHierarchy && tarj4.gameObject.GetComponent<Button> ().enabled) {
				tarj4.transform.Find ("v2").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp4.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj4.gameObject.GetComponent<Button> ().enabled = false;
				resp4.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj5.transform.Find ("v2").gameObject.activeInHierarchy && resp5.transform.Find ("v2").gameObject.activeInHierarchy && tarj5.gameObject.GetComponent<Button> ().enabled) {
				tarj5.transform.Find ("v2").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp5.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj5.gameObject.GetComponent<Button> ().enabled = false;
				resp5.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else if (tarj6.transform.Find ("v2").gameObject.activeInHierarchy && resp6.transform.Find ("v2").gameObject.activeInHierarchy && tarj6.gameObject.GetComponent<Button> ().enabled) {
				tarj6.transform.Find ("v2").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				resp6.transform.Find ("Image").GetComponent<Image> ().color = new Color32 (118, 118, 118, 255);
				tarj6.gameObject.GetComponent<Button> ().enabled = false;
				resp6.gameObject.GetComponent<Button> ().enabled = false;
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				pares += 1;
				resp = false;
				tarj = false;
				playSound ("GanarEstrella", audios [1]);
			} else {
				playSound ("Sound_error", audios [1]);
				pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
				resp = false;
				tarj = false;
				for (int i = 0; i < 12; i++) {
					if (pantalla3.transform.Find ("juego").GetChild (i).GetComponent<Button> ().enabled) {
						if (pantalla3.transform.Find ("juego").GetChild (i).name.Contains ("tarj")) {
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v1").gameObject.SetActive (false);
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v2").gameObject.SetActive (false);
						} else {
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v1").gameObject.SetActive (false);
							pantalla3.transform.Find ("juego").GetChild (i).Find ("v2").gameObject.SetActive (false);
							pantalla3.transform.Find ("juego").GetChild (i).Find ("Image").gameObject.SetActive (false);
						}
					}
				}
			}
			if (pares == 6) {
				Avanzar ();
				estrellas += 12;
				estrellasObj4.text = estrellas.ToString ();
				playSound ("openPop", audios [1]);
			}
		}
	}
	/// <summary>
	/// Handles a no: closes the question, clears both picks, and turns face down every unmatched
	/// card and answer, the same way a wrong yes does but with no error sound.
	/// </summary>
	private void validacionNo(){
		pantalla3.transform.Find ("pregunta").gameObject.SetActive (false);
		resp = false;
		tarj = false;
		for (int i = 0; i < 12; i++) {
			if (pantalla3.transform.Find ("juego").GetChild (i).GetComponent<Button> ().enabled) {
				if (pantalla3.transform.Find ("juego").GetChild (i).name.Contains ("tarj")) {
					pantalla3.transform.Find ("juego").GetChild (i).Find ("v1").gameObject.SetActive (false);
					pantalla3.transform.Find ("juego").GetChild (i).Find ("v2").gameObject.SetActive (false);
				} else {
					pantalla3.transform.Find ("juego").GetChild (i).Find ("v1").gameObject.SetActive (false);
					pantalla3.transform.Find ("juego").GetChild (i).Find ("v2").gameObject.SetActive (false);
					pantalla3.transform.Find ("juego").GetChild (i).Find ("Image").gameObject.SetActive (false);
				}
			}
		}
	}
	private void cerrarPopAvanza(){
		pantalla3.transform.Find ("popAvanza").gameObject.SetActive (false);
	}
	/// <summary>
	/// Also closes the advance popup in case it is still open, then moves from the matching panel
	/// to the panel with the next two balloons.
	/// </summary>
	private void Avanzar(){
		pantalla3.transform.Find ("popAvanza").gameObject.SetActive (false);
		pantalla3.SetActive (false);
		playSound ("Sound_futurista",audios[0]);
		pantalla4.SetActive (true);
		pantalla4.transform.Find ("estrellas").Find ("Text").GetComponent<Text> ().text = estrellas.ToString ();
	}
	/// <summary>
	/// Uses the same three-step click logic as globo1, with a 7-second animation. The map panel
	/// opens 9 seconds after the first click, or 3 seconds after a click that skips the animation.
	/// </summary>
	private void globo2(){
		if (pantalla4.transform.Find("globo").Find("Text").GetComponent<Text>().text == "Yo les ayudaré a reparar su nave, pero a cambio necesito su ayuda para estructurar el siguiente mapa conceptual.") {
			return;
		}
		label = pantalla4.transform.Find("globo").Find("Text").GetComponent<Text>();
		if(label.text == string.Empty){
			animateString(7, "Yo les ayudaré a reparar su nave, pero a cambio necesito su ayuda para estructurar el siguiente mapa conceptual.");
			Invoke ("avanzarP5", 9);
		} else {
			CancelInvoke ();
			animationStarted = false;
			label.text = "Yo les ayudaré a reparar su nave, pero a cambio necesito su ayuda para estructurar el siguiente mapa conceptual.";
			Invoke ("avanzarP5", 3);
		}
	}
	/// <summary>
	/// Runs first on pantalla4. When its text has finished or been skipped, activarGlobo2 shows the
	/// other balloon, and only that one leads on to the map.
	/// </summary>
	private void globo3(){
		if (pantalla4.transform.Find("globo2").Find("Text").GetComponent<Text>().text == "¡Genial! Has encontrado todos los pares, el planeta donde están ubicados es Marte.") {
			return;
		}
		label = pantalla4.transform.Find("globo2").Find("Text").GetComponent<Text>();
		if(label.text == string.Empty){
			animateString(5, "¡Genial! Has encontrado todos los pares, el planeta donde están ubicados es Marte.");
			Invoke ("activarGlobo2", 5);
		} else {
			CancelInvoke ();
			animationStarted = false;
			label.text = "¡Genial! Has encontrado todos los pares, el planeta donde están ubicados es Marte.";
			Invoke ("activarGlobo2", 2);
		}
	}
	private void activarGlobo2(){
		pantalla4.transform.Find ("globo").gameObject.SetActive (true);
		playSound ("openPop", audios [1]);
	}
	/// <summary>
	/// Turns on the v1 or v2 artwork for the map frame and all eight pieces, using the same rand as
	/// the matching game, so both games show the same variant.
	/// </summary>
	private void avanzarP5(){
		pantalla4.SetActive (false);
		playSound("Tropical_Jazz_Paradise",audios[0]);
		if (rand == 0) {
			pantalla5.transform.Find ("interfaz").Find ("v1").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion1").Find ("v1").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion2").Find ("v1").gameObject.SetActive (true);
			// opcion3 is shown like the others, but Update has no slot check for it.
			pantalla5.transform.Find ("opcion3").Find ("v1").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion4").Find ("v1").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion5").Find ("v1").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion6").Find ("v1").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion7").Find ("v1").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion8").Find ("v1").gameObject.SetActive (true);
		} else {
			pantalla5.transform.Find ("interfaz").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion1").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion2").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion3").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion4").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion5").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion6").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion7").Find ("v2").gameObject.SetActive (true);
			pantalla5.transform.Find ("opcion8").Find ("v2").gameObject.SetActive (true);
		}
		pantalla5.SetActive (true);
		playSound ("openPop", audios [1]);
	}
	private void cerrarPopP5(){
		pantalla5.transform.Find ("pop").gameObject.SetActive (false);
	}
	/// <summary>
	/// Saves the in-memory star total, including the 12 and 14 earned in this challenge, to the
	/// same key Update read it from, then hands over to Reto3.
	/// </summary>
	private void cerrarPopFinal(){
		pantalla5.transform.Find ("popFinal").gameObject.SetActive (false);
		reto2Obj.SetActive (false);
		reto3Obj.SetActive (true);
		PlayerPrefs.SetInt ("od2_od2_estrellas", estrellas);		
		playSound ("openPop", audios [1]);
	}
	/// <summary>
	/// Builds a random order by taking a uniformly chosen remaining item at each step, so every
	/// order is equally likely. For three items, the first pick is one of 3, then one of 2, then
	/// the last. The input list is left empty.
	/// </summary>
	private ArrayList ShuffleList(ArrayList inputList){
		ArrayList randomList = new ArrayList();
		int randomIndex = 0;
		while (inputList.Count > 0) {
			randomIndex = Random.Range (0, inputList.Count); 
			randomList.Add (inputList [randomIndex]); 
			inputList.RemoveAt (randomIndex); 
		}
		return randomList;
	}

	/// <summary>
	/// Loading has to wait for the file, so it runs as a coroutine. Several sounds sent to the same
	/// AudioSource replace each other's clip.
	/// </summary>
	private void playSound(string soundName, AudioSource audioSource){
		StartCoroutine (pSound (soundName, audioSource));
	}
	/// <summary>
	/// Loads name.ogg, with spaces in the name turned into underscores, from StreamingAssets when
	/// running in the macOS editor and from the persistent data folder on every other platform. It
	/// waits for the load, then sets and plays the clip.
	/// </summary>
	IEnumerator pSound(string soundName, AudioSource audioSource){
		string pathToDownload = string.Empty;
		if(Application.platform == RuntimePlatform.OSXEditor){
			pathToDownload = Application.streamingAssetsPath;
		}else{
			pathToDownload = Application.persistentDataPath;
		}
		string newName = soundName.Replace(" ", "_");
		print("path: " + pathToDownload);
		WWW audio = new WWW("file://" + pathToDownload + "/"+ newName + ".ogg");
		yield return audio;
		// The clip is decoded as Ogg Vorbis. It is created as a 3D clip (first argument true), and
		// the second argument false means it is loaded fully rather than streamed.
		audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
		audioSource.Play();
	}
	/// <summary>
	/// Starts the text animation that Update runs. The label field must already point to the target
	/// Text before this is called, because Update writes into it. time is the number of seconds
	/// taken to reveal the whole text.
	/// </summary>
	public void animateString(float time, string t){

		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}
}
