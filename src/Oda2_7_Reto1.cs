/*
 * Runs a Unity learning activity made of a cover screen, a menu of challenges and the first
 * challenge, in which a two-character speech-bubble dialogue leads into a timed game where food
 * items fall and the player taps the ones that belong to the nutrient group on screen. Start finds
 * every screen, button and label by child position or name and registers the click listeners.
 * Update watches for the first challenge becoming active, handles mouse and touch taps, runs the
 * 90-second countdown and types out bubble text. The dialogue moves forward through the tap
 * counters contG1 and contG2 and through delayed calls to globo1 to globo4 and then abrirPant2.
 * Each round runs cerrarPopNutrimentos, then generarComida on a repeating timer, then finish, then
 * seguir or reintentar, for three parts; avanzarReto then saves the stars to PlayerPrefs and opens
 * the second challenge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System;

public class Oda2_7_Reto1 : MonoBehaviour {

	/// <summary>
	/// Screen roots, taken in Start from this object's children by position: index is child 0,
	/// portada 1, reto1Obj to reto4Obj 2 to 5, retoFinalObj 6 and proyectoObj 7. Reordering the
	/// hierarchy changes which screen each field holds.
	/// </summary>
	private GameObject index;
	private GameObject portada;
	private GameObject reto1Obj;
	private GameObject reto2Obj;
	private GameObject reto3Obj;
	private GameObject reto4Obj;
	private GameObject retoFinalObj;
	private GameObject proyectoObj;
	/// <summary>
	/// pantalla1 (dialogue) and pantalla2 (game) are the first two children of reto1Obj's canvas.
	/// globoNiña is pantalla1's "pop2" bubble and globoNiño is its "pop1" bubble.
	/// </summary>
	private GameObject pantalla1;
	private GameObject globoNiña;
	private GameObject globoNiño;
	private GameObject pantalla2;

	/// <summary>
	/// Menu sits on the cover canvas and Menu1 on the first challenge's canvas. Both open and close
	/// through the single flag m.
	/// </summary>
	private GameObject Menu;
	private GameObject Menu1;

	/// <summary>
	/// Countdown object on pantalla2; its first child's Text shows the remaining seconds.
	/// </summary>
	private GameObject crono;

	//index
	private Button btnEntrar;

	//portada
	private Button btnReto1;
	private Button btnReto2;
	private Button btnReto3;
	private Button btnReto4;
	private Button btnRetoF;
	private Button btnProyecto;

	//pantalla 2
	private Button btnInicial;
	private Button btnNutrimentos;
	private Button btnSeguir;
	private Button btnAceptarRetro;
	private Button btnVolver;
	private Button btnAvanzar;

	private Button btnMenu;
	private Button btnFicha;
	private Button btnGlosario;
	private Button btnCreditos;
	private Button zona;

	private Button btnMenu1;
	private Button btnFicha1;
	private Button btnGlosario1;
	private Button btnCreditos1;
	private Button zona1;

	private Button btnInicio;
	private Button btnSalir;

	/// <summary>
	/// Index in version2 of the item dropped last. At -1 the next generarComida takes index 0; it
	/// is reset to -1 after each correct tap because the order is reshuffled.
	/// </summary>
	private int ind = -1;
	/// <summary>
	/// While true, taps are ignored and the countdown stops. It is cleared only when
	/// cerrarPopNutrimentos starts a round, and finish sets it again.
	/// </summary>
	private bool paused = true;

	private Button btnG1;
	private Button btnG2;

	/// <summary>
	/// Inactive copy of this whole object, made by abrirRetos before the cover is hidden, so the
	/// copy's hierarchy still shows the cover. abrirExtras1 activates it in place of this object.
	/// </summary>
	public GameObject Clon;

	/// <summary>
	/// Star labels on pantalla1 and pantalla2. The count in estrellas is read from the
	/// "od2_od7_estrellas" key and written back only in avanzarReto.
	/// </summary>
	private Text estrellasObj;
	private Text estrellasObj2;
	private int estrellas;

	/// <summary>
	/// Downward force on each dropped item: it starts at 100 and grows by 0.10 on every second
	/// correct tap, so ten correct taps give five steps and 100.5. finish resets both force and the
	/// 90-second time.
	/// </summary>
	private float force = 100;
	private float time = 90;

	/// <summary>
	/// Either 0 or 1, drawn when the boy's second line starts. 0 gives the titles Carbohidratos,
	/// Vitaminas and Lípidos; 1 gives Proteínas, Minerales and Grasas. It also picks which name
	/// lists Update accepts.
	/// </summary>
	private int rand;
	/// <summary>
	/// Correct taps in the current part; reaching 10 ends the part at once.
	/// </summary>
	private int aciertos;

	/// <summary>
	/// Current part, from 1 to 3. seguir increments it, and 4 means all three parts are done.
	/// </summary>
	private int parteReto = 1;

	/// <summary>
	/// Target string and Text component for the typewriter effect that Update drives.
	/// </summary>
	private string text;
	private Text label;

	//Listas
	private ArrayList version1;
	private ArrayList version2;

	//Varibles para generar comida
	private GameObject temp;
	private GameObject elem;
	private bool animationStarted = false;

	/// <summary>
	/// dragging is set by a correct tap and cleared on release. b makes the challenge-entry step in
	/// Update run once. bajando lets Update recycle the falling item. m records whether the last
	/// menu animation played was the opening one.
	/// </summary>
	private bool dragging;
	private bool b;
	private bool bajando;
	private bool m;

	/// <summary>
	/// Remaining and total seconds of the current typewriter animation.
	/// </summary>
	private float timeAnimation;
	private float timeTotal;
	/// <summary>
	/// Tap counts on the girl's and the boy's bubbles; they gate which line each bubble shows next.
	/// </summary>
	private int contG1;
	private int contG2;
	/// <summary>
	/// Index 0 plays background music and index 1 plays effects, so the object needs at least two
	/// AudioSource components.
	/// </summary>
	private AudioSource[] audios;

	/// <summary>
	/// Session details, filled when the final challenge opens: member and activity ids from
	/// PlayerPrefs, start time as "HH:mm" and date as "dd-MM-yyyy".
	/// </summary>
	public string tiempoInicio;
	public string fecha;
	public string idOda;
	public string idMiembro;

	void Start () {
		// Defaults are written only when a key is missing, so stored values survive restarts.
		if (!PlayerPrefs.HasKey("IdMiembro")) {
			PlayerPrefs.SetInt("IdMiembro", 0);
		}
		if (!PlayerPrefs.HasKey("IdOda")) {
			PlayerPrefs.SetInt("IdOda", 7);
		}
	
		// Each screen's first child is a Canvas, which is pointed at the main camera so it renders
		// in camera space.
		index = transform.GetChild(0).gameObject;
		index.transform.GetChild(0).GetComponent<Canvas> ().worldCamera = Camera.main;
		portada = transform.GetChild (1).gameObject;
		portada.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		reto1Obj = transform.GetChild (2).gameObject;
		reto1Obj.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		reto2Obj = transform.GetChild (3).gameObject;
		reto2Obj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
		reto3Obj = transform.GetChild (4).gameObject;
		reto3Obj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
		reto4Obj = transform.GetChild (5).gameObject;
		reto4Obj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
		retoFinalObj = transform.GetChild (6).gameObject;
		retoFinalObj.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		proyectoObj = transform.GetChild(7).gameObject;
		proyectoObj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
		pantalla1 = reto1Obj.transform.GetChild (0).GetChild (0).gameObject;
		pantalla2 = reto1Obj.transform.GetChild (0).GetChild (1).gameObject;

		// In each "estrellas" group the label is child 1; Update and abrirPant2 reach the same
		// label again through the name "Text".
		estrellasObj = pantalla1.transform.Find ("estrellas").GetChild (1).GetComponent<Text> ();
		estrellasObj2 = pantalla2.transform.Find ("estrellas").GetChild (1).GetComponent<Text> ();

		btnEntrar = index.transform.GetChild (0).Find ("btnEntrar").GetComponent<Button> ();

		btnReto1 = portada.transform.GetChild (0).Find ("Reto1").GetComponent<Button> ();
		btnReto2 = portada.transform.GetChild (0).Find ("Reto2").GetComponent<Button> ();
		btnReto3 = portada.transform.GetChild (0).Find ("Reto3").GetComponent<Button> ();
		btnReto4 = portada.transform.GetChild (0).Find ("Reto4").GetComponent<Button> ();
		btnRetoF = portada.transform.GetChild (0).Find ("RetoFinal").GetComponent<Button> ();
		btnProyecto = portada.transform.GetChild(0).Find("Proyecto").GetComponent<Button> ();

		// The close button of popInicial and of popNutrimentos is their child 2. popTerminar's
		// three buttons are found by name because finish shows different subsets of them.
		btnInicial = pantalla2.transform.Find ("popInicial").gameObject.transform.GetChild (2).GetComponent<Button> ();
		btnNutrimentos = pantalla2.transform.Find ("popNutrimentos").gameObject.transform.GetChild (2).GetComponent<Button> ();
		btnSeguir = pantalla2.transform.Find ("popTerminar").transform.Find ("btnSeguir").GetComponent<Button> ();
		btnAceptarRetro = pantalla2.transform.Find ("popTerminar").transform.Find ("btnAceptar").GetComponent<Button> ();
		btnVolver = pantalla2.transform.Find ("popTerminar").transform.Find ("btnVolver").GetComponent<Button> ();
		btnAvanzar = pantalla2.transform.Find ("popFinal").Find ("btnAceptar").GetComponent<Button> ();

		globoNiña = pantalla1.transform.Find ("pop2").gameObject;
		globoNiño = pantalla1.transform.Find ("pop1").gameObject;

		Menu = portada.transform.GetChild (0).Find ("Menu").gameObject;
		btnMenu = Menu.transform.Find ("menu").GetComponent<Button>();
		btnFicha = Menu.transform.Find ("Desplegable").Find ("1").GetComponent<Button>();
		btnGlosario = Menu.transform.Find ("Desplegable").Find ("2").GetComponent<Button>();
		btnCreditos = Menu.transform.Find ("Desplegable").Find ("3").GetComponent<Button>();
		btnSalir = Menu.transform.Find ("Desplegable").Find ("4").GetComponent<Button> ();
		zona = Menu.transform.Find ("pop").Find ("area").GetComponent<Button> ();

		Menu1 = reto1Obj.transform.GetChild (0).Find ("Menu").gameObject;
		btnMenu1 = Menu1.transform.Find ("menu").GetComponent<Button>();
		btnFicha1 = Menu1.transform.Find ("Desplegable").Find ("1").GetComponent<Button>();
		btnGlosario1 = Menu1.transform.Find ("Desplegable").Find ("2").GetComponent<Button>();
		btnCreditos1 = Menu1.transform.Find ("Desplegable").Find ("3").GetComponent<Button>();
		zona1 = Menu1.transform.Find ("pop").Find ("area").GetComponent<Button> ();
		btnInicio = Menu1.transform.Find ("Desplegable").Find ("4").GetComponent<Button> ();

		// Music starts as soon as the object starts. The sound loads from disk in the background,
		// see pSound.
		audios = this.GetComponents<AudioSource>();
		audios[0].volume = 1f;
		playSound("aventuraviajereto2", audios[0]);

		version1 = new ArrayList ();
		version2 = new ArrayList ();

		btnEntrar.onClick.AddListener(() => { cerrarIndex(); });
		btnReto1.onClick.AddListener (() => { abrirRetos (btnReto1); });
		btnReto2.onClick.AddListener (() => { abrirRetos (btnReto2); });
		btnReto3.onClick.AddListener (() => { abrirRetos (btnReto3); });
		btnReto4.onClick.AddListener (() => { abrirRetos (btnReto4); });
		btnRetoF.onClick.AddListener (() => { abrirRetos (btnRetoF); });
		btnProyecto.onClick.AddListener (() => { abrirRetos (btnProyecto); });

		btnInicial.onClick.AddListener (() => { cerrarPopInicial(); });
		btnNutrimentos.onClick.AddListener (() => { cerrarPopNutrimentos(); });
		// Both "accept" and "continue" lead to the next part, so a player with fewer than 7 hits
		// can still move on, just without stars.
		btnAceptarRetro.onClick.AddListener (() => { seguir (); });
		btnSeguir.onClick.AddListener (() => { seguir (); });
		btnVolver.onClick.AddListener (() => { reintentar (); });
		btnAvanzar.onClick.AddListener (() => { avanzarReto (); });

		btnMenu.onClick.AddListener (() => { AbrirMenu(); });
		btnFicha.onClick.AddListener (() => { abrirExtras (btnFicha); });
		btnGlosario.onClick.AddListener (() => { abrirExtras (btnGlosario); });
		btnCreditos.onClick.AddListener (() => { abrirExtras (btnCreditos); });
		zona.onClick.AddListener (() => { cerrarExtras (); });

		btnMenu1.onClick.AddListener (() => { AbrirMenu1(); });
		// abrirExtras1 branches only on the button's name, so passing the cover menu's buttons,
		// named "1" to "3", opens Menu1's own panels.
		btnFicha1.onClick.AddListener (() => { abrirExtras1 (btnFicha); });
		btnGlosario1.onClick.AddListener (() => { abrirExtras1 (btnGlosario); });
		btnCreditos1.onClick.AddListener (() => { abrirExtras1 (btnCreditos); });
		zona1.onClick.AddListener (() => { cerrarExtras1 (); });
		// btnInicio, named "4", swaps in the saved copy, while the cover's btnSalir, also named
		// "4", reloads the whole scene.
		btnInicio.onClick.AddListener (() => { abrirExtras1 (btnInicio); });
		btnSalir.onClick.AddListener (() => { abrirExtras (btnSalir); });

		crono = pantalla2.transform.Find ("crono").gameObject;

		// Tapping the girl's bubble ("pop2") or the boy's bubble ("pop1") moves the dialogue
		// forward.
		btnG1 = pantalla1.transform.Find ("pop2").GetComponent<Button> ();
		btnG1.onClick.AddListener (() => { accionGlobo1 (); });

		btnG2 = pantalla1.transform.Find ("pop1").GetComponent<Button> ();
		btnG2.onClick.AddListener (() => { accionGlobo2 (); });


		// The star count starts at 0 the first time, so later reads of the key always find a
		// value.
		if(!PlayerPrefs.HasKey("od2_od7_estrellas")) {
			PlayerPrefs.SetInt ("od2_od7_estrellas", 0);
		}
	}

	void Update () {

        // Runs on the first frame the challenge is active: b stays true afterwards, so the girl's
        // bubble is scheduled and the saved stars are loaded only once.
        if (reto1Obj.activeInHierarchy && !b) {
			b = true;
			Invoke ("globo1", 0.2f);

			estrellas = PlayerPrefs.GetInt ("od2_od7_estrellas");

			pantalla1.transform.Find ("estrellas").Find ("Text").GetComponent <Text>().text = estrellas.ToString();
		}

		// When the tracked item falls below -500 it is moved back to the top, hidden, and the next
		// item is dropped at once, in addition to the 2-second timer.
		if (bajando && reto1Obj.activeInHierarchy) {
			if (temp.transform.localPosition.y < -500) {
				temp.transform.localPosition = new Vector3 (temp.transform.localPosition.x, 600, temp.transform.localPosition.z);
				temp.SetActive (false);
				generarComida ();
			}
		}

		if (reto1Obj.activeInHierarchy) {
			// Raycasting with a zero direction returns the 2D collider lying under the pointer.
			if (Input.GetMouseButtonDown (0) && !paused) {
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				RaycastHit2D hit = Physics2D.Raycast (worldPoint, Vector2.zero);

				// If the click hits no collider, hit.collider is null and reading its gameObject
				// throws. The empty catch swallows that, so a click on empty space does nothing,
				// not even the error sound.
				try {
					// rand picks the nutrient set and parteReto the group within it. A hit on any
					// name outside the group's list only plays the error sound, with no penalty.
					if (rand == 0) {
						if (parteReto == 1) {
							// "sandwich" is accepted in part 1 under both values of rand.
							if (hit.collider.gameObject.name == "bimbo" || hit.collider.gameObject.name == "cereal" || hit.collider.gameObject.name == "pasta" || hit.collider.gameObject.name == "arroz" ||
							   hit.collider.gameObject.name == "platoCereal" || hit.collider.gameObject.name == "bolillo" || hit.collider.gameObject.name == "tortillas" || hit.collider.gameObject.name == "sopaLetras" ||
							   hit.collider.gameObject.name == "tostadas" || hit.collider.gameObject.name == "harina" || hit.collider.gameObject.name == "sandwich") {
								// On a correct tap the hit count goes up and the item leaves the
								// drop order, which is reshuffled. ind goes back to -1 so the next
								// drop starts from the new order. Starting from 48 items, 47
								// remain after the first hit.
								aciertos++;

								playSound("GanarEstrella", audios[1]);

								version2.Remove (hit.collider.gameObject);
								version2 = ShuffleList (version2);
								ind = -1;

								hit.collider.gameObject.SetActive (false);

								// Every second hit raises the fall force: hits 2, 4, 6, 8 and 10
								// each add 0.10.
								if (aciertos % 2 == 0) {
									force = force + 0.10f;
								}

								// The tenth hit ends the part before the timer runs out; any
								// earlier hit drops a new item straight away.
								if (aciertos == 10) {
									finish ();
								} else {
									generarComida ();
								}

								dragging = true;
							} else {
								playSound("Sound_error", audios[1]);
							}
						} else if (parteReto == 2) {
							if (hit.collider.gameObject.name == "uvas" || hit.collider.gameObject.name == "pera" || hit.collider.gameObject.name == "manzana" ||
							   hit.collider.gameObject.name == "jitomate" || hit.collider.gameObject.name == "lechuga" || hit.collider.gameObject.name == "zanahoria" ||
							   hit.collider.gameObject.name == "ciruela" || hit.collider.gameObject.name == "durazno" || hit.collider.gameObject.name == "brocoli" ||
							   hit.collider.gameObject.name == "chayote") {
								aciertos++;

								playSound("GanarEstrella", audios[1]);

								version2.Remove (hit.collider.gameObject);
								version2 = ShuffleList (version2);
								ind = -1;

								hit.collider.gameObject.SetActive (false);

								if (aciertos % 2 == 0) {
									force = force + 0.10f;
								}

								if (aciertos == 10) {
									finish ();
								} else {
									generarComida ();
								}

								dragging = true;
							} else {
								playSound("Sound_error", audios[1]);
							}
						} else if (parteReto == 3) {
							if (hit.collider.gameObject.name == "aguacate" || hit.collider.gameObject.name == "canola" || hit.collider.gameObject.name == "aceiteCoco" ||
							   hit.collider.gameObject.name == "almendras" || hit.collider.gameObject.name == "cacahuates" || hit.collider.gameObject.name == "chicharron" ||
							   hit.collider.gameObject.name == "tocino" || hit.collider.gameObject.name == "mojarra" || hit.collider.gameObject.name == "mayonesa" ||
							   hit.collider.gameObject.name == "nuez") {
								aciertos++;

								playSound("GanarEstrella", audios[1]);

								version2.Remove (hit.collider.gameObject);
								version2 = ShuffleList (version2);
								ind = -1;

								hit.collider.gameObject.SetActive (false);

								if (aciertos % 2 == 0) {
									force = force + 0.10f;
								}

								if (aciertos == 10) {
									finish ();
								} else {
									generarComida ();
								}

								dragging = true;
							} else {
								playSound("Sound_error", audios[1]);

							}
						}
					} else {
						if (parteReto == 1) {
							// With rand 1, parts 1 and 2 use different lists, while part 3 accepts
							// the same names as with rand 0.
							if (hit.collider.gameObject.name == "leche" || hit.collider.gameObject.name == "yogur" || hit.collider.gameObject.name == "bistec" ||
							   hit.collider.gameObject.name == "chuleta" || hit.collider.gameObject.name == "mojarra" || hit.collider.gameObject.name == "pollo" ||
							   hit.collider.gameObject.name == "sandwich" || hit.collider.gameObject.name == "huevos" || hit.collider.gameObject.name == "queso" ||
							   hit.collider.gameObject.name == "pechuga") {
								aciertos++;

								playSound("GanarEstrella", audios[1]);

								version2.Remove (hit.collider.gameObject);
								version2 = ShuffleList (version2);
								ind = -1;

								hit.collider.gameObject.SetActive (false);

								if (aciertos % 2 == 0) {
									force = force + 0.10f;
								}

								if (aciertos == 10) {
									finish ();
								} else {
									generarComida ();
								}

								dragging = true;
							} else {
								playSound("Sound_error", audios[1]);
							}
						} else if (parteReto == 2) {
							if (hit.collider.gameObject.name == "col" || hit.collider.gameObject.name == "papas" || hit.collider.gameObject.name == "champs" ||
							   hit.collider.gameObject.name == "platano" || hit.collider.gameObject.name == "lechuga" || hit.collider.gameObject.name == "sal" ||
							   hit.collider.gameObject.name == "calabaza" || hit.collider.gameObject.name == "cebolla" || hit.collider.gameObject.name == "chicharos" ||
							   hit.collider.gameObject.name == "ejotes") {
								aciertos++;

								playSound("GanarEstrella", audios[1]);

								version2.Remove (hit.collider.gameObject);
								version2 = ShuffleList (version2);
								ind = -1;

								hit.collider.gameObject.SetActive (false);

								if (aciertos % 2 == 0) {
									force = force + 0.10f;
								}

								if (aciertos == 10) {
									finish ();
								} else {
									generarComida ();
								}

								dragging = true;
							} else {
								playSound("Sound_error", audios[1]);
							}
						} else if (parteReto == 3) {
							if (hit.collider.gameObject.name == "aguacate" || hit.collider.gameObject.name == "canola" || hit.collider.gameObject.name == "aceiteCoco" ||
							   hit.collider.gameObject.name == "almendras" || hit.collider.gameObject.name == "cacahuates" || hit.collider.gameObject.name == "chicharron" ||
							   hit.collider.gameObject.name == "tocino" || hit.collider.gameObject.name == "mojarra" || hit.collider.gameObject.name == "mayonesa" ||
							   hit.collider.gameObject.name == "nuez") {
								aciertos++;

								playSound("GanarEstrella", audios[1]);

								version2.Remove (hit.collider.gameObject);
								version2 = ShuffleList (version2);
								ind = -1;

								hit.collider.gameObject.SetActive (false);

								if (aciertos % 2 == 0) {
									force = force + 0.10f;
								}

								if (aciertos == 10) {
									finish ();
								} else {
									generarComida ();
								}

								dragging = true;
							} else {
								playSound("Sound_error", audios[1]);
							}
						}
					}
				} catch {
				}
			}

			// Releasing the mouse button ends the press that began with a correct hit.
			if (Input.GetMouseButtonUp(0) && dragging) {
				dragging = false;
			}

			// Touch input repeats the click logic for the first finger, acting only in the Began
			// phase so a held finger counts once.
			if (Input.touchCount > 0 && reto1Obj.activeInHierarchy) {
				Vector3 touch = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				RaycastHit2D hit = Physics2D.Raycast (touch, Vector2.zero);

				if (Input.GetTouch (0).phase == TouchPhase.Began && !paused) {
					try {
						if (rand == 0) {
							if (parteReto == 1) {
								if (hit.collider.gameObject.name == "bimbo" || hit.collider.gameObject.name == "cereal" || hit.collider.gameObject.name == "pasta" || hit.collider.gameObject.name == "arroz" ||
								    hit.collider.gameObject.name == "platoCereal" || hit.collider.gameObject.name == "bolillo" || hit.collider.gameObject.name == "tortillas" || hit.collider.gameObject.name == "sopaLetras" ||
								    hit.collider.gameObject.name == "tostadas" || hit.collider.gameObject.name == "harina" || hit.collider.gameObject.name == "sandwich") {
									aciertos++;

									playSound("GanarEstrella", audios[1]);

									version2.Remove (hit.collider.gameObject);
									version2 = ShuffleList (version2);
									ind = -1;

									hit.collider.gameObject.SetActive (false);

									if (aciertos % 2 == 0) {
										force = force + 0.10f;
									}

									if (aciertos == 10) {
										finish ();
									} else {
										generarComida ();
									}

									dragging = true;
								} else {
									playSound("Sound_error", audios[1]);
								}
							} else if (parteReto == 2) {
								if (hit.collider.gameObject.name == "uvas" || hit.collider.gameObject.name == "pera" || hit.collider.gameObject.name == "manzana" ||
								    hit.collider.gameObject.name == "jitomate" || hit.collider.gameObject.name == "lechuga" || hit.collider.gameObject.name == "zanahoria" ||
								    hit.collider.gameObject.name == "ciruela" || hit.collider.gameObject.name == "durazno" || hit.collider.gameObject.name == "brocoli" ||
								    hit.collider.gameObject.name == "chayote") {
									aciertos++;

									playSound("GanarEstrella", audios[1]);

									version2.Remove (hit.collider.gameObject);
									version2 = ShuffleList (version2);
									ind = -1;

									hit.collider.gameObject.SetActive (false);

									if (aciertos % 2 == 0) {
										force = force + 0.10f;
									}

									if (aciertos == 10) {
										finish ();
									} else {
										generarComida ();
									}

									dragging = true;
								} else {
									playSound("Sound_error", audios[1]);
								}
							} else if (parteReto == 3) {
								if (hit.collider.gameObject.name == "aguacate" || hit.collider.gameObject.name == "canola" || hit.collider.gameObject.name == "aceiteCoco" ||
								    hit.collider.gameObject.name == "almendras" || hit.collider.gameObject.name == "cacahuates" || hit.collider.gameObject.name == "chicharron" ||
								    hit.collider.gameObject.name == "tocino" || hit.collider.gameObject.name == "mojarra" || hit.collider.gameObject.name == "mayonesa" ||
								    hit.collider.gameObject.name == "nuez") {
									aciertos++;

									playSound("GanarEstrella", audios[1]);

									version2.Remove (hit.collider.gameObject);
									version2 = ShuffleList (version2);
									ind = -1;

									hit.collider.gameObject.SetActive (false);

									if (aciertos % 2 == 0) {
										force = force + 0.10f;
									}

									if (aciertos == 10) {
										finish ();
									} else {
										generarComida ();
									}

									dragging = true;
								} else {
									playSound("Sound_error", audios[1]);
								}
							}
						} else {
							if (parteReto == 1) {
								if (hit.collider.gameObject.name == "leche" || hit.collider.gameObject.name == "yogur" || hit.collider.gameObject.name == "bistec" ||
								    hit.collider.gameObject.name == "chuleta" || hit.collider.gameObject.name == "mojarra" || hit.collider.gameObject.name == "pollo" ||
								    hit.collider.gameObject.name == "sandwich" || hit.collider.gameObject.name == "huevos" || hit.collider.gameObject.name == "queso" ||
								    hit.collider.gameObject.name == "pechuga") {
									aciertos++;

									playSound("GanarEstrella", audios[1]);

									version2.Remove (hit.collider.gameObject);
									version2 = ShuffleList (version2);
									ind = -1;

									hit.collider.gameObject.SetActive (false);

									if (aciertos % 2 == 0) {
										force = force + 0.10f;
									}

									if (aciertos == 10) {
										finish ();
									} else {
										generarComida ();
									}

									dragging = true;
								} else {
									playSound("Sound_error", audios[1]);
								}
							} else if (parteReto == 2) {
								if (hit.collider.gameObject.name == "col" || hit.collider.gameObject.name == "papas" || hit.collider.gameObject.name == "champs" ||
								    hit.collider.gameObject.name == "platano" || hit.collider.gameObject.name == "lechuga" || hit.collider.gameObject.name == "sal" ||
								    hit.collider.gameObject.name == "calabaza" || hit.collider.gameObject.name == "cebolla" || hit.collider.gameObject.name == "chicharos" ||
								    hit.collider.gameObject.name == "ejotes") {
									aciertos++;

									playSound("GanarEstrella", audios[1]);

									version2.Remove (hit.collider.gameObject);
									version2 = ShuffleList (version2);
									ind = -1;

									hit.collider.gameObject.SetActive (false);

									if (aciertos % 2 == 0) {
										force = force + 0.10f;
									}

									if (aciertos == 10) {
										finish ();
									} else {
										generarComida ();
									}

									dragging = true;
								} else {
									playSound("Sound_error", audios[1]);
								}
							} else if (parteReto == 3) {
								if (hit.collider.gameObject.name == "aguacate" || hit.collider.gameObject.name == "canola" || hit.collider.gameObject.name == "aceiteCoco" ||
								    hit.collider.gameObject.name == "almendras" || hit.collider.gameObject.name == "cacahuates" || hit.collider.gameObject.name == "chicharron" ||
								    hit.collider.gameObject.name == "tocino" || hit.collider.gameObject.name == "mojarra" || hit.collider.gameObject.name == "mayonesa" ||
								    hit.collider.gameObject.name == "nuez") {
									aciertos++;

									playSound("GanarEstrella", audios[1]);

									version2.Remove (hit.collider.gameObject);
									version2 = ShuffleList (version2);
									ind = -1;

									hit.collider.gameObject.SetActive (false);

									if (aciertos % 2 == 0) {
										force = force + 0.10f;
									}

									if (aciertos == 10) {
										finish ();
									} else {
										generarComida ();
									}

									dragging = true;
								} else {
									playSound("Sound_error", audios[1]);
								}
							}
						}
					} catch {
					}
				}

				// A moving finger has no effect.
				if (Input.GetTouch (0).phase == TouchPhase.Moved && dragging) {
				}

				if (Input.GetTouch (0).phase == TouchPhase.Ended && dragging) {
					dragging = false;
				}
			}
		}

		// The countdown runs only during a round. At 0, paused is set before finish, so finish
		// runs once, and the return skips the text animation for this frame.
		if (!paused) {
			time -= Time.deltaTime;
			if (time <= 0) {
				paused = true;
				finish ();
				return;
			} 
			// Shows the first two characters of the time: 89.73 becomes "89".
			crono.transform.GetChild (0).GetComponent<Text> ().text = time.ToString ().Substring (0, 2);
		}

		if (!animationStarted) {
			return;
		}
		timeAnimation -= Time.deltaTime;
		if (timeAnimation <= 0) {
			timeAnimation = 0;
		}
		// Shows the share of characters equal to the elapsed share of time. With 6 s and a
		// 100-character line, 1.5 s in shows 25 characters. timeAnimation is clamped at 0, so the
		// full line stays shown once the time is up.
		label.text = text.Substring(0, (int)(((timeTotal - timeAnimation) * text.Length) / timeTotal ));
	}

	private void cerrarIndex() {
		index.SetActive (false);
		portada.SetActive (true);
	}

	/// <summary>
	/// Opens the challenge whose button name matches. For the first challenge, the girl's bubble
	/// appears immediately.
	/// </summary>
	public void abrirRetos(Button bot) 
	{
		// Each call makes a new copy and replaces the reference; the copy is inactive, so its
		// Start has not run yet.
		Clon = Instantiate (this.gameObject);
		Clon.SetActive (false);

		portada.SetActive (false);
		if (bot.name == "Reto1") {
			reto1Obj.SetActive (true);
			estrellas = PlayerPrefs.GetInt ("od2_od7_estrellas");
			estrellasObj.text = estrellas.ToString ();
			Invoke ("globo1", 0f);

		} else if (bot.name == "Reto2") {
			reto2Obj.SetActive (true);
			playSound("Birds_and_bees", audios[0]);

			pantalla2.transform.Find ("popTerminar").gameObject.SetActive(true);
		} else if (bot.name == "Reto3") {
			reto3Obj.SetActive (true);
		} else if (bot.name == "Reto4") {
			reto4Obj.SetActive (true);
			playSound("Birds_and_bees", audios[0]);
		} else if (bot.name == "Proyecto") {
			proyectoObj.SetActive (true);
		} else if (bot.name == "RetoFinal") {
			retoFinalObj.SetActive (true);

			// Captures who is playing and when the final challenge began, reading the ids set up
			// in Start.
			idMiembro = PlayerPrefs.GetInt ("IdMiembro").ToString ();
			idOda = PlayerPrefs.GetInt ("IdOda").ToString ();
			tiempoInicio = DateTime.Now.ToString ("HH:mm");
			fecha = DateTime.Today.ToString ("dd-MM-yyyy");
		}
	}

	private void globo1() {
		globoNiña.SetActive (true);
		playSound("MensajesGlobo", audios[1]);
	}

	/// <summary>
	/// Handles taps on the girl's bubble. Taps 1 and 2 show her first line, and taps 3 and 4 her
	/// second, once the boy has answered. For example: tap 1 starts typing, tap 2 during typing
	/// shows the whole line, and a tap 3 before the boy speaks is undone back to 2.
	/// </summary>
	private void accionGlobo1()
	{
		pantalla1.transform.Find ("mano").gameObject.SetActive (false);

		contG1++;
		if (contG1 == 1 || contG1 == 2) {
			if (globoNiña.transform.GetChild (0).GetComponent<Text> ().text == "Hoy aprendí cosas muy interesantes en la escuela. Descubrí que hay distintos tipo de nutrimentos.") {
				return;
			}
			
			label = globoNiña.transform.GetChild (0).GetComponent<Text> ();
			// An empty label means the line has not started: it is typed over 6 s and the bubble
			// switches 7.5 s later. Otherwise the typing is cut short and the switch comes after 1
			// s.
			if (label.text == string.Empty) {
				Invoke ("globo2", 7.5f);
				animateString (6, "Hoy aprendí cosas muy interesantes en la escuela. Descubrí que hay distintos tipo de nutrimentos.");
			} else {
				// CancelInvoke with no argument drops every pending Invoke on this component,
				// including the 7.5 s switch scheduled by the earlier tap.
				CancelInvoke ();
				animationStarted = false;
				label.text = "Hoy aprendí cosas muy interesantes en la escuela. Descubrí que hay distintos tipo de nutrimentos.";
				Invoke ("globo2", 1f);
			}
		} else if ((contG1 == 3 || contG1 == 4) && contG2 >= 2) { //PANTALLA 3
			if (globoNiña.transform.GetChild (0).GetComponent<Text> ().text == "Parece que tú también ya sabes de ellos, ¿sabes qué alimentos los contienen?") {
				return;
			}
			
			label = globoNiña.transform.GetChild (0).GetComponent<Text> ();
			if (label.text == string.Empty) {
				Invoke ("globo4", 7.5f);
				animateString (6, "Parece que tú también ya sabes de ellos, ¿sabes qué alimentos los contienen?");
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "Parece que tú también ya sabes de ellos, ¿sabes qué alimentos los contienen?";
				Invoke ("globo4", 1f);
			}
		} else {
			contG1 -= 1;
		}
	}

	/// <summary>
	/// Fixes contG1 at 2, so the girl's next tap counts as 3 and reaches her second line. Clearing
	/// both labels makes the next tap on either bubble start typing from empty.
	/// </summary>
	private void globo2() {
		contG1 = 2;
		globoNiño.SetActive (true);
		globoNiña.SetActive (false);
		globoNiña.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
		globoNiño.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
		playSound("MensajesGlobo", audios[1]);
	}

	/// <summary>
	/// Mirrors accionGlobo1 for the boy: taps 1 and 2 show his first line, and taps 3 and 4 his
	/// second, which needs the girl to have reached her second line (contG1 at least 3). Taps out
	/// of turn are undone.
	/// </summary>
	private void accionGlobo2()
	{
		contG2++;

		if (contG2 == 1 || contG2 == 2) {
			if (globoNiño.transform.GetChild (0).GetComponent<Text> ().text == "¡Ah sí! Los carbohidratos, lípidos, vitaminas, proteínas y minerales.") {
				return;
			}

			label = globoNiño.transform.GetChild (0).GetComponent<Text> ();
			if (label.text == string.Empty) {
				Invoke ("globo3", 7.5f);
				animateString (6, "¡Ah sí! Los carbohidratos, lípidos, vitaminas, proteínas y minerales.");
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "¡Ah sí! Los carbohidratos, lípidos, vitaminas, proteínas y minerales.";
				Invoke ("globo3", 1f);
			}
		} else if ((contG2 == 3 || contG2 == 4) && contG1 >= 3) {
			if (globoNiño.transform.GetChild (0).GetComponent<Text> ().text == "Eso creo, quizás necesite ayuda pero te lo mostraré…") {
				return;
			}

			label = globoNiño.transform.GetChild (0).GetComponent<Text> ();
			if (label.text == string.Empty) {
				Invoke ("abrirPant2", 7.5f);
				animateString (6, "Eso creo, quizás necesite ayuda pero te lo mostraré…");
				// The nutrient set is drawn here, when the boy's second line starts typing, before
				// the game screen opens.
				rand = UnityEngine.Random.Range (0, 2);
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "Eso creo, quizás necesite ayuda pero te lo mostraré…";
				Invoke ("abrirPant2", 1f);
			}
		} else {
			contG2 -= 1;
		}
	}

	/// <summary>
	/// Fixes contG2 at 2 and hands the dialogue back to the girl for her second line.
	/// </summary>
	private void globo3() {
		contG2 = 2;
		globoNiña.SetActive (true);
		globoNiño.SetActive (false);
		globoNiña.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
		globoNiño.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
		playSound("MensajesGlobo", audios[1]);
	}

	/// <summary>
	/// Leaves both counters unchanged: contG1 is already 3 or more, so the boy's next tap satisfies
	/// his second-line condition.
	/// </summary>
	private void globo4() {
		globoNiña.SetActive (false);
		globoNiño.SetActive (true);
		globoNiña.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
		globoNiño.transform.GetChild (0).GetComponent<Text> ().text = string.Empty;
		playSound("MensajesGlobo", audios[1]);
	}

	/// <summary>
	/// Switches from the dialogue to the game screen, copying the star count loaded on entry.
	/// </summary>
	private void abrirPant2() {
		pantalla1.SetActive (false);
		pantalla2.transform.Find ("estrellas").Find ("Text").GetComponent <Text>().text = estrellas.ToString();
		pantalla2.SetActive (true);
		playSound("aventuraviajereto2", audios[0]);
	}

	/// <summary>
	/// Sets the first nutrient title from rand, then shows that popup; closing it starts the round.
	/// </summary>
	private void cerrarPopInicial() {
		pantalla2.transform.Find ("popInicial").gameObject.SetActive (false);
		if (rand == 0) {
			pantalla2.transform.Find ("popNutrimentos").transform.Find ("Text").GetComponent<Text> ().text = "Carbohidratos";
		} else {
			pantalla2.transform.Find ("popNutrimentos").transform.Find ("Text").GetComponent<Text> ().text = "Proteínas";
		}
		pantalla2.transform.Find ("popNutrimentos").gameObject.SetActive (true);
	}

	/// <summary>
	/// Starts a round. Each of the 48 children of "version1" is briefly activated, collected and
	/// hidden again, then shuffled into version2. The first item drops after 0.5 s and another
	/// every 2 s. reintentar also calls this.
	/// </summary>
	private void cerrarPopNutrimentos() {
		pantalla2.transform.Find ("popNutrimentos").gameObject.SetActive (false);

		for (int i = 0; i < 48; i++) {
			pantalla2.transform.Find ("version1").GetChild (i).gameObject.SetActive (true);
			version1.Add (pantalla2.transform.Find ("version1").GetChild (i).gameObject);
			pantalla2.transform.Find ("version1").GetChild (i).gameObject.SetActive (false);
		}

		version2 = ShuffleList (version1);
		paused = false;
		InvokeRepeating ("generarComida", 0.5f, 2f);
	}

	/// <summary>
	/// Takes the next item in version2 and places it at a random whole-number x from -430 to 514 at
	/// height 600, pushed down with the current force. Items dropped earlier keep falling, but only
	/// this one is tracked by Update.
	/// </summary>
	private void generarComida() {
		ind++;
		bajando = true;
		temp = (GameObject)version2 [ind];
		temp.SetActive (true);
		temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(-430, 515), 600, temp.transform.localPosition.z);
		temp.gameObject.GetComponent<Rigidbody2D> ().AddForce (Vector2.down * force, ForceMode2D.Force);
		// After the last index the order wraps to the start, so the items repeat.
		if (ind >= version2.Count - 1) {
			ind = -1;
		}
	}

	/// <summary>
	/// Ends a part on a tenth hit or at time-out. CancelInvoke stops the drop timer, and time and
	/// force return to 90 and 100. Fewer than 7 hits offers retry or continue; 7 to 9 hits add 2
	/// stars, and 10 hits add 3. The total stays on screen only until avanzarReto saves it.
	/// </summary>
	private void finish() {
		CancelInvoke ();
		paused = true;

		bajando = false;
		time = 90;
		force = 100;

		pantalla2.transform.Find ("popTerminar").gameObject.SetActive (true);
		if (aciertos < 7) {
			pantalla2.transform.Find ("popTerminar").transform.Find ("Text").GetComponent<Text> ().text = "¡Ups! Tuviste menos de 7 aciertos.";
			pantalla2.transform.Find ("popTerminar").transform.Find ("btnVolver").gameObject.SetActive (true);
			pantalla2.transform.Find ("popTerminar").transform.Find ("btnSeguir").gameObject.SetActive (true);
		} else {
			if (aciertos >= 7 && aciertos <= 9) {
				estrellas += 2;
			} else if (aciertos == 10) {
				estrellas += 3;
			}

			estrellasObj2.text = estrellas.ToString ();
			pantalla2.transform.Find ("popTerminar").transform.Find ("Text").GetComponent<Text> ().text = "¡Bien hecho!";
			pantalla2.transform.Find ("popTerminar").transform.Find ("btnAceptar").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Moves to the next part. All three result buttons are hidden because finish shows a subset
	/// that differs by score. Closing the reopened nutrient popup starts the round. Past part 3,
	/// parteReto becomes 4 and the closing popup appears instead.
	/// </summary>
	private void seguir() {
		parteReto++;
		if (parteReto < 4) {
			pantalla2.transform.Find ("popTerminar").gameObject.SetActive (false);
			pantalla2.transform.Find ("popTerminar").transform.Find ("btnVolver").gameObject.SetActive (false);
			pantalla2.transform.Find ("popTerminar").transform.Find ("btnSeguir").gameObject.SetActive (false);
			pantalla2.transform.Find ("popTerminar").transform.Find ("btnAceptar").gameObject.SetActive (false);

			aciertos = 0;
			pantalla2.transform.Find ("popNutrimentos").gameObject.SetActive (true);

			if (parteReto == 2) {
				if (rand == 0) {
					pantalla2.transform.Find ("popNutrimentos").transform.Find ("Text").GetComponent<Text> ().text = "Vitaminas";
				} else {
					pantalla2.transform.Find ("popNutrimentos").transform.Find ("Text").GetComponent<Text> ().text = "Minerales";
				}
			} else if (parteReto == 3) {
				if (rand == 0) {
					pantalla2.transform.Find ("popNutrimentos").transform.Find ("Text").GetComponent<Text> ().text = "Lípidos";
				} else {
					pantalla2.transform.Find ("popNutrimentos").transform.Find ("Text").GetComponent<Text> ().text = "Grasas";
				}
			}
		} else {
			pantalla2.transform.Find ("popFinal").gameObject.SetActive (true);
			playSound("TerminarReto", audios[1]);
		}
	}

	/// <summary>
	/// Replays the same part: parteReto is unchanged, hits reset, and the round restarts directly,
	/// without showing the nutrient title again.
	/// </summary>
	private void reintentar() {
		pantalla2.transform.Find ("popTerminar").gameObject.SetActive (false);
		pantalla2.transform.Find ("popTerminar").transform.Find ("btnAceptar").gameObject.SetActive (false);
		pantalla2.transform.Find ("popTerminar").transform.Find ("btnVolver").gameObject.SetActive (false);
		pantalla2.transform.Find ("popTerminar").transform.Find ("btnSeguir").gameObject.SetActive (false);

		aciertos = 0;
		cerrarPopNutrimentos();
	}

	/// <summary>
	/// Stores the stars earned in this challenge, then opens the second challenge with its music.
	/// </summary>
	private void avanzarReto() {
		reto1Obj.SetActive(false);
		PlayerPrefs.SetInt ("od2_od7_estrellas", estrellas);
		reto2Obj.SetActive (true);
		playSound("Birds_and_bees", audios[0]);
	}

	/// <summary>
	/// The parameter named time hides the countdown field, so this only sets the animation length.
	/// Update does the typing while animationStarted is true.
	/// </summary>
	public void animateString(float time, string t) {
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}

	/// <summary>
	/// Builds a new list by repeatedly moving a random element out of the input. Random.Range with
	/// ints excludes its upper bound, so every index is reachable. The input ends empty, which is
	/// why callers keep only the returned list. For example, [a,b,c] might give [b,a,c].
	/// </summary>
	private ArrayList ShuffleList(ArrayList inputList)
	{
		ArrayList randomList = new ArrayList();
		int randomIndex = 0;
		while (inputList.Count > 0)
		{
			randomIndex = UnityEngine.Random.Range(0, inputList.Count); 
			randomList.Add(inputList[randomIndex]); 
			inputList.RemoveAt(randomIndex); 
		}
		return randomList; 
	}

	/// <summary>
	/// The cover menu toggles between opening and closing animations. m is shared with AbrirMenu1,
	/// so the next tap on either menu button plays the opposite of the last animation played on
	/// either.
	/// </summary>
	private void AbrirMenu() {
		if (!m) {
			Menu.transform.GetChild (1).GetComponent<Animator> ().Play ("menuAbrir");
			m = true;
		} else {
			Menu.transform.GetChild (1).GetComponent<Animator> ().Play ("menuCerrar");
			m = false;
		}
	}

	/// <summary>
	/// Menu's child 2 is the popup container and its children 1 to 3 are the three panels. The
	/// panel is activated along with the container. "4" reloads the active scene, resetting
	/// everything except PlayerPrefs.
	/// </summary>
	private void abrirExtras(Button bot) 
	{
		if (bot.name == "1") {
			Menu.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
			Menu.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "2") {
			Menu.transform.GetChild (2).GetChild (2).gameObject.SetActive (true);
			Menu.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "3") {
			Menu.transform.GetChild (2).GetChild (3).gameObject.SetActive (true);
			Menu.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "4") {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}
	}

	/// <summary>
	/// Hides the container and all three panels, whichever one was open.
	/// </summary>
	private void cerrarExtras() 
	{
		Menu.transform.GetChild (2).gameObject.SetActive (false);
		Menu.transform.GetChild (2).GetChild (3).gameObject.SetActive (false);
		Menu.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
		Menu.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
	}

	private void AbrirMenu1() {
		if (!m) {
			Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
			m = true;
		} else {
			Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
			m = false;
		}
	}

	/// <summary>
	/// Same panel logic for the challenge menu, but "4" activates the copy saved by abrirRetos and
	/// destroys this object, returning to the state the copy held.
	/// </summary>
	private void abrirExtras1(Button bot) 
	{
		if (bot.name == "1") {
			Menu1.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
			Menu1.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "2") {
			Menu1.transform.GetChild (2).GetChild (2).gameObject.SetActive (true);
			Menu1.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "3") {
			Menu1.transform.GetChild (2).GetChild (3).gameObject.SetActive (true);
			Menu1.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "4") {
			Clon.SetActive (true);
			Destroy (this.gameObject);
		}
	}

	private void cerrarExtras1() 
	{
		Menu1.transform.GetChild (2).gameObject.SetActive (false);
		Menu1.transform.GetChild (2).GetChild (3).gameObject.SetActive (false);
		Menu1.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
		Menu1.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
	}

	/// <summary>
	/// Loads "&lt;name&gt;.ogg" from the streaming-assets folder in the macOS editor, or from the
	/// persistent-data folder elsewhere, with spaces turned into underscores. "Sound_error" becomes
	/// ".../Sound_error.ogg". After the load finishes, the clip replaces the source's current clip
	/// and plays as a 2D, fully loaded Ogg Vorbis clip.
	/// </summary>
	IEnumerator pSound(string soundName, AudioSource audioSource)
	{
		string pathToDownload = String.Empty;

		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			pathToDownload = Application.streamingAssetsPath;
		}
		else
		{
			pathToDownload = Application.persistentDataPath;
		}

		string newName = soundName.Replace (" ", "_");

		WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");
		yield return audio;

		audioSource.clip = WWWAudioExtensions.GetAudioClip(audio, true, false, AudioType.OGGVORBIS);
		audioSource.Play ();
	}

	/// <summary>
	/// Each call starts its own coroutine, so playback begins only after the file loads, not when
	/// this returns.
	/// </summary>
	private void playSound(string soundName, AudioSource audioSource)
	{
		StartCoroutine (pSound (soundName, audioSource));
	}
}
