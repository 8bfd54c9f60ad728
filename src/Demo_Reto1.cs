/*
 * Runs a multi-screen lesson from one root object, whose eight children are the screens in a fixed
 * order. Start finds the scene objects by child index or by name, hooks up every button, shuffles
 * the word pieces and starts the music. Each frame, while no popup sets `pops`, Update reads one
 * pointer (the first touch, else the mouse) and handles pressing, dragging and releasing. In the
 * first activity that means word pieces; in the map stage, vegetation pieces and then animal
 * pieces. Dialogue balloons are chained with Invoke and typed out at the end of Update, stars are
 * kept in counters and in PlayerPrefs, and each sound is loaded from an .ogg file by a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Must sit on a root with at least eight children, each with a Canvas as its first child, and at
/// least two AudioSource components on the same object. Nearly every reference below is a fixed
/// child index, so reordering the hierarchy silently retargets the code.
/// </summary>
public class Demo_Reto1 : MonoBehaviour
{
	/// <summary>
	/// Screen roots taken from children 0 to 7 of this object, in that order; Start reads them in
	/// that order too.
	/// </summary>
	private GameObject index, portada, Reto1Obj, RetoObj2, Reto3Obj, RetoObj4, RetoFinalObj, ProyectoObj;
	private Button btnEntrar, reto1, reto2, reto3, reto4, proyecto, retoFinal;

	private GameObject pantalla2, palabras1, palabras2, elem;
	private GameObject popRetro, popFinal1;
	private Button Zona, btnAceptar1, lupa, btnAceptarRetro, btnFinal1;
	/// <summary>
	/// Local positions read once in Start. pos1 to pos4 are the four word slots. The other pairs
	/// come from map children 2 to 13 and are used to snap placed animal pieces.
	/// </summary>
	private Vector3 pos1, con1, con2, mat1, mat2, past1, past2, esp1, esp2, trop1, trop2, vege1, vege2;
	private Vector3 pos2, pos3, pos4;
	/// <summary>
	/// Word pieces of the two word-activity variants, filled from the children of palabras1 and
	/// palabras2. Start then replaces each list with a shuffled copy, and Brillos walks it in that
	/// order.
	/// </summary>
	private ArrayList palabra1 = new ArrayList();
	private ArrayList palabra2 = new ArrayList();

	private GameObject pantalla1, pantalla3;
	private GameObject popMapa, Mapa, popfinalMapa, MapaFauna;
	private Button btnAceptarMapa, btnRetroMapa, btnFinalMapa, btnMapaAnim;

	private GameObject Menu, Menu1;
	private Button btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha;
	private Button btnMenu1, btnFicha1, btnGlosario1, btnCreditos1, zonaFicha1;

	private Button btnInicio, btnAcepIni, btnGlobo1, btnGlobo2, btnGlobo3, btnGlobo4, btnGlobo5, btnSalir;

	/// <summary>
	/// World position a dragged word piece had when it was picked up; a wrong drop puts the piece
	/// back here.
	/// </summary>
	private Vector3 posIni = new Vector3();
	/// <summary>
	/// Inactive copy of this whole object, made when a challenge is entered. abrirExtras1 with
	/// button "4" activates it and destroys this object, which returns to the state captured at
	/// copy time.
	/// </summary>
	public GameObject Clon;
	private string text;
	private Text label;
	/// <summary>
	/// animationStarted drives the typewriter text at the end of Update; dragging is true from a
	/// valid press until any release.
	/// </summary>
	private bool animationStarted, dragging;
	private float timeAnimation, timeTotal;
	/// <summary>
	/// estrellas counts stars in the running activity and est the animal-stage score. bienAnim
	/// counts correctly placed animals, and 3 ends the map stage. estrellasR1 carries stars between
	/// stages. palabra counts placed words, and 4 ends the word activity. brillo is the hint
	/// position in the shuffled list.
	/// </summary>
	private int rand, indice, estrellas, brillo, est, bienAnim, estrellasR1, palabra;
	/// <summary>
	/// While pops is true, Update ignores all pointer input. m is the open/closed toggle for both
	/// menus. u and o make the two end-of-activity checks fire once. The entra flags record which
	/// region an animal piece is over during a drag.
	/// </summary>
	private bool pops, m, u, entraConi, entraPast, entraMat, entraVeg, entraTrop;
	/// <summary>
	/// Set by EntrarMapa to 0 or 1 and used to pick which three regions and which pieces take part
	/// in the map round.
	/// </summary>
	private int randMapa;
	private GameObject pala;
	/// <summary>
	/// Index 0 plays music and index 1 plays effects; playSound is always given one of these two.
	/// </summary>
	private AudioSource[] audios;
	/// <summary>
	/// Filled in btnReto1 when the final challenge opens: member and ODA ids from PlayerPrefs, plus
	/// start time as "HH:mm" and date as "dd-MM-yyyy".
	/// </summary>
	public string tiempoInicio, fecha, idOda, idMiembro;
	private bool o;
	/// <summary>
	/// Runs once when the object is first active. The lookups must come before the AddListener
	/// calls and the shuffles that use their results. A copy made by btnReto1 runs this again when
	/// it is activated, getting its own listeners.
	/// </summary>
	void Start ()
	{
		// Each screen's first child is a Canvas; giving it the main camera as its world camera
		// lets its UI render and take clicks in that camera's space.
		index = transform.GetChild (0).gameObject;
		index.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		portada = transform.GetChild (1).gameObject;
		portada.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		Reto1Obj = transform.GetChild (2).gameObject;
		Reto1Obj.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		RetoObj2 = transform.GetChild (3).gameObject;
		RetoObj2.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		Reto3Obj = transform.GetChild (4).gameObject;
		Reto3Obj.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		RetoObj4 = transform.GetChild (5).gameObject;
		RetoObj4.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		RetoFinalObj = transform.GetChild (6).gameObject;
		RetoFinalObj.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
		ProyectoObj = transform.GetChild (7).gameObject;
		ProyectoObj.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;

		//Portada
		Menu = portada.transform.GetChild (0).GetChild (7).gameObject;
		// Reto1
		Menu1 = Reto1Obj.transform.GetChild (0).GetChild (3).gameObject;


		btnMenu = Menu.transform.GetChild (0).GetComponent<Button> ();
		btnMenu1 = Menu1.transform.GetChild (0).GetComponent<Button> ();



		//	Playa1
		pantalla1 = Reto1Obj.transform.GetChild (0).GetChild (0).gameObject;
		pantalla3 = Reto1Obj.transform.GetChild (0).GetChild (2).gameObject;
		btnEntrar = index.transform.GetChild (0).GetChild (6).GetComponent<Button> ();
		reto1 = portada.transform.GetChild (0).GetChild (1).GetComponent<Button> ();
		reto2 = portada.transform.GetChild (0).GetChild (2).GetComponent<Button> ();
		reto3 = portada.transform.GetChild (0).GetChild (3).GetComponent<Button> ();
		reto4 = portada.transform.GetChild (0).GetChild (4).GetComponent<Button> ();
		proyecto = portada.transform.GetChild (0).GetChild (5).GetComponent<Button> ();
		retoFinal = portada.transform.GetChild (0).GetChild (6).GetComponent<Button> ();
		Zona = Reto1Obj.transform.GetChild (0).GetChild (0).GetChild (7).GetComponent<Button> ();

		//	Nadar bolsa
		pantalla2 = Reto1Obj.transform.GetChild (0).GetChild (1).gameObject;
		btnAceptar1 = pantalla2.transform.GetChild (8).GetChild (3).GetComponent<Button> ();
		palabras1 = pantalla2.transform.GetChild (6).gameObject;
		palabras2 = pantalla2.transform.GetChild (7).gameObject;
		lupa = pantalla2.transform.GetChild (2).GetComponent<Button> ();
		// Target slots for the four words are children 9 to 12 of pantalla2. Update compares these
		// local positions with each dragged word's own localPosition, so a word's distance to its
		// slot is measured in local coordinates.
		pos1 = pantalla2.transform.GetChild (9).gameObject.transform.localPosition;
		pos2 = pantalla2.transform.GetChild (10).gameObject.transform.localPosition;
		pos3 = pantalla2.transform.GetChild (11).gameObject.transform.localPosition;
		pos4 = pantalla2.transform.GetChild (12).gameObject.transform.localPosition;

		// Popup shown on a wrong word drop (child 13) and popup shown after all four words (child
		// 14); each has its close button as child 3.
		popRetro = pantalla2.transform.GetChild (13).gameObject;
		btnAceptarRetro = popRetro.transform.GetChild (3).GetComponent<Button> ();

		popFinal1 = pantalla2.transform.GetChild (14).gameObject;
		btnFinal1 = popFinal1.transform.GetChild (3).GetComponent<Button> ();
		//	plaplaya2
		popMapa = pantalla3.transform.GetChild (3).gameObject;
		btnAceptarMapa = popMapa.transform.GetChild (3).GetComponent<Button> ();
		Mapa = pantalla3.transform.GetChild (4).gameObject;
		btnRetroMapa = Mapa.transform.GetChild (15).GetChild (3).GetComponent<Button> ();
		// Reference positions for animal pieces, read from Mapa children 2 to 13 in pairs. In the
		// animal stage a correct piece is moved to one of these.
		con1 = Mapa.transform.GetChild (2).gameObject.transform.localPosition;
		con2 = Mapa.transform.GetChild (3).gameObject.transform.localPosition;
		mat1 = Mapa.transform.GetChild (4).gameObject.transform.localPosition;
		mat2 = Mapa.transform.GetChild (5).gameObject.transform.localPosition;
		past1 = Mapa.transform.GetChild (6).gameObject.transform.localPosition;
		past2 = Mapa.transform.GetChild (7).gameObject.transform.localPosition;
		esp1 = Mapa.transform.GetChild (8).gameObject.transform.localPosition;
		esp2 = Mapa.transform.GetChild (9).gameObject.transform.localPosition;
		trop1 = Mapa.transform.GetChild (10).gameObject.transform.localPosition;
		trop2 = Mapa.transform.GetChild (11).gameObject.transform.localPosition;
		vege1 = Mapa.transform.GetChild (12).gameObject.transform.localPosition;
		vege2 = Mapa.transform.GetChild (13).gameObject.transform.localPosition;

		popfinalMapa = Mapa.transform.GetChild (16).gameObject;
		btnFinalMapa = popfinalMapa.transform.GetChild (3).GetComponent<Button> ();
		MapaFauna = pantalla3.transform.GetChild (5).gameObject;
		btnMapaAnim = MapaFauna.transform.GetChild (10).GetChild (3).GetComponent<Button> ();

		//	menu
		btnFicha = Menu.transform.GetChild (1).GetChild (0).GetComponent<Button> ();
		btnGlosario = Menu.transform.GetChild (1).GetChild (1).GetComponent<Button> ();
		btnCreditos = Menu.transform.GetChild (1).GetChild (2).GetComponent<Button> ();
		btnInicio = Menu1.transform.GetChild (1).GetChild (3).GetComponent<Button> ();
		zonaFicha = Menu.transform.GetChild (2).GetChild (4).GetComponent<Button> ();

		//	menu1
		btnFicha1 = Menu1.transform.GetChild (1).GetChild (0).GetComponent<Button> ();
		btnGlosario1 = Menu1.transform.GetChild (1).GetChild (1).GetComponent<Button> ();
		btnCreditos1 = Menu1.transform.GetChild (1).GetChild (2).GetComponent<Button> ();

		zonaFicha1 = Menu1.transform.GetChild (2).GetChild (4).GetComponent<Button> ();
		// The exit button sits in the front-screen menu but is routed through abrirExtras, which
		// acts on the button's name, so its effect depends on what it is named in the scene.
		btnSalir = Menu.transform.GetChild (1).GetChild (3).GetComponent<Button> ();
	
		btnSalir.onClick.AddListener (() =>
		{
			abrirExtras (btnSalir);});

		// GetComponents returns the sources in component order; the first one becomes the music
		// channel at volume 0.7 before the music starts on it.
		audios = GetComponents<AudioSource> (); 
		audios [0].volume = 0.7f;

		playSound ("Tropical_Jazz_Paradise", audios [0]);

			
		// metiendo en la lista las palabras
		//Nadar
		for (int i = 0; i < palabras1.transform.childCount; i++) {
			palabra1.Add (palabras1.transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < palabras2.transform.childCount; i++) {
			palabra2.Add (palabras2.transform.GetChild (i).gameObject);
		}
//Playa1
		btnAceptar1.onClick.AddListener(() => {popbtnAceptar();});
		// btn portada
		btnEntrar.onClick.AddListener (() => {btnAceptar();});
		// All six front-screen buttons share btnReto1, which picks the screen from the clicked
		// button's name, so the names "Reto1" to "RetoFinal" must match exactly.
		reto1.onClick.AddListener (() => {btnReto1(reto1);});
		reto2.onClick.AddListener (() => {btnReto1(reto2);});
		reto3.onClick.AddListener (() => {btnReto1(reto3);});
		reto4.onClick.AddListener (() => {btnReto1(reto4);});
		proyecto.onClick.AddListener (() => {btnReto1(proyecto);});
		retoFinal.onClick.AddListener (() => {btnReto1(retoFinal);});

		lupa.onClick.AddListener (() => {Brillos();});
		btnAceptarRetro.onClick.AddListener (() => {RetroOff();});
		btnFinal1.onClick.AddListener (() => {popFinalOff();});
		//plaplaya2
		btnAceptarMapa.onClick.AddListener (() => {EntrarMapa();});
		btnRetroMapa.onClick.AddListener (() => {cerrarRetroMapa();});
		btnFinalMapa.onClick.AddListener (() => {cerrarFinalMapa();});
		btnMapaAnim.onClick.AddListener (() => {MapaAnimFin();});

		btnMenu.onClick.AddListener (() => {AbrirMenu();});
		btnFicha.onClick.AddListener (() => {abrirExtras (btnFicha);});
		btnGlosario.onClick.AddListener (() => {abrirExtras (btnGlosario);});
		btnCreditos.onClick.AddListener (() => {abrirExtras (btnCreditos);});
		zonaFicha.onClick.AddListener (() => {cerrarExtras ();});
		btnInicio.onClick.AddListener (() => {abrirExtras1 (btnInicio);});
		btnMenu1.onClick.AddListener (() => {AbrirMenu1();});
		btnFicha1.onClick.AddListener (() => {abrirExtras1 (btnFicha1);});
		btnGlosario1.onClick.AddListener (() => {abrirExtras1 (btnGlosario1);});
		btnCreditos1.onClick.AddListener (() => {abrirExtras1 (btnCreditos1);});
		zonaFicha1.onClick.AddListener (() => {cerrarExtras1 ();});


		// Looked up by name path rather than index: child "Portada", then its first child, then
		// "pop", then "btnAceptar".
		btnAcepIni = transform.Find("Portada").GetChild(0).Find("pop").Find("btnAceptar").GetComponent<Button>();
		btnAcepIni.onClick.AddListener(()=>{cerrarPopInicio();});
		// The five dialogue balloons are buttons found by name, three on pantalla1 and two on
		// pantalla3; each click types or completes its balloon's line.
		btnGlobo1 = pantalla1.transform.Find("pop1").GetComponent<Button>();
		btnGlobo1.onClick.AddListener(()=>{accionG1();});
		btnGlobo2 = pantalla1.transform.Find("pop2").GetComponent<Button>();
		btnGlobo2.onClick.AddListener(()=>{accionG2();});
		btnGlobo3 = pantalla1.transform.Find("pop3").GetComponent<Button>();
		btnGlobo3.onClick.AddListener(()=>{accionG3();});
		btnGlobo4 = pantalla3.transform.Find("popHija").GetComponent<Button>();
		btnGlobo4.onClick.AddListener(()=>{accionG4();});
		btnGlobo5 = pantalla3.transform.Find("popMama").GetComponent<Button>();
		btnGlobo5.onClick.AddListener(()=>{accionG5();});

		// ShuffleList empties the list it is given and returns a new one, so the field must be
		// reassigned to the result.
		palabra1 = ShuffleList (palabra1);
		palabra2 = ShuffleList (palabra2);

		// Default ids are written only when the keys are absent, so stored values survive
		// restarts; btnReto1 repeats the same check before reading them.
		if (!PlayerPrefs.HasKey ("IdMiembro")) {
			PlayerPrefs.SetInt("IdMiembro",0);
		}
		if (!PlayerPrefs.HasKey ("IdOda")) {
			PlayerPrefs.SetInt("IdOda",1);
		}
	}

	// tiempos del pop
	public void animateString (float time, String t)
	{
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}


	/// <summary>
	/// Pointer handling runs in three phases in order: press picks up a piece, move drags it and
	/// previews regions, release scores it. Then the one-shot end checks run, and last the
	/// typewriter update, which runs even while a popup blocks input.
	/// </summary>
	void Update ()
	{
		//	RETO 1
		if (!pops) {
			// Far-off default point, so the raycast hits nothing when there is neither a touch nor
			// a mouse.
			Vector3 pos = new Vector3 (-100000f, -100000f, 0);
			if (Input.touchCount > 0) {
				pos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
			} else if (Input.mousePresent) {
				pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			}
			// A zero-direction 2D raycast only reports a collider containing the point. On a miss,
			// rayo.collider is null and the name check below throws; the empty catch turns such a
			// press into a no-op.
			RaycastHit2D rayo = Physics2D.Raycast (pos, Vector2.zero);

			//Tocar
			if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) || Input.GetMouseButtonDown (0)) {
				try {
					// Source pieces for vegetation and animals are never moved themselves: a copy
					// is made and dragged. Unity names it with the suffix "(Clone)", which the
					// move and release branches test for.
					if (rayo.collider.gameObject.name == "coniferas" || rayo.collider.gameObject.name == "matorral" || rayo.collider.gameObject.name == "pastizal" || rayo.collider.gameObject.name == "vegetacion" || rayo.collider.gameObject.name == "tropical" || rayo.collider.gameObject.name == "coniferas1" || rayo.collider.gameObject.name == "matorral1" || rayo.collider.gameObject.name == "pastizal1" || rayo.collider.gameObject.name == "vegetacion1" || rayo.collider.gameObject.name == "tropical1") {
						elem = Instantiate (rayo.collider.gameObject) as GameObject;
						// The copy goes under "mapa1" so its release is judged against the map;
						// its scale is reset because the copy keeps the source's scale after
						// reparenting.
						elem.transform.SetParent (Mapa.transform.Find ("mapa1").transform);
						elem.transform.position = rayo.collider.transform.position;
						elem.transform.localScale = new Vector3 (1, 1, 1);
						dragging = true;
					} else {
						print ("cosa");

						// Any other hit collider except "niña" and "bolsa" is dragged directly,
						// which is how word pieces move. Playing "New State" stops a hint glow
						// that Brillos may have started.
						if (rayo.collider.gameObject.name != "niña" && rayo.collider.gameObject.name != "bolsa") {
							elem = rayo.collider.gameObject;
							posIni = elem.transform.position;
							elem.GetComponent<Animator> ().Play ("New State");
							dragging = true;
						}
					}
				} catch (Exception e){}
			}
			//Mover
			if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved) || Input.GetMouseButton (0)) {
				if (dragging) {
					// On touch the piece is lifted 0.5 units above the finger so it stays visible;
					// with a mouse it sits on the cursor. Its z is taken from the "conOn" object.
					float al = Input.touchCount > 0 ? 0.5f : 0.0f;
					elem.transform.position = new Vector3 (pos.x, pos.y + al, Mapa.transform.Find ("mapa1").Find ("conOn").transform.position.z);

					// Preview for vegetation copies. Each of the five regions (children 0, 2, 4, 8
					// and 10 of Mapa child 1) is tinted with the dragged piece's own colour while
					// the piece is inside its polygon, and reset to white otherwise.
					if (elem.name == "coniferas(Clone)" || elem.name == "matorral(Clone)" || elem.name == "pastizal(Clone)" || elem.name == "vegetacion(Clone)" || elem.name == "tropical(Clone)") {
						Color aux;
						switch (elem.name) {
						case "coniferas(Clone)":
							aux = new Color (0.02352941f, 0.5764706f, 0.02352941f, 1);
							break;
						case "matorral(Clone)":
							aux = new Color (0.972549f, 0.2392157f, 0.4156863f ,1);
							break;
						case "pastizal(Clone)":
							aux = new Color (0.7294118f, 0, 0.5921569f ,1);
							break;
						case "vegetacion(Clone)":
							aux = new Color (0.4666667f, 0.8666667f, 0.9764706f, 1);
							break;
						case "tropical(Clone)":
							aux = new Color (0.4666667f, 0.8823529f, 0.0431372f ,1);
							break;
						default:
							aux = new Color (1, 1, 1, 1);
							break;
						}

						// The tint left here is what the release branch reads. A conifer piece
						// released inside region 0 leaves region 0 in the conifer colour and
						// scores. Released inside region 2, it tints region 2 instead, and region
						// 0 is still white, which gives the error popup.
						if (Mapa.transform.GetChild (1).GetChild (0).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							Mapa.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = aux;
						} else {
							Mapa.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
						}
						if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							Mapa.transform.GetChild (1).GetChild (2).GetComponent<Image> ().color = aux;
						} else {
							Mapa.transform.GetChild (1).GetChild (2).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
						}
						if (Mapa.transform.GetChild (1).GetChild (4).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							Mapa.transform.GetChild (1).GetChild (4).GetComponent<Image> ().color = aux;
						} else {
							Mapa.transform.GetChild (1).GetChild (4).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
						}
						if (Mapa.transform.GetChild (1).GetChild (8).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							Mapa.transform.GetChild (1).GetChild (8).GetComponent<Image> ().color = aux;
						} else {
							Mapa.transform.GetChild (1).GetChild (8).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
						}
						if (Mapa.transform.GetChild (1).GetChild (10).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							Mapa.transform.GetChild (1).GetChild (10).GetComponent<Image> ().color = aux;
						} else {
							Mapa.transform.GetChild (1).GetChild (10).GetComponent<Image> ().color = new Color (1, 1, 1, 1);
						}
					}


					// Preview for animal copies. Each candidate region is checked in turn: its
					// entra flag is set and its highlight (the next child index) plays "animC"
					// while the piece is inside; otherwise the flag is cleared and the highlight
					// reset. The release branch reads these flags.
					if (elem.name == "coniferas1(Clone)") {
						if (Mapa.transform.GetChild (1).GetChild (0).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraConi = true;
							Mapa.transform.GetChild (1).GetChild (1).GetComponent<Animator> ().Play ("animC");
						} else {
							entraConi = false;
							Mapa.transform.GetChild (1).GetChild (1).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraMat = true;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("animC");
						} else {
							entraMat = false;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (4).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraPast = true;
							Mapa.transform.GetChild (1).GetChild (5).GetComponent<Animator> ().Play ("animC");
						} else {
							entraPast = false;
							Mapa.transform.GetChild (1).GetChild (5).GetComponent<Animator> ().Play ("New State");
						}

					}
					// Candidate regions per animal are fixed: conifer and grassland animals test
					// regions 0, 2 and 4, while aquatic and tropical animals test regions 10, 2
					// and 8.
					if (elem.name == "pastizal1(Clone)") {
						if (Mapa.transform.GetChild (1).GetChild (4).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraPast = true;
							Mapa.transform.GetChild (1).GetChild (5).GetComponent<Animator> ().Play ("animC");
						} else {
							entraPast = false;
							Mapa.transform.GetChild (1).GetChild (5).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (0).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraConi = true;
							Mapa.transform.GetChild (1).GetChild (1).GetComponent<Animator> ().Play ("animC");
						} else {
							entraConi = false;
							Mapa.transform.GetChild (1).GetChild (1).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraMat = true;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("animC");
						} else {
							entraMat = false;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("New State");
						}

					}
					if (elem.name == "vegetacion1(Clone)") {
						if (Mapa.transform.GetChild (1).GetChild (10).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraVeg = true;
							Mapa.transform.GetChild (1).GetChild (11).GetComponent<Animator> ().Play ("animC");
						} else {
							entraVeg = false;
							Mapa.transform.GetChild (1).GetChild (11).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraMat = true;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("animC");
						} else {
							entraMat = false;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (8).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraTrop = true;
							Mapa.transform.GetChild (1).GetChild (9).GetComponent<Animator> ().Play ("animC");
						} else {
							entraTrop = false; 
							Mapa.transform.GetChild (1).GetChild (9).GetComponent<Animator> ().Play ("New State");
						}

					}
					if (elem.name == "tropical1(Clone)") {
						if (Mapa.transform.GetChild (1).GetChild (8).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraTrop = true;
							Mapa.transform.GetChild (1).GetChild (9).GetComponent<Animator> ().Play ("animC");
						} else {
							entraTrop = false; 
							Mapa.transform.GetChild (1).GetChild (9).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (10).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraVeg = true;
							Mapa.transform.GetChild (1).GetChild (11).GetComponent<Animator> ().Play ("animC");
						} else {
							entraVeg = false;
							Mapa.transform.GetChild (1).GetChild (11).GetComponent<Animator> ().Play ("New State");
						}
						if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
							entraMat = true;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("animC");
						} else {
							entraMat = false;
							Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("New State");
						}

					}
					// The regions checked for the matorral animal are those of this map round (randMapa).
					if (randMapa == 0) {
						if (elem.name == "matorral1(Clone)") {
							if (Mapa.transform.GetChild (1).GetChild (0).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
								entraConi = true;
								Mapa.transform.GetChild (1).GetChild (1).GetComponent<Animator> ().Play ("animC");
							} else {
								entraConi = false;
								Mapa.transform.GetChild (1).GetChild (1).GetComponent<Animator> ().Play ("New State");
							}
							if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
								entraMat = true;
								Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("animC");
							} else {
								entraMat = false;
								Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("New State");
							}
							if (Mapa.transform.GetChild (1).GetChild (4).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {

								entraPast = true;
								Mapa.transform.GetChild (1).GetChild (5).GetComponent<Animator> ().Play ("animC");
							} else {
								entraPast = false;
								Mapa.transform.GetChild (1).GetChild (5).GetComponent<Animator> ().Play ("New State");
							}
						}
					} else {
						if (elem.name == "matorral1(Clone)") {
							if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {

								entraMat = true;
								Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("animC");
							} else {
								entraMat = false;
								Mapa.transform.GetChild (1).GetChild (3).GetComponent<Animator> ().Play ("New State");
							}

							if (Mapa.transform.GetChild (1).GetChild (10).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
								entraVeg = true;
								Mapa.transform.GetChild (1).GetChild (11).GetComponent<Animator> ().Play ("animC");
							} else {
								entraVeg = false;
								Mapa.transform.GetChild (1).GetChild (11).GetComponent<Animator> ().Play ("New State");
							}
							if (Mapa.transform.GetChild (1).GetChild (8).GetComponent<PolygonCollider2D> ().OverlapPoint (elem.transform.position)) {
								entraTrop = true;
								Mapa.transform.GetChild (1).GetChild (9).GetComponent<Animator> ().Play ("animC");
							} else {
								entraTrop = false;
								Mapa.transform.GetChild (1).GetChild (9).GetComponent<Animator> ().Play ("New State");
							}
						}
					}
				}
			}

			//soltar
			if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp (0)) {
				if (dragging) {
					print (elem.name);
					//Nadar
					if (elem.name == "pal1") {
						// A drop within 80 local units snaps to the slot, disables the piece's
						// collider so it cannot be picked again, and adds a star. For example, a
						// drop 50 units away scores, while a drop 120 units away returns to posIni
						// and opens popRetro.
						if (Vector3.Distance (elem.transform.localPosition, pos1) < 80.0f) {
							dragging = false;
							elem.transform.localPosition = pos1;
							elem.GetComponent<BoxCollider2D> ().enabled = false;
							estrellas++;
							palabra++;
							playSound ("GanarEstrella", audios [1]);
							pantalla2.transform.GetChild (3).GetChild (1).GetComponent<Text> ().text = estrellas.ToString ();
						} else {
							elem.transform.position = posIni;
							playSound ("Sound_error", audios [1]);
							popRetro.SetActive (true);
							// Setting pops stops all pointer handling until RetroOff closes the
							// popup.
							pops = true;
							print (pops);
						}
						// Clearing elem ends this drag; dragging itself is reset for every release
						// at the end of this block.
						elem = null;
					} else if (elem.name == "pal2") {
						if (Vector3.Distance (elem.transform.localPosition, pos2) < 80.0f) {
							dragging = false;
							elem.transform.localPosition = pos2;
							elem.GetComponent<BoxCollider2D> ().enabled = false;
							estrellas++;
							palabra++;
							playSound ("GanarEstrella", audios [1]);
							pantalla2.transform.GetChild (3).GetChild (1).GetComponent<Text> ().text = estrellas.ToString ();
						} else {
							elem.transform.position = posIni;
							playSound ("Sound_error", audios [1]);
							popRetro.SetActive (true);
							pops = true;
							print (pops);
						}
						elem = null;
					} else if (elem.name == "pal3") {
						if (Vector3.Distance (elem.transform.localPosition, pos3) < 80.0f) {
							dragging = false;
							elem.transform.localPosition = pos3;
							elem.GetComponent<BoxCollider2D> ().enabled = false;
							estrellas++;
							palabra++;
							playSound ("GanarEstrella", audios [1]);
							pantalla2.transform.GetChild (3).GetChild (1).GetComponent<Text> ().text = estrellas.ToString ();
						} else {
							elem.transform.position = posIni;
							playSound ("Sound_error", audios [1]);
							pops = true;
							print (pops);
							popRetro.SetActive (true);
						}
						elem = null;
					} else if (elem.name == "pal4") {
						if (Vector3.Distance (elem.transform.localPosition, pos4) < 80.0f) {
							dragging = false;
							elem.transform.localPosition = pos4;
							elem.GetComponent<BoxCollider2D> ().enabled = false;
							estrellas++;
							palabra++;
							playSound ("GanarEstrella", audios [1]);
							pantalla2.transform.GetChild (3).GetChild (1).GetComponent<Text> ().text = estrellas.ToString ();
						} else {
							elem.transform.position = posIni;
							playSound ("Sound_error", audios [1]);
							popRetro.SetActive (true);
							pops = true;
							print (pops);
						}
						elem = null;
					}
					//	plaplaya2
					else if (elem.name == "coniferas(Clone)" || elem.name == "matorral(Clone)" || elem.name == "pastizal(Clone)" || elem.name == "vegetacion(Clone)" || elem.name == "tropical(Clone)") {
						// Regions whose completion marker (the next odd child) is already active
						// get their own colour back, so the white reset from the move preview does
						// not undo a region that was finished earlier.
						if(Mapa.transform.GetChild(1).GetChild(1).gameObject.activeInHierarchy){
							Mapa.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(0.02352941f ,0.5764706f, 0.02352941f , 1);
						}
						if(Mapa.transform.GetChild(1).GetChild(3).gameObject.activeInHierarchy){
							Mapa.transform.GetChild(1).GetChild(2).GetComponent<Image>().color = new Color(0.972549f ,0.2392157f ,0.4156863f ,1);
						}
						if(Mapa.transform.GetChild(1).GetChild(5).gameObject.activeInHierarchy){
							Mapa.transform.GetChild(1).GetChild(4).GetComponent<Image>().color = new Color(0.7294118f  ,0      ,0.5921569f ,1);
						}
						if(Mapa.transform.GetChild(1).GetChild(11).gameObject.activeInHierarchy){
							Mapa.transform.GetChild(1).GetChild(10).GetComponent<Image>().color = new Color(0.4666667f , 0.8666667f ,0.9764706f ,1);
						}
						if(Mapa.transform.GetChild(1).GetChild(9).gameObject.activeInHierarchy){
							Mapa.transform.GetChild(1).GetChild(8).GetComponent<Image>().color = new Color(0.4666667f , 0.8823529f ,0.0431372f ,1);
						}
						// Round 0 judges conifer, scrub and grassland copies, and round 1 judges
						// scrub, aquatic and tropical copies. A copy outside the round's set
						// reaches Destroy with no feedback.
						if (randMapa == 0) {

							if (elem.name == "coniferas(Clone)") {
								// Correct only if the target region was tinted with exactly this
								// colour. Otherwise the map popup (child 15) shows an explanation
								// and no star is given.
								if (Mapa.transform.GetChild (1).GetChild (0).GetComponent<Image> ().color != new Color (0.02352941f, 0.5764706f, 0.02352941f, 1)) {
									Mapa.transform.GetChild (15).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									Mapa.transform.GetChild (15).GetChild (2).GetComponent<Text> ().text = "Los bosques de coníferas se presentan en climas fríos o semifríos y  húmedos.";

								} else {
									estrellas++;
									playSound ("GanarEstrella", audios [1]);
									// The score label shows this stage's stars plus those carried
									// in estrellasR1.
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = (estrellas + estrellasR1).ToString ();
									// Disabling the source piece's collider under Mapa child 1/12
									// means it can no longer be hit, so a placed vegetation type
									// cannot be scored twice. The activated marker keeps the
									// region coloured on later drops.
									Mapa.transform.GetChild (1).GetChild (12).GetChild(0).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									Mapa.transform.GetChild (1).GetChild (1).gameObject.SetActive (true);
								}
							}
							if (elem.name == "matorral(Clone)") {
								if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<Image> ().color != new Color (0.972549f, 0.2392157f, 0.4156863f ,1)) {
									Mapa.transform.GetChild (15).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									Mapa.transform.GetChild (15).GetChild (2).GetComponent<Text> ().text = "Los matorrales xerófilos se encuentran en  zonas semidesérticas, donde hay pocas lluvias.";

								} else {
									estrellas++;
									playSound ("GanarEstrella", audios [1]);
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = (estrellas + estrellasR1).ToString ();
									Mapa.transform.GetChild (1).GetChild (12).GetChild (2).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									Mapa.transform.GetChild (1).GetChild (3).gameObject.SetActive (true);
								}
							}
							if (elem.name == "pastizal(Clone)") {
								if (Mapa.transform.GetChild (1).GetChild (4).GetComponent<Image> ().color != new Color (0.7294118f, 0, 0.5921569f ,1)) {
									Mapa.transform.GetChild (15).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									Mapa.transform.GetChild (15).GetChild (2).GetComponent<Text> ().text = " Los pastizales se encuentran en zonas semiáridas y de clima fresco.";

								} else {

									estrellas++;
									playSound ("GanarEstrella", audios [1]);
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = (estrellas + estrellasR1).ToString ();
									Mapa.transform.GetChild (1).GetChild (12).GetChild(4).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									Mapa.transform.GetChild (1).GetChild (5).gameObject.SetActive (true);
								}
							}
							// Completion needs markers 1, 3, 5, 7, 9 and 11 all active. EntrarMapa
							// hid three of them for this round, so the round ends once its three
							// pieces are placed. Marker 7 is not switched anywhere in this class
							// and must already be active.
							if (Mapa.transform.GetChild (1).GetChild (1).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (3).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (5).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (7).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (9).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (11).gameObject.activeInHierarchy) {
								popfinalMapa.SetActive (true);
								estrellasR1 = 7;
							}
						} else {
							if (elem.name == "matorral(Clone)") {
								if (Mapa.transform.GetChild (1).GetChild (2).GetComponent<Image> ().color != new Color (0.972549f, 0.2392157f, 0.4156863f ,1)) {
									Mapa.transform.GetChild (15).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									Mapa.transform.GetChild (15).GetChild (2).GetComponent<Text> ().text = "Los matorrales xerófilos se encuentran en  zonas semidesérticas, donde hay pocas lluvias.";

								} else {
									estrellas++;
									playSound ("GanarEstrella", audios [1]);
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = (estrellas + estrellasR1).ToString ();
									Mapa.transform.GetChild (1).GetChild (12).GetChild(2).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									Mapa.transform.GetChild (1).GetChild (3).gameObject.SetActive (true);
								}
							}
							if (elem.name == "vegetacion(Clone)") {
								if (Mapa.transform.GetChild (1).GetChild (10).GetComponent<Image> ().color != new Color (0.4666667f , 0.8666667f ,0.9764706f ,1) ) {
									Mapa.transform.GetChild (15).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									Mapa.transform.GetChild (15).GetChild (2).GetComponent<Text> ().text = "La vegetación acuática y subacuática se encuentra en el litoral y en los mares principalmente.";

								} else {

									estrellas++;
									playSound ("GanarEstrella", audios [1]);
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = (estrellas + estrellasR1).ToString ();
									Mapa.transform.GetChild (1).GetChild (12).GetChild(6).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									Mapa.transform.GetChild (1).GetChild (11).gameObject.SetActive (true);
								}

							}
							if (elem.name == "tropical(Clone)") {
								if (Mapa.transform.GetChild (1).GetChild (8).GetComponent<Image> ().color != new Color (0.4666667f , 0.8823529f ,0.0431372f ,1)) {
									Mapa.transform.GetChild (15).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									Mapa.transform.GetChild (15).GetChild (2).GetComponent<Text> ().text = "Los bosques tropicales se encuentran en zonas donde la lluvia puede extenderse desde 6 meses hasta todo el año.";

								} else {
									estrellas++;
									playSound ("GanarEstrella", audios [1]);
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = (estrellas + estrellasR1).ToString ();
									Mapa.transform.GetChild (1).GetChild (12).GetChild(8).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									Mapa.transform.GetChild (1).GetChild (9).gameObject.SetActive (true);
								}
							}
							if (Mapa.transform.GetChild (1).GetChild (1).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (3).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (5).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (7).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (9).gameObject.activeInHierarchy && Mapa.transform.GetChild (1).GetChild (11).gameObject.activeInHierarchy) {
								popfinalMapa.SetActive (true);
								estrellasR1 = 7;	
							}
						}
						// The dragged copy is removed on every release, right or wrong; progress
						// is kept only in the markers and disabled colliders.
						Destroy (elem);
					} else if (elem.name == "coniferas1(Clone)" || elem.name == "matorral1(Clone)" || elem.name == "pastizal1(Clone)" || elem.name == "vegetacion1(Clone)" || elem.name == "tropical1(Clone)") {
						// For each animal, the correct region wins first; otherwise the first
						// wrong region found, in the order written, sets the feedback text. A drop
						// outside every candidate only resets the highlights.
						if (randMapa == 0) {
							if (elem.name == "coniferas1(Clone)") {
								if (entraConi) {
									est++;
									bienAnim++;
									playSound ("GanarEstrella", audios [1]);
									MapaFauna.transform.GetChild (0).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									// The original animal piece is moved to its stored reference
									// position and loses its collider, so it stays placed and
									// cannot be copied again.
									MapaFauna.transform.GetChild (0).transform.localPosition = con1;	
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = est.ToString ();
									// Resets the highlight animators of the first twelve children
									// of "mapa1". A child without an Animator, or an index past
									// the last child, throws and is skipped by the catch.
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraMat) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraPast) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los pastizales predominan los pastos con pocos árboles y arbustos.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else {

									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								}
							}
							if (elem.name == "matorral1(Clone)") {
								if (entraMat) {
									est++;
									bienAnim++;
									playSound ("GanarEstrella", audios [1]);
									MapaFauna.transform.GetChild (2).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									MapaFauna.transform.GetChild (2).transform.localPosition = mat1;	
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = est.ToString ();
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraConi) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los bosques de coníferas puedes encontrar pinos.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraPast) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los pastizales predominan los pastos con pocos árboles y arbustos.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else {

									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								}
							}
							if (elem.name == "pastizal1(Clone)") {
								if (entraPast) {
									est++;
									bienAnim++;
									playSound ("GanarEstrella", audios [1]);
									MapaFauna.transform.GetChild (4).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									MapaFauna.transform.GetChild (4).transform.localPosition = past1;	
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = est.ToString ();
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraConi) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los bosques de coníferas puedes encontrar pinos.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraMat) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else {

									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								}
							}
						} else {
							if (elem.name == "vegetacion1(Clone)") {
								if (entraVeg) {
									est++;
									bienAnim++;
									playSound ("GanarEstrella", audios [1]);
									MapaFauna.transform.GetChild (6).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									MapaFauna.transform.GetChild (6).transform.localPosition = vege1;	
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = est.ToString ();
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}

								} else if (entraMat) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraTrop) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "Los bosques tropicales se encuentran en zonas muy húmedas, la vegetación es abundante.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else {

									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								}
							}
							if (elem.name == "matorral1(Clone)") {
								if (entraMat) {
									est++;
									bienAnim++;
									playSound ("GanarEstrella", audios [1]);
									MapaFauna.transform.GetChild (2).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									MapaFauna.transform.GetChild (2).transform.localPosition = mat1;	
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = est.ToString ();
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraTrop) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "Los bosques tropicales se encuentran en zonas muy húmedas, la vegetación es abundante.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraVeg) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = " La vegetación acuática y subacuática incluye los estuarios, puedes encontrar serpientes, sapos, cocodrilos.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else {

									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								}
							}
							if (elem.name == "tropical1(Clone)") {
								if (entraTrop) {
									est++;
									bienAnim++;
									playSound ("GanarEstrella", audios [1]);
									MapaFauna.transform.GetChild (8).gameObject.GetComponent<BoxCollider2D> ().enabled = false;
									// The tropical animal is snapped to trop2, the second of its
									// pair, while the other animals use the first position of
									// theirs.
									MapaFauna.transform.GetChild (8).transform.localPosition = trop2;	
									Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = est.ToString ();
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraVeg) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = " La vegetación acuática y subacuática incluye los estuarios, puedes encontrar serpientes, sapos, cocodrilos.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else if (entraMat) {
									MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
									playSound ("Sound_error", audios [1]);
									MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "En los matorrales xerófilos puedes encontrar agaves, nopales, liebres, lagartijas por ejemplo.";
									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								} else {

									for(int i =0;i<12;i++){
										try {Mapa.transform.Find("mapa1").GetChild(i).GetComponent<Animator>().Play("New State");} catch(Exception e){}
									}
								}
							}
						}
						// All region flags are cleared after an animal drop, so the next drag
						// starts with no region marked.
						Destroy (elem);
						entraTrop = false;
						entraConi = false;
						entraMat = false;
						entraPast = false;
						entraVeg = false;
					}
				}
				dragging = false;
			}
			// Fires once, guarded by u, when three animals are placed: it shows the closing
			// message, sets the carried stars to 10 and saves them under "demo_estrellas".
			// MapaAnimFin then moves on when that popup is closed.
			if (bienAnim == 3 && !u) {
				MapaFauna.transform.GetChild (10).gameObject.SetActive (true);
				playSound ("TerminarReto", audios [1]);
				MapaFauna.transform.GetChild (10).GetChild (2).GetComponent<Text> ().text = "¡Felicidades! ¡Sigamos con el segundo reto!";
				estrellasR1 = 10;
				PlayerPrefs.SetInt ("demo_estrellas", estrellasR1);
				u = true;
			}
			// Fires once, guarded by o, after four words are placed. It carries 4 stars forward,
			// zeroes the activity counter and blocks input until popFinalOff closes the popup.
			if (palabra == 4 && !o) {
				popFinal1.SetActive (true);
				estrellasR1 = 4;
				estrellas = 0;
				pops = true;
				o = true;
			}
		}
		//FIN RETO 1

		//Letras
		if (!animationStarted) {
			// Reveals characters in proportion to elapsed time. With timeTotal 6 and a
			// 50-character text, after 3 seconds (6 − 3) × 50 / 6 = 25 characters show. The clamp
			// at zero keeps the length at most the full text; animationStarted stays true, so the
			// full line is rewritten every frame until another call.
			return;
		}
		timeAnimation -= Time.deltaTime;
		if (timeAnimation <= 0.0f) {
			timeAnimation = 0.0f;
		}
		label.text = text.Substring (0, (int)((((timeTotal - timeAnimation)) * text.Length) / timeTotal));
	}
	/// <summary>
	/// Hides the welcome popup on the front screen.
	/// </summary>
	private void cerrarPopInicio(){
		transform.Find("Portada").GetChild(0).Find("pop").gameObject.SetActive(false);
	}
	//inicio
	public void btnAceptar ()
	{
		index.SetActive (false);
		portada.SetActive (true);
	}
	//entrar a retos
	public void btnReto1 (Button bot)
	{
		Clon = Instantiate (this.gameObject);
		Clon.SetActive (false);
		portada.SetActive (false);
		if (bot.name == "Reto1") {
			Reto1Obj.SetActive (true);
			// The first balloon is opened through Invoke with no delay instead of a direct call.
			Invoke ("globo1", 0);
		} else if (bot.name == "Reto2") {
			RetoObj2.SetActive (true);
		}else if (bot.name == "Reto3"){
			Reto3Obj.SetActive (true);
		}else if (bot.name == "Reto4"){
			RetoObj4.SetActive (true);
		}else if (bot.name == "Proyecto"){
			ProyectoObj.SetActive (true);
		}else if (bot.name == "RetoFinal") {
			// Ensures both ids exist, then records them and the opening time and date in the
			// public fields.
			if (!PlayerPrefs.HasKey ("IdMiembro")) {
				PlayerPrefs.SetInt ("IdMiembro", 0);
			}
			if (!PlayerPrefs.HasKey ("IdOda")) {
				PlayerPrefs.SetInt ("IdOda", 1);
			}
			RetoFinalObj.SetActive (true);
			idMiembro = PlayerPrefs.GetInt ("IdMiembro").ToString ();
			idOda = PlayerPrefs.GetInt ("IdOda").ToString ();
			tiempoInicio = System.DateTime.Now.ToString ("HH:mm");
			fecha = System.DateTime.Now.ToString ("dd-MM-yyyy");
		}
	}
	/// <summary>
	/// Opens the first balloon (pantalla1 child 4) and loads saved stars into the word activity's
	/// counter, writing 0 first if nothing is stored.
	/// </summary>
	private void globo1 (){
		playSound ("openPop", audios [1]);
		pantalla1.transform.GetChild (4).gameObject.SetActive (true);
		if (!PlayerPrefs.HasKey ("demo_estrellas")) {
			PlayerPrefs.SetInt ("demo_estrellas", 0);
		}
		estrellas = PlayerPrefs.GetInt ("demo_estrellas");
		pantalla2.transform.GetChild (3).GetChild (1).GetComponent<Text> ().text = estrellas.ToString ();
	}

	/// <summary>
	/// Each balloon click has three cases. If the line is already complete, nothing happens. If it
	/// is empty, typing starts and the next balloon is scheduled to follow it. If it is still
	/// typing, pending invokes are cancelled, the line is completed at once and the next balloon
	/// comes after a shorter delay.
	/// </summary>
	private void accionG1(){
		pantalla1.transform.Find("mano").gameObject.SetActive(false);
		// This path is pantalla1's child 4, the first balloon, and its Text child.
		if(transform.GetChild(2).GetChild(0).GetChild(0).GetChild(4).GetChild(0).gameObject.GetComponent<Text>().text == "Oh qué bonita tortuga, ¿puedo llevármela a casa?")
		{
			return;
		}
		label = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(4).GetChild(0).gameObject.GetComponent<Text>();
		if(label.text == string.Empty)
		{
			Invoke("globo2", 7);
			animateString(6f, "Oh qué bonita tortuga, ¿puedo llevármela a casa?");
		}
		else
		{
			// CancelInvoke with no argument clears every pending Invoke on this component,
			// including the scheduled next balloon, which is why it is rescheduled just below.
			CancelInvoke();
			animationStarted = false;
			label.text = "Oh qué bonita tortuga, ¿puedo llevármela a casa?";
			Invoke("globo2", 1.5f);
		}
	}
	private void globo2 (){
		playSound ("openPop", audios [1]);
		pantalla1.transform.GetChild (5).gameObject.SetActive (true);
	}

	private void accionG2(){
		if(transform.GetChild(2).GetChild(0).GetChild(0).GetChild(5).GetChild(0).gameObject.GetComponent<Text>().text == "No, hija, no sería bueno sacarla de su ecosistema.")
		{
			return;
		}
		label = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(5).GetChild(0).gameObject.GetComponent<Text>();
		if(label.text == string.Empty	)
		{
			Invoke("globo3", 7);
			animateString(6f, "No, hija, no sería bueno sacarla de su ecosistema.");
		}
		else
		{
			CancelInvoke();
			animationStarted = false;
			label.text = "No, hija, no sería bueno sacarla de su ecosistema.";
			Invoke("globo3", 1.5f);
		}
	}
	private void globo3 (){
		playSound ("openPop", audios [1]);
		pantalla1.transform.GetChild (6).gameObject.SetActive (true);
	}
	private void accionG3(){
		if(transform.GetChild(2).GetChild(0).GetChild(0).GetChild(6).GetChild(0).gameObject.GetComponent<Text>().text == "¿Qué es un ecosistema?")
		{
			return;
		}
		label = transform.GetChild(2).GetChild(0).GetChild(0).GetChild(6).GetChild(0).gameObject.GetComponent<Text>();
		if(label.text == string.Empty)
		{
			// After the third line, the delay of 3.5 seconds covers the 3-second typing, then the
			// word activity opens.
			Invoke("popNadar", 3.5f);
			animateString(3f, "¿Qué es un ecosistema?");
		}
		else
		{
			CancelInvoke();
			animationStarted = false;
			label.text = "¿Qué es un ecosistema?";
			Invoke("popNadar", 1);
			
		}
	}
	// A nadar bolsa
	private void popNadar (){
		Reto1Obj.transform.GetChild (0).GetChild (0).gameObject.SetActive (false);
		pantalla2.SetActive (true);
	}

	/// <summary>
	/// Hides the instruction popup (child 8). Random.Range with int bounds excludes the upper
	/// bound, so rand is 0 or 1; it picks which word set appears and which list Brillos reads.
	/// </summary>
	private void popbtnAceptar (){
		pantalla2.transform.GetChild (8).gameObject.SetActive (false);
		rand = UnityEngine.Random.Range (0, 2);
		if (rand == 0) {
			palabras1.SetActive (true);
		} else {
			palabras2.SetActive (true);
		}


	}
	/// <summary>
	/// Closing the wrong-drop popup turns pointer input back on.
	/// </summary>
	private void RetroOff(){
		popRetro.SetActive (false);
		pops = false;
	}
	/// <summary>
	/// Ends the word activity. It re-enables input, moves to pantalla3, switches the music track on
	/// the music source, and opens the next balloon after 2 seconds.
	/// </summary>
	private void popFinalOff(){
		popFinal1.SetActive (false);
		pops = false;
		pantalla2.SetActive (false);
		pantalla3.SetActive (true);
		playSound ("Sound_playa3", audios [0]);
		Invoke ("popPlaya1", 2f);
	}
	/// <summary>
	/// Hint for the word activity. Starting at brillo in the shuffled list, a word already sitting
	/// within 1 unit of its slot is skipped by advancing and recursing; otherwise its glow
	/// animation plays. When a recursive call returns, the name checks that follow in the caller
	/// run against the updated `pala`.
	/// </summary>
	private void Brillos(){
		if(brillo < 3){
			if (rand == 0) {
				// Slots are matched by piece name, pal1 to pal4 against pos1 to pos4; the
				// animation name's second digit follows the word set (1 for palabras1, 2 for
				// palabras2).
				pala = (GameObject)palabra1 [brillo];
				if (pala.name == "pal1") {
					if (Vector3.Distance (pala.transform.localPosition, pos1) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra1 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal11B");
					}
				}	
				if (pala.name == "pal2") {
					if (Vector3.Distance (pala.transform.localPosition, pos2) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra1 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal21B");
					}
				}	
				if (pala.name == "pal3") {
					if (Vector3.Distance (pala.transform.localPosition, pos3) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra1 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal31B");
					}
				}	
				if (pala.name == "pal4") {
					if (Vector3.Distance (pala.transform.localPosition, pos4) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra1 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal41B");
					}
				}	
			} else {
				pala = (GameObject)palabra2 [brillo];
				if (pala.name == "pal1") {
					if (Vector3.Distance (pala.transform.localPosition, pos1) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra2 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal12B");
					}
				}	
				if (pala.name == "pal2") {
					if (Vector3.Distance (pala.transform.localPosition, pos2) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra2 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal22B");
					}
				}	
				if (pala.name == "pal3") {
					if (Vector3.Distance (pala.transform.localPosition, pos3) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra2 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal32B");
					}
				}	
				if (pala.name == "pal4") {
					if (Vector3.Distance (pala.transform.localPosition, pos4) < 1.0f) {
						brillo++;
						pala = (GameObject)palabra2 [brillo];
						Brillos();
					} else {
						pala.GetComponent<Animator>().Play("pal42B");
					}
				}	
			}
		}
	}

	//Playa2
	private void popPlaya1(){
		pantalla3.transform.GetChild (1).gameObject.SetActive (true);

	}
	/// <summary>
	/// Same three-case balloon flow as accionG1, with a 4-second typing time and the next balloon
	/// after 6 seconds.
	/// </summary>
	private void accionG4(){
		if(pantalla3.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text == "¡Oh! Ya entendí, la tortuga vive en el ecosistema marino.")
		{
			return;
		}
		label = pantalla3.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>();
		if(label.text == string.Empty)
		{
			Invoke("popPlaya2", 6f);
			animateString(4f, "¡Oh! Ya entendí, la tortuga vive en el ecosistema marino.");
		}
		else
		{
			CancelInvoke();
			animationStarted = false;
			label.text = "¡Oh! Ya entendí, la tortuga vive en el ecosistema marino.";
			Invoke("popPlaya2", 1.5f);
		}
	}
	private void popPlaya2 (){
		pantalla3.transform.GetChild (2).gameObject.SetActive (true);
	}
	private void accionG5(){
		if(pantalla3.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>().text == "Así es, ¿cuáles otros ecosistemas conoces?")
		{
			return;
		}
		label = pantalla3.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>();
		if(label.text == string.Empty)
		{
			Invoke("popAvanzarMapa", 6f);
			animateString(4f, "Así es, ¿cuáles otros ecosistemas conoces?");
		}
		else
		{
			CancelInvoke();
			animationStarted = false;
			label.text = "Así es, ¿cuáles otros ecosistemas conoces?";
			Invoke("popAvanzarMapa", 1.5f);
		}
	}
	/// <summary>
	/// Shows the invitation popup to enter the map.
	/// </summary>
	private void popAvanzarMapa(){
		popMapa.SetActive (true);
	}
	/// <summary>
	/// Starts the map stage. It turns input on, lowers and restarts the music, and shows the
	/// carried stars. It then picks the round: round 0 hides markers 1, 3 and 5 and shows source
	/// pieces 0 to 5 under Mapa child 1/12; round 1 hides markers 11, 3 and 9 and shows pieces 2, 3
	/// and 6 to 9.
	/// </summary>
	private void EntrarMapa(){
		pops = false;
		print (pops);
		popMapa.SetActive (false);
		Mapa.SetActive (true);
		audios[0].volume = 0.3f;
		playSound ("Tropical_Jazz_Paradise", audios [0]);
		Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ().text = estrellasR1.ToString ();
		randMapa = UnityEngine.Random.Range (0, 2);
		if (randMapa == 0) {
			Mapa.transform.GetChild (1).GetChild (1).gameObject.SetActive (false);
			Mapa.transform.GetChild (1).GetChild (3).gameObject.SetActive (false);
			Mapa.transform.GetChild (1).GetChild (5).gameObject.SetActive (false);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(0).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(1).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(2).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(3).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(4).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(5).gameObject.SetActive (true);
		} else {
			Mapa.transform.GetChild (1).GetChild (11).gameObject.SetActive (false);
			Mapa.transform.GetChild (1).GetChild (3).gameObject.SetActive (false);
			Mapa.transform.GetChild (1).GetChild (9).gameObject.SetActive (false);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(2).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(3).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(6).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(7).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(8).gameObject.SetActive (true);
			Mapa.transform.GetChild (1).GetChild (12).GetChild(9).gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Closes the vegetation feedback popup, Mapa child 15.
	/// </summary>
	private void cerrarRetroMapa(){
		Mapa.transform.GetChild (15).gameObject.SetActive (false);
	}
	/// <summary>
	/// Moves from vegetation to animals: hides the vegetation pieces, shows every marker, reads the
	/// score back from its label (int.Parse needs a plain integer there) and shows the round's
	/// animal pieces. Even indices give 0, 2 and 4 for round 0, and 6 and 8 plus 2 for round 1.
	/// </summary>
	private void cerrarFinalMapa(){
		popfinalMapa.SetActive (false);
		Mapa.transform.GetChild (1).GetChild (12).gameObject.SetActive (false);
		Mapa.transform.GetChild (1).GetChild (11).gameObject.SetActive (true);
		Mapa.transform.GetChild (1).GetChild (3).gameObject.SetActive (true);
		Mapa.transform.GetChild (1).GetChild (9).gameObject.SetActive (true);
		Mapa.transform.GetChild (1).GetChild (1).gameObject.SetActive (true);
		Mapa.transform.GetChild (1).GetChild (5).gameObject.SetActive (true);
		est = int.Parse ((Mapa.transform.GetChild (14).GetChild (1).GetComponent<Text> ()).text);
		estrellas = 0;
		if (randMapa == 0) {
			for (int i = 0; i <= 5; i++) {
				if (i % 2 == 0) {
					MapaFauna.transform.GetChild (i).gameObject.SetActive (true);
				}
			}
		} else {
			for (int i = 6; i <= 9; i++) {
				if (i % 2 == 0) {
					MapaFauna.transform.GetChild (i).gameObject.SetActive (true);
				}
			}
			MapaFauna.transform.GetChild(2).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Closes the animal feedback popup. After three correct animals it hides this challenge, sets
	/// `pops` on the Demo_Reto2 component of this same object, resets the counter and shows the
	/// second challenge.
	/// </summary>
	private void MapaAnimFin(){
		MapaFauna.transform.GetChild (10).gameObject.SetActive (false);
		if (bienAnim == 3) {
			Reto1Obj.SetActive (false);
			GetComponent<Demo_Reto2> ().pops = true;
			bienAnim = 0;
			RetoObj2.SetActive (true);
		}
	}
	//fiin playa2

	//aleatorio de las listas
	private ArrayList ShuffleList(ArrayList inputList){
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
	//abrir menu
	private void AbrirMenu(){
		if(!m){
			Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
			m = true;
		}else{
			Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
			m = false;
		}
	}
	//abrir extras
	private void abrirExtras(Button bot){
		if (bot.name == "1") {
			Menu.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
			Menu.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "2") {
			Menu.transform.GetChild (2).GetChild (2).gameObject.SetActive (true);
			Menu.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "3") {
			Menu.transform.GetChild (2).GetChild (3).gameObject.SetActive (true);
			Menu.transform.GetChild (2).gameObject.SetActive (true);
		}else if (bot.name == "4") {
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
	//cerrar extras
	private void cerrarExtras(){
		Menu.transform.GetChild (2).gameObject.SetActive (false);
		Menu.transform.GetChild (2).GetChild (3).gameObject.SetActive (false);
		Menu.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
		Menu.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
	}

	//menu 1
	private void AbrirMenu1(){
		if(!m){
			Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
			m = true;
		}else{
			Menu1.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
			m = false;
		}
	}
	//abrir extras
	private void abrirExtras1(Button bot){
		if (bot.name == "1") {
			Menu1.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
			Menu1.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "2") {
			Menu1.transform.GetChild (2).GetChild (2).gameObject.SetActive (true);
			Menu1.transform.GetChild (2).gameObject.SetActive (true);
		} else if (bot.name == "3") {
			Menu1.transform.GetChild (2).GetChild (3).gameObject.SetActive (true);
			Menu1.transform.GetChild (2).gameObject.SetActive (true);
		}else if (bot.name == "4") {
			GetComponent<Demo_Reto1>().Clon.SetActive(true);
			Destroy(this.gameObject);
		}
	}
	//cerrar extras
	private void cerrarExtras1(){
		Menu1.transform.GetChild (2).gameObject.SetActive (false);
		Menu1.transform.GetChild (2).GetChild (3).gameObject.SetActive (false);
		Menu1.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
		Menu1.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
	}
	/// <summary>
	/// Each call starts its own coroutine, so several sounds can load at once; whichever finishes
	/// last on a given source is the one left playing.
	/// </summary>
	private void playSound (string soundName, AudioSource audioSource)
	{
		StartCoroutine (pSound (soundName, audioSource));
	}

	/// <summary>
	/// Loads "&lt;name&gt;.ogg" from StreamingAssets in the macOS editor, otherwise from
	/// persistentDataPath, with spaces in the name turned into underscores. For example, "Sound
	/// error" becomes ".../Sound_error.ogg". The request is yielded until done; the clip is made as
	/// a 3D streamed OGG Vorbis clip and replaces whatever the source was playing.
	/// </summary>
	private IEnumerator pSound (string soundName, AudioSource audioSource)
	{
		string pathToDownload = string.Empty;
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		string newName = soundName.Replace (" ", "_");
		WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg");
		yield return audio;
		audioSource.clip = audio.GetAudioClip (true, true, AudioType.OGGVORBIS);
		audioSource.Play ();
	}
}
