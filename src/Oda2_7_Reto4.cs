/*
 * Runs a four-screen challenge in a Unity scene. First, two speech balloons type out their text.
 * Next, the player drags food and drink items into eight slots. Last, the player spends a star
 * balance read from PlayerPrefs on a restaurant, a uniform and any number of decorations before a
 * final scene appears. Start caches the UI objects by child index and name, wires each button to a
 * handler and randomizes four item labels; Update waits for the challenge object to become active,
 * then handles mouse and touch dragging and the typewriter animation every frame. Steps chain
 * through Invoke delays and popups, and the star balance lives in estrellas until the final popup
 * writes zero back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class Oda2_7_Reto4 : MonoBehaviour {

	private GameObject reto4Obj, retoFinalObj, pantalla1, pantalla2, popNiña, popNiño, popInicio, elem;
	/// <summary>
	/// c1 to c6 are the six food drop targets and b1, b2 the two drink targets, taken from children
	/// 1 to 8 of pantalla2 in Start.
	/// </summary>
	private GameObject c1, c2, c3, c4, c5, c6, b1, b2;
	private GameObject pantalla3, popInicioP3, Menu;
	private Text label, txt_sopa, txt_sanwich, txt_postre, txt_tocino;
	private Button btnAceptarMenu, btnPop1, btnAvanzarMenu, btnAceptarIniP3, btnAceptarMes, btnInaugurar, btnDecorar, btnFinal;
	private Button res1, res2, res3, res4, unif1, unif2, unif3, unif4, dec1, dec2, dec3, dec4, btnMenu, btnFicha, btnGlosario, btnCreditos, btnInicio, zona, btnAcepSin, btnAcepSinEs, btnG1, btnG2, btnGloboFin;
	private string text;

	/// <summary>
	/// timeAnimation counts down from timeTotal, and their ratio decides how many characters of
	/// text the current label shows.
	/// </summary>
	private float timeAnimation, timeTotal;
	/// <summary>
	/// b makes the activation setup in Update run only once; m records whether the side menu is
	/// open, so AbrirMenu can alternate between its open and close animations.
	/// </summary>
	private bool b, animationStarted, dragging, m;

	private Vector3 posIni;

	/// <summary>
	/// aciertosMenu counts filled slots and reaches 8 when all six food and both drink slots are
	/// taken. restaurante and uniformes hold the chosen option 1 to 4, which Inaugurar uses as a
	/// child name. deco1 to deco4 are 0 or 1 and mark bought decorations.
	/// </summary>
	private int aciertosMenu, restaurante, estrellas, uniformes, deco1, deco2, deco3, deco4;
	/// <summary>
	/// cm1 to cm6 and be1, be2 mark occupied slots so no slot is filled twice. decos is set when a
	/// decoration purchase is refused, which makes cerrarSin go on to Inaugurar.
	/// </summary>
	bool cm1, cm2, cm3, cm4, cm5, cm6, be1, be2, decos;

	/// <summary>
	/// Index 0 carries the screen music and index 1 the effects and balloon sounds, so the object
	/// needs at least two AudioSource components.
	/// </summary>
	AudioSource[] audios;

	void Start () {
		// Children 5 and 6 of this object hold this challenge and the final challenge, so these
		// indices depend on the hierarchy order.
		reto4Obj = transform.GetChild(5).gameObject;
		retoFinalObj = transform.GetChild(6).gameObject;

		pantalla1 = reto4Obj.transform.GetChild(0).GetChild(0).gameObject;
		pantalla2 = reto4Obj.transform.GetChild(0).GetChild(1).gameObject;
		pantalla3 = reto4Obj.transform.GetChild(0).GetChild(2).gameObject;

        popNiña = pantalla1.transform.Find("pop1").gameObject;
        popNiño = pantalla1.transform.Find("pop2").gameObject;
        popInicio = pantalla1.transform.Find("pop").gameObject;

        // Child 0 of pantalla2 is skipped. Children 1 to 6 are the food slots and 7 to 8 the drink
        // slots.
        c1 = pantalla2.transform.GetChild(1).gameObject;
        c2 = pantalla2.transform.GetChild(2).gameObject;
        c3 = pantalla2.transform.GetChild(3).gameObject;
        c4 = pantalla2.transform.GetChild(4).gameObject;
        c5 = pantalla2.transform.GetChild(5).gameObject;
        c6 = pantalla2.transform.GetChild(6).gameObject;
        b1 = pantalla2.transform.GetChild(7).gameObject;
        b2 = pantalla2.transform.GetChild(8).gameObject;

        btnAceptarMenu = pantalla2.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
        btnAvanzarMenu = pantalla2.transform.Find("popRetro").Find("btnAceptar").GetComponent<Button>();

        popInicioP3 = pantalla3.transform.Find("popInicio").gameObject;
        btnAceptarIniP3 = popInicioP3.transform.Find("btnAceptar").GetComponent<Button>();
        btnAceptarMes = pantalla3.transform.Find("popMeseros").Find("btnAceptar").GetComponent<Button>();

        btnInaugurar = pantalla3.transform.Find("popDecoraciones").Find("btnInaugurar").GetComponent<Button>();
        btnDecorar = pantalla3.transform.Find("popDecoraciones").Find("btnDecorar").GetComponent<Button>();
        btnFinal = pantalla3.transform.Find("popFinal").Find("btnAceptar").GetComponent<Button>();

        btnPop1 = pantalla1.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();

        res1 = pantalla3.transform.Find("rest1").GetComponent<Button>();
        res2 = pantalla3.transform.Find("rest2").GetComponent<Button>();
        res3 = pantalla3.transform.Find("rest3").GetComponent<Button>();
        res4 = pantalla3.transform.Find("rest4").GetComponent<Button>();

        unif1 = pantalla3.transform.Find("uni1").GetComponent<Button>();
        unif2 = pantalla3.transform.Find("uni2").GetComponent<Button>();
        unif3 = pantalla3.transform.Find("uni3").GetComponent<Button>();
        unif4 = pantalla3.transform.Find("uni4").GetComponent<Button>();

        dec1 = pantalla3.transform.Find("deco1").GetComponent<Button>();
        dec2 = pantalla3.transform.Find("deco2").GetComponent<Button>();
        dec3 = pantalla3.transform.Find("deco3").GetComponent<Button>();
        dec4 = pantalla3.transform.Find("deco4").GetComponent<Button>();

        Menu = reto4Obj.transform.GetChild(0).Find("Menu").gameObject;
        btnMenu = Menu.transform.Find("menu").GetComponent<Button>();
        btnFicha = Menu.transform.Find("Desplegable").Find("1").GetComponent<Button>();
        btnGlosario = Menu.transform.Find("Desplegable").Find("2").GetComponent<Button>();
        btnCreditos = Menu.transform.Find("Desplegable").Find("3").GetComponent<Button>();
        zona = Menu.transform.Find("pop").Find("area").GetComponent<Button>();
        btnInicio = Menu.transform.Find("Desplegable").Find("4").GetComponent<Button>();


        audios = GetComponents<AudioSource>();


        // Each listener wraps its handler in a delegate. The purchase buttons pass themselves so
        // that one handler can branch on the button name.
        btnAceptarMenu.onClick.AddListener (delegate{cerrarPopMenu();});
		btnAvanzarMenu.onClick.AddListener (delegate{avanzarMenu();});
		btnAceptarIniP3.onClick.AddListener (delegate{cerrarPopP3();});
		btnAceptarMes.onClick.AddListener (delegate{cerrarMeseros();});
		btnInaugurar.onClick.AddListener (delegate{Inaugurar();});
		btnDecorar.onClick.AddListener (delegate{Decorar();});
		btnFinal.onClick.AddListener (delegate{cerrarPopFinal();});
		btnPop1.onClick.AddListener (delegate{cerrarP1();});

		res1.onClick.AddListener (delegate{validarRestaurante(res1);});
		res2.onClick.AddListener (delegate{validarRestaurante(res2);});
		res3.onClick.AddListener (delegate{validarRestaurante(res3);});
		res4.onClick.AddListener (delegate{validarRestaurante(res4);});

		unif1.onClick.AddListener (delegate{validarUniformes(unif1);});
		unif2.onClick.AddListener (delegate{validarUniformes(unif2);});
		unif3.onClick.AddListener (delegate{validarUniformes(unif3);});
		unif4.onClick.AddListener (delegate{validarUniformes(unif4);});

		dec1.onClick.AddListener (delegate{validarDecoraciones(dec1);});
		dec2.onClick.AddListener (delegate{validarDecoraciones(dec2);});
		dec3.onClick.AddListener (delegate{validarDecoraciones(dec3);});
		dec4.onClick.AddListener (delegate{validarDecoraciones(dec4);});


		btnMenu.onClick.AddListener (delegate{AbrirMenu();});
		btnFicha.onClick.AddListener (delegate{abrirExtras(btnFicha);});
		btnGlosario.onClick.AddListener (delegate{abrirExtras(btnGlosario);});
		btnCreditos.onClick.AddListener (delegate{abrirExtras(btnCreditos);});
		zona.onClick.AddListener (delegate{cerrarExtras();});
		btnInicio.onClick.AddListener (delegate{abrirExtras(btnInicio);});

		btnAcepSin = pantalla3.transform.Find("popSin").Find("btnAceptar").GetComponent<Button>();
		btnAcepSin.onClick.AddListener (delegate{cerrarSin();});
		btnAcepSinEs = pantalla3.transform.Find("popSinEs").Find("btnAceptar").GetComponent<Button>();
		btnAcepSinEs.onClick.AddListener (delegate{cerrarSinEs();});

		// The balloons are buttons themselves, and tapping one starts or completes its text.
		btnG1 = popNiña.GetComponent<Button>();
		btnG1.onClick.AddListener (delegate{accionGlobo1();});
		btnG2 = popNiño.GetComponent<Button>();
		btnG2.onClick.AddListener (delegate{accionGlobo2();});

		// Random.Range with int arguments excludes the upper bound, so it returns 0 or 1, giving
		// each label an even chance. Only the GameObject names matter to Update's slot checks, so
		// the text shown never changes scoring. The "mal_" items are draggable but no slot accepts
		// them.
		if (UnityEngine.Random.Range(0, 2) == 0) {
			pantalla2.transform.Find ("comida_sopa").GetComponent<Text> ().text = "Sopa de verduras";
		} else {
			pantalla2.transform.Find ("comida_sopa").GetComponent<Text> ().text = "Huevo revuelto con espinaca";
		}

		if (UnityEngine.Random.Range(0, 2) == 0) {
			pantalla2.transform.Find ("comida_sanwich").GetComponent<Text> ().text = "Sándwich de atún con ensalada";
		} else {
			pantalla2.transform.Find ("comida_sanwich").GetComponent<Text> ().text = "Tacos de pollo desmenuzado";
		}

		if (UnityEngine.Random.Range(0, 2) == 0) {
			pantalla2.transform.Find ("mal_postres").GetComponent<Text> ().text = "Súper plato con más de 10 postres";
		} else {
			pantalla2.transform.Find ("mal_postres").GetComponent<Text> ().text = "Sandwich de jamón con papas";
		}

		if (UnityEngine.Random.Range(0, 2) == 0) {
			pantalla2.transform.Find ("mal_tocino").GetComponent<Text> ().text = "Tocino frito";
		} else {
			pantalla2.transform.Find ("mal_tocino").GetComponent<Text> ().text = "Pizza de 3 carnes con queso";
		}
	}
	
	void Update () {
		// This block runs on the first frame the challenge is active. It schedules the first
		// balloon 0.2 s later and loads the saved star count into estrellas and the screen-1
		// counter.
		if (reto4Obj.activeInHierarchy && !b) {
			b = true;

			Invoke ("globo1", 0.2f);

			estrellas = PlayerPrefs.GetInt ("od2_od7_estrellas");
			pantalla1.transform.Find ("estrellas").Find ("Text").GetComponent<Text> ().text = estrellas.ToString ();
		}

		if (reto4Obj.activeInHierarchy) {
			if (Input.GetMouseButtonDown (0)) {
				// A raycast with a zero direction only tests the point itself, so it returns the
				// collider under the pointer.
				Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				RaycastHit2D hit = Physics2D.Raycast (mouseWorldPos, Vector2.zero);
				// When nothing is under the pointer, hit.collider is null and reading its name
				// throws. The empty catch turns such a click into a no-op.
				try{
					if (hit.collider.gameObject.name == "comida" || hit.collider.gameObject.name == "bebida" || hit.collider.gameObject.name == "mal" || hit.collider.gameObject.name == "mal_tocino" || hit.collider.gameObject.name == "mal_postres" || hit.collider.gameObject.name == "comida_sanwich" || hit.collider.gameObject.name == "comida_sopa") {
						// The start position is saved in local space so that a rejected drop can
						// put the item back.
						posIni = hit.collider.gameObject.transform.localPosition;
						playSound ("arrastrar", audios [1]);
						elem = hit.collider.gameObject;
						dragging = true;
					}
				}catch {}
			}
				
			if (dragging) {
				Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// The item follows the pointer and sits 0.5 world units above it, so it stays
				// visible under a finger; z is kept.
				elem.transform.position = new Vector3 (mouseWorldPos.x, mouseWorldPos.y + 0.5f, elem.transform.position.z);
			}

			// Slots are tested in the order c1 to c6, then b1 and b2. The first free slot within
			// 80 local units that accepts the item's name wins, and the item snaps onto it.
			// Example: a "comida_sopa" dropped 50 units from c2 and 200 from c1 fills c2 and
			// raises aciertosMenu by one. Any other drop returns the item to posIni and opens the
			// "pop" hint.
			if (Input.GetMouseButtonUp (0) && dragging) {
				if (Vector3.Distance (elem.transform.localPosition, c1.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm1) {
					elem.transform.localPosition = c1.transform.localPosition;
					cm1 = true;
					aciertosMenu++;
				} else if (Vector3.Distance (elem.transform.localPosition, c2.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm2) {
					elem.transform.localPosition = c2.transform.localPosition;
					cm2 = true;
					aciertosMenu++;
				} else if (Vector3.Distance (elem.transform.localPosition, c3.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm3) {
					elem.transform.localPosition = c3.transform.localPosition;
					cm3 = true;
					aciertosMenu++;
				} else if (Vector3.Distance (elem.transform.localPosition, c4.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm4) {
					elem.transform.localPosition = c4.transform.localPosition;
					cm4 = true;
					aciertosMenu++;
				} else if (Vector3.Distance (elem.transform.localPosition, c5.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm5) {
					elem.transform.localPosition = c5.transform.localPosition;
					cm5 = true;
					aciertosMenu++;
				} else if (Vector3.Distance (elem.transform.localPosition, c6.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm6) {
					elem.transform.localPosition = c6.transform.localPosition;
					cm6 = true;
					aciertosMenu++;
				} else if (Vector3.Distance (elem.transform.localPosition, b1.transform.localPosition) < 80 && elem.name == "bebida" && !be1) {
					elem.transform.localPosition = b1.transform.localPosition;
					be1 = true;
					aciertosMenu++;
				} else if (Vector3.Distance (elem.transform.localPosition, b2.transform.localPosition) < 80 && elem.name == "bebida" && !be2) {
					elem.transform.localPosition = b2.transform.localPosition;
					be2 = true;
					aciertosMenu++;
				} else {
					elem.transform.localPosition = posIni;
					pantalla2.transform.Find ("pop").gameObject.SetActive (true);

					dragging = false;
					elem = null;
				}

				// This check runs after every release. At 8 hits the popRetro popup offers the way
				// on to the next screen.
				if (aciertosMenu == 8) {
					pantalla2.transform.Find ("popRetro").gameObject.SetActive (true);
				}

				dragging = false;
			}

			// The touch path mirrors the mouse path on the first touch only. The Began, Moved and
			// Ended phases take the place of button down, hold and up.
			if (Input.touchCount > 0) {
				Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				RaycastHit2D hit = Physics2D.Raycast(mouseWorldPos, Vector2.zero);

				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					try{
						if (hit.collider.gameObject.name == "comida" || hit.collider.gameObject.name == "bebida" || hit.collider.gameObject.name == "mal" || hit.collider.gameObject.name == "mal_tocino" || hit.collider.gameObject.name == "mal_postres" || hit.collider.gameObject.name == "comida_sanwich" || hit.collider.gameObject.name == "comida_sopa") {
							posIni = hit.collider.gameObject.transform.localPosition;
							playSound ("arrastrar", audios [1]);
							elem = hit.collider.gameObject;
							dragging = true;
						}
					}catch {}
				}

				if (Input.GetTouch(0).phase == TouchPhase.Moved) {
					if (dragging)
						elem.transform.position = new Vector3(mouseWorldPos.x, mouseWorldPos.y + 0.5f, elem.transform.position.z);
				}

				if (Input.GetTouch(0).phase == TouchPhase.Ended) {
					if (dragging) {
						if (Vector3.Distance (elem.transform.localPosition, c1.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm1) {
							elem.transform.localPosition = c1.transform.localPosition;
							cm1 = true;
							aciertosMenu++;
						} else if (Vector3.Distance (elem.transform.localPosition, c2.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm2) {
							elem.transform.localPosition = c2.transform.localPosition;
							cm2 = true;
							aciertosMenu++;
						} else if (Vector3.Distance (elem.transform.localPosition, c3.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm3) {
							elem.transform.localPosition = c3.transform.localPosition;
							cm3 = true;
							aciertosMenu++;
						} else if (Vector3.Distance (elem.transform.localPosition, c4.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm4) {
							elem.transform.localPosition = c4.transform.localPosition;
							cm4 = true;
							aciertosMenu++;
						} else if (Vector3.Distance (elem.transform.localPosition, c5.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm5) {
							elem.transform.localPosition = c5.transform.localPosition;
							cm5 = true;
							aciertosMenu++;
						} else if (Vector3.Distance (elem.transform.localPosition, c6.transform.localPosition) < 80 && (elem.name == "comida" || elem.name == "comida_sopa" || elem.name == "comida_sanwich") && !cm6) {
							elem.transform.localPosition = c6.transform.localPosition;
							cm6 = true;
							aciertosMenu++;
						} else if (Vector3.Distance (elem.transform.localPosition, b1.transform.localPosition) < 80 && elem.name == "bebida" && !be1) {
							elem.transform.localPosition = b1.transform.localPosition;
							be1 = true;
							aciertosMenu++;
						} else if (Vector3.Distance (elem.transform.localPosition, b2.transform.localPosition) < 80 && elem.name == "bebida" && !be2) {
							elem.transform.localPosition = b2.transform.localPosition;
							be2 = true;
							aciertosMenu++;
						} else {
							elem.transform.localPosition = posIni;
							pantalla2.transform.Find ("pop").gameObject.SetActive (true);

							dragging = false;
							elem = null;
						}

						if (aciertosMenu == 8) {
							pantalla2.transform.Find ("popRetro").gameObject.SetActive (true);
						}

						dragging = false;
					}

					// dragging is cleared on every Ended phase, so a touch that began over nothing
					// leaves no drag active.
					dragging = false;
				}
			}

			// Without an active balloon animation, nothing below needs to run.
			if (!animationStarted)
				return;
			
			timeAnimation -= Time.deltaTime;
			if (timeAnimation <= 0)
				timeAnimation = 0;
			
			// Characters shown = (timeTotal − timeAnimation) × length ÷ timeTotal, truncated.
			// Example: a 4 s run over a 32-character string shows 8 characters after 1 s. Once
			// timeAnimation is clamped at 0, the whole string is rewritten every frame until
			// animationStarted is cleared.
			label.text = text.Substring(0,(int)((timeTotal - timeAnimation)*text.Length/timeTotal));
		}
	}

	// popup

	void globo1() {
		// Shows the first balloon with a sound. Its text stays empty until the balloon is tapped.
		popNiña.SetActive (true);
		playSound ("MensajesGlobo", audios [1]);
	}

	/// <summary>
	/// The first tap on the empty label starts a 4 s typing animation and schedules globo2 after 5
	/// s. A tap during typing cancels every pending Invoke on this behaviour, stops the animation,
	/// writes the full text and schedules globo2 after 1.5 s instead. Once the full text is shown,
	/// taps return at once, so globo2 is not scheduled again.
	/// </summary>
	void accionGlobo1() {
		if (popNiña.transform.GetChild(0).GetComponent<Text>().text == "Mamá está feliz de abrir su nuevo restaurante saludable.") {
			return;
		}

		// label is reassigned so that Update animates this balloon's Text.
		label = popNiña.transform.GetChild(0).GetComponent<Text>();

		if (label.text == string.Empty) {
			Invoke("globo2", 5.0f);
			animateString(4.0f, "Mamá está feliz de abrir su nuevo restaurante saludable.");
		}
		else {
			CancelInvoke();
			animationStarted = false;

			label.text = "Mamá está feliz de abrir su nuevo restaurante saludable.";
			Invoke("globo2", 1.5f);
		}
	}

	/// <summary>
	/// Same sequence as accionGlobo1 for the second balloon, except that it leads to abrirPopInicio
	/// instead of globo2.
	/// </summary>
	void accionGlobo2() {
		if (popNiño.transform.GetChild(0).GetComponent<Text>().text == "¡Le ayudaremos a elegir lo mejor!") {
			return;
		}

		label = popNiño.transform.GetChild(0).GetComponent<Text>();

		if (label.text == string.Empty) {
			Invoke("abrirPopInicio", 5.0f);
			animateString(4.0f, "¡Le ayudaremos a elegir lo mejor!");
		}
		else {
			CancelInvoke();
			animationStarted = false;

			label.text = "¡Le ayudaremos a elegir lo mejor!";

			Invoke("abrirPopInicio", 1.5f);
		}
	}

	void globo2() {
		popNiño.SetActive (true);
		playSound ("MensajesGlobo", audios [1]);
	}

	void abrirPopInicio() {
		popInicio.SetActive (true);
	}

	/// <summary>
	/// Hides the intro popup, swaps screen 1 for screen 2 and starts the screen music on audios[0].
	/// </summary>
	void cerrarPopInicio() {
		popInicio.SetActive (false);
		pantalla1.SetActive (false);
		pantalla2.SetActive (true);
		playSound ("aventuraviajereto2", audios [0]);
	}

	/// <summary>
	/// Wired to the intro popup's accept button. Besides switching screens, it copies the star
	/// count to the screen-2 counter.
	/// </summary>
	void cerrarP1() {
		pantalla1.transform.Find ("pop").gameObject.SetActive (false);
		pantalla1.SetActive (false);
		pantalla2.SetActive (true);
		playSound ("aventuraviajereto2", audios [0]);
		pantalla2.transform.Find ("estrellas").Find ("Text").GetComponent<Text> ().text = estrellas.ToString ();
	}

	void cerrarPopMenu() {
		pantalla2.transform.Find ("pop").gameObject.SetActive (false);
	}

	/// <summary>
	/// The screen-3 counter is filled before the screen is shown, so it never shows a stale value.
	/// </summary>
	void avanzarMenu() {
		pantalla2.SetActive (false);
		pantalla3.transform.Find ("estrellas").Find ("Text").GetComponent<Text> ().text = estrellas.ToString ();
		pantalla3.SetActive (true);
	}

	void cerrarPopP3() {
		popInicioP3.SetActive (false);
	}


	/// <summary>
	/// Restaurant costs are 6, 4, 6 and 3 stars for rest1 to rest4. An unaffordable choice shows
	/// popSin and changes nothing. A purchase hides all restaurant buttons, reveals the uniform
	/// buttons and opens popMeseros. Example: with 10 stars, rest2 sets restaurante to 2 and leaves
	/// 6.
	/// </summary>
	void validarRestaurante(Button bot) {
		if (bot.name == "rest1" && estrellas >= 6) {
			restaurante = 1;
			estrellas -= 6;
		} else if (bot.name == "rest2" && estrellas >= 4) {
			restaurante = 2;
			estrellas -= 4;
		} else if (bot.name == "rest3" && estrellas >= 6) {
			restaurante = 3;
			estrellas -= 6;
		} else if (bot.name == "rest4" && estrellas >= 3) {
			restaurante = 4;
			estrellas -= 3;
		} else {
			pantalla3.transform.Find ("popSin").gameObject.SetActive (true);
			return;
		}

		pantalla3.transform.Find ("estrellas").Find ("Text").GetComponent<Text> ().text = estrellas.ToString ();

		pantalla3.transform.Find ("popMeseros").gameObject.SetActive (true);
		pantalla3.transform.Find ("rest1").gameObject.SetActive (false);
		pantalla3.transform.Find ("rest2").gameObject.SetActive (false);
		pantalla3.transform.Find ("rest3").gameObject.SetActive (false);
		pantalla3.transform.Find ("rest4").gameObject.SetActive (false);

		pantalla3.transform.Find ("uni1").gameObject.SetActive (true);
		pantalla3.transform.Find ("uni2").gameObject.SetActive (true);
		pantalla3.transform.Find ("uni3").gameObject.SetActive (true);
		pantalla3.transform.Find ("uni4").gameObject.SetActive (true);
	}

	/// <summary>
	/// The cheapest uniform costs 4, so with fewer stars left the player cannot go on. popSinEs is
	/// shown instead of closing the popup.
	/// </summary>
	void cerrarMeseros() {
		if (estrellas < 4) {
			pantalla3.transform.Find ("popSinEs").gameObject.SetActive (true);
			return;
		}

		pantalla3.transform.Find ("popMeseros").gameObject.SetActive (false);
	}

    /// <summary>
    /// After a refused decoration purchase, closing the popup ends the decoration step by
    /// inaugurating. Otherwise it only closes the popup.
    /// </summary>
    void cerrarSin(){
        if(decos){
            Inaugurar();
        }
        pantalla3.transform.Find("popSin").gameObject.SetActive (false);
	}

	/// <summary>
	/// Activates the object held in Oda2_7_Reto1.Clon on this GameObject, then destroys this
	/// GameObject.
	/// </summary>
	void cerrarSinEs(){
		GetComponent<Oda2_7_Reto1>().Clon.SetActive (true);
		Destroy (gameObject);
	}

	/// <summary>
	/// Uniform costs are 6, 4, 6 and 4 stars. If fewer than 4 stars remain after buying, no
	/// decoration is affordable, so the restaurant opens directly. Example: 7 stars and uni1 leave
	/// 1, which leads to Inaugurar. Otherwise the uniform buttons give way to the decoration
	/// buttons.
	/// </summary>
	void validarUniformes(Button bot) {
		if (bot.name == "uni1" && estrellas >= 6) {
			uniformes = 1;
			estrellas -= 6;
		} else if (bot.name == "uni2" && estrellas >= 4) {
			uniformes = 2;
			estrellas -= 4;
		} else if (bot.name == "uni3" && estrellas >= 6) {
			uniformes = 3;
			estrellas -= 6;
		} else if (bot.name == "uni4" && estrellas >= 4) {
			uniformes = 4;
			estrellas -= 4;
		} else {
			pantalla3.transform.Find ("popSin").gameObject.SetActive (true);
			return;
		}

		if (estrellas < 4) {
			Inaugurar ();
		} else {
			pantalla3.transform.Find ("estrellas").Find ("Text").GetComponent<Text> ().text = estrellas.ToString ();
			pantalla3.transform.Find ("popDecoraciones").gameObject.SetActive (true);

			pantalla3.transform.Find ("uni1").gameObject.SetActive (false);
			pantalla3.transform.Find ("uni2").gameObject.SetActive (false);
			pantalla3.transform.Find ("uni3").gameObject.SetActive (false);
			pantalla3.transform.Find ("uni4").gameObject.SetActive (false);

			pantalla3.transform.Find ("deco1").gameObject.SetActive (true);
			pantalla3.transform.Find ("deco2").gameObject.SetActive (true);
			pantalla3.transform.Find ("deco3").gameObject.SetActive (true);
			pantalla3.transform.Find ("deco4").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Each decoration can be bought once, since its flag goes from 0 to 1, at a cost of 6, 4, 6 or
	/// 4 stars. A refusal, because the choice is unaffordable or already owned, sets decos and
	/// shows popSin, whose button then inaugurates.
	/// </summary>
	void validarDecoraciones(Button bot) {
		if (bot.name == "deco1" && estrellas >= 6 && deco1 == 0) {
			deco1 = 1;
			estrellas -= 6;
		} else if (bot.name == "deco2" && estrellas >= 4 && deco2 == 0) {
			deco2 = 1;
			estrellas -= 4;
		} else if (bot.name == "deco3" && estrellas >= 6 && deco3 == 0) {
			deco3 = 1;
			estrellas -= 6;
		} else if (bot.name == "deco4" && estrellas >= 4 && deco4 == 0) {
			deco4 = 1;
			estrellas -= 4;
		} else {
            decos = true;
			pantalla3.transform.Find ("popSin").gameObject.SetActive (true);
			return;
		}

		pantalla3.transform.Find ("estrellas").Find ("Text").GetComponent<Text> ().text = estrellas.ToString ();
		// The bought button is tinted opaque grey (77/255 per channel) to mark it as taken.
		bot.GetComponent<Image> ().color = new Color (77f/255f, 77f/255f, 77f/255f, 255f/255f);
		pantalla3.transform.Find ("popDecoraciones").gameObject.SetActive (true);

		// This condition holds after every successful purchase, since one flag was just set. The
		// popup then offers to keep decorating or to inaugurate.
		if (deco1 != 0 || deco2 != 0 || deco3 != 0 || deco4 != 0) {
			pantalla3.transform.Find ("popDecoraciones").Find ("Text").GetComponent<Text> ().text = "¡Muy bien! ¿Quieres seguir decorando o inaugurar el restaurante?";
		}

		// When all four are owned, the decorate button is hidden and the inaugurate button is
		// moved to x = 0 with its y kept; the two-argument Vector3 sets z to 0.
		if (deco1 != 0 && deco2 != 0 && deco3 != 0 && deco4 != 0) {
			pantalla3.transform.Find ("popDecoraciones").Find ("btnDecorar").gameObject.SetActive (false);
			pantalla3.transform.Find ("popDecoraciones").Find ("btnInaugurar").transform.localPosition = new Vector3 (0f, pantalla3.transform.Find ("popDecoraciones").Find ("btnInaugurar").transform.localPosition.y);
		}
	}

	/// <summary>
	/// Builds the final scene. It enables the children named by the restaurante and uniformes
	/// numbers under "restas" and "uniformes", and the decoration children "1" to "4" for those
	/// bought. The closing popup follows 6 s later.
	/// </summary>
	void Inaugurar() {
		playSound ("MensajesGlobo", audios [1]);

		pantalla3.transform.Find ("final").gameObject.SetActive (true);
		pantalla3.transform.Find ("final").Find ("restas").Find (restaurante.ToString())
			.gameObject.SetActive (true);
		pantalla3.transform.Find ("final").Find ("uniformes").Find (uniformes.ToString())
			.gameObject.SetActive (true);
		if (deco1 == 1)
			pantalla3.transform.Find("final").Find("decoraciones").Find("1").gameObject.SetActive(true);
		if (deco2 == 1)
			pantalla3.transform.Find("final").Find("decoraciones").Find("2").gameObject.SetActive(true);
		if (deco3 == 1)
			pantalla3.transform.Find("final").Find("decoraciones").Find("3").gameObject.SetActive(true);
		if (deco4 == 1)
			pantalla3.transform.Find("final").Find("decoraciones").Find("4").gameObject.SetActive(true);
		Invoke ("abrirPopFinal", 6.0f);
	}

	/// <summary>
	/// Closes the popup so the player can choose another decoration. With fewer than 4 stars
	/// nothing is affordable, so the restaurant opens at once.
	/// </summary>
	void Decorar() {
		pantalla3.transform.Find ("popDecoraciones").gameObject.SetActive (false);

		if (estrellas < 4) {
			Inaugurar ();
		}
	}

	void abrirPopFinal() {
		pantalla3.transform.Find ("popFinal").gameObject.SetActive (true);
		playSound ("TerminarReto", audios [1]);
	}

	/// <summary>
	/// Writes zero to the stored star balance and hides this challenge. It then fills the
	/// Oda2_7_Reto1 fields with the current time (HH:mm), the date (dd-MM-yyyy) and the ids from
	/// PlayerPrefs (GetInt returns 0 for a missing key) before showing the final challenge object.
	/// </summary>
	void cerrarPopFinal() {
		pantalla3.transform.Find ("popFinal").gameObject.SetActive (false);
		PlayerPrefs.SetInt ("od2_od7_estrellas", 0);

		reto4Obj.SetActive (false);
		GetComponent<Oda2_7_Reto1>().tiempoInicio = System.DateTime.Now.ToString("HH:mm");
		GetComponent<Oda2_7_Reto1>().fecha = System.DateTime.Now.ToString("dd-MM-yyyy");
		GetComponent<Oda2_7_Reto1>().idMiembro = PlayerPrefs.GetInt ("IdMiembro").ToString();
		GetComponent<Oda2_7_Reto1>().idOda = PlayerPrefs.GetInt ("IdOda").ToString();
		retoFinalObj.SetActive (true);
	}

	/// <summary>
	/// Sets the state that Update reads. label must already point at the target Text, because
	/// Update writes label.text.
	/// </summary>
	public void animateString(float time, string t)
	{
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;

		animationStarted = true;
	}

	/// <summary>
	/// Repeatedly draws a random index from what is left of inputList and moves that element to the
	/// new list, so every element appears exactly once. The input list is emptied by the call; an
	/// empty input yields an empty list.
	/// </summary>
	ArrayList ShuffleList(ArrayList inputList)
	{
		ArrayList randomList = new ArrayList();

		int randomIndex = 0;
		while (inputList.Count > 0)
		{
			randomIndex = UnityEngine.Random.Range(0, inputList.Count); //Choose a random object in the list
			randomList.Add(inputList[randomIndex]); //add it to the new, random list
			inputList.RemoveAt(randomIndex); //remove to avoid duplicates
		}

		return randomList; //return the new random list
	}

	/// <summary>
	/// m decides which Animator state to play on child 1 of Menu, and it flips after each press.
	/// </summary>
	void AbrirMenu() {
		if (!m) {
			Menu.transform.GetChild(1).GetComponent<Animator> ().Play ("menuAbrir");
			m = true;
		}else{
			Menu.transform.GetChild(1).GetComponent<Animator> ().Play ("menuCerrar");
			m = false;
		}
	}

	/// <summary>
	/// Child 2 of Menu is the overlay. Buttons "1" to "3" reveal its children 1 to 3, and "4"
	/// activates Oda2_7_Reto1.Clon and destroys this GameObject.
	/// </summary>
	void abrirExtras(Button bot){
		Menu.transform.GetChild(2).gameObject.SetActive(true);
		if (bot.name == "1") {
			Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
		} else if (bot.name == "2") {
			Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
		} else if (bot.name == "3") {
			Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
		} else if (bot.name == "4") {
			GetComponent<Oda2_7_Reto1>().Clon.SetActive (true);
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// All three panels are hidden, so whichever one was open is closed without tracking which.
	/// </summary>
	void cerrarExtras() {
		Menu.transform.GetChild(2).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// Loading runs as a coroutine so that reading the file does not stall the frame.
	/// </summary>
	void playSound(string soundName, AudioSource audioSource) {
		StartCoroutine(pSound(soundName, audioSource));
	}

	private IEnumerator pSound(string soundName, AudioSource audioSource) {
		string pathToDownload = string.Empty;
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		string newName = soundName.Replace (" ", "_");
		var audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");

		// Yielding the WWW object suspends the coroutine until the file has loaded.
		yield return audio;
		// The arguments request a 3D, non-streamed OGG Vorbis clip. Assigning it replaces whatever
		// this source was playing.
		audioSource.clip = audio.GetAudioClip (true, false, AudioType.OGGVORBIS);
		audioSource.Play();
	}
}
