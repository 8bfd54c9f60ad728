/*
 * Runs a Unity lesson scene made of an entry screen, a level menu, the whole first challenge and
 * the opening of the second. Start finds every UI object by name under the first child canvas and
 * wires the button listeners. Update types out bubble text and, while the first challenge is
 * visible, handles touch or mouse dragging; the other methods are button handlers or are fired
 * later through Invoke, and they chain the screens in a fixed order. The first challenge has three
 * screens: talking bubbles, a drag of two suit pieces onto their bases, then planets dragged onto
 * orbits in two rounds tracked by parteReto. These methods share counters of correct drops, a star
 * total that is saved to PlayerPrefs at the end, and a random route choice, and every sound is
 * read at runtime from an .ogg file on disk by a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Oda2_2_Reto1 : MonoBehaviour 
{

	//OBJETOS PARA CADA RETO
	public GameObject Clon;
	/// <summary>
	/// Which drag round is live: 1 for the suit pieces, 2 for the inner planets after cerrarPopP3,
	/// 3 for the outer planets after cerrarPopParte3. Update and ayuda both branch on it.
	/// </summary>
	int parteReto=1;
	GameObject canvas;
	GameObject index;
	GameObject portada;
	GameObject reto1Obj;
	GameObject reto2Obj;
	GameObject reto3Obj;
	GameObject reto4Obj;
	GameObject retoFinalObj;
	GameObject proyectoObj;

	GameObject pantalla1;
	/// <summary>
	/// elem is the object currently being dragged; Update sets it on press, then moves it, snaps it
	/// or returns it on release.
	/// </summary>
	GameObject pantalla2, elem;
	GameObject pantalla3;

	Button btnEntrar;
	Button indR1, indR2, indR3, indR4, indRF, indProyecto;

	//Pantalla 1
	Button btnGlobo1;
	Button btnGlobo2;
	//Pantalla 2 
	Button btnPopP2;
	//Pantalla 3
	Button btnGlobo4;
	Button btnGlobo5;
	Button btnAcepPopP3;
	Button btnAceptarRetro;
	Button btnAcepDef;
	Button btnAcepParte3;
	Button btnFinal;
	Button btnAyuda, btnAcepInicio,btnAcepAyu;
	//ANIMAR TEXTO EN GLOBO
	bool animationStarted = false;
	/// <summary>
	/// True from a press on a draggable object until the release in Update; pieces only follow the
	/// pointer while it is set.
	/// </summary>
	bool dragging = false;
	/// <summary>
	/// Remaining and total seconds of the bubble text animation; Update counts the first one down
	/// to zero.
	/// </summary>
	float timeAnimation, timeTotal;
	/// <summary>
	/// Text component that Update writes the animated string into; each bubble method points it at
	/// its own bubble before animating.
	/// </summary>
	Text label;
	/// <summary>
	/// Set by cerrarPopP3; until then presses on planets in round 2 are ignored.
	/// </summary>
	bool movPlan=false;
	/// <summary>
	/// Starts typing t into label over time seconds; label must already be set, because Update
	/// writes to it on the next frame.
	/// </summary>
	public void animateString(float time, string t)
	{
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}
	//
	Text estrellasP1;
	Text estrellasP2;
	Text estrellasP3;

	//nivel
	string text;
	/// <summary>
	/// Position the dragged object had when picked up, restored on a wrong drop.
	/// </summary>
	Vector3 posIni;
	//Random
	int rand;
	/// <summary>
	/// Switches the first bubble button of screen one: false runs globo1, true (set by abrirGlobo3)
	/// runs globo3 on the same bubble.
	/// </summary>
	bool g;

	/// <summary>
	/// Star total for the first challenge, loaded from PlayerPrefs when it opens and raised by 2
	/// for each reward.
	/// </summary>
	int estrellas;
	/// <summary>
	/// Correct drops in round 1; reaching 2 ends that screen.
	/// </summary>
	int bienUni = 0;
	/// <summary>
	/// Correct drops in rounds 2 and 3; round 2 needs 2, round 3 needs 4 or 5 depending on rand.
	/// </summary>
	int bienParte2 = 0, bienParte3 = 0;

	/// <summary>
	/// Help presses counted in the current round; reset to zero when round 2 is completed so round
	/// 3 gets its own uses.
	/// </summary>
	int ayudaCont=0;

	//Audios
	AudioSource[] audios;
	/// <summary>
	/// Make each completion sound in Update play once per round, even though the check runs on
	/// every drop.
	/// </summary>
	bool p1 = false, p2 = false, p3 = false;

	//Variables para el test de velocidad
	public string tiempoInicio;
	/// <summary>
	/// Filled when the final challenge opens, along with idMiembro, idOda and tiempoInicio.
	/// </summary>
	public string fecha;
	public string idOda, idMiembro;


	// Use this for initialization
	void Start () {

		// The canvas must be the first child of this object, and it renders through the main
		// camera. Every Find below throws a null reference if the named child is absent, so these
		// hierarchy names must match the scene.
		canvas = transform.GetChild(0).gameObject;
		canvas.GetComponent<Canvas>().worldCamera = Camera.main;
		index = canvas.transform.Find("index").gameObject;
		portada = canvas.transform.Find("portada").gameObject;
		reto1Obj = canvas.transform.Find("Reto1").gameObject;
		reto2Obj = canvas.transform.Find("Reto2").gameObject;
		reto3Obj = canvas.transform.Find("Reto3").gameObject;
		reto4Obj = canvas.transform.Find("Reto4").gameObject;
		retoFinalObj = canvas.transform.Find("RetoFinal").gameObject;
		proyectoObj = canvas.transform.Find("Proyecto").gameObject;

		pantalla1 = reto1Obj.transform.Find("pantalla1").gameObject;
		pantalla2 = reto1Obj.transform.Find("pantalla2").gameObject;
		pantalla3 = reto1Obj.transform.Find("pantalla3").gameObject;

		btnEntrar = index.transform.Find("btnEntrar").GetComponent<Button>();

		indR1 = portada.transform.Find("Reto1").GetComponent<Button>();
		indR2 = portada.transform.Find("Reto2").GetComponent<Button>();
		indR3 = portada.transform.Find("Reto3").GetComponent<Button>();
		indR4 = portada.transform.Find("Reto4").GetComponent<Button>();
		indRF = portada.transform.Find("RetoFinal").GetComponent<Button>();
		indProyecto = portada.transform.Find("Proyecto").GetComponent<Button>();

		btnGlobo1 =  pantalla1.transform.Find("globo").GetComponent<Button>();
		btnGlobo2 =  pantalla1.transform.Find("globo2").GetComponent<Button>();
		btnGlobo4 =  pantalla3.transform.Find("globo").GetComponent<Button>();
		btnGlobo5 =  pantalla3.transform.Find("globo2").GetComponent<Button>();

		estrellasP1 = pantalla1.transform.Find("estrellas").GetChild(0).GetComponent<Text>();
		estrellasP2 = pantalla2.transform.Find("estrellas").GetChild(0).GetComponent<Text>();
		estrellasP3 = pantalla3.transform.Find("estrellas").GetChild(0).GetComponent<Text>();

		btnPopP2 = pantalla2.transform.Find("popUp").Find("btnAceptar").GetComponent<Button>();

		btnAcepPopP3 = pantalla3.transform.Find("popUp").Find("btnAceptar").GetComponent<Button>();
		btnAceptarRetro = pantalla3.transform.Find("popRetros").Find("btnAceptar").GetComponent<Button>();
		btnAcepDef = pantalla3.transform.Find("popDef").Find("btnAceptar").GetComponent<Button>();
		btnAcepParte3 = pantalla3.transform.Find("popParte3").Find("btnAceptar").GetComponent<Button>();
		btnFinal = pantalla3.transform.Find("popFinal").Find("btnAceptar").GetComponent<Button>();

		btnAyuda = pantalla3.transform.Find("btnAyuda").GetComponent<Button>();
		//POP AYUDA
		btnAyuda.onClick.AddListener(()=>{
			ayuda();
		});
		btnAcepAyu = pantalla3.transform.Find("popFinAyuda").Find("btnAceptar").GetComponent<Button>();
		btnAcepAyu.onClick.AddListener(()=>{
			pantalla3.transform.Find("popFinAyuda").gameObject.SetActive(false);
		});
		//NIVELES
		indR1.onClick.AddListener(() =>{
			niveles(indR1);
		});

		indR2.onClick.AddListener(() =>{
			niveles(indR2);
		});

		indR3.onClick.AddListener(() =>{
			niveles(indR3);
		});

		indR4.onClick.AddListener(() =>{
			niveles(indR4);
		});

		indRF.onClick.AddListener(() =>{
			niveles(indRF);
		});

		indProyecto.onClick.AddListener(() =>{
			niveles(indProyecto);
		});


		btnGlobo1.onClick.AddListener (()=>{
			if(g==false){
				globo1();
			} else {
				globo3();
			}
		});

		btnGlobo2.onClick.AddListener (()=>{
			globo2 ();
		});

		btnEntrar.onClick.AddListener (()=>{
			entrarIndex ();
		});

		btnPopP2.onClick.AddListener (()=>{
			cerrarPopP2();
		});

		btnGlobo4.onClick.AddListener (()=>{
			globo4();
		});

		btnGlobo5.onClick.AddListener (()=>{
			globo5();
		});

		btnAcepPopP3.onClick.AddListener (()=>{
			cerrarPopP3 ();
		});

		btnAceptarRetro.onClick.AddListener (()=>{
			cerrarpopRetros ();
		});
		
		btnAcepDef.onClick.AddListener (()=>{
			cerrarPopDef ();
		});
		
		btnAcepParte3.onClick.AddListener (()=>{
			cerrarPopParte3 ();
		});

		btnFinal.onClick.AddListener (()=>{
			cerrarFinalizarReto ();
		});

		btnAcepInicio = portada.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
		btnAcepInicio.onClick.AddListener (()=>{
			cerrarPopInicio();
		});

		// Index 0 carries background music and index 1 short effects, so the object needs at least
		// two AudioSource components.
		audios = GetComponents<AudioSource>();
		audios [0].volume = 0.6f;
		audios [1].volume = 0.9f;
		// Gives the star key a starting value so that opening the first challenge can read it.
		if(PlayerPrefs.HasKey("od2_od2_estrellas") == false){
			PlayerPrefs.SetInt("od2_od2_estrellas",0);
		}

		//Sonido de fondo
		playSound("Sound_futurista",audios[0]);

		// Defaults for the member and ODA ids that are read when the final challenge opens; values
		// already stored are kept.
		if (PlayerPrefs.HasKey ("IdMiembro") == false) {
			PlayerPrefs.SetInt ("IdMiembro", 0);
		}
		if (PlayerPrefs.HasKey ("IdOda") == false) {
			PlayerPrefs.SetInt ("IdOda", 2);
		}
	}

	// ANIMAR TEXTO EN GLOBO
	void Update(){

		// Once started, the flag stays true, so after time runs out the full text is rewritten
		// each frame until a bubble method clears the flag.
		if (animationStarted) {
			timeAnimation -= Time.deltaTime;
			if (timeAnimation <= 0.0f) {
				timeAnimation = 0.0f;
			}
			// The shown length grows linearly with elapsed time: a 40-character string over 4
			// seconds with 3 seconds left shows (1 × 40) / 4 = 10 characters, and with 0 left it
			// shows all 40.
			label.text = text.Substring (0, (int)(((timeTotal - timeAnimation) * text.Length) / timeTotal));
		}

		//Lo primero comprobar si la pantalla del juego está activa
		if (reto1Obj.activeInHierarchy) {
			//Variables para detectar posicion táctil
			Vector3 touchedPos = new Vector3 (-100000, -100000, 0);
			
			//Test if there are any touches
			if (Input.touchCount > 0) {
				//Store the first touch detected.
				Touch myTouch = Input.GetTouch (0);
				
				//Transform touched pos from screen space into world space
				touchedPos = Camera.main.ScreenToWorldPoint (myTouch.position);
				
			}
			//otra forma de detectar el toque
			else if (Input.mousePresent) {
				// With no touch and no mouse the point stays far outside the scene, so the raycast
				// below finds nothing.
				touchedPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			}
			
			// A zero direction makes this a point test that reports the collider under touchedPos,
			// if there is one.
			RaycastHit2D hit = Physics2D.Raycast (touchedPos, Vector2.zero);
			//Reto 1 ==> PARTE 1
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown (0)) {
				//En algunas ocasiones se puede producir un error si el usuario toca en un mal momento
				//Se controla con una excepción
				try {
					// rand is 0 until popDef is closed, so rounds 1 and 2 always run in this
					// branch; the other branch only matters for round 3 on the Neptune route. When
					// the press hits no collider, hit.collider is null and the exception from
					// reading its name is swallowed by the catch, so a tap on empty space does
					// nothing.
					if (rand == 0) {
						if (parteReto == 1) {
							// Matching is by substring of the object name, so any object whose
							// name contains one of these words can be picked up.
							if (hit.collider.gameObject.name.Contains ("casco") || hit.collider.gameObject.name.Contains ("uni")) {
								posIni = hit.collider.transform.position;
								elem = hit.collider.gameObject;
								// On touch the piece is lifted half a unit above the finger so it
								// stays visible; z is taken from cascoBase so every dragged piece
								// shares that depth.
								elem.transform.position = new Vector3 (touchedPos.x, touchedPos.y + (Input.touchCount > 0 ? 0.5f : 0), pantalla2.transform.Find ("cascoBase").transform.position.z);
								dragging = true;
							}
						} 
						else if (parteReto == 2) {
							// Outer planets can also be picked up in this round, which is how the
							// drop code reaches its message that they are not needed.
							if (movPlan) {
								if (hit.collider.gameObject.name.Contains ("mercurio") || hit.collider.gameObject.name.Contains ("venus") 
								    || hit.collider.gameObject.name.Contains ("marte") || hit.collider.gameObject.name.Contains ("jupiter")
								    || hit.collider.gameObject.name.Contains ("saturno") || hit.collider.gameObject.name.Contains ("urano")
								    || hit.collider.gameObject.name.Contains ("neptuno")) {
									posIni = hit.collider.transform.position;
									elem = hit.collider.gameObject;
									elem.transform.position = new Vector3 (touchedPos.x, touchedPos.y + (Input.touchCount > 0 ? 0.5f : 0), pantalla2.transform.Find ("cascoBase").transform.position.z);
									dragging = true;
								}
							}
						} 
						else if (parteReto == 3) {
							// Round 3 only picks up the outer planets; Mercury and Venus can no
							// longer be moved.
							if (hit.collider.gameObject.name.Contains ("marte") || hit.collider.gameObject.name.Contains ("jupiter")
							    || hit.collider.gameObject.name.Contains ("saturno") || hit.collider.gameObject.name.Contains ("urano")
							    || hit.collider.gameObject.name.Contains ("neptuno")) {
								posIni = hit.collider.transform.position;
								elem = hit.collider.gameObject;
								elem.transform.position = new Vector3 (touchedPos.x, touchedPos.y + (Input.touchCount > 0 ? 0.5f : 0), pantalla2.transform.Find ("cascoBase").transform.position.z);
								dragging = true;
							}
						}
					} else {
						// On the Neptune route round 2 is never live, so only rounds 1 and 3 are
						// handled.
						if (parteReto == 1) {
							if (hit.collider.gameObject.name.Contains ("casco") || hit.collider.gameObject.name.Contains ("uni")) {
								posIni = hit.collider.transform.position;
								elem = hit.collider.gameObject;
								elem.transform.position = new Vector3 (touchedPos.x, touchedPos.y + (Input.touchCount > 0 ? 0.5f : 0), pantalla2.transform.Find ("cascoBase").transform.position.z);
								dragging = true;
							}
						} 
						else if (parteReto == 3) {
							if (hit.collider.gameObject.name.Contains ("marte") || hit.collider.gameObject.name.Contains ("jupiter")
							    || hit.collider.gameObject.name.Contains ("saturno") || hit.collider.gameObject.name.Contains ("urano")
							    || hit.collider.gameObject.name.Contains ("neptuno")) {
								posIni = hit.collider.transform.position;
								elem = hit.collider.gameObject;
								elem.transform.position = new Vector3 (touchedPos.x, touchedPos.y + (Input.touchCount > 0 ? 0.5f : 0), pantalla2.transform.Find ("cascoBase").transform.position.z);
								dragging = true;
							}
						}
					}
				} catch (Exception) {
				}
			}
			
			// Follows the pointer every frame while held, with the same half-unit lift for touch
			// as on press.
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetMouseButton (0)) {
				if (dragging) {
					elem.transform.position = new Vector3 (touchedPos.x, touchedPos.y + (Input.touchCount > 0 ? 0.5f : 0), pantalla2.transform.Find ("cascoBase").transform.position.z);
				}
			}
			
			// Release handling: a drop counts only when the piece lies within 80 local units of
			// its target and its name is exactly the one expected there.
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetMouseButtonUp (0)) {
				if (dragging) {
					#region RETO VARIADO
					// Covers rounds 1 and 2, and round 3 with the Uranus goal.
					if (rand == 0) {
						//RETO 1-1
						if (parteReto == 1) {
							// A correct piece snaps to its base and its collider is turned off, so
							// later raycasts pass through it and it cannot be dragged again.
							if (Vector3.Distance (elem.transform.localPosition, pantalla2.transform.Find ("cascoBase").transform.localPosition) < 80 && elem.name == "casco1") {
								elem.transform.localPosition = pantalla2.transform.Find ("cascoBase").transform.localPosition;
								elem.GetComponent<Collider2D> ().enabled = false;
								bienUni++;
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla2.transform.Find ("uniBase").transform.localPosition) < 80 
							           && elem.name == "uni1") {
								elem.transform.localPosition = pantalla2.transform.Find ("uniBase").transform.localPosition;
								elem.GetComponent<Collider2D> ().enabled = false;
								bienUni++;
								playSound ("GanarEstrella", audios [1]);
							} else {
								// Any miss sends the piece back to where it was picked up, with no
								// popup in this round.
								playSound ("Sound_error", audios [1]);
								elem.transform.position = posIni;
							}
						}
						//RETO 1-2
						else if (parteReto == 2) {
							// Each correct planet adds 2 stars and opens popRetros; the round only
							// advances when that popup is closed through cerrarpopRetros.
							if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbMercurio").transform.localPosition) < 80 
							    && elem.name == "mercurio") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbMercurio").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte2++;
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbVenus").transform.localPosition) < 80 
							           && elem.name == "venus") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbVenus").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte2++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else {
								// Outer planets get a message saying they are not needed for this
								// route; every other miss gets the generic retry text.
								playSound ("Sound_error", audios [1]);
								//Error
								if (elem.name == "marte" || elem.name == "jupiter" || elem.name == "saturno" 
								    || elem.name == "urano" || elem.name == "neptuno") {
									pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "Mario y Luis quieren llegar al Sol, no hace falta colocar este planeta.";
								} else {
									pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "Ésta no es la ubicación correcta, inténtalo de nuevo.";
								}
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Retornar a pos original
								elem.transform.position = posIni;
							}
						}
							//RETO 1-3
						else if (parteReto == 3) {
							// Same drop rules for Mars, Jupiter, Saturn and Uranus; Neptune is the
							// wrong piece on this route.
							if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbMarte").transform.localPosition) < 80 
							    && elem.name == "marte") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbMarte").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbJupiter").transform.localPosition) < 80 
							           && elem.name == "jupiter") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbJupiter").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbSaturno").transform.localPosition) < 80 
							           && elem.name == "saturno") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbSaturno").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbUrano").transform.localPosition) < 80 
							           && elem.name == "urano") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbUrano").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else {
								// A Neptune drop gets its own message because the goal here is
								// Uranus.
								playSound ("Sound_error", audios [1]);
								//Error
								if (elem.name == "neptuno") {
									pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "Quieren llegar a Urano, no a Neptuno, no hace falta colocar este planeta.";
								} else {
									pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "Ésta no es la ubicación correcta, inténtalo de nuevo.";
								
								}
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Retornar a pos original
								elem.transform.position = posIni;
							}
						}
						
						//Cuando los dos elementos esten colocados
						if (bienUni == 2 && p1 == false) {
							// Both suit pieces are placed: 2 more stars go to the screen-two
							// counter and the third screen opens 3 seconds later.
							playSound ("GanarEstrella", audios [1]);
							estrellas += 2;
							estrellasP2.text = estrellas.ToString ();
							Invoke ("avanzarP3", 3.0f);
							p1 = true;
						}
						//Cuando los dos elementos esten colocados
						if (bienParte2 == 2 && p2 == false) {
							// Only plays a sound; moving on is left to cerrarpopRetros.
							playSound ("GanarEstrella", audios [1]);
							p2 = true;
						}
						//Cuando los cuatro elementos esten colocados
						if (bienParte3 == 4 && p3 == false) {
							// Only plays a sound; the ending is started by cerrarpopRetros when
							// the popup is closed.
							playSound ("GanarEstrella", audios [1]);
							p3 = true;
						}
						// Cleared here and again after the block, so a later release without a new
						// pick does nothing.
						dragging = false;
						#endregion
					} else {
						#region RETO TETIS O NEPTUNO
						//RETO 1-3
						if (parteReto == 3) {
							// Neptune route: all five outer planets, Mars through Neptune, must
							// reach their orbits.
							if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbMarte").transform.localPosition) < 80 
							    && elem.name == "marte") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbMarte").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbJupiter").transform.localPosition) < 80 
							           && elem.name == "jupiter") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbJupiter").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbSaturno").transform.localPosition) < 80 
							           && elem.name == "saturno") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbSaturno").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbUrano").transform.localPosition) < 80 
							           && elem.name == "urano") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbUrano").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else if (Vector3.Distance (elem.transform.localPosition, pantalla3.transform.Find ("planetas").Find ("orbNeptuno").transform.localPosition) < 80 
							           && elem.name == "neptuno") {
								elem.transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbNeptuno").transform.localPosition;
								elem.GetComponent<BoxCollider2D> ().enabled = false;
								bienParte3++;
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Estrellar
								estrellas += 2;
								estrellasP3.text = estrellas.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else {
								// Every miss on this route gets the generic message, since none of
								// the outer planets is off the route here.
								playSound ("Sound_error", audios [1]);
								pantalla3.transform.Find ("popRetros").Find ("Text").GetComponent<Text> ().text = "Ésta no es la ubicación correcta, inténtalo de nuevo.";
								pantalla3.transform.Find ("popRetros").gameObject.SetActive (true);
								//Retornar a pos original
								elem.transform.position = posIni;
							}
							//Cuando los elementos esten colocados
							if (bienParte3 == 5) {
								// Five placements complete this route; as on the other route, the
								// ending is triggered by cerrarpopRetros.
								playSound ("GanarEstrella", audios [1]);
							}
						}
						dragging = false;
						#endregion
					}
				}
				// Clears the flag on any release, including one where no piece was held.
				dragging = false;
			}
		}
	}
	//
	//Entrar
	void cerrarPopInicio(){

		// Closes the intro popup on the level menu.
		portada.transform.Find("pop").gameObject.SetActive(false);
	}
	/// <summary>
	/// Leaves the entry screen for the level menu and shows the Menu object on the canvas.
	/// </summary>
	void entrarIndex(){
		index.SetActive (false);
		portada.SetActive(true);
		canvas.transform.Find("Menu").gameObject.SetActive(true);
		playSound("openPop",audios[1]);
	}
	//
	void niveles(Button bot){
		
		// Before any level opens, an inactive copy of this whole object is stored in Clon.
		Clon = Instantiate (this.gameObject) as GameObject;
		Clon.SetActive (false);
		portada.SetActive(false);
		// The pressed button's name picks the level, so these strings must match the button names
		// under portada.
		if(bot.name == "Reto1")
		{
			reto1Obj.SetActive(true);
			// Starts from the stored star total, which cerrarFinalizarReto writes back when the
			// challenge ends.
			estrellas = PlayerPrefs.GetInt("od2_od2_estrellas");
			estrellasP1.text = estrellas.ToString();
			playSound("Tropical_Jazz_Paradise",audios[0]);
			// The first bubble and the pointing hand appear 1.7 seconds after entry.
			Invoke("bajaAstro",1.7f);
			
		}else if(bot.name == "Reto2"){
			// Same explosion sequence that cerrarFinalizarReto starts when the first challenge is
			// completed.
			Invoke("explosion",1.3f);
			Invoke("popExplosion",2.3f);
			reto2Obj.SetActive(true);
			playSound("Tropical_Jazz_Paradise",audios[0]);
			
		}else if(bot.name == "Reto3"){
			reto3Obj.SetActive(true);
			playSound("Tropical_Jazz_Paradise",audios[0]);
			
		}else if(bot.name == "Reto4"){
			reto4Obj.SetActive(true);
				playSound("Sound_futurista",audios[0]);
			playSound("openPop",audios[1]);
		}else if(bot.name == "RetoFinal"){
			retoFinalObj.SetActive(true);

			// The ids are stored as ints in PlayerPrefs and kept here as strings.
			idMiembro=PlayerPrefs.GetInt("IdMiembro").ToString();
			idOda=PlayerPrefs.GetInt("IdOda").ToString();
			// Start time as hours and minutes and the date as day-month-year, both taken from the
			// local clock.
			tiempoInicio = System.DateTime.Now.ToString("HH:mm");
			fecha = System.DateTime.Now.ToString("dd-MM-yyyy");

			playSound("Fondoevaluacion",audios[0]);
			
		}else if(bot.name == "Proyecto"){
			proyectoObj.SetActive(true);
			playSound("Fondoevaluacion",audios[0]);
		}
	}

	//Reto 1 ==>Parte 1
	void bajaAstro()
	{
		// Reveals the first bubble and the hand that points at it.
		playSound("openPop",audios[1]);
		pantalla1.transform.Find("globo").gameObject.SetActive(true);
		pantalla1.transform.Find("mano").gameObject.SetActive(true);
	}
	
	 //Fragmentamos el reto en partes para no abrumar al niño con mucha información y poder orientarlo a cada paso a dar
	//globo 1
	void globo1()
	{

		// The hand is hidden on the first tap.
		pantalla1.transform.Find("mano").gameObject.SetActive(false);

		// Taps are ignored once the full sentence is shown; globo2, globo3, globo4 and globo5
		// follow this same pattern.
		if (pantalla1.transform.Find ("globo").transform.GetChild (0).GetComponent<Text> ().text != "El sistema solar, es el Sol y todo lo que gira en órbita alrededor de él.") {

			label = pantalla1.transform.Find ("globo").transform.GetChild (0).GetComponent<Text> ();

			// An empty label means the first tap: the sentence is typed over 4 seconds and the
			// second bubble opens 5 seconds later.
			if (label.text == string.Empty) {
				animateString (4.0f, "El sistema solar, es el Sol y todo lo que gira en órbita alrededor de él.");
				Invoke ("abrirGlobo2", 5.0f);
			} else {
				// A partly typed label means a tap during typing. CancelInvoke drops every pending
				// Invoke on this behaviour, including the one just scheduled, then the full
				// sentence is shown at once and the next step is rescheduled 2 seconds later.
				CancelInvoke ();
				animationStarted = false;
				label.text = "El sistema solar, es el Sol y todo lo que gira en órbita alrededor de él.";
				Invoke ("abrirGlobo2", 2.0f);
			}
		}
	}

	/// <summary>
	/// Shows the second bubble, whose tap runs globo2.
	/// </summary>
	void abrirGlobo2()
	{
		pantalla1.transform.Find("globo2").gameObject.SetActive(true);
		playSound("openPop",audios[1]);
	}
	/// <summary>
	/// Handles the second bubble; when done, abrirGlobo3 follows after 6 seconds, or after 2 if
	/// typing was skipped.
	/// </summary>
	void globo2()
	{

		if (pantalla1.transform.Find ("globo2").transform.GetChild (0).GetComponent<Text> ().text != "¿Podemos aventurar por el espacio?") {

			label = pantalla1.transform.Find ("globo2").transform.GetChild (0).GetComponent<Text> ();

			if (label.text == string.Empty) {
				animateString (4.0f, "¿Podemos aventurar por el espacio?");
				Invoke ("abrirGlobo3", 6.0f);
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "¿Podemos aventurar por el espacio?";
				Invoke ("abrirGlobo3", 2.0f);
			}
		}
	}
	/// <summary>
	/// Empties the first bubble so that globo3 sees an empty label and types its new sentence, and
	/// sets g so the next tap on that bubble runs globo3.
	/// </summary>
	void abrirGlobo3(){
		pantalla1.transform.Find("globo").transform.GetChild(0).GetComponent<Text>().text=string.Empty;
		g=true;
	}
	/// <summary>
	/// Third line of dialogue, typed into the first bubble; it leads to the drag screen through
	/// avanzarP2.
	/// </summary>
	void globo3()
	{

		if (pantalla1.transform.Find ("globo").transform.GetChild (0).GetComponent<Text> ().text != "Claro, pero necesitarás un traje especial.") {

			label = pantalla1.transform.Find ("globo").transform.GetChild (0).GetComponent<Text> ();

			if (label.text == string.Empty) {
				animateString (4.0f, "Claro, pero necesitarás un traje especial.");
				Invoke ("avanzarP2", 6.0f);
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "Claro, pero necesitarás un traje especial.";
				Invoke ("avanzarP2", 2.0f);
			}
		}
	}
	
	 //Reto 1==>Parte 2
	void avanzarP2()
	{
		// Moves to the suit screen and copies the current star total onto its counter; parteReto
		// is already 1 here.
		pantalla1.SetActive(false);
		estrellasP2.text = estrellas.ToString();
		pantalla2.SetActive(true);
		playSound("openPop",audios[1]);
	}
	/// <summary>
	/// Closes the instruction popup of the suit screen.
	/// </summary>
	void cerrarPopP2()
	{
		pantalla2.transform.Find("popUp").gameObject.SetActive(false);
	}
	//Reto 1==>Parte 3
	void avanzarP3()
	{
		// Opens the planet screen and shows the star total, which already includes the 2 stars
		// from finishing the suit round.
		playSound("openPop",audios[1]);
		pantalla2.SetActive(false);
		pantalla3.SetActive(true);
		estrellasP3.text = estrellas.ToString();
	}

	//globo4
	void globo4()
	{

		// First bubble of the planet screen; when done, abrirGlobo5 follows.
		if (pantalla3.transform.Find ("globo").transform.GetChild (0).GetComponent<Text> ().text != "Ahora para poder emprender este viaje, tendremos que trazar algunas rutas.") {

			label = pantalla3.transform.Find ("globo").transform.GetChild (0).GetComponent<Text> ();

			if (label.text == string.Empty) {
				animateString (4.0f, "Ahora para poder emprender este viaje, tendremos que trazar algunas rutas.");
				Invoke ("abrirGlobo5", 6.0f);
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "Ahora para poder emprender este viaje, tendremos que trazar algunas rutas.";
				Invoke ("abrirGlobo5", 2.0f);
			}
		}
	}
	
	/// <summary>
	/// Shows the second bubble of the planet screen, handled by globo5.
	/// </summary>
	void abrirGlobo5()
	{
		playSound("openPop",audios[1]);
		pantalla3.transform.Find("globo2").gameObject.SetActive(true);
	}

	/// <summary>
	/// Its sentence leads to verPopP3, which opens the round-2 instructions.
	/// </summary>
	void globo5()
	{

		if (pantalla3.transform.Find ("globo2").transform.GetChild (0).GetComponent<Text> ().text != "Estamos en la órbita de la Tierra, ¿cómo podemos llegar al Sol?") {

			label = pantalla3.transform.Find ("globo2").transform.GetChild (0).GetComponent<Text> ();

			if (label.text == string.Empty) {
				animateString (4.0f, "Estamos en la órbita de la Tierra, ¿cómo podemos llegar al Sol?");
				Invoke ("verPopP3", 6.0f);
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "Estamos en la órbita de la Tierra, ¿cómo podemos llegar al Sol?";
				Invoke ("verPopP3", 2.0f);
			}
		}
	}
	
	/// <summary>
	/// Shows the instructions and the help button together.
	/// </summary>
	void verPopP3()
	{
		playSound("openPop",audios[1]);
		pantalla3.transform.Find("popUp").gameObject.SetActive(true);
		btnAyuda.gameObject.SetActive(true);
	}
	/// <summary>
	/// Hides the instructions and both bubbles, then opens round 2.
	/// </summary>
	void cerrarPopP3()
	{
		pantalla3.transform.Find("popUp").gameObject.SetActive(false);
		pantalla3.transform.Find("globo2").gameObject.SetActive(false);
		pantalla3.transform.Find("globo").gameObject.SetActive(false);
		// Both assignments are needed, because Update only picks up planets when parteReto is 2
		// and movPlan is true.
		parteReto=2;
		movPlan=true;

	}

	//Boton Ayuda mover planetas
	void ayuda(){
		// Counted before any check, so every press uses up a help, except the early return in
		// round 3, which gives it back.
		ayudaCont++;
		//RETO PLANETAS INF
		if (parteReto == 2) {
			// Round 2 allows one help, which places Mercury or Venus at random, and only when both
			// still lie below local y -240, where unplaced planets sit. If either has already been
			// moved, this press has no effect.
			if (ayudaCont == 1) {
				//Mover mercurio
				if (pantalla3.transform.Find ("planetas").Find ("mercurio").transform.localPosition.y < -240) {
					if (pantalla3.transform.Find ("planetas").Find ("venus").transform.localPosition.y < -240) {
						// The int overload of Range excludes its upper bound, so r is 0 or 1.
						int r = UnityEngine.Random.Range (0, 2);
						if (r == 0) {
							pantalla3.transform.Find ("planetas").Find ("mercurio").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbMercurio").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("mercurio").GetComponent<BoxCollider2D> ().enabled = false;
						} else {
							pantalla3.transform.Find ("planetas").Find ("venus").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbVenus").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("venus").GetComponent<BoxCollider2D> ().enabled = false;
						}
						// A planet moved by help has its collider disabled and earns no stars. In
						// part 2 no popRetros is shown, so completion is only checked the next
						// time that popup is closed.
						bienParte2++;
					}
				}
			}
		}
		//RETO PLANETAS SUP
		else if (parteReto == 3) {
			// Round 3 allows two helps; the third press shows popFinAyuda instead.
			if (ayudaCont == 1 || ayudaCont == 2) {
				// When every planet of the route is already placed (4 on the Uranus route, 5 on
				// the Neptune one), the press is given back and nothing happens.
				if (bienParte3 >= (rand == 0 ? 4 : 5)) {
					ayudaCont--;
					return;
				}
				// Uranus route: r in 0..3 picks Mars, Jupiter, Saturn or Uranus. A helped planet
				// snaps to its orbit, loses its collider and counts toward the round, but adds no
				// stars.
				if (rand == 0) {
					
					int r = UnityEngine.Random.Range (0, 4);
					if (r == 0) {
						//Mover marte
						if (pantalla3.transform.Find ("planetas").Find ("marte").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("marte").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbMarte").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("marte").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							// If the chosen planet has already been placed, the counter is rolled
							// back and help picks again. Help returns early when every needed
							// planet is already placed, so this recursion ends.
							ayudaCont--;
							ayuda ();
						}
						
					} else if (r == 1) {
						//Mover jupiter
						if (pantalla3.transform.Find ("planetas").Find ("jupiter").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("jupiter").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbJupiter").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("jupiter").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					} else if (r == 2) {
						//Mover saturno
						if (pantalla3.transform.Find ("planetas").Find ("saturno").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("saturno").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbSaturno").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("saturno").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					} else if (r == 3) {
						//Mover urano
						if (pantalla3.transform.Find ("planetas").Find ("urano").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("urano").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbUrano").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("urano").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					}
				} else {
					// Neptune route: r in 0..4 adds Neptune to the choices.
					int r = UnityEngine.Random.Range (0, 5);
					if (r == 0) {
						//Mover marte
						if (pantalla3.transform.Find ("planetas").Find ("marte").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("marte").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbMarte").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("marte").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					} else if (r == 1) {
						//Mover jupiter
						if (pantalla3.transform.Find ("planetas").Find ("jupiter").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("jupiter").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbJupiter").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("jupiter").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					} else if (r == 2) {
						//Mover saturno
						if (pantalla3.transform.Find ("planetas").Find ("saturno").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("saturno").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbSaturno").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("saturno").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					} else if (r == 3) {
						//Mover urano
						if (pantalla3.transform.Find ("planetas").Find ("urano").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("urano").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbUrano").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("urano").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					} else if (r == 4) {
						//Mover neptuno
						if (pantalla3.transform.Find ("planetas").Find ("neptuno").transform.localPosition.y < -240) {
							pantalla3.transform.Find ("planetas").Find ("neptuno").transform.localPosition = pantalla3.transform.Find ("planetas").Find ("orbNeptuno").transform.localPosition;
							pantalla3.transform.Find ("planetas").Find ("neptuno").GetComponent<BoxCollider2D> ().enabled = false;
							bienParte3++;
						} else {
							ayudaCont--;
							ayuda ();
						}
						
					}
				}
				// If help placed the last planet, the ending starts here just as it would on
				// closing popRetros; the IsInvoking check keeps it from being scheduled twice.
				if (bienParte3 == (rand == 0 ? 4 : 5) && !IsInvoking ("finalizarReto")) {
					cerrarpopRetros ();
				}
			} else {
				// Help is used up for this round.
				pantalla3.transform.Find ("popFinAyuda").gameObject.SetActive (true);
				playSound ("openPop", audios [1]);
				
			}
		}
	}
	/// <summary>
	/// Runs when popRetros is closed and from ayuda; this is where each planet round is judged
	/// complete.
	/// </summary>
	void cerrarpopRetros()
	{
		pantalla3.transform.Find("popRetros").gameObject.SetActive(false);
		// Round 2 is done: the ship plays animSol, help uses are reset, and popDef opens 1.4
		// seconds later.
		if (bienParte2 == 2 && parteReto == 2) {
			pantalla3.transform.Find ("nave").GetComponent<Animator> ().Play ("animSol");
			ayudaCont = 0;
			Invoke ("abrirPopDef", 1.4f);
			
		}
		else if(bienParte3 == 4 && parteReto == 3 && rand == 0)
		{
			// Uranus route done: the ship's animation plays and the end popup follows after 2
			// seconds.
			pantalla3.transform.Find("nave").GetComponent<Animator>().Play("animUra");
			Invoke("finalizarReto",2.0f);
		}
		else if(bienParte3 == 5 && parteReto == 3 && rand == 1)
		{
			// Neptune route done, with its own ship animation.
			pantalla3.transform.Find("nave").GetComponent<Animator>().Play("animNep");
			Invoke("finalizarReto",2.0f);
		}
	}
	/// <summary>
	/// Opens popDef, whose button runs cerrarPopDef.
	/// </summary>
	void abrirPopDef(){
		playSound("openPop",audios[1]);
		pantalla3.transform.Find("popDef").gameObject.SetActive(true);
	}
	/// <summary>
	/// Chooses the round-3 route and writes the matching instruction into popParte3.
	/// </summary>
	void cerrarPopDef()
	{
		pantalla3.transform.Find("popDef").gameObject.SetActive(false);
		// rand becomes 0 (Uranus) or 1 (Neptune) and stays fixed for the rest of the challenge;
		// Update, ayuda and cerrarpopRetros all read it.
		rand = UnityEngine.Random.Range(0,2);
		if(rand == 0){
			pantalla3.transform.Find("popParte3").Find("Text").GetComponent<Text>().text = "Arrastra a la órbita que corresponda los planetas que faltan para ir del Sol a Urano.";
		}else{
			pantalla3.transform.Find("popParte3").Find("Text").GetComponent<Text>().text = "Arrastra a la órbita que corresponda los planetas que faltan para ir del Sol a Neptuno.";
		}

		pantalla3.transform.Find("popParte3").gameObject.SetActive(true);
	}
	/// <summary>
	/// Starts round 3 once its instructions are closed.
	/// </summary>
	void cerrarPopParte3()
	{
		pantalla3.transform.Find("popParte3").gameObject.SetActive(false);
		// Round-3 pick and drop rules in Update apply only after this assignment.
		parteReto = 3;
		pantalla3.transform.Find("btnAyuda").gameObject.SetActive(true);
	}

	/// <summary>
	/// Plays the completion sound and opens the final popup of the first challenge.
	/// </summary>
	void finalizarReto()
	{
		playSound("TerminarReto",audios[1]);
		pantalla3.transform.Find("popFinal").gameObject.SetActive(true);

	}
	/// <summary>
	/// Leaves the first challenge for the second and starts its explosion sequence.
	/// </summary>
	void cerrarFinalizarReto()
	{
		pantalla3.transform.Find("popFinal").gameObject.SetActive(false);
		reto1Obj.SetActive(false);
		Invoke("explosion",1.3f);
		Invoke("popExplosion",2.3f);
		reto2Obj.SetActive(true);
		// Saves the running star total, which began from the stored value, so it carries over to
		// later sessions.
		PlayerPrefs.SetInt("od2_od2_estrellas",estrellas);
	}

	//////RETO 2 (EXPLOSIÓN)
	void explosion()
	{
		// Shows the explosion on the second challenge's first screen, with a crash sound.
		reto2Obj.transform.Find("pantalla1").Find("explosion").gameObject.SetActive(true);
		playSound("Crash",audios[1]);
	}
	/// <summary>
	/// With the 1.3 and 2.3 second delays both callers use, the popup opens one second after the
	/// explosion.
	/// </summary>
	void popExplosion()
	{
		reto2Obj.transform.Find("pantalla1").Find("pop").gameObject.SetActive(true);
	}





	//FUNCIONES DE SONIDO
	private ArrayList ShuffleList(ArrayList inputList)
	{
		// Builds a new list in random order by repeatedly moving a random element out of
		// inputList, which is left empty.
		ArrayList sList = new ArrayList();
		int randomIndex = 0;
		// Each pass removes one element, so the loop runs once per element; an empty input returns
		// an empty list.
		while (inputList.Count > 0)
		{
			randomIndex = UnityEngine.Random.Range(0, inputList.Count); //Choose a random object in the list
			sList.Add(inputList[randomIndex]); //add it to the new, random list
			inputList.RemoveAt(randomIndex); //remove to avoid duplicates
		}
		
		return sList; //return the new random list
	}

	/// <summary>
	/// Returns at once; the clip is loaded and started in a coroutine, so the sound begins a little
	/// after the call.
	/// </summary>
	void playSound(string soundName, AudioSource audioSource)
	{
		StartCoroutine(pSound(soundName, audioSource));
		
	}
	
	/// <summary>
	/// Loads soundName as an .ogg file and plays it on audioSource in place of any clip playing
	/// there, which is why background and effect sounds use separate sources.
	/// </summary>
	IEnumerator pSound(string soundName, AudioSource audioSource)
	{
		string pathToDownload = string.Empty;
		// In the macOS editor sounds come from StreamingAssets; on every other platform they are
		// read from the persistent data folder, so the files must exist there.
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			pathToDownload = Application.streamingAssetsPath;
		}
		else
		{
			pathToDownload = Application.persistentDataPath;
		}
		// Spaces become underscores, so a name "open Pop" would load open_Pop.ogg.
		string newName = soundName.Replace(" ","_");
		print("path: " + pathToDownload);
		WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
		// Yields until the file has been read.
		yield return audio;

		// The clip is decoded as Ogg Vorbis as a 3D clip and loaded whole rather than streamed.
		audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);

		audioSource.Play();
	}
}
