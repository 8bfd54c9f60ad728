/*
 * Runs one Unity learning activity: an entry screen, a cover with one button per challenge, and
 * the whole first challenge, which steps through dialogue bubbles, a magnet hunt for utensils, a
 * soluble/insoluble mixing quiz, recipe building and a sorting game. Start finds every screen,
 * popup and button by its child index or name and wires each button to a handler. Update handles
 * dragging with touch or mouse and typewrites bubble text. Timed steps chain through Invoke by
 * method name. Progress lives in shared counters (parteReto, uten, numMez, numCom, numIngred,
 * contH, rand, cena), and stars are kept in est and stored in PlayerPrefs between challenges.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;


public class Oda2_4Reto1 : MonoBehaviour {
	/// <summary>
	/// Screen roots and popups, filled in Start by fixed child index or by name, so reordering
	/// children in the scene changes what each one points to.
	/// </summary>
	GameObject index, portada, Reto1Obj, RetoObj2, Reto3Obj, RetoObj4, RetoFinalObj, ProyectoObj, pantalla2, palabras1, palabras2, popRetro, popFinal1;
	GameObject pantalla1, pantalla3;	
	GameObject Menu, Menu1;
	/// <summary>
	/// Every button here gets its click listener in Start; btnPopInicio and the four bubble buttons
	/// are looked up near the end of Start, after the rest.
	/// </summary>
	Button btnEntrar, reto1, reto2, reto3, reto4, proyecto, retoFinal, Zona,btnAceptar1, lupa, btnAceptarRetro, btnFinal1, btnMezclas, btnAceptarMapa, btnRetroMapa, btnFinalMapa, btnMapaAnim, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnMenu1, btnFicha1, btnGlosario1, btnCreditos1, zonaFicha1, btnInicio, btnPopP1, btnImantacion, btnS, btnIn, btnRetMez, btnComida, btnPopPlatillo1, btnPopHete, btnPopFinalR1, btnPopInicio, btnSalir, btnGlobo1, btnGlobo2, btnGloboG1, btnGloboG2;
	GameObject popP1, cuchara, tazon, tenedor, cuchillo, popImantacion;
	/// <summary>
	/// Ingredients that the recipe stages in Update show, hide, move into a bowl and then put back
	/// for later stages.
	/// </summary>
	GameObject fresas, frambuesas, melon, kiwi, botAgua, jitomate, brocoli, calabazas, zanahorias, vaso, jugoL, azucar, taza, cereal, leche, jugoN, cafe;
	/// <summary>
	/// Inactive copy of this whole object, made in btnReto1 before a challenge opens; abrirExtras1
	/// turns it on and destroys this one to get back to a fresh cover screen.
	/// </summary>
	public GameObject Clon;

	/// <summary>
	/// Full line being typewritten and the Text it is written into; animateString sets only text,
	/// so label must already point at a Text before typing starts.
	/// </summary>
	string text;
	Text label;
	/// <summary>
	/// Local position of the dragged item when it was picked up; drops that are not accepted snap
	/// the item back here.
	/// </summary>
	private Vector3 posIni = new Vector3();
	/// <summary>
	/// pos1 to pos4 are where the spoon, bowl, fork and knife go once the magnet reaches them.
	/// </summary>
	Vector3 pos1;
	Vector3 pos2;
	Vector3 pos3;
	Vector3 pos4;
	/// <summary>
	/// Start spots of ingredients that are used again in a later stage, saved when they are
	/// dropped, because posIni is overwritten by the next pick.
	/// </summary>
	Vector3 poskiwi, posAgua, posFram, posJitomate, posAzucar, posBroc;

	/// <summary>
	/// Star counter shown during the first challenge; the sorting stage writes to a second counter
	/// found by name.
	/// </summary>
	Text estrellas;
	bool animationStarted = false, dragging = false;
	/// <summary>
	/// timeAnimation counts down from timeTotal; their difference is the typing progress that
	/// Update uses.
	/// </summary>
	float timeAnimation;
	float timeTotal;
	/// <summary>
	/// 0 or 1, drawn in popBtnPopP1; picks the utensil layout, the mixing set, the menu, the drop
	/// radius and the sorting items.
	/// </summary>
	int rand;
	/// <summary>
	/// Number of utensils the magnet has reached; at 4 the magnet popup opens.
	/// </summary>
	int metales = 0;
	/// <summary>
	/// Star total; each right answer in this challenge adds 2.
	/// </summary>
	int est = 0;
	/// <summary>
	/// numMez counts mixes started, numCom the finished dishes (0 to 4), and numIngred the
	/// ingredients placed in the current dish, reset to 0 when a dish is done.
	/// </summary>
	int numMez=0, numCom = 0, numIngred = 0;
	/// <summary>
	/// Story step that picks what a bubble tap does: 0 greeting, 2 utensil hunt, 3 after the
	/// magnet, 4 after mixing, 5 while cooking.
	/// </summary>
	int parteReto = 0;
	/// <summary>
	/// m is the open/closed state of the side menu and is shared by AbrirMenu and AbrirMenu1;
	/// mezclando blocks new pickups while a mix plays and its answer is pending.
	/// </summary>
	bool pops = false, m = false, mezclando = false;
	/// <summary>
	/// Set by globoComida2; the first dish only accepts drops once it is true, and it changes how
	/// rejected drops snap back.
	/// </summary>
	bool cena = false;
	/// <summary>
	/// Item being dragged; also read later by resultadoMezcla and the solubility buttons to know
	/// which material was mixed.
	/// </summary>
	GameObject elem;
	/// <summary>
	/// Index of the utensil to find next: 0 spoon, 1 fork, 2 bowl, 3 knife.
	/// </summary>
	int uten = 0;
	/// <summary>
	/// Items dropped into either sorting basket, right or wrong; at 4 the end popup is scheduled.
	/// </summary>
	int contH = 0;
	/// <summary>
	/// tazonGrande is the drop target for the first two dishes; both objects are shown together
	/// when cooking starts and hidden when drinks begin.
	/// </summary>
	GameObject tazonGrande, tazonGrande2;
	GameObject popComida;
	/// <summary>
	/// audios[0] plays background music and audios[1] effects, so the object needs at least two
	/// AudioSource components.
	/// </summary>
	AudioSource[] audios;

	/// <summary>
	/// Filled only when the final challenge opens: member and activity ids from PlayerPrefs, start
	/// time as HH:mm and date as dd-MM-yyyy.
	/// </summary>
	public string tiempoInicio, fecha, idOda, idMiembro;

	void Start() {
		// Children 0 to 7 are the entry screen, the cover and six challenge roots; each root's
		// first child is a Canvas that gets the main camera so its world-space UI can render.
		index = this.transform.GetChild (0).gameObject;
		index.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		portada = this.transform.GetChild (1).gameObject;
		portada.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
        Reto1Obj = this.transform.GetChild(2).gameObject;
        Reto1Obj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        RetoObj2 = this.transform.GetChild(3).gameObject;
        RetoObj2.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        Reto3Obj = this.transform.GetChild(4).gameObject;
        Reto3Obj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        RetoObj4 = this.transform.GetChild(5).gameObject;
        RetoObj4.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        RetoFinalObj = this.transform.GetChild(6).gameObject;
        RetoFinalObj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        ProyectoObj = this.transform.GetChild(7).gameObject;
        ProyectoObj.transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
        // Inside the first challenge's canvas, child 0 is the play screen and child 1 its own
        // menu, which is separate from the cover's Menu.
        Menu1 = this.Reto1Obj.transform.GetChild(0).GetChild(1).gameObject;
        pantalla1 = this.Reto1Obj.transform.GetChild(0).GetChild(0).gameObject;
		
		//INDEX
		btnEntrar = index.transform.GetChild(0).GetChild(6).GetComponent<Button>();
        reto1 = portada.transform.GetChild(0).GetChild(1).GetComponent<Button>();
		reto2 = portada.transform.GetChild(0).GetChild(2).GetComponent<Button>();
		reto3 = portada.transform.GetChild(0).GetChild(3).GetComponent<Button>();
		reto4 = portada.transform.GetChild(0).GetChild(4).GetComponent<Button>();
		proyecto = portada.transform.GetChild(0).GetChild(5).GetComponent<Button>();
		retoFinal = portada.transform.GetChild(0).GetChild(6).GetComponent<Button>();
		Menu = portada.transform.GetChild(0).GetChild(8).gameObject;
		btnMenu =  Menu.transform.GetChild(0).GetComponent<Button>();
		btnMenu1 =  Menu1.transform.GetChild(0).GetComponent<Button>();
		
		//RETO1
		popP1 = Reto1Obj.transform.GetChild(0).GetChild(0).GetChild(26).gameObject;
		btnPopP1 = popP1.transform.GetChild(2).GetComponent<Button>();
		popImantacion = pantalla1.transform.GetChild(27).gameObject;
		btnImantacion = popImantacion.transform.GetChild(2).GetComponent<Button>();
		lupa = pantalla1.transform.GetChild(22).GetComponent<Button>();
		cuchara = pantalla1.transform.GetChild(8).gameObject;
		tazon = pantalla1.transform.GetChild(9).gameObject;
		tenedor = pantalla1.transform.GetChild(10).gameObject;
		cuchillo = pantalla1.transform.GetChild(6).gameObject;
		// Only the positions of children 14 to 17 are kept; they are the targets the utensils jump
		// to.
		pos1 = pantalla1.transform.GetChild(14).gameObject.transform.localPosition;
		pos2 = pantalla1.transform.GetChild(15).gameObject.transform.localPosition;
		pos3 = pantalla1.transform.GetChild(16).gameObject.transform.localPosition;
		pos4 = pantalla1.transform.GetChild(17).gameObject.transform.localPosition;
		estrellas = pantalla1.transform.GetChild(23).GetChild(1).GetComponent<Text>();
		btnMezclas = pantalla1.transform.GetChild(55).GetChild(2).GetComponent<Button>();
		btnS = pantalla1.transform.GetChild(29).GetComponent<Button>();
		btnIn = pantalla1.transform.GetChild(30).GetComponent<Button>();
		btnRetMez = pantalla1.transform.GetChild(56).GetChild(2).GetComponent<Button>();
		fresas = pantalla1.transform.GetChild(58).gameObject;
		frambuesas = pantalla1.transform.GetChild(59).gameObject;
		melon = pantalla1.transform.GetChild(60).gameObject;
		kiwi = pantalla1.transform.GetChild(61).gameObject;
		botAgua = pantalla1.transform.GetChild(62).gameObject;
		jitomate = pantalla1.transform.GetChild(63).gameObject;
		brocoli = pantalla1.transform.GetChild(64).gameObject;
		calabazas = pantalla1.transform.GetChild(65).gameObject;
		zanahorias = pantalla1.transform.GetChild(66).gameObject;
		vaso = pantalla1.transform.GetChild(74).gameObject;
		jugoL = pantalla1.transform.GetChild(67).gameObject;
		azucar= pantalla1.transform.GetChild(68).gameObject;
		taza = pantalla1.transform.GetChild(72).gameObject;
		cereal = pantalla1.transform.GetChild(70).gameObject;
		leche = pantalla1.transform.GetChild(71).gameObject;
		jugoN = pantalla1.transform.GetChild(73).gameObject;
		cafe = pantalla1.transform.GetChild(69).gameObject;
		tazonGrande = pantalla1.transform.GetChild(75).gameObject;
		tazonGrande2 = pantalla1.transform.GetChild (57).gameObject;
		popComida = pantalla1.transform.GetChild(76).gameObject;
		btnComida = popComida.transform.GetChild(2).GetComponent<Button>();
		// Some popups are found by name, so renaming them in the scene makes Find return null and
		// the chained call throw here.
		btnPopPlatillo1 = pantalla1.transform.Find("popFinalComida").GetChild(2).GetComponent<Button>();
		btnPopHete = pantalla1.transform.Find("popHete").GetChild(2).GetComponent<Button>();
		btnPopFinalR1 = pantalla1.transform.Find("popFinalReto").transform.GetChild(2).GetComponent<Button>();
		btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
		btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
		btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
		btnInicio = Menu1.transform.GetChild(1).GetChild(3).GetComponent<Button>();
		zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();
		btnSalir = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();
		btnFicha1 = Menu1.transform.GetChild(1).GetChild(0).GetComponent<Button>();
		btnGlosario1 = Menu1.transform.GetChild(1).GetChild(1).GetComponent<Button>();
		btnCreditos1 = Menu1.transform.GetChild(1).GetChild(2).GetComponent<Button>();
		zonaFicha1 = Menu1.transform.GetChild(2).GetChild(4).GetComponent<Button>();

		//audios
		audios = GetComponents<AudioSource>();
		audios[0].volume = (float)0.4;
		audios[1].volume = (float)1.0;
		playSound("Seeing_Is_Believing_master",audios[0]);

		// Each lambda just forwards to a handler; the challenge buttons pass themselves so
		// btnReto1 can switch on the button's name.
		btnEntrar.onClick.AddListener (() => 
		{
			btnAceptar();
		});
		
		reto1.onClick.AddListener (() => 
		{
			btnReto1(reto1);
		});		
		
		reto2.onClick.AddListener (() => 
		{
			btnReto1(reto2);
		});		
		
		reto3.onClick.AddListener (() => 
		{
			btnReto1(reto3);
		});		
		
		reto4.onClick.AddListener (() => 
		{
			btnReto1(reto4);
		});

		proyecto.onClick.AddListener (() => 
		{
			btnReto1(proyecto);
		});		
		
		retoFinal.onClick.AddListener (() => 
		{
			btnReto1(retoFinal);
		});
		
		//Reto 1
		btnPopP1.onClick.AddListener (() => 
		{
			popBtnPopP1();
		});
		btnImantacion.onClick.AddListener (() => 
		{
			btnImantar();
		});
		lupa.onClick.AddListener (() => 
		{
			Brillos();
		});
		btnMezclas.onClick.AddListener (() => 
		{
			inicioMezclas();
		});
		btnS.onClick.AddListener (() => 
		{
			btnSoluble();
		});
		btnIn.onClick.AddListener (() => 
		{
			btnInsoluble();
		});
		btnRetMez.onClick.AddListener (() => 
		{
			btnAceptarRetros();
		});
		btnComida.onClick.AddListener (() => 
		{
			cerrarPopComida();
		});
		btnPopPlatillo1.onClick.AddListener (() => 
		{
			cerrarPopPlatillo1();
		});
		btnPopHete.onClick.AddListener (() => 
		{
			cerrarPopHete();
		});
		btnPopFinalR1.onClick.AddListener (() => 
		{
			cerrarPopFinal1();
		});

		// Both menus go through handlers that switch on the clicked button's name: "1" to "3" open
		// a panel and "4" leaves.
		btnMenu.onClick.AddListener (() => 
		{
			AbrirMenu();
		});
		btnFicha.onClick.AddListener (() => 
		{
			abrirExtras(btnFicha);
		});
		btnGlosario.onClick.AddListener (() => 
		{
			abrirExtras(btnGlosario);
		});
		btnCreditos.onClick.AddListener (() => 
		{
			abrirExtras(btnCreditos);
		});
		zonaFicha.onClick.AddListener (() => 
		{
			cerrarExtras();
		});
		btnInicio.onClick.AddListener (() => 
		{
			abrirExtras1(btnInicio);
		});
		btnMenu1.onClick.AddListener (() => 
		{
			AbrirMenu1();
		});
		btnFicha1.onClick.AddListener (() => 
		{
			abrirExtras1(btnFicha1);
		});
		btnGlosario1.onClick.AddListener (() => 
		{
			abrirExtras1(btnGlosario1);
		});
		btnCreditos1.onClick.AddListener (() => 
		{
			abrirExtras1(btnCreditos1);
		});
		zonaFicha1.onClick.AddListener (() => 
		{
			cerrarExtras1();
		});
		// The cover's intro popup is looked up by the names pop and btnAceptar under the cover
		// canvas.
		btnPopInicio = portada.transform.GetChild(0).Find("pop").Find("btnAceptar").GetComponent<Button>();
		btnPopInicio.onClick.AddListener (() => 
		{
			cerrarPopInicio();
		});
		btnSalir.onClick.AddListener (() => 
		{
			abrirExtras(btnSalir);
		});
		//Botones opcionales en pantalla
		btnGlobo1 = pantalla1.transform.Find("pop1").GetComponent<Button>();
		btnGlobo1.onClick.AddListener (() => 
		{
			accionGlobo1();
		});
		btnGlobo2 = pantalla1.transform.Find("pop2").GetComponent<Button>();
		btnGlobo2.onClick.AddListener (() => 
		{
			accionGlobo2();
		});
		btnGloboG1 = pantalla1.transform.Find("globoGrandeM").GetComponent<Button>();
		btnGloboG1.onClick.AddListener (() => 
		{
			accionGloboG1();
		});
		btnGloboG2 = pantalla1.transform.Find("globoGrandeC").GetComponent<Button>();
		btnGloboG2.onClick.AddListener (() => 
		{
			accionGloboG2();
		});
		// Defaults are written only when a key is missing, so stored ids survive restarts; IdOda
		// starts at 4.
		if (!PlayerPrefs.HasKey ("IdMiembro")) {
			PlayerPrefs.SetInt ("IdMiembro", 0);
		}
		if (!PlayerPrefs.HasKey ("IdOda")) {
			PlayerPrefs.SetInt ("IdOda", 4);
		}

    }

    /// <summary>
    /// Starts a typewriter run over time seconds; Update draws the text into whatever label
    /// currently holds.
    /// </summary>
    public void animateString(float time, string t)
    {
        //Inicia la animación de la historia
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }
	/// <summary>
	/// Dragging is handled only while the first challenge is visible; typing below runs on any
	/// screen.
	/// </summary>
	void Update () {		
		if (Reto1Obj.activeInHierarchy && !pops) {
			// Far-off default point so the raycast hits nothing when there is neither touch nor
			// mouse.
			Vector3 worldPosition = new Vector3(-100000, -100000, 0);
			if (Input.touchCount > 0)//touch
				worldPosition = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);//get point of touch
			else if (Input.mousePresent)//mouse
				worldPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);//get point of click
			// A zero-length 2D raycast returns the collider under the point, or a hit whose
			// collider is null.
			RaycastHit2D hit = Physics2D.Raycast(worldPosition, Vector2.zero);
			// && binds tighter than ||, so this reads as a touch that just began, or a mouse press
			// this frame.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
				// When nothing is under the pointer, hit.collider is null and the exception is
				// swallowed, so nothing gets picked.
				try{
					if (!mezclando) {
						// Only these names can be dragged: the magnet, the mixing materials, the
						// recipe ingredients and the sorting items.
						if(hit.collider.gameObject.name == "iman" || hit.collider.gameObject.name == "aceite" || hit.collider.gameObject.name == "arroz" || hit.collider.gameObject.name == "cafe"|| hit.collider.gameObject.name == "azucar" || hit.collider.gameObject.name == "lentejas" || hit.collider.gameObject.name == "chocolate" || hit.collider.gameObject.name == "fresas" || hit.collider.gameObject.name == "frambuesas" || hit.collider.gameObject.name == "melon" || hit.collider.gameObject.name == "kiwi" || hit.collider.gameObject.name == "aguaCom" || hit.collider.gameObject.name == "jitomate" || hit.collider.gameObject.name == "brocoli" || hit.collider.gameObject.name == "calabazas" || hit.collider.gameObject.name == "zanahorias" || hit.collider.gameObject.name == "jugo" || hit.collider.gameObject.name == "cereal" || hit.collider.gameObject.name == "lecheCom" || hit.collider.gameObject.name == "jugoNaranja" || hit.collider.gameObject.name == "sopaVerdura" || hit.collider.gameObject.name == "aguaL" || hit.collider.gameObject.name == "cafeM" || hit.collider.gameObject.name == "ensaladaF"|| hit.collider.gameObject.name == "aguaN" || hit.collider.gameObject.name == "cerealM") {
							elem = hit.collider.gameObject;
							posIni = elem.transform.localPosition;
							dragging = true;
						}
					}
				}catch{ } 
			}
			// Runs every frame while a touch moves or the mouse button is held.
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetMouseButton(0)) {
				if (dragging) {
					// Touch input puts the item 0.5 world units above the finger so it stays
					// visible; z is kept so sorting order does not change.
					elem.transform.position = new Vector3 (worldPosition.x, worldPosition.y+(Input.touchCount >0 ? 0.5f : 0), elem.transform.position.z);
					if (elem.name == "iman") {
						// Utensils must be reached in order; for example, with uten at 1 only the
						// fork within 60 local units counts, and the spoon check is skipped
						// because uten is no longer 0.
						if (Vector3.Distance(elem.transform.localPosition, cuchara.transform.localPosition) < 60 && uten == 0){
							// Moving to its slot and playing New State stops the glow that Brillos
							// may have started.
							cuchara.transform.localPosition = pos1;cuchara.GetComponent<Animator>().Play("New State");
							animateString(2, "¿Dónde está el tenedor?");
							uten++;
							est += 2;
							estrellas.text = est.ToString();
							playSound("GanarEstrella",audios[1]);
							metales++;
						}else if (Vector3.Distance(elem.transform.localPosition, tazon.transform.localPosition) < 60 && uten == 2){
							tazon.transform.localPosition = pos2;tazon.GetComponent<Animator>().Play("New State");
							animateString(2, "¿Dónde está el cuchillo?");
							uten++;
							est += 2;
							estrellas.text = est.ToString();
							metales++;
							playSound("GanarEstrella",audios[1]);
						}else if (Vector3.Distance(elem.transform.localPosition, tenedor.transform.localPosition) < 60 && uten == 1){
							tenedor.transform.localPosition = pos3;tenedor.GetComponent<Animator>().Play("New State");
							animateString(2, "¿Dónde está el tazón?");
							uten++;
							est += 2;
							estrellas.text = est.ToString();
							metales++;
							playSound("GanarEstrella",audios[1]);
						}else if (Vector3.Distance(elem.transform.localPosition, cuchillo.transform.localPosition) < 60 && uten == 3){
							cuchillo.transform.localPosition = pos4;cuchillo.GetComponent<Animator>().Play("New State");
							est += 2;
							estrellas.text = est.ToString();
							metales++;
							playSound("GanarEstrella",audios[1]);
						}
						// Turning dragging off ends this drag, so the popup opens once and the
						// magnet stays where it was.
						if (metales == 4){
							popImantacion.SetActive(true);
							dragging = false;
						}
					}
				}
			}
			// On release the drop is judged; rand 0 uses a 100-unit radius and rand 1 uses 70.
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0)) {
				if (dragging) {
					if(rand == 0){
						// Sorting basket drops count only while the basket is active; the item
						// disappears whether the answer is right or wrong.
						if(Vector3.Distance(elem.transform.localPosition, pantalla1.transform.Find("canasta1B").transform.localPosition) < 100 && pantalla1.transform.Find("canasta1B").gameObject.activeInHierarchy){
							if (elem.name == "sopaVerdura" || elem.name == "ensaladaF") {
								est += 2;
								pantalla1.transform.Find ("estrellas2").GetChild (1).GetComponent<Text> ().text = est.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else {
								playSound ("Sound_error", audios [1]);
							}
							elem.SetActive(false);
							contH++;
							// Four drops in all, right or wrong, end the sorting; the final popup
							// comes 2 seconds later.
							if(contH == 4){
								Invoke("sonidoFinal", 2);
							}
						}
						if(Vector3.Distance(elem.transform.localPosition, pantalla1.transform.Find("canasta2B").transform.localPosition) < 100 && pantalla1.transform.Find("canasta2B").gameObject.activeInHierarchy){
							if (elem.name == "cafeM" || elem.name == "aguaL") {
								est += 2;
								pantalla1.transform.Find ("estrellas2").GetChild (1).GetComponent<Text> ().text = est.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else {
								playSound ("Sound_error", audios [1]);
							}
							elem.SetActive(false);
							contH++;
							if(contH == 4){
								Invoke("sonidoFinal", 2);
							}
						}
						// Fruit salad: all four fruits must land in the bowl; each one stays there
						// with its collider off so it cannot be dragged again.
						if(numCom == 0 && cena){
							if(Vector3.Distance(elem.transform.localPosition, tazonGrande.transform.localPosition) < 100) {
								if (elem.name == "fresas" || elem.name == "frambuesas" || elem.name == "melon" || elem.name == "kiwi") {
									if (elem.name == "kiwi") {
										poskiwi = posIni;
									} else if (elem.name == "frambuesas") {
										posFram = posIni;
									}
									elem.transform.localPosition = tazonGrande.transform.localPosition;
									elem.GetComponent<BoxCollider2D>().enabled = false;
									numIngred++;
									// Fourth fruit: 2 stars, numCom moves to 1, and the vegetable
									// soup items appear.
									if (numIngred == 4) {
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom ++;
										animateString (4, "Ahora hagamos una sopa de verduras.");
										fresas.SetActive (false);
										frambuesas.SetActive (false);
										melon.SetActive (false);
										kiwi.transform.localPosition = poskiwi;
										kiwi.GetComponent<BoxCollider2D>().enabled = true;
										frambuesas.transform.localPosition = poskiwi;
										frambuesas.GetComponent<BoxCollider2D>().enabled = true;
										botAgua.SetActive (true);
										calabazas.SetActive (true);
										zanahorias.SetActive (true);
										numIngred = 0;
									}
								} else {
									// A wrong ingredient, or a drop outside the bowl, returns the
									// item and plays the error sound.
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(numCom == 1){
							if(Vector3.Distance(elem.transform.localPosition, tazonGrande.transform.localPosition) < 100) {
								if (elem.name == "aguaCom" || elem.name == "jitomate" || elem.name == "brocoli" || elem.name == "calabazas"|| elem.name == "zanahorias") {
									if (elem.name == "aguaCom") {
										elem.SetActive(false);
										posAgua = posIni;
									} else if (elem.name == "jitomate") {
										posJitomate = posIni;
									} else if (elem.name == "brocoli") {
										posBroc = posIni;
									}
									elem.transform.localPosition = tazonGrande.transform.localPosition;
									elem.GetComponent<BoxCollider2D>().enabled = false;
									numIngred++;
									// Soup done: water, tomato and broccoli go back to their saved
									// spots with colliders on, and the glass, juice and sugar
									// appear while both bowls hide.
									if (numIngred == 5) {
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom ++;
										animateString(4, "De bebida vamos a preparar una rica agua de limón.");
										kiwi.SetActive (false);
										botAgua.SetActive (true);
										calabazas.SetActive (false);
										zanahorias.SetActive (false);
										brocoli.SetActive (false);
										botAgua.transform.localPosition = posAgua;
										botAgua.GetComponent<BoxCollider2D>().enabled = true;
										jitomate.transform.localPosition = posJitomate;
										jitomate.GetComponent<BoxCollider2D>().enabled = true;
										brocoli.transform.localPosition = posBroc;
										brocoli.GetComponent<BoxCollider2D>().enabled = true;
										vaso.SetActive (true);
										jugoL.SetActive (true);
										azucar.SetActive (true);
										tazonGrande2.SetActive (false);
										tazonGrande.SetActive (false);
										numIngred = 0;
									}
								} else {
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(numCom == 2){
							if(Vector3.Distance(elem.transform.localPosition, vaso.transform.localPosition) < 100) {
								if (elem.name == "aguaCom" || elem.name == "jugo" || elem.name == "azucar") {
									if (elem.name == "aguaCom"){
										posAgua = posIni;
									}else if (elem.name == "azucar"){
										posAzucar = posIni;
									}
									elem.SetActive(false);
									numIngred ++;
									// Third item finishes the drink; water and sugar come back at
									// their saved spots and the cup and coffee appear.
									if(numIngred == 3){
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom++;
										animateString(4, "Por último necesitamos preparar un café.");	
										vaso.SetActive (false); 
										botAgua.transform.localPosition = posAgua;
										botAgua.GetComponent<BoxCollider2D>().enabled = true;
										botAgua.SetActive (true);
										azucar.transform.localPosition = posAzucar;
										azucar.GetComponent<BoxCollider2D>().enabled = true;
										azucar.SetActive (true);
										brocoli.SetActive (true);
										frambuesas.SetActive (false);
										jitomate.SetActive (false);
										cafe.SetActive (true);
										taza.SetActive (true);
										numIngred = 0;
									}
								} else {
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(numCom == 3){
							if(Vector3.Distance(elem.transform.localPosition, taza.transform.localPosition) < 100) {
								if (elem.name == "aguaCom" || elem.name == "azucar" || elem.name == "cafe") {
									elem.SetActive(false);
									numIngred++;
									if(numIngred == 3){
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom++;
										Invoke("globoPlatillo1", 2);
										numIngred = 0;
									}
								} else {
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(cena){
							elem.transform.localPosition = posIni;
						}

						// Mixing for rand 0: oil, rice, coffee or sugar within 120 units of child
						// 31 starts the mix animation, hides the item and blocks new pickups until
						// btnAceptarRetros.
						if (Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "aceite" || Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "arroz" || Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "cafe" || Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "azucar"){
						pantalla1.transform.GetChild(31).GetComponent<Animator>().Play("mezclar");
						Invoke("resultadoMezcla", 4.1f);
						elem.SetActive(false);
						numMez++;
						mezclando = true;
						}else if(!cena){
							elem.transform.localPosition = posIni;
						}
					} else {
						if(Vector3.Distance(elem.transform.localPosition, pantalla1.transform.Find("canasta1B").transform.localPosition) < 70 && pantalla1.transform.Find("canasta1B").gameObject.activeInHierarchy){
							if (elem.name == "cerealM" || elem.name == "ensaladaF") {
								est += 2;
								pantalla1.transform.Find ("estrellas2").GetChild (1).GetComponent<Text> ().text = est.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else {
								playSound ("Sound_error", audios [1]);
							}
							elem.SetActive(false);
							contH++;
							if(contH == 4){
								Invoke("sonidoFinal", 2);
							}
						}
						if(Vector3.Distance(elem.transform.localPosition, pantalla1.transform.Find("canasta2B").transform.localPosition) < 70 && pantalla1.transform.Find("canasta2B").gameObject.activeInHierarchy){
							if (elem.name == "cafeM" || elem.name == "aguaN") {
								est += 2;
								pantalla1.transform.Find ("estrellas2").GetChild (1).GetComponent<Text> ().text = est.ToString ();
								playSound ("GanarEstrella", audios [1]);
							} else {
								playSound ("Sound_error", audios [1]);
							}
							elem.SetActive(false);
							contH++;
							if(contH == 4){
								Invoke("sonidoFinal", 2);
							}
						}
						// Fruit salad again; when done, kiwi and raspberries go back with
						// colliders on, and cereal and milk appear.
						if(numCom == 0 && cena){
							if(Vector3.Distance(elem.transform.localPosition, tazonGrande.transform.localPosition) < 70) {
								if (elem.name == "fresas" || elem.name == "frambuesas" || elem.name == "melon" || elem.name == "kiwi") {
									if (elem.name == "kiwi") {
										poskiwi = posIni;
									} else if (elem.name == "frambuesas") {
										posFram = posIni;
									}
									elem.transform.localPosition = tazonGrande.transform.localPosition;
									elem.GetComponent<BoxCollider2D>().enabled = false;
									numIngred++;
									if (numIngred == 4) {
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom ++;
										animateString (4, "¿Y si cenamos cereal con leche?");
										fresas.SetActive (false);
										melon.SetActive (false);
										kiwi.transform.localPosition = poskiwi;
										kiwi.GetComponent<BoxCollider2D>().enabled = true;
										frambuesas.transform.localPosition = posFram;
										frambuesas.GetComponent<BoxCollider2D>().enabled = true;
										brocoli.SetActive (false);
										jitomate.SetActive (false);
										cereal.SetActive (true);
										leche.SetActive (true);
										numIngred = 0;
									}
								} else {
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(numCom == 1){
							if(Vector3.Distance(elem.transform.localPosition, tazonGrande.transform.localPosition) < 70) {
								if (elem.name == "cereal" || elem.name == "lecheCom") {
									elem.SetActive(false);
									elem.GetComponent<BoxCollider2D>().enabled = false;
									numIngred++;
									if (numIngred == 2) {
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom ++;
										animateString(4, "De bebida vamos a preparar una rica agua de naranja.");
										cereal.SetActive (false);
										leche.SetActive (false);
										kiwi.SetActive (false);
										frambuesas.SetActive (false);
										vaso.SetActive (true);
										jugoN.SetActive (true);
										azucar.SetActive (true);
										jitomate.SetActive (true);
										botAgua.SetActive (true);
										tazonGrande2.SetActive (false);
										tazonGrande.SetActive (false);
										numIngred = 0;
									}
								} else {
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(numCom == 2){
							if(Vector3.Distance(elem.transform.localPosition, vaso.transform.localPosition) < 70) {
								if (elem.name == "aguaCom" || elem.name == "jugoNaranja" || elem.name == "azucar") {
									if (elem.name == "aguaCom"){
										posAgua = posIni;
									}else if (elem.name == "azucar"){
										posAzucar = posIni;
									}
									elem.SetActive(false);
									numIngred ++;
									if(numIngred == 3){
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom++;
										animateString(4, "Por último necesitamos preparar un café.");	
										vaso.SetActive (false); 
										jugoN.SetActive (false);
										botAgua.transform.localPosition = posAgua;
										botAgua.GetComponent<BoxCollider2D>().enabled = true;
										botAgua.SetActive (true);
										azucar.transform.localPosition = posAzucar;
										azucar.GetComponent<BoxCollider2D>().enabled = true;
										azucar.SetActive (true);
										jitomate.SetActive (false);
										taza.SetActive (true);
										cafe.SetActive (true);
										brocoli.SetActive (true);
										numIngred = 0;
									}
								} else {
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(numCom == 3){
							if(Vector3.Distance(elem.transform.localPosition, taza.transform.localPosition) < 70) {
								if (elem.name == "aguaCom" || elem.name == "azucar" || elem.name == "cafe") {
									elem.SetActive(false);
									numIngred++;
									if(numIngred == 3){
										est += 2;
										estrellas.text = est.ToString ();
										playSound ("GanarEstrella", audios [1]);
										numCom++;
										Invoke("globoPlatillo1", 2);
										numIngred = 0;
									}
								} else {
									elem.transform.localPosition = posIni;
									playSound ("Sound_error", audios [1]);
								}
							}else {
								elem.transform.localPosition = posIni;
								playSound ("Sound_error", audios [1]);
							}
						}else if(cena){
							elem.transform.localPosition = posIni;
						}

						// Mixing for rand 1 accepts lentils, chocolate, coffee or rice.
						if (Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "lentejas" || Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "chocolate" || Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "cafe" || Vector3.Distance(elem.transform.localPosition, pantalla1.transform.GetChild (31).gameObject.transform.localPosition) < 120 && elem.name == "arroz"){
							pantalla1.transform.GetChild(31).GetComponent<Animator>().Play("mezclar");
						Invoke("resultadoMezcla", 4.1f);
						elem.SetActive(false);
						numMez++;
						mezclando = true;
						}else if(!cena){
							elem.transform.localPosition = posIni;
						}
					}
				}
				// Every release ends the drag, accepted or not.
				dragging = false;
			}
		}

		// Without a running typewriter, nothing more happens this frame.
		if (!animationStarted)
			return;

		// The countdown is clamped at 0 and animationStarted stays true, so the full line is
		// written again every frame until something sets it false.
		timeAnimation -= Time.deltaTime;
		if (timeAnimation <= 0)
		{
			//Termina la animación
			timeAnimation = 0f;
		}
		// Characters shown grow linearly with time: for a 40-character line over 4 seconds, after
		// 1 second (4-3)*40/4 = 10 characters; at 0 all 40 show.
		label.text = text.Substring (0, (int)(((timeTotal - timeAnimation)) * text.Length / timeTotal));
	}
	void cerrarPopInicio(){
		portada.transform.GetChild(0).Find("pop").gameObject.SetActive(false);
	}
	/// <summary>
	/// Runs 2 seconds after the fourth sorting drop.
	/// </summary>
	void sonidoFinal(){
		pantalla1.transform.Find("popFinalReto").gameObject .SetActive(true);
		playSound("TerminarReto",audios[1]);
	}
	/// <summary>
	/// Called 4.1 seconds after a mix starts: stops the animation, shows the result image for the
	/// material in elem (children 48 to 53), and shows the soluble and insoluble buttons.
	/// </summary>
	void resultadoMezcla(){
		pantalla1.transform.GetChild(31).GetComponent<Animator>().Play("New State");
		if(elem.name == "aceite"){
			pantalla1.transform.GetChild(48).gameObject.SetActive(true);
		}else if (elem.name == "arroz"){
			pantalla1.transform.GetChild(49).gameObject.SetActive(true);
		}else if (elem.name == "cafe"){
			pantalla1.transform.GetChild(51).gameObject.SetActive(true);
		}else if (elem.name == "azucar"){
			pantalla1.transform.GetChild(50).gameObject.SetActive(true);
		}else if (elem.name == "lentejas"){
			pantalla1.transform.GetChild(53).gameObject.SetActive(true);
		}else if (elem.name == "chocolate"){
			pantalla1.transform.GetChild(52).gameObject.SetActive(true);
		}
		pantalla1.transform.GetChild(29).gameObject.SetActive(true);
		pantalla1.transform.GetChild(30).gameObject.SetActive(true);
	}

	/// <summary>
	/// Soluble answer: coffee, sugar and chocolate are right and add 2 stars; oil, rice and lentils
	/// get an error note. When numMez is 4 the text says to move on to dinner.
	/// </summary>
	void btnSoluble() {
		pantalla1.transform.GetChild(56).gameObject.SetActive(true);
		if(elem.name == "aceite"){
			if(numMez == 4){
			pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El aceite es INSOLUBLE, sigamos con la cena.";
			}else{
			pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El aceite es INSOLUBLE, intenta con otro ingrediente.";
			}
			playSound("Sound_error",audios[1]);
		}else if(elem.name == "arroz"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El arroz es INSOLUBLE, sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El arroz es INSOLUBLE, intenta con otro ingrediente.";
			}
			playSound("Sound_error",audios[1]);
		}else if(elem.name == "cafe"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora prueba con otro ingrediente.";
			}
			est += 2;
			estrellas.text = est.ToString();
			playSound("GanarEstrella",audios[1]);
		}else if(elem.name == "azucar"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora prueba con otro ingrediente.";
			}
			est += 2;
			estrellas.text = est.ToString();
			playSound("GanarEstrella",audios[1]);
		}else if(elem.name == "lentejas"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "Las lentejas son INSOLUBLES, sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "Las lentejas son INSOLUBLES, intenta con otro ingrediente.";
			}
			playSound("Sound_error",audios[1]);
		}else if(elem.name == "chocolate"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora prueba con otro ingrediente.";
			}
			est += 2;
			estrellas.text = est.ToString();
			playSound("GanarEstrella",audios[1]);
		}
	}
	/// <summary>
	/// Insoluble answer, mirror of btnSoluble: oil, rice and lentils are right.
	/// </summary>
	void btnInsoluble() {
		pantalla1.transform.GetChild(56).gameObject.SetActive(true);
		if(elem.name == "aceite"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora prueba con otro ingrediente.";
			}
			est += 2;
			estrellas.text = est.ToString();
			playSound("GanarEstrella",audios[1]);
		}else if(elem.name == "arroz"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora prueba con otro ingrediente.";
			}
			est += 2;
			estrellas.text = est.ToString();
			playSound("GanarEstrella",audios[1]);
		}else if(elem.name == "cafe"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El café instantáneo es SOLUBLE, sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El café instantáneo es SOLUBLE, intenta con otro ingrediente.";
			}
			playSound("Sound_error",audios[1]);
		}else if(elem.name == "azucar"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El azúcar es SOLUBLE, sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El azúcar es SOLUBLE, intenta con otro ingrediente.";
			}
			playSound("Sound_error",audios[1]);
		}else if(elem.name == "lentejas"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "¡Bien hecho! Ahora prueba con otro ingrediente.";
			}
			est += 2;
			estrellas.text = est.ToString();
			playSound("GanarEstrella",audios[1]);
		}else if(elem.name == "chocolate"){
			if(numMez == 4){
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El chocolate en polvo es SOLUBLE, sigamos con la cena.";
			}else{
				pantalla1.transform.GetChild(56).GetChild(1).GetComponent<Text>().text = "El chocolate en polvo es SOLUBLE, intenta con otro ingrediente.";
			}
			playSound("Sound_error",audios[1]);
		}
	}
	/// <summary>
	/// Closing feedback hides the answer buttons and every result image, then allows new pickups.
	/// </summary>
	void btnAceptarRetros() {
		pantalla1.transform.GetChild(56).gameObject.SetActive(false);
		pantalla1.transform.GetChild(29).gameObject.SetActive(false);
		pantalla1.transform.GetChild(30).gameObject.SetActive(false);
		for (int i = 48; i < 54; i++) {
			pantalla1.transform.GetChild(i).gameObject.SetActive(false);
		}
		mezclando = false;
		// After the fourth mix the mixing screen is torn down, parteReto becomes 4, and both
		// bubbles are cleared so the next tap types the post-mix lines.
		if(numMez == 4){
			pantalla1.transform.GetChild (31).gameObject.SetActive (false);
			pantalla1.transform.GetChild (33).gameObject.SetActive (false);
			pantalla1.transform.GetChild (35).gameObject.SetActive (false);
			pantalla1.transform.GetChild (37).gameObject.SetActive (false);
			pantalla1.transform.GetChild (39).gameObject.SetActive (false);
			pantalla1.transform.GetChild (41).gameObject.SetActive (false);
			pantalla1.transform.GetChild (43).gameObject.SetActive (false);
			pantalla1.transform.GetChild (45).gameObject.SetActive (false);
			pantalla1.transform.GetChild (47).gameObject.SetActive (false);
			pantalla1.transform.GetChild(28).gameObject.SetActive(false);
			pantalla1.transform.GetChild(54).gameObject.SetActive(false);
			pantalla1.transform.GetChild(1).gameObject.SetActive(true);
			pantalla1.transform.GetChild(2).gameObject.SetActive(true);
			Invoke("globoComida1", 1);
			parteReto = 4;
			btnGlobo1.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			btnGlobo2.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
			// label goes null together with animationStarted false, so Update never writes through
			// a stale Text.
			animationStarted = false;
			label = null;
		}
	}

	/// <summary>
	/// Bubble 25 gets font size 28 for the longer post-mix line; globo5 sets 24.
	/// </summary>
	void globoComida1(){
		pantalla1.transform.GetChild(25).gameObject.SetActive(true);
		Reto1Obj.transform.GetChild(0).GetChild(0).GetChild(25).GetChild(0).gameObject.GetComponent<Text>().fontSize = 28;
	}
	/// <summary>
	/// Opens the second bubble and lets the first dish accept drops.
	/// </summary>
	void globoComida2(){
		pantalla1.transform.GetChild(24).gameObject.SetActive(true);
		cena = true;
	}
	/// <summary>
	/// parteReto 5 makes the first bubble only repeat the current dish's line.
	/// </summary>
	void abrirPopComida(){
		popComida.SetActive(true);
		parteReto = 5;
	}
	/// <summary>
	/// Starts cooking: shows both bowls, the four fruits, plus broccoli and tomato, which stay as
	/// wrong choices.
	/// </summary>
	void cerrarPopComida(){
		popComida.SetActive(false);
		pantalla1.transform.GetChild(25).gameObject.SetActive(false);
		animateString(4, "Empecemos a preparar una ensalada de frutas.");
		tazonGrande2.SetActive (true);
		tazonGrande.SetActive (true);
		fresas.SetActive (true);
		frambuesas.SetActive (true);
		melon.SetActive (true);
		kiwi.SetActive (true);
		brocoli.SetActive (true);
		jitomate.SetActive (true);
	}

	void globoPlatillo1(){
		pantalla1.transform.GetChild(77).gameObject.SetActive(true);
		pantalla1.transform.GetChild(77).GetChild(1).GetComponent<Text>().text = "¡Genial! La cena está lista.";
	}

	/// <summary>
	/// After dinner: hides the cup and broccoli, shows the four dishes and the big bubble that
	/// leads into sorting.
	/// </summary>
	void cerrarPopPlatillo1(){
		pantalla1.transform.GetChild(77).gameObject.SetActive(false);
		pantalla1.transform.GetChild(24).gameObject.SetActive(false);
		taza.SetActive (false);
		brocoli.SetActive (false);
		pantalla1.transform.Find("limon").gameObject.SetActive(true);
		pantalla1.transform.Find("naranja").gameObject.SetActive(true);
		pantalla1.transform.Find("ensFrutas").gameObject.SetActive(true);
		pantalla1.transform.Find("sopaVerd").gameObject.SetActive(true);
		pantalla1.transform.Find("globoGrandeM").gameObject.SetActive(true);
	}

	/// <summary>
	/// Big bubble taps follow the same three cases as the small ones: full text does nothing, empty
	/// starts typing and schedules the next bubble, partial text jumps to the full line and
	/// shortens the wait to 1 second.
	/// </summary>
	void accionGloboG1(){
		if (pantalla1.transform.Find("globoGrandeM").gameObject.transform.GetChild(0).GetComponent<Text>().text == "Carolina, ¿sabes diferenciar las mezclas homogéneas de las heterogéneas?") {
			return;
		} else {
			label = pantalla1.transform.Find ("globoGrandeM").transform.GetChild (0).GetComponent<Text> ();
			if (label.text == string.Empty) {
				Invoke ("globoGrande2", 4.5f);
				animateString (4, "Carolina, ¿sabes diferenciar las mezclas homogéneas de las heterogéneas?");
			} else {
				// CancelInvoke with no arguments cancels every pending Invoke on this component,
				// not only the one this bubble scheduled.
				CancelInvoke ();
				animationStarted = false;
				label.text = "Carolina, ¿sabes diferenciar las mezclas homogéneas de las heterogéneas?";
				Invoke ("globoGrande2", 1);
			}
		}
	}
	
	void globoGrande2(){
		pantalla1.transform.Find("globoGrandeC").gameObject.SetActive(true);
	}
	/// <summary>
	/// Second big bubble, same three-case handling; it then opens the popup about mixture types.
	/// </summary>
	void accionGloboG2(){
		if (pantalla1.transform.Find("globoGrandeC").gameObject.transform.GetChild(0).GetComponent<Text>().text == "Mmmmm...") {
			return;
		} else {
			label = pantalla1.transform.Find ("globoGrandeC").transform.GetChild (0).GetComponent<Text> ();
			if (label.text == string.Empty) {
				Invoke ("popDiferencia", 4.2f);
				animateString (2f, "Mmmmm...");
			} else {
				CancelInvoke ();
				animationStarted = false;
				label.text = "Mmmmm...";
				Invoke ("popDiferencia", 1);
			}
		}
	}
	/// <summary>
	/// Hides both big bubbles and opens the popup explaining the two kinds of mixture.
	/// </summary>
	void popDiferencia(){
		pantalla1.transform.Find("globoGrandeC").gameObject.SetActive(false);
		pantalla1.transform.Find("globoGrandeM").gameObject.SetActive(false);
		pantalla1.transform.Find("popHete").gameObject.SetActive(true);
	}

	/// <summary>
	/// Sets up sorting: the dishes hide, the picnic scene, both baskets, their labels and the
	/// second star counter show, and rand picks which four items appear.
	/// </summary>
	void cerrarPopHete(){
		pantalla1.transform.Find("popHete").gameObject.SetActive(false);
		pantalla1.transform.Find("limon").gameObject.SetActive(false);
		pantalla1.transform.Find("naranja").gameObject.SetActive(false);
		pantalla1.transform.Find("ensFrutas").gameObject.SetActive(false);
		pantalla1.transform.Find("sopaVerd").gameObject.SetActive(false);
		pantalla1.transform.Find("picnic").gameObject.SetActive(true);
		pantalla1.transform.Find("canasta1").gameObject.SetActive(true);
		pantalla1.transform.Find("canasta2").gameObject.SetActive(true);
		pantalla1.transform.Find("canasta1B").gameObject.SetActive(true);
		pantalla1.transform.Find("canasta2B").gameObject.SetActive(true);
		pantalla1.transform.Find("hetero").gameObject.SetActive(true);
		pantalla1.transform.Find("homo").gameObject.SetActive(true);
		pantalla1.transform.Find("estrellas2").gameObject.SetActive(true);
		pantalla1.transform.Find("estrellas2").GetChild(1).GetComponent<Text>().text = est.ToString();
		if (rand == 0) {
			pantalla1.transform.Find ("ensaladaF").gameObject.SetActive (true);
			pantalla1.transform.Find ("sopaVerdura").gameObject.SetActive (true);
			pantalla1.transform.Find ("aguaL").gameObject.SetActive (true);
			pantalla1.transform.Find ("cafeM").gameObject.SetActive (true);
		} else {
			pantalla1.transform.Find ("ensaladaF").gameObject.SetActive (true);
			pantalla1.transform.Find ("cerealM").gameObject.SetActive (true);
			pantalla1.transform.Find ("aguaN").gameObject.SetActive (true);
			pantalla1.transform.Find ("cafeM").gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Saves stars to PlayerPrefs and moves straight to the second challenge.
	/// </summary>
	void cerrarPopFinal1(){
		pantalla1.transform.Find("popFinalReto").gameObject.SetActive(false);
		PlayerPrefs.SetInt("od2_od4_estrellas", est);
		Reto1Obj.SetActive(false);
		RetoObj2.SetActive(true);
	}

	//INDEX
	public void btnAceptar(){
		index.SetActive (false);
		portada.SetActive (true);
		PlayerPrefs.SetInt("od2_od4_estrellas", 0);
	}
	/// <summary>
	/// The copy is taken while the cover is still active, so turning it back on returns to the
	/// cover; the challenge is picked by the button's object name.
	/// </summary>
	public void btnReto1(Button bot){
		Clon = Instantiate (this.gameObject);
		Clon.SetActive(false);
		portada.SetActive (false);
		if (bot.name == "Reto1") {
			Reto1Obj.SetActive(true);
			// Stars carry over from earlier challenges through PlayerPrefs.
			est = PlayerPrefs.GetInt("od2_od4_estrellas");
			estrellas.text = est.ToString();
			// A 0-second Invoke still runs on a later frame rather than right now.
			Invoke("globo1", 0);
		} else if (bot.name == "Reto2") {
			RetoObj2.SetActive(true);
		}else if (bot.name == "Reto3") {
			audios[0].volume = 0.8f;
			playSound("Birds_and_bees",audios[0]);
			Reto3Obj.SetActive(true);
		}else if (bot.name == "Reto4") {
			RetoObj4.SetActive(true);
		}else if (bot.name == "Proyecto") {
			ProyectoObj.SetActive(true);
		}else if (bot.name == "RetoFinal") {
			// The final challenge also records member, activity, start time and date for later
			// use.
			playSound("Fondoevaluacion",audios[0]);
			RetoFinalObj.SetActive(true);
			idMiembro = PlayerPrefs.GetInt ("IdMiembro").ToString();
			idOda = PlayerPrefs.GetInt ("IdOda").ToString();
			tiempoInicio = DateTime.Now.ToString("HH:mm");
			fecha = DateTime.Now.ToString("dd-MM-yyyy");
		}
	}

	void globo1(){
		pantalla1.transform.GetChild(24).gameObject.SetActive(true);
    }
	/// <summary>
	/// First bubble: hides the pointing hand, then acts by parteReto; at 0 or 2 it types the
	/// greeting and opens the second bubble.
	/// </summary>
	void accionGlobo1(){
		pantalla1.transform.Find("mano").gameObject.SetActive(false);
		if (btnGlobo1.gameObject.transform.GetChild(0).GetComponent<Text>().text == "Carolina, ¿te gustaría ayudarme a preparar la cena?") {
			return;
		} else {
			label = this.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(24).GetChild(0).gameObject.GetComponent<Text>();

			// After the magnet: types the next line and opens bubble 25 through globo5.
			if (parteReto == 3){
				if(label.text == "¿Te parece divertido ayudarme a preparar la cena?") {
					return;
				}else{
					if (label.text == string.Empty) {
						Invoke ("globo5", 4.5f);
						animateString (4, "¿Te parece divertido ayudarme a preparar la cena?");
					} else {
						CancelInvoke ();
						animationStarted = false;
						label.text = "¿Te parece divertido ayudarme a preparar la cena?";
						Invoke ("globo5", 1);
					}
				}
			}else if (parteReto == 4){
				if(label.text == "Vamos a preparar algunos platillos para la cena.") {
				return;
				}else{
					if (label.text == string.Empty) {
						animateString (4, "Vamos a preparar algunos platillos para la cena.");
						Invoke("abrirPopComida", 6);
					} else {
						CancelInvoke ();
						animationStarted = false;
						label.text = "Vamos a preparar algunos platillos para la cena.";
						Invoke ("abrirPopComida", 1);
					}
				}
			}else if (parteReto == 5){
				if (rand == 0) {
					if (numCom == 0) {
						label.text = "Empecemos a preparar una ensalada de frutas.";
						animationStarted = false;
					} else if (numCom == 1) {
						label.text = "Ahora hagamos una sopa de verduras.";
						animationStarted = false;
					} else if (numCom == 2) {
						label.text = "De bebida vamos a preparar una rica agua de limón.";
						animationStarted = false;
					} else if (numCom == 3) {
						label.text = "Por último necesitamos preparar un café.";
						animationStarted = false;
					}
				} else {
					if (numCom == 0) {
						label.text = "Empecemos a preparar una ensalada de frutas.";
						animationStarted = false;
					} else if (numCom == 1) {
						label.text = "¿Y si cenamos cereal con leche?";
						animationStarted = false;
					} else if (numCom == 2) {
						label.text = "De bebida vamos a preparar una rica agua de naranja.";
						animationStarted = false;
					} else if (numCom == 3) {
						label.text = "Por último necesitamos preparar un café.";
						animationStarted = false;
					}
				}
			}else {
				if (label.text == string.Empty) {
					Invoke ("globo2", 4.5f);
					animateString (4, "Carolina, ¿te gustaría ayudarme a preparar la cena?");
				} else {
					CancelInvoke ();
					animationStarted = false;
					label.text = "Carolina, ¿te gustaría ayudarme a preparar la cena?";
					Invoke ("globo2", 1);
				}
			}
		}
	}
	void globo2() {
		pantalla1.transform.GetChild(25).gameObject.SetActive(true);
	}
	/// <summary>
	/// Second bubble: during the hunt it repeats the current utensil question; after the magnet it
	/// leads to the mixing popup; after mixing it sets cena through globoComida2.
	/// </summary>
	void accionGlobo2() {
		if (btnGlobo2.gameObject.transform.GetChild(0).GetComponent<Text>().text == "Sí, pero necesitamos algunos utensilios.") {
			return;
		} else {
			label = this.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(25).GetChild(0).gameObject.GetComponent<Text>();
			if (parteReto == 2){
				if (uten == 0) {
					label.text = "¿Dónde está la cuchara?";
					animationStarted = false;
				} else if (uten == 1) {
					label.text = "¿Dónde está el tenedor?";
					animationStarted = false;
				} else if (uten == 2) {
					label.text = "¿Dónde está el tazón?";
					animationStarted = false;
				} else if (uten == 3) {
					label.text = "¿Dónde está el cuchillo?";
					animationStarted = false;
				}
			} else if (parteReto == 3) {
				if (label.text == "Sí, y me he dado cuenta de que algunos materiales se disuelven en el agua y otros no.") {
					return;
				} else {
					if (label.text == string.Empty) {
						Invoke ("popMezclas", 6);
						animateString (4, "Sí, y me he dado cuenta de que algunos materiales se disuelven en el agua y otros no.");
					} else {
						CancelInvoke ();
						animationStarted = false;
						label.text = "Sí, y me he dado cuenta de que algunos materiales se disuelven en el agua y otros no.";
						Invoke ("popMezclas", 1);
					}
				}
			} else if (parteReto == 4) {
				if (label.text == "Ahora que sé cuáles son los materiales solubles, ¿qué hacemos?") {
					return;
				} else {
					if (label.text == string.Empty) {
						animateString (4, "Ahora que sé cuáles son los materiales solubles, ¿qué hacemos?");
						Invoke ("globoComida2", 4.5f);
					} else {
						CancelInvoke ();
						animationStarted = false;
						label.text = "Ahora que sé cuáles son los materiales solubles, ¿qué hacemos?";
						Invoke ("globoComida2", 1);
					}
				}
			} else {
				if (label.text == string.Empty) {
					Invoke ("globo3", 7);
					animateString (4, "Sí, pero necesitamos algunos utensilios.");
				} else {
					CancelInvoke ();
					animationStarted = false;
					label.text = "Sí, pero necesitamos algunos utensilios.";
					Invoke ("globo3", 1);
				}
			}
		}
	}
	void globo3(){
		popP1.SetActive (true);
	}
	/// <summary>
	/// Starts the utensil hunt: hides the greeting bubbles, shows the magnet, types the first
	/// question, sets parteReto to 2 and draws rand.
	/// </summary>
	void popBtnPopP1(){
		popP1.SetActive (false);
		pantalla1.transform.GetChild(24).gameObject.SetActive(false);
		pantalla1.transform.GetChild(13).gameObject.SetActive(true);
		label = this.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(25).GetChild(0).gameObject.GetComponent<Text>();
		animateString(2f,"¿Dónde está la cuchara?");
		uten = 0;
		parteReto = 2;
		// Random.Range with ints excludes the upper bound, so rand is 0 or 1.
		rand = UnityEngine.Random.Range(0, 2);
		pantalla1.transform.GetChild(22).gameObject.SetActive(true);
		// Layout 1 moves the four utensils to the spots held by children 18 to 21; layout 0 keeps
		// their scene positions.
		if(rand == 1){
			cuchillo.transform.localPosition = pantalla1.transform.GetChild(18).transform.localPosition;
			cuchara.transform.localPosition = pantalla1.transform.GetChild(19).transform.localPosition;
			tazon.transform.localPosition = pantalla1.transform.GetChild(20).transform.localPosition;
			tenedor.transform.localPosition = pantalla1.transform.GetChild(21).transform.localPosition;
		}
	}
	/// <summary>
	/// Magnifier hint: plays a glow animation on the utensil that uten says is next.
	/// </summary>
	void Brillos() {
		if (uten == 0) {
			cuchara.GetComponent<Animator>().Play("cucharaB");
		} else if (uten == 1) {
			tenedor.GetComponent<Animator>().Play("tenedorB");
		} else if (uten == 2) {
			tazon.GetComponent<Animator>().Play("tazonB");
		} else if (uten == 3) {
			cuchillo.GetComponent<Animator>().Play("cuchillo");
		}
	}
	
	/// <summary>
	/// Ends the hunt: parteReto 3, bubbles cleared and typing stopped with label null so Update
	/// cannot write a stale line.
	/// </summary>
	void btnImantar() {
		popImantacion.SetActive(false);
		parteReto = 3;
		pantalla1.transform.GetChild(25).gameObject.SetActive(false);
        pantalla1.transform.GetChild(13).gameObject.SetActive(false);
		Invoke("globo4", 0);
		btnGlobo1.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
		btnGlobo2.gameObject.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
		animationStarted = false;
		label = null;
	}
	void globo4(){
		pantalla1.transform.GetChild(22).gameObject.SetActive(false);
		pantalla1.transform.GetChild(24).gameObject.SetActive(true);
	}
	void globo5() {
		pantalla1.transform.GetChild(25).gameObject.SetActive(true);
		Reto1Obj.transform.GetChild(0).GetChild(0).GetChild(25).GetChild(0).gameObject.GetComponent<Text>().fontSize = 24;
	}
	void popMezclas() {
		pantalla1.transform.GetChild(55).gameObject.SetActive(true);
	}
	/// <summary>
	/// Opens the mixing stage: shows the mixer (child 31) and other mixing pieces, hides the
	/// utensils and bubbles, and rand chooses children 32 to 39 or 40 to 47 as the materials.
	/// </summary>
	void inicioMezclas() {
		pantalla1.transform.GetChild(55).gameObject.SetActive(false);
		pantalla1.transform.GetChild(54).gameObject.SetActive(true);
		pantalla1.transform.GetChild(31).gameObject.SetActive(true);
		pantalla1.transform.GetChild(4).gameObject.SetActive(false);
		pantalla1.transform.GetChild(1).gameObject.SetActive(false);
		pantalla1.transform.GetChild(2).gameObject.SetActive(false);
		pantalla1.transform.GetChild(28).gameObject.SetActive(true);
		pantalla1.transform.GetChild(13).gameObject.SetActive(false);
		cuchara.SetActive(false);
		cuchillo.SetActive(false);
		tazon.SetActive(false);
		tenedor.SetActive(false);
		pantalla1.transform.GetChild(25).gameObject.SetActive(false);
		pantalla1.transform.GetChild(24).gameObject.SetActive(false);
		if (rand == 0) {
			for (int i = 32; i < 40; i++) {
				pantalla1.transform.GetChild(i).gameObject.SetActive(true);
			}
		}else{
			for (int i = 40; i < 48; i++) {
				pantalla1.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Builds a new list by repeatedly taking a random remaining element; e.g. [a,b,c] might give
	/// c, then a, then b. The input list is emptied by the call.
	/// </summary>
	ArrayList ShuffleList(ArrayList inputList){
		ArrayList randomList = new ArrayList();
		int randomIndex = 0;
		while (inputList.Count > 0){
			//Choose a random object in the list
			randomIndex = UnityEngine.Random.Range(0, inputList.Count);
			randomList.Add(inputList[randomIndex]);
			inputList.RemoveAt(randomIndex);
		}
		return randomList;
	}

	/// <summary>
	/// Toggles the cover menu's open or closed animation.
	/// </summary>
	void AbrirMenu(){
		if (!m) {
			Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
			m = true;
		} else {
			Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
			m = false;
		}
	}
	/// <summary>
	/// Names 1 to 3 open the panel under child 2 with the matching page; 4 reloads the active scene
	/// from scratch.
	/// </summary>
	void abrirExtras(Button bot){
		if (bot.name == "1") {
			Menu.transform.GetChild(2).gameObject.SetActive(true);
			Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
		}else if (bot.name == "2") {
			Menu.transform.GetChild(2).gameObject.SetActive(true);
			Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
		}else if (bot.name == "3") {
			Menu.transform.GetChild(2).gameObject.SetActive(true);
			Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
		}else if (bot.name == "4") {
			SceneManager.LoadScene (SceneManager.GetActiveScene().name);
		}
	}
	/// <summary>
	/// Hides the panel and every page so the next opening starts with only one page shown.
	/// </summary>
	void cerrarExtras(){
		Menu.transform.GetChild(2).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
	}
	void AbrirMenu1(){
		if (!m) {
			Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
			m = true;
		} else {
			Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
			m = false;
		}
	}
	/// <summary>
	/// Same as abrirExtras for the challenge's own menu, except 4 turns on the copy made in
	/// btnReto1 and destroys this object.
	/// </summary>
	void abrirExtras1(Button bot){
		if (bot.name == "1") {
			Menu1.transform.GetChild(2).gameObject.SetActive(true);
			Menu1.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
		}else if (bot.name == "2") {
			Menu1.transform.GetChild(2).gameObject.SetActive(true);
			Menu1.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
		}else if (bot.name == "3") {
			Menu1.transform.GetChild(2).gameObject.SetActive(true);
			Menu1.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
		}else if (bot.name == "4") {
			this.GetComponent<Oda2_4Reto1>().Clon.SetActive(true);
			Destroy (this.gameObject);
		}
	}
	void cerrarExtras1(){
		Menu1.transform.GetChild(2).gameObject.SetActive(false);
		Menu1.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
		Menu1.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
		Menu1.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs the load and play as a coroutine, so the clip starts only once the file has loaded.
	/// </summary>
	void playSound(string soundName,AudioSource audioSource) {
		StartCoroutine (pSound (soundName, audioSource));
	}

	private IEnumerator pSound(string soundName,AudioSource audioSource) {
		string pathToDownload = string.Empty;
		// The macOS editor reads sounds from StreamingAssets; every other platform reads from the
		// persistent data folder.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		// Spaces become underscores and .ogg is added, so "GanarEstrella" loads GanarEstrella.ogg.
		string newName = soundName.Replace (" ", "_");
		print ("path: " + pathToDownload);
		WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");
		yield return audio;
		// The clip is streamed from the file; a later call on the same source replaces the clip
		// that is playing.
		audioSource.clip = audio.GetAudioClip (true, true, AudioType.OGGVORBIS);
		audioSource.Play ();
	}
}
