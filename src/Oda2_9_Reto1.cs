/*
 * Runs an interactive Unity UI activity: a title screen, a level menu, and a first challenge made
 * of two drag-and-drop puzzles, each shown in one of two random layouts. Start looks up the scene
 * objects by path, records where each draggable piece starts, and connects every button to a
 * handler. Update then turns mouse or touch input into picking up, dragging and dropping pieces on
 * the active puzzle, and counts right and wrong drops. The handlers move through the screens using
 * popups, typed speech balloons and Invoke timers. The shared fields rand, parteReto, the two
 * counters and fichas link these steps together, and each sound is loaded from an .ogg file on
 * disk by a coroutine every time it plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Expects its first child to be a Canvas that holds the screens Start looks up by name, and at
/// least two AudioSource components on the same object: index 0 carries background music and index
/// 1 short effects.
/// </summary>
public class Oda2_9_Reto1 : MonoBehaviour {

	//PANTALLAS
	GameObject canvas;
	/// <summary>
	/// Top-level screens under the canvas. entrarIndex swaps index for portada, and niveles swaps
	/// portada for one of the Reto objects.
	/// </summary>
	GameObject index;	
	GameObject portada;	
	GameObject reto1Obj;	
	GameObject reto2Obj;	
	GameObject reto3Obj;	
	GameObject reto4Obj;	
	GameObject retoFinalObj;
		/// <summary>
		/// Sub-screens of the first challenge, shown in order from pantalla1 to pantalla5.
		/// pantalla2 holds the first puzzle and pantalla4 the second, and each puzzle screen has
		/// its own tokens, retry and surprise popups.
		/// </summary>
		GameObject pantalla1;	
		/// <summary>
		/// Balloon on pantalla1 whose first child Text is filled and checked by globo1; globoP1 is
		/// the Button on this same object.
		/// </summary>
		GameObject globoNiña;
		GameObject popIniR1;
		GameObject pantalla2;	
		/// <summary>
		/// The piece being dragged, which is either a fresh copy made on press or the object that
		/// was hit. Update moves it, then snaps, counts and locks it on a counted drop.
		/// </summary>
		GameObject elem;
		/// <summary>
		/// Popups on pantalla2: the tokens-won notice, the retry question and the surprise box.
		/// popIniR1 is the opening prompt that cerrarPopP2 closes.
		/// </summary>
		GameObject popFichas;
		GameObject popReintentarP1;
		GameObject popSorpresa;
		GameObject pantalla3;	
		GameObject pantalla4;	
		GameObject popFichasP4;
		GameObject popReintentarP4;
		GameObject popSorpresaP4;
		GameObject pantalla5;	

	//BOTONES
	Button btnEntrar;
	Button btnAceptarR1;
	/// <summary>
	/// The five menu buttons all share niveles, which tells them apart by their GameObject name.
	/// </summary>
	Button indR1;
	Button indR2;
	Button indR3;
	Button indR4;
	Button indRF;

		Button btnAceptarFicha;
		/// <summary>
		/// The glowing box inside each surprise popup; clicking it opens the box and starts the
		/// timed sound and balloon.
		/// </summary>
		Button cajaBrillo;
		Button btnAceptarSorpresa;
		Button btnAceptarPopP3;
		Button btnAceptarFichaP4;
		Button cajaBrilloP4;
		/// <summary>
		/// Retry popup answers: btnSi and btnSi2 reset the puzzle through reintentar and
		/// reintentarP4, while btnNo and btnNo2 move on through the same handlers as the surprise
		/// accept buttons.
		/// </summary>
		Button btnSi;
		Button btnNo;
		Button globoP1;
		Button globo1P3;
		Button btnAceptarSorpresaP4;
		Button btnNo2;
		Button btnSi2;
		Button globoP5;
		Button btnLetrero;
		Button btnAceptarFinal;
		/// <summary>
		/// Speech balloons inside the two surprise popups; clicking one types or completes the
		/// sentence that leads to the formula.
		/// </summary>
		Button globoTxt1;
		Button globoTxt2;

	Button btnAceptarPopInicio;

	//Variables
	public GameObject Clon;
	/// <summary>
	/// Typewriter state read by Update. While animationStarted is true, label shows a prefix of
	/// text that grows as timeAnimation counts down from timeTotal.
	/// </summary>
	bool animationStarted = false;
	/// <summary>
	/// dragging is true from a valid press until the release. clonado is true after a press has
	/// made a copy, and stays true until a drop lands in range or a retry clears it; while it is
	/// true, a press drags the hit object itself instead of copying again.
	/// </summary>
	bool dragging = false;
	bool clonado = false;

	float timeAnimation;
	float timeTotal;
	//Texto
	Text label;
		/// <summary>
		/// Token counters, one per sub-screen. Each is refreshed from fichas when its screen
		/// appears or when tokens are awarded.
		/// </summary>
		Text fichasP1;
		Text fichasP2;
		Text fichasP3;
		Text fichasP4;
		Text fichasP5;
	string text;
	//Drag
	Vector3 posIni;   
	/// <summary>
	/// Layout choice, 0 or 1. It is drawn once in cerrarPopP2 and reused by cerrarPopP3, so both
	/// puzzles show version1 or both show version2.
	/// </summary>
	int rand;
		/// <summary>
		/// Drops that landed on the target, counted apart for pieces named bien… and for all
		/// others. Both counters are cleared by the retry handlers and when the second puzzle
		/// opens.
		/// </summary>
		int intentosB;
		int intentosM;
   		/// <summary>
   		/// 1 while the first puzzle on pantalla2 is in play; abrirPopP3 sets it to 2 for the second
   		/// puzzle on pantalla4. Update uses it to choose which names, target, radius and limits
   		/// apply.
   		/// </summary>
   		int parteReto = 1;
    //Fichas
    int fichas;
    //Colecciones
	ArrayList ver1P2;
	ArrayList ver2P2;

	ArrayList ver1P4;
	ArrayList ver2P4;

    /// <summary>
    /// Sources returned by GetComponents; index 0 carries music and index 1 effects throughout this
    /// class.
    /// </summary>
    AudioSource[] audios;

    /// <summary>
    /// Filled in by niveles when the final level opens: tiempoInicio as hours:minutes, fecha as
    /// day-month-year, and the two ids read from PlayerPrefs, stored as text.
    /// </summary>
    public string tiempoInicio;
	public string fecha;
	public string idOda;
	public string idMiembro;

    // Use this for initialization
    void Start () {
    
        ver1P2 = new ArrayList(); 
		ver2P2 = new ArrayList();

        ver1P4 = new ArrayList(); 
        ver2P4 = new ArrayList();


		//PANTALLAS
		canvas = transform.GetChild(0).gameObject;
		canvas.GetComponent<Canvas>().worldCamera = Camera.main;
		// Transform.Find takes a path relative to the given transform and returns null when
		// nothing matches, so a renamed child makes the following .gameObject access throw, and
		// Start stops at that point.
		index = canvas.transform.Find("index").gameObject; 
		portada = canvas.transform.Find("portada").gameObject; 
		reto1Obj = canvas.transform.Find("Reto1").gameObject; 
		reto2Obj = canvas.transform.Find("Reto2").gameObject; 
		reto3Obj = canvas.transform.Find("Reto3").gameObject; 
		reto4Obj = canvas.transform.Find("Reto4").gameObject; 
		retoFinalObj = canvas.transform.Find("RetoFinal").gameObject; 

		//Sub Pantallas
		pantalla1 = reto1Obj.transform.Find("pantalla1").gameObject; 
			globoNiña = pantalla1.transform.Find("globo").gameObject; 
		pantalla2 = reto1Obj.transform.Find("pantalla2").gameObject;
			popIniR1 = pantalla2.transform.Find("popUp").gameObject; 
			popFichas = pantalla2.transform.Find("popFichas").gameObject; 
			popReintentarP1 = pantalla2.transform.Find("popReint").gameObject; 
			popSorpresa = pantalla2.transform.Find("popSorpresa").gameObject; 
		pantalla3 = reto1Obj.transform.Find("pantalla3").gameObject; 
		pantalla4 = reto1Obj.transform.Find("pantalla4").gameObject;
			popFichasP4 = pantalla4.transform.Find("popFichas").gameObject; 
			popReintentarP4 = pantalla4.transform.Find("popReint").gameObject; 
			popSorpresaP4 = pantalla4.transform.Find("popSorpresa").gameObject; 
		    btnAceptarSorpresa = popSorpresa.transform.Find("btnAceptar").GetComponent<Button>();
		    btnAceptarSorpresaP4 = popSorpresaP4.transform.Find("btnAceptar").GetComponent<Button>();

		pantalla5 = reto1Obj.transform.Find("pantalla5").gameObject; 

		// The three character balloons are Buttons; a click starts the typed sentence or shows it
		// in full.
		globoP1 = pantalla1.transform.Find("globo").GetComponent<Button>();
		globo1P3 = pantalla3.transform.Find("globo").GetComponent<Button>();
		globoP5 = pantalla5.transform.Find("globo").GetComponent<Button>();
		
		//BOTONES
		btnEntrar = index.transform.Find("btnEntrar").GetComponent<Button>();
			btnAceptarR1 = popIniR1.transform.Find("btnAceptar").GetComponent<Button>();
		indR1 = portada.transform.Find("Reto1").GetComponent<Button>();
		indR2 = portada.transform.Find("Reto2").GetComponent<Button>();
		indR3 = portada.transform.Find("Reto3").GetComponent<Button>();
		indR4 = portada.transform.Find("Reto4").GetComponent<Button>();
		indRF = portada.transform.Find("RetoFinal").GetComponent<Button>();

		    btnAceptarFicha = popFichas.transform.Find("btnAceptar").GetComponent<Button>();
		    cajaBrillo= popSorpresa.transform.Find("caja").GetComponent<Button>();
		    // The popup on pantalla4 is closed by cerrarPopP3, which shows the second puzzle.
		    btnAceptarPopP3= pantalla4.transform.Find("popUp").Find("btnAceptar").GetComponent<Button>(); 
		    btnAceptarFichaP4 = popFichasP4.transform.Find("btnAceptar").GetComponent<Button>();
		    cajaBrilloP4 = popSorpresaP4.transform.Find("caja").GetComponent<Button>();
		    btnSi = popReintentarP1.transform.Find("btnSi").GetComponent<Button>(); 
		   	btnNo = popReintentarP1.transform.Find("btnNo").GetComponent<Button>();
		   	btnSi2 = popReintentarP4.transform.Find("btnSi").GetComponent<Button>(); 
		   	btnNo2 = popReintentarP4.transform.Find("btnNo").GetComponent<Button>();
		    btnLetrero= pantalla5.transform.Find("signo").GetComponent<Button>();
		    btnAceptarFinal = pantalla5.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();

		//TEXTO
		fichasP1 = pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>();
		fichasP2 = pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>();
		fichasP3 = pantalla3.transform.Find("fichas").GetChild(0).GetComponent<Text>();
		fichasP4 = pantalla4.transform.Find("fichas").GetChild(0).GetComponent<Text>();
		fichasP5 = pantalla5.transform.Find("fichas").GetChild(0).GetComponent<Text>();

		globoTxt1 = popSorpresa.transform.Find("globo").GetComponent<Button>();
		globoTxt2 = popSorpresaP4.transform.Find("globo").GetComponent<Button>();

		// Closes a popup on the menu screen.
		btnAceptarPopInicio = portada.transform.Find("pop").Find("aceptar").GetComponent<Button>();

		//Versiones T1
		ver1P2.Add(pantalla2.transform.Find("version1").GetChild(1).transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").GetChild(2).transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal1").transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal2").transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal3").transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal4").transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal5").transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal6").transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal7").transform.localPosition);
		ver1P2.Add(pantalla2.transform.Find("version1").Find("mal8").transform.localPosition);

		// The version2 layout of the first puzzle is stored the same way, with ten entries at
		// indices 0 to 9.
		ver2P2.Add(pantalla2.transform.Find("version2").GetChild(1).transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").GetChild(2).transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal1").transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal2").transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal3").transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal4").transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal5").transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal6").transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal7").transform.localPosition);
		ver2P2.Add(pantalla2.transform.Find("version2").Find("mal8").transform.localPosition);

		//Versiones T2
		ver1P4.Add(pantalla4.transform.Find("version1").Find("bien1").transform.localPosition);
		ver1P4.Add(pantalla4.transform.Find("version1").Find("bien2").transform.localPosition);
		ver1P4.Add(pantalla4.transform.Find("version1").Find("bien3").transform.localPosition);
		ver1P4.Add(pantalla4.transform.Find("version1").Find("mal1").transform.localPosition);
		ver1P4.Add(pantalla4.transform.Find("version1").Find("mal2").transform.localPosition);
		ver1P4.Add(pantalla4.transform.Find("version1").Find("mal3").transform.localPosition);
		ver1P4.Add(pantalla4.transform.Find("version1").Find("mal4").transform.localPosition);

		// Second puzzle, version2: six entries, namely bien1 to bien3, mal1, mal2 and mal4. The
		// restore code reads them back as indices 0 to 5.
		ver2P4.Add(pantalla4.transform.Find("version2").Find("bien1").transform.localPosition);
		ver2P4.Add(pantalla4.transform.Find("version2").Find("bien2").transform.localPosition);
		ver2P4.Add(pantalla4.transform.Find("version2").Find("bien3").transform.localPosition);
		ver2P4.Add(pantalla4.transform.Find("version2").Find("mal1").transform.localPosition);
		ver2P4.Add(pantalla4.transform.Find("version2").Find("mal2").transform.localPosition);
		ver2P4.Add(pantalla4.transform.Find("version2").Find("mal4").transform.localPosition);


		// Music is set to volume 0.4 and effects to 0.7. With fewer than two sources on the
		// object, indexing here throws.
		audios = GetComponents<AudioSource>();
		audios[0].volume = 0.4f; 
     	audios[1].volume = 0.7f;
     	// The intro plays as soon as the scene starts, through the same file-loading coroutine as
     	// every other sound.
     	playSound("intro", audios[0]);
	    

	    /* Listeners de todos los botones**/
	    btnEntrar.onClick.AddListener(delegate {entrarIndex();});
      	btnAceptarR1.onClick.AddListener(delegate {cerrarPopP2();});
      	indR1.onClick.AddListener(delegate {niveles(indR1);});
      	indR2.onClick.AddListener(delegate {niveles(indR2);});
      	indR3.onClick.AddListener(delegate {niveles(indR3);});
      	indR4.onClick.AddListener(delegate {niveles(indR4);});
      	indRF.onClick.AddListener(delegate {niveles(indRF);});

      	btnAceptarFicha.onClick.AddListener(delegate {cerrarPopFichas();});
      	cajaBrillo.onClick.AddListener(delegate {abrirCajaSorpresa();});
      	btnAceptarSorpresa.onClick.AddListener(delegate {aceptarSorpresa();});
      	btnAceptarPopP3.onClick.AddListener(delegate {cerrarPopP3();});
      	btnAceptarFichaP4.onClick.AddListener(delegate {cerrarPopFichasP4();});
      	cajaBrilloP4.onClick.AddListener(delegate {abrirCajaSorpresaP4();});
      	// Declining a retry uses the same handler as accepting the surprise, so the player moves
      	// on to the next screen without another attempt.
      	btnNo.onClick.AddListener(delegate {aceptarSorpresa();});
      	btnSi.onClick.AddListener(delegate {reintentar();});
      	btnNo2.onClick.AddListener(delegate {aceptarSorpresaP4();});
      	btnSi2.onClick.AddListener(delegate {reintentarP4();});
      	globoP1.onClick.AddListener(delegate {globo1();});
      	globo1P3.onClick.AddListener(delegate {globoP3();});
      	btnAceptarSorpresaP4.onClick.AddListener(delegate {aceptarSorpresaP4();});
      	globoP5.onClick.AddListener(delegate {globoP4();});
      	btnLetrero.onClick.AddListener(delegate {abrirPopP5();});
      	btnAceptarFinal.onClick.AddListener(delegate {avanzarReto();});
      	globoTxt1.onClick.AddListener(delegate {textoGlobo1();});
      	globoTxt2.onClick.AddListener(delegate {textoGlobo2();});
      	btnAceptarPopInicio.onClick.AddListener(delegate {cerrar_pop_portada();});
	}
	
	// Update is called once per frame
	void Update () {

		// Presses are handled only while the first challenge is visible; presses on other screens
		// are ignored here.
		if (Input.GetMouseButtonDown(0))
		{
			if(reto1Obj.activeInHierarchy == true)
			{
				// A raycast with a zero direction returns the collider under that point, if there
				// is one. When nothing is hit, hit.collider is null and the name check throws; the
				// empty catch absorbs that, so a press on empty space starts no drag.
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			        RaycastHit2D hit = Physics2D.Raycast( pos, Vector2.zero);
				try
				{
					// rand chooses which layout container receives the copy, and parteReto chooses
					// the first or second puzzle along with its piece names.
					if(rand == 0)
					{
						if(parteReto == 1)
						{	
							// Only pieces with these names can be dragged; any other collider
							// under the pointer is ignored.
							if(hit.collider.gameObject.name == "bien" || hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||
								hit.collider.gameObject.name == "mal3" || hit.collider.gameObject.name == "mal4" || hit.collider.gameObject.name == "mal5" ||
								hit.collider.gameObject.name == "mal6" || hit.collider.gameObject.name == "mal7" || hit.collider.gameObject.name == "mal8")
					    	{ 
					    		// posIni is recorded before the copy is made, so a missed drop can
					    		// return the piece to exactly where the press started.
					    		posIni = hit.collider.transform.position;
					    		// On the first grab, a copy is made under the layout container
					    		// with the same position, scale and name, and the original is
					    		// hidden. The copy is what gets dragged and dropped, while the
					    		// hidden original stays in place for reintentar to show again.
					    		if(clonado == false)
					    		{
						    		elem = Instantiate(hit.collider.gameObject);
						    		elem.transform.SetParent(pantalla2.transform.Find("version1").transform);
						    		elem.transform.position = hit.collider.transform.position;
						    		elem.transform.localScale = hit.collider.transform.localScale;
						    		elem.name = hit.collider.gameObject.name;
						    		hit.collider.gameObject.SetActive(false);
						    		clonado = true;
					    		}
					    		else
					    		{
					    			// While clonado is already true, the hit object itself is
					    			// dragged without copying. After a missed drop, this is the
					    			// copy sitting back at its start position.
					    			elem = hit.collider.gameObject;
					    		}
					    		dragging = true;
					    	}
					    }
					    else if (parteReto == 2)
					    {	
					   		// Pieces accepted in the second puzzle's version1 layout: bien1 to
					   		// bien3 and mal1 to mal4.
					   		if(hit.collider.gameObject.name == "bien1" || hit.collider.gameObject.name == "bien2" || hit.collider.gameObject.name == "bien3" ||
					   			hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||hit.collider.gameObject.name == "mal3" ||
					   			hit.collider.gameObject.name == "mal4")
					    	{ 
					    		posIni = hit.collider.transform.position;
					    		if(clonado == false)
					    		{
						    		elem = Instantiate(hit.collider.gameObject);
						    		elem.transform.SetParent(pantalla4.transform.Find("version1").transform);
						    		elem.transform.position = hit.collider.transform.position;
						    		elem.transform.localScale = hit.collider.transform.localScale;
						    		elem.name = hit.collider.gameObject.name;
						    		hit.collider.gameObject.SetActive(false);
						    		clonado = true;
					    		}
					    		else
					    		{
					    			elem = hit.collider.gameObject;
					    		}
					    		dragging = true;
					    	}
					    }

					}
					else
					{
						if(parteReto == 1)
						{	
					    	if(hit.collider.gameObject.name == "bien" || hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||
								hit.collider.gameObject.name == "mal3" || hit.collider.gameObject.name == "mal4" || hit.collider.gameObject.name == "mal5" ||
								hit.collider.gameObject.name == "mal6" || hit.collider.gameObject.name == "mal7" || hit.collider.gameObject.name == "mal8")
					    	{ 
					    		posIni = hit.collider.transform.position;
					    		if(clonado == false)
					    		{
						    		elem = Instantiate(hit.collider.gameObject);
						    		elem.transform.SetParent(pantalla2.transform.Find("version2").transform);
						    		elem.transform.position = hit.collider.transform.position;
						    		elem.transform.localScale = hit.collider.transform.localScale;
						    		elem.name = hit.collider.gameObject.name;
						    		hit.collider.gameObject.SetActive(false);
						    		clonado = true;
					    		}
					    		else
					    		{
					    			elem = hit.collider.gameObject;
					    		}
					    		dragging = true;
					    	}
					    }
					    else if (parteReto == 2)
					    {
					    	// The second puzzle's version2 layout also accepts bien4.
					    	if(hit.collider.gameObject.name == "bien1" || hit.collider.gameObject.name == "bien2" || hit.collider.gameObject.name == "bien3" || hit.collider.gameObject.name == "bien4" ||
					    		hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||hit.collider.gameObject.name == "mal3" || hit.collider.gameObject.name == "mal4")
					    	{ 
					    		posIni = hit.collider.transform.position;
					    		if(clonado == false)
					    		{
						    		elem = Instantiate(hit.collider.gameObject);
						    		elem.transform.SetParent(pantalla4.transform.Find("version2").transform);
						    		elem.transform.position = hit.collider.transform.position;
						    		elem.transform.localScale = hit.collider.transform.localScale;
						    		elem.name = hit.collider.gameObject.name;
						    		hit.collider.gameObject.SetActive(false);
						    		clonado = true;
					    		}
					    		else
					    		{
					    			elem = hit.collider.gameObject;
					    		}
					    		dragging = true;
					    	}
					    }
					}
				}catch{}
			}
		}

		// While dragging, the piece follows the pointer every frame. z is taken from the version1
		// container, so the piece keeps a fixed depth whichever layout is shown.
		if(dragging == true)
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			elem.transform.position = new Vector3(pos.x, pos.y, pantalla2.transform.Find("version1").transform.position.z);
		}


		if (Input.GetMouseButtonUp (0)) {
			
				if(dragging == true)
				{
					if(rand == 0)
					{	
						if(parteReto == 1)
						{	
							// Both positions are local to the same layout container, because the
							// copy was parented there on press. Within 120 units the drop counts;
							// otherwise the piece goes back to posIni. For example, a piece
							// released 100 units from the target's centre counts, and one released
							// 130 units away springs back.
							if (Vector3.Distance(elem.transform.localPosition,  pantalla2.transform.Find("version1").Find("cuadroBase").transform.localPosition) < 120)
							{
								// A counted drop clears clonado, so the next press copies a new
								// piece. Turning off the collider stops the placed piece from
								// being picked up again.
								clonado = false;
								elem.GetComponent<BoxCollider2D>().enabled = false;
								if(elem.name == "bien")
								{
									// A correct piece snaps onto the target's own position.
									intentosB += 1;
									elem.transform.localPosition = pantalla2.transform.Find("version1").Find("cuadroBase").transform.localPosition;
								}
								else
								{
									// Wrong pieces are laid out in a four-by-two grid. x takes the
									// values -66, -8, 50 and 108 (steps of 58), and y is 151 on
									// the first row and 94 on the second, so mal1 to mal4 fill the
									// top row and mal5 to mal8 the bottom row.
									intentosM += 1;
									if(elem.name == "mal1")
							    		elem.transform.localPosition = new Vector2(-66, 151);
							    	else if(elem.name == "mal2")
							    		elem.transform.localPosition = new Vector2(-8, 151);
							    	else if(elem.name == "mal3")
							    		elem.transform.localPosition = new Vector2(50, 151);
							    	else if(elem.name == "mal4")
							    		elem.transform.localPosition = new Vector2(108, 151);
							    	else if(elem.name == "mal5")
							    		elem.transform.localPosition = new Vector2(-66, 94);
							    	else if(elem.name == "mal6")
							    		elem.transform.localPosition = new Vector2(-8, 94);
							    	else if(elem.name == "mal7")
							    		elem.transform.localPosition = new Vector2(50, 94);
							    	else if(elem.name == "mal8")
							    		elem.transform.localPosition = new Vector2(108, 94);
								}
								// Two correct drops win. The tokens popup opens, a sound plays and
								// fichas grows by 2, so a counter showing 5 then shows 7.
								if(intentosB == 2)
								{
									popFichas.SetActive(true);
									playSound("GanarEstrella", audios[1]);
									fichas = fichas + 2;
				    				fichasP2.text = fichas.ToString();
								}
								// && binds tighter than ||, so this reads intentosM == 3 ||
								// (intentosB > 0 && intentosM > 0): three wrong drops, or any
								// wrong drop once a correct one is in. For example, bien followed
								// by mal1 gives B=1 and M=1 and opens the retry popup; mal1, mal2,
								// mal3 gives M=3 and opens it too.
								if(intentosM == 3 || intentosB > 0 && intentosM > 0)
								{
									playSound("Sound_error", audios[1]);
									popReintentarP1.SetActive(true);
									// The hidden originals get their start positions back from the
									// list stored in Start; reintentar later shows them again and
									// removes the copies.
									pantalla2.transform.Find("version1").GetChild(1).transform.localPosition = (Vector3) ver1P2[0];
									pantalla2.transform.Find("version1").GetChild(2).transform.localPosition = (Vector3) ver1P2[1];
									pantalla2.transform.Find("version1").Find("mal1").transform.localPosition = (Vector3) ver1P2[2];
									pantalla2.transform.Find("version1").Find("mal2").transform.localPosition = (Vector3) ver1P2[3];
									pantalla2.transform.Find("version1").Find("mal3").transform.localPosition = (Vector3) ver1P2[4];
									pantalla2.transform.Find("version1").Find("mal4").transform.localPosition = (Vector3) ver1P2[5];
									pantalla2.transform.Find("version1").Find("mal5").transform.localPosition = (Vector3) ver1P2[6];
									pantalla2.transform.Find("version1").Find("mal6").transform.localPosition = (Vector3) ver1P2[7];
									pantalla2.transform.Find("version1").Find("mal7").transform.localPosition = (Vector3) ver1P2[8];
									pantalla2.transform.Find("version1").Find("mal8").transform.localPosition = (Vector3) ver1P2[9];
								}
								
							}
							else
							{
								// Missed drop: the piece returns to where it was pressed, and
								// clonado stays true.
								elem.transform.position = posIni;
							}
						}
						else if(parteReto == 2)
						{
							// The second puzzle uses a wider radius of 180 units, and each piece
							// snaps to its own slot instead of all onto the target.
							if (Vector3.Distance(elem.transform.localPosition,  pantalla4.transform.Find("version1").Find("cuadroBase").transform.localPosition) < 180)
							{
								clonado = false;
								// Correct pieces land at (-96, 120), on the target itself, or at
								// (129, 120), one slot for each of bien1, bien2 and bien3.
								if(elem.name == "bien1")
								{
									intentosB += 1;
									elem.transform.localPosition =  new Vector2(-96, 120);
									elem.GetComponent<BoxCollider2D>().enabled = false;
								}
								else if(elem.name == "bien2")
								{
									intentosB += 1;
									elem.transform.localPosition = pantalla4.transform.Find("version1").Find("cuadroBase").transform.localPosition;
									elem.GetComponent<BoxCollider2D>().enabled = false;
								}
								else if(elem.name == "bien3")
								{
									intentosB += 1;
									elem.transform.localPosition =  new Vector2(129, 120);
									elem.GetComponent<BoxCollider2D>().enabled = false;
								}
								else
								{
									// Wrong pieces also get fixed spots. mal3 and mal4 carry
									// polygon colliders, so those are the colliders that get
									// disabled.
									intentosM += 1;
									if(elem.name == "mal1")
							    	{
							    		elem.transform.localPosition =  new Vector2(-115, 120);
										elem.GetComponent<BoxCollider2D>().enabled = false;
							    	}
							    	else if(elem.name == "mal2")
							    	{
							    		elem.transform.localPosition =  new Vector2(141, 120);
										elem.GetComponent<BoxCollider2D>().enabled = false;
							    	}
							    	else if(elem.name == "mal3")
							    	{
							    		elem.transform.localPosition = new Vector2(16, 120);
										elem.GetComponent<PolygonCollider2D>().enabled = false;
							    	}
							    	else if(elem.name == "mal4")
							    	{
							    		elem.transform.localPosition = new Vector2(16, 124);
										elem.GetComponent<PolygonCollider2D>().enabled = false;
							    	}
								}
								// Three correct drops win this layout, adding 2 tokens to the
								// counter on pantalla4.
								if(intentosB == 3)
								{
									print("GAne estrella 1");
									playSound("GanarEstrella", audios[1]);
				    				popFichasP4.SetActive(true);
				    				fichas = fichas + 2;
				    				fichasP4.text = fichas.ToString();
								}
								// Same rule as the first puzzle, but with a limit of four wrong
								// drops: intentosM == 4, or any mix of correct and wrong drops.
								if(intentosM == 4 || intentosB > 0 && intentosM > 0)
								{
									playSound("Sound_error", audios[1]);
									popReintentarP4.SetActive(true);
									// Seven stored positions are restored, matching the seven
									// entries of ver1P4.
									pantalla4.transform.Find("version1").Find("bien1").transform.localPosition = (Vector3) ver1P4[0];
									pantalla4.transform.Find("version1").Find("bien2").transform.localPosition = (Vector3) ver1P4[1];
									pantalla4.transform.Find("version1").Find("bien3").transform.localPosition = (Vector3) ver1P4[2];
									pantalla4.transform.Find("version1").Find("mal1").transform.localPosition = (Vector3) ver1P4[3];
									pantalla4.transform.Find("version1").Find("mal2").transform.localPosition = (Vector3) ver1P4[4];
									pantalla4.transform.Find("version1").Find("mal3").transform.localPosition = (Vector3) ver1P4[5];
									pantalla4.transform.Find("version1").Find("mal4").transform.localPosition = (Vector3) ver1P4[6];
								}
								
							}
							else
							{
								elem.transform.position = posIni;
							}
						}
						dragging = false;
					}
					else
					{
						// Same logic as above for the version2 layout, using ver2P2 and the
						// version2 target.
						if(parteReto == 1)
						{	
							if (Vector3.Distance(elem.transform.localPosition, pantalla2.transform.Find("version2").Find("cuadroBase").transform.localPosition) < 120)
							{
								clonado = false;
								elem.GetComponent<BoxCollider2D>().enabled = false;
								if(elem.name == "bien")
								{
									intentosB += 1;
									elem.transform.localPosition = pantalla2.transform.Find("version2").Find("cuadroBase").transform.localPosition;
								}
								else
								{
									intentosM += 1;
									if(elem.name == "mal1")
							    		elem.transform.localPosition = new Vector2(-66, 151);
							    	else if(elem.name == "mal2")
							    		elem.transform.localPosition = new Vector2(-8, 151);
							    	else if(elem.name == "mal3")
							    		elem.transform.localPosition = new Vector2(50, 151);
							    	else if(elem.name == "mal4")
							    		elem.transform.localPosition = new Vector2(108, 151);
							    	else if(elem.name == "mal5")
							    		elem.transform.localPosition = new Vector2(-66, 94);
							    	else if(elem.name == "mal6")
							    		elem.transform.localPosition = new Vector2(-8, 94);
							    	else if(elem.name == "mal7")
							    		elem.transform.localPosition = new Vector2(50, 94);
							    	else if(elem.name == "mal8")
							    		elem.transform.localPosition = new Vector2(108, 94);
								}
								if(intentosB == 2)
								{
									popFichas.SetActive(true);
									playSound("GanarEstrella", audios[1]);
									fichas = fichas + 2;
				    				fichasP2.text = fichas.ToString();
								}
								if(intentosM == 3 || intentosB > 0 && intentosM > 0)
								{
									playSound("Sound_error", audios[1]);
									popReintentarP1.SetActive(true);
									pantalla2.transform.Find("version2").GetChild(1).transform.localPosition = (Vector3) ver2P2[0];
									pantalla2.transform.Find("version2").GetChild(2).transform.localPosition = (Vector3) ver2P2[1];
									pantalla2.transform.Find("version2").Find("mal1").transform.localPosition = (Vector3) ver2P2[2];
									pantalla2.transform.Find("version2").Find("mal2").transform.localPosition = (Vector3) ver2P2[3];
									pantalla2.transform.Find("version2").Find("mal3").transform.localPosition = (Vector3) ver2P2[4];
									pantalla2.transform.Find("version2").Find("mal4").transform.localPosition = (Vector3) ver2P2[5];
									pantalla2.transform.Find("version2").Find("mal5").transform.localPosition = (Vector3) ver2P2[6];
									pantalla2.transform.Find("version2").Find("mal6").transform.localPosition = (Vector3) ver2P2[7];
									pantalla2.transform.Find("version2").Find("mal7").transform.localPosition = (Vector3) ver2P2[8];
									pantalla2.transform.Find("version2").Find("mal8").transform.localPosition = (Vector3) ver2P2[9];
								}
								
							}
							else
							{
								elem.transform.position = posIni;
							}
						}
						else if(parteReto == 2)
						{
							// The version2 layout of the second puzzle has four correct pieces.
							// bien2 and bien4 both snap onto the target and use polygon colliders.
							if (Vector3.Distance(elem.transform.localPosition, pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition) < 180)
							{
								clonado = false;
								if(elem.name == "bien1")
								{
									intentosB += 1;
									elem.transform.localPosition =  new Vector2(-111, 129);
									elem.GetComponent<BoxCollider2D>().enabled = false;
								}
								else if(elem.name == "bien2")
								{
									intentosB += 1;
									elem.transform.localPosition = pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition;
									elem.GetComponent<PolygonCollider2D>().enabled = false;
								}
								else if(elem.name == "bien3")
								{
									intentosB += 1;
									elem.transform.localPosition =  new Vector2(145, 129);
									elem.GetComponent<BoxCollider2D>().enabled = false;
								}
								else if(elem.name == "bien4")
								{
									intentosB += 1;
									elem.transform.localPosition = pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition;
									elem.GetComponent<PolygonCollider2D>().enabled = false;
								}
								else
								{
									// Only mal1, mal2 and mal4 have spots in this layout; mal2
									// snaps onto the target itself.
									intentosM += 1;
									if(elem.name == "mal1")
							    	{
							    		elem.transform.localPosition =  new Vector2(-114, 129);
										elem.GetComponent<BoxCollider2D>().enabled = false;
							    	}
							    	else if(elem.name == "mal2")
							    	{
							    		elem.transform.localPosition =  pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition;
										elem.GetComponent<BoxCollider2D>().enabled = false;
							    	}
							    	else if(elem.name == "mal4")
							    	{
							    		elem.transform.localPosition = new Vector2(147, 129);
										elem.GetComponent<BoxCollider2D>().enabled = false;
							    	}
								}
								// Four correct drops win this layout.
								if(intentosB == 4)
								{
									print("GAne estrella 2");
									popFichasP4.SetActive(true);
									playSound("GanarEstrella", audios[1]);
				    				fichas = fichas + 2;
				    				fichasP4.text = fichas.ToString();
								}
								// This layout opens the retry popup at three wrong drops, or at
								// any mix of correct and wrong drops.
								if(intentosM == 3 || intentosB > 0 && intentosM > 0)
								{
									playSound("Sound_error", audios[1]);
									popReintentarP4.SetActive(true);
									// Six stored positions are restored, matching the six entries
									// of ver2P4.
									pantalla4.transform.Find("version2").Find("bien1").transform.localPosition = (Vector3) ver2P4[0];
									pantalla4.transform.Find("version2").Find("bien2").transform.localPosition = (Vector3) ver2P4[1];
									pantalla4.transform.Find("version2").Find("bien3").transform.localPosition = (Vector3) ver2P4[2];
									pantalla4.transform.Find("version2").Find("mal1").transform.localPosition = (Vector3) ver2P4[3];
									pantalla4.transform.Find("version2").Find("mal2").transform.localPosition = (Vector3) ver2P4[4];
									pantalla4.transform.Find("version2").Find("mal4").transform.localPosition = (Vector3) ver2P4[5];
								}
								
							}
							else
							{
								elem.transform.position = posIni;
							}
						}
						dragging = false;
					}
				}
				// Clearing dragging here as well means every release ends the drag, whichever
				// branch ran above.
				dragging = false;
		}

		// Touch input repeats the mouse logic using only the first touch; its phase decides
		// between press, move and release.
		if (Input.touchCount > 0)
	    {
	    	if(reto1Obj.activeInHierarchy == true)
			{
				// The world point is computed once and used both for the raycast on Began and for
				// the drag on Moved.
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				
				if (Input.GetTouch(0).phase == TouchPhase.Began)
			    {
			    	try
					{
						RaycastHit2D hit = Physics2D.Raycast( pos, Vector2.zero);
					  
						if(rand == 0)
						{
							if(parteReto == 1)
							{	
								if(hit.collider.gameObject.name == "bien" || hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||
									hit.collider.gameObject.name == "mal3" || hit.collider.gameObject.name == "mal4" || hit.collider.gameObject.name == "mal5" ||
									hit.collider.gameObject.name == "mal6" || hit.collider.gameObject.name == "mal7" || hit.collider.gameObject.name == "mal8")
						    	{ 
						    		posIni = hit.collider.transform.position;
						    		if(clonado == false)
						    		{
							    		elem = Instantiate(hit.collider.gameObject);
							    		elem.transform.SetParent(pantalla2.transform.Find("version1").transform);
							    		elem.transform.position = hit.collider.transform.position;
							    		elem.transform.localScale = hit.collider.transform.localScale;
							    		elem.name = hit.collider.gameObject.name;
							    		hit.collider.gameObject.SetActive(false);
							    		clonado = true;
						    		}
						    		else
						    		{
						    			elem = hit.collider.gameObject;
						    		}
						    		dragging = true;
						    	}
						    }
						    else if (parteReto == 2)
						    {	
						   		if(hit.collider.gameObject.name == "bien1" || hit.collider.gameObject.name == "bien2" || hit.collider.gameObject.name == "bien3" ||
						   			hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||hit.collider.gameObject.name == "mal3" ||
						   			hit.collider.gameObject.name == "mal4")
						    	{ 
						    		posIni = hit.collider.transform.position;
						    		if(clonado == false)
						    		{
							    		elem = Instantiate(hit.collider.gameObject);
							    		elem.transform.SetParent(pantalla4.transform.Find("version1").transform);
							    		elem.transform.position = hit.collider.transform.position;
							    		elem.transform.localScale = hit.collider.transform.localScale;
							    		elem.name = hit.collider.gameObject.name;
							    		hit.collider.gameObject.SetActive(false);
							    		clonado = true;
						    		}
						    		else
						    		{
						    			elem = hit.collider.gameObject;
						    		}
						    		dragging = true;
						    	}
						    }

						}
						else
						{
						    if(parteReto == 1)
							{	
						    	if(hit.collider.gameObject.name == "bien" || hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||
									hit.collider.gameObject.name == "mal3" || hit.collider.gameObject.name == "mal4" || hit.collider.gameObject.name == "mal5" ||
									hit.collider.gameObject.name == "mal6" || hit.collider.gameObject.name == "mal7" || hit.collider.gameObject.name == "mal8")
						    	{ 
						    		posIni = hit.collider.transform.position;
						    		if(clonado == false)
						    		{
							    		elem = Instantiate(hit.collider.gameObject);
							    		elem.transform.SetParent(pantalla2.transform.Find("version2").transform);
							    		elem.transform.position = hit.collider.transform.position;
							    		elem.transform.localScale = hit.collider.transform.localScale;
							    		elem.name = hit.collider.gameObject.name;
							    		hit.collider.gameObject.SetActive(false);
							    		clonado = true;
						    		}
						    		else
						    		{
						    			elem = hit.collider.gameObject;
						    		}
						    		dragging = true;
						    	}
						    }
						    else if (parteReto == 2)
						    {
						    	if(hit.collider.gameObject.name == "bien1" || hit.collider.gameObject.name == "bien2" || hit.collider.gameObject.name == "bien3" || hit.collider.gameObject.name == "bien4" ||
						    		hit.collider.gameObject.name == "mal1" || hit.collider.gameObject.name == "mal2" ||hit.collider.gameObject.name == "mal3" || hit.collider.gameObject.name == "mal4")
						    	{ 
						    		posIni = hit.collider.transform.position;
						    		if(clonado == false)
						    		{
							    		elem = Instantiate(hit.collider.gameObject);
							    		elem.transform.SetParent(pantalla4.transform.Find("version2").transform);
							    		elem.transform.position = hit.collider.transform.position;
							    		elem.transform.localScale = hit.collider.transform.localScale;
							    		elem.name = hit.collider.gameObject.name;
							    		hit.collider.gameObject.SetActive(false);
							    		clonado = true;
						    		}
						    		else
						    		{
						    			elem = hit.collider.gameObject;
						    		}
						    		dragging = true;
						    	}
						    }
						} 
					}catch{}
			    }

			    // During a move, the piece sits half a world unit above the finger instead of
			    // directly under it.
			    if (Input.GetTouch(0).phase == TouchPhase.Moved)
			    {
			    	if(dragging == true)
					{
						elem.transform.position = new Vector3(pos.x, pos.y + 0.5f, pantalla2.transform.Find("version1").transform.position.z);
					}
			    }

			    // The release logic matches the mouse-up branch step for step: same radii, slots,
			    // counters, popups and restores.
			    if (Input.GetTouch(0).phase == TouchPhase.Ended)
			    {
			    	if(dragging == true)
					{
						if(rand == 0)
						{	
							if(parteReto == 1)
							{	
								if (Vector3.Distance(elem.transform.localPosition,  pantalla2.transform.Find("version1").Find("cuadroBase").transform.localPosition) < 120)
								{
									clonado = false;
									elem.GetComponent<BoxCollider2D>().enabled = false;
									if(elem.name == "bien")
									{
										intentosB += 1;
										elem.transform.localPosition = pantalla2.transform.Find("version1").Find("cuadroBase").transform.localPosition;
									}
									else
									{
										intentosM += 1;
										if(elem.name == "mal1")
								    		elem.transform.localPosition = new Vector2(-66, 151);
								    	else if(elem.name == "mal2")
								    		elem.transform.localPosition = new Vector2(-8, 151);
								    	else if(elem.name == "mal3")
								    		elem.transform.localPosition = new Vector2(50, 151);
								    	else if(elem.name == "mal4")
								    		elem.transform.localPosition = new Vector2(108, 151);
								    	else if(elem.name == "mal5")
								    		elem.transform.localPosition = new Vector2(-66, 94);
								    	else if(elem.name == "mal6")
								    		elem.transform.localPosition = new Vector2(-8, 94);
								    	else if(elem.name == "mal7")
								    		elem.transform.localPosition = new Vector2(50, 94);
								    	else if(elem.name == "mal8")
								    		elem.transform.localPosition = new Vector2(108, 94);
									}
									if(intentosB == 2)
									{
										popFichas.SetActive(true);
										playSound("GanarEstrella", audios[1]);
										fichas = fichas + 2;
					    				fichasP2.text = fichas.ToString();
									}
									if(intentosM == 3 || intentosB > 0 && intentosM > 0)
									{
										playSound("Sound_error", audios[1]);
										popReintentarP1.SetActive(true);
										pantalla2.transform.Find("version1").GetChild(1).transform.localPosition = (Vector3) ver1P2[0];
										pantalla2.transform.Find("version1").GetChild(2).transform.localPosition = (Vector3) ver1P2[1];
										pantalla2.transform.Find("version1").Find("mal1").transform.localPosition = (Vector3) ver1P2[2];
										pantalla2.transform.Find("version1").Find("mal2").transform.localPosition = (Vector3) ver1P2[3];
										pantalla2.transform.Find("version1").Find("mal3").transform.localPosition = (Vector3) ver1P2[4];
										pantalla2.transform.Find("version1").Find("mal4").transform.localPosition = (Vector3) ver1P2[5];
										pantalla2.transform.Find("version1").Find("mal5").transform.localPosition = (Vector3) ver1P2[6];
										pantalla2.transform.Find("version1").Find("mal6").transform.localPosition = (Vector3) ver1P2[7];
										pantalla2.transform.Find("version1").Find("mal7").transform.localPosition = (Vector3) ver1P2[8];
										pantalla2.transform.Find("version1").Find("mal8").transform.localPosition = (Vector3) ver1P2[9];
									}
									
								}
								else
								{
									elem.transform.position = posIni;
								}
							}
							else if(parteReto == 2)
							{
								if (Vector3.Distance(elem.transform.localPosition,  pantalla4.transform.Find("version1").Find("cuadroBase").transform.localPosition) < 180)
								{
									clonado = false;
									if(elem.name == "bien1")
									{
										intentosB += 1;
										elem.transform.localPosition =  new Vector2(-96, 120);
										elem.GetComponent<BoxCollider2D>().enabled = false;
									}
									else if(elem.name == "bien2")
									{
										intentosB += 1;
										elem.transform.localPosition = pantalla4.transform.Find("version1").Find("cuadroBase").transform.localPosition;
										elem.GetComponent<BoxCollider2D>().enabled = false;
									}
									else if(elem.name == "bien3")
									{
										intentosB += 1;
										elem.transform.localPosition =  new Vector2(129, 120);
										elem.GetComponent<BoxCollider2D>().enabled = false;
									}
									else
									{
										intentosM += 1;
										if(elem.name == "mal1")
								    	{
								    		elem.transform.localPosition =  new Vector2(-115, 120);
											elem.GetComponent<BoxCollider2D>().enabled = false;
								    	}
								    	else if(elem.name == "mal2")
								    	{
								    		elem.transform.localPosition =  new Vector2(141, 120);
											elem.GetComponent<BoxCollider2D>().enabled = false;
								    	}
								    	else if(elem.name == "mal3")
								    	{
								    		elem.transform.localPosition = new Vector2(16, 120);
											elem.GetComponent<PolygonCollider2D>().enabled = false;
								    	}
								    	else if(elem.name == "mal4")
								    	{
								    		elem.transform.localPosition = new Vector2(16, 124);
											elem.GetComponent<PolygonCollider2D>().enabled = false;
								    	}
									}
									if(intentosB == 3)
									{
										print("GAne estrella 1");
										playSound("GanarEstrella", audios[1]);
					    				popFichasP4.SetActive(true);
					    				fichas = fichas + 2;
					    				fichasP4.text = fichas.ToString();
									}
									if(intentosM == 4 || intentosB > 0 && intentosM > 0)
									{
										playSound("Sound_error", audios[1]);
										popReintentarP4.SetActive(true);
										pantalla4.transform.Find("version1").Find("bien1").transform.localPosition = (Vector3) ver1P4[0];
										pantalla4.transform.Find("version1").Find("bien2").transform.localPosition = (Vector3) ver1P4[1];
										pantalla4.transform.Find("version1").Find("bien3").transform.localPosition = (Vector3) ver1P4[2];
										pantalla4.transform.Find("version1").Find("mal1").transform.localPosition = (Vector3) ver1P4[3];
										pantalla4.transform.Find("version1").Find("mal2").transform.localPosition = (Vector3) ver1P4[4];
										pantalla4.transform.Find("version1").Find("mal3").transform.localPosition = (Vector3) ver1P4[5];
										pantalla4.transform.Find("version1").Find("mal4").transform.localPosition = (Vector3) ver1P4[6];
									}
									
								}
								else
								{
									elem.transform.position = posIni;
								}
							}
							dragging = false;
						}
						else
						{
							if(parteReto == 1)
							{	
								if (Vector3.Distance(elem.transform.localPosition, pantalla2.transform.Find("version2").Find("cuadroBase").transform.localPosition) < 120)
								{
									clonado = false;
									elem.GetComponent<BoxCollider2D>().enabled = false;
									if(elem.name == "bien")
									{
										intentosB += 1;
										elem.transform.localPosition = pantalla2.transform.Find("version2").Find("cuadroBase").transform.localPosition;
									}
									else
									{
										intentosM += 1;
										if(elem.name == "mal1")
								    		elem.transform.localPosition = new Vector2(-66, 151);
								    	else if(elem.name == "mal2")
								    		elem.transform.localPosition = new Vector2(-8, 151);
								    	else if(elem.name == "mal3")
								    		elem.transform.localPosition = new Vector2(50, 151);
								    	else if(elem.name == "mal4")
								    		elem.transform.localPosition = new Vector2(108, 151);
								    	else if(elem.name == "mal5")
								    		elem.transform.localPosition = new Vector2(-66, 94);
								    	else if(elem.name == "mal6")
								    		elem.transform.localPosition = new Vector2(-8, 94);
								    	else if(elem.name == "mal7")
								    		elem.transform.localPosition = new Vector2(50, 94);
								    	else if(elem.name == "mal8")
								    		elem.transform.localPosition = new Vector2(108, 94);
									}
									if(intentosB == 2)
									{
										popFichas.SetActive(true);
										playSound("GanarEstrella", audios[1]);
				    					fichas = fichas + 2;
				    					fichasP2.text = fichas.ToString();
									}
									if(intentosM == 3 || intentosB > 0 && intentosM > 0)
									{
										playSound("Sound_error", audios[1]);
										popReintentarP1.SetActive(true);
										pantalla2.transform.Find("version2").GetChild(1).transform.localPosition = (Vector3) ver2P2[0];
										pantalla2.transform.Find("version2").GetChild(2).transform.localPosition = (Vector3) ver2P2[1];
										pantalla2.transform.Find("version2").Find("mal1").transform.localPosition = (Vector3) ver2P2[2];
										pantalla2.transform.Find("version2").Find("mal2").transform.localPosition = (Vector3) ver2P2[3];
										pantalla2.transform.Find("version2").Find("mal3").transform.localPosition = (Vector3) ver2P2[4];
										pantalla2.transform.Find("version2").Find("mal4").transform.localPosition = (Vector3) ver2P2[5];
										pantalla2.transform.Find("version2").Find("mal5").transform.localPosition = (Vector3) ver2P2[6];
										pantalla2.transform.Find("version2").Find("mal6").transform.localPosition = (Vector3) ver2P2[7];
										pantalla2.transform.Find("version2").Find("mal7").transform.localPosition = (Vector3) ver2P2[8];
										pantalla2.transform.Find("version2").Find("mal8").transform.localPosition = (Vector3) ver2P2[9];
									}
									
								}
								else
								{
									elem.transform.position = posIni;
								}
							}
							else if(parteReto == 2)
							{
								if (Vector3.Distance(elem.transform.localPosition, pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition) < 180)
								{
									clonado = false;
									if(elem.name == "bien1")
									{
										intentosB += 1;
										elem.transform.localPosition =  new Vector2(-111, 129);
										elem.GetComponent<BoxCollider2D>().enabled = false;
									}
									else if(elem.name == "bien2")
									{
										intentosB += 1;
										elem.transform.localPosition = pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition;
										elem.GetComponent<PolygonCollider2D>().enabled = false;
									}
									else if(elem.name == "bien3")
									{
										intentosB += 1;
										elem.transform.localPosition =  new Vector2(145, 129);
										elem.GetComponent<BoxCollider2D>().enabled = false;
									}
									else if(elem.name == "bien4")
									{
										intentosB += 1;
										elem.transform.localPosition = pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition;
										elem.GetComponent<PolygonCollider2D>().enabled = false;
									}
									else
									{
										intentosM += 1;
										if(elem.name == "mal1")
								    	{
								    		elem.transform.localPosition =  new Vector2(-114, 129);
											elem.GetComponent<BoxCollider2D>().enabled = false;
								    	}
								    	else if(elem.name == "mal2")
								    	{
								    		elem.transform.localPosition = pantalla4.transform.Find("version2").Find("cuadroBase").transform.localPosition;
											elem.GetComponent<BoxCollider2D>().enabled = false;
								    	}
								    	else if(elem.name == "mal4")
								    	{
								    		elem.transform.localPosition =  new Vector2(147, 129);
											elem.GetComponent<BoxCollider2D>().enabled = false;
								    	}
									}
									if(intentosB == 4)
									{
										print("GAne estrella 2");
										popFichasP4.SetActive(true);
										playSound("GanarEstrella", audios[1]);
				    					fichas = fichas + 2;
				    					fichasP4.text = fichas.ToString();
									}
									if(intentosM == 3 || intentosB > 0 && intentosM > 0)
									{
										playSound("Sound_error", audios[1]);
										popReintentarP4.SetActive(true);
										pantalla4.transform.Find("version2").Find("bien1").transform.localPosition = (Vector3) ver2P4[0];
										pantalla4.transform.Find("version2").Find("bien2").transform.localPosition = (Vector3) ver2P4[1];
										pantalla4.transform.Find("version2").Find("bien3").transform.localPosition = (Vector3) ver2P4[2];
										pantalla4.transform.Find("version2").Find("mal1").transform.localPosition = (Vector3) ver2P4[3];
										pantalla4.transform.Find("version2").Find("mal2").transform.localPosition = (Vector3) ver2P4[4];
										pantalla4.transform.Find("version2").Find("mal4").transform.localPosition = (Vector3) ver2P4[5];
									}
									
								}
								else
								{
									elem.transform.position = posIni;
								}
							}
							dragging = false;
						}
					}
					dragging = false;
			    }

			}
	    }

			
		// Typewriter: the shown prefix grows in proportion to elapsed time. For example, with time
		// 4 s and a 100-character sentence, after 1 s timeAnimation is 3, so (4 - 3) * 100 / 4 =
		// 25 characters show. Once timeAnimation reaches 0, the whole sentence shows and is
		// rewritten each frame until a skip sets animationStarted to false.
		if(animationStarted) 
		{
			timeAnimation -= Time.deltaTime;
			if(timeAnimation <= 0) 
			{
			// Clamping at 0 stops the computed length from going past text.Length, which Substring
			// would reject.
			timeAnimation = 0;
			}
			label.text = text.Substring(0, (int)((timeTotal-timeAnimation)*text.Length/timeTotal));  
		}
	}

	/// <summary>
	/// Leaves the title screen for the level menu.
	/// </summary>
	void entrarIndex()
	{
		index.SetActive(false);
		portada.SetActive(true);
	}

	/// <summary>
	/// Opens the level whose button name matches, after hiding the menu. Each level starts its own
	/// background music; the first also loads the saved token total, and the final one records ids,
	/// time and date.
	/// </summary>
	void niveles(Button bot)
	{
		// An inactive copy of this whole object is made before any screen changes, and the
		// reference is kept in Clon.
		Clon = Instantiate(this.gameObject);
		// The copy is deactivated at once, so its scripts get no Start or Update calls and it
		// shows nothing.
		Clon.SetActive(false);
		portada.SetActive(false);
		if(bot.name == "Reto1")
		{
			playSound("Tropical_Jazz_Paradise", audios[0]);
			reto1Obj.SetActive(true);
			// PlayerPrefs.GetInt returns 0 when the key is absent, so a first run starts with no
			// tokens; avanzarReto writes the total back under the same key.
			fichas =  PlayerPrefs.GetInt("estrellas_Oda9");
			fichasP1.text = fichas.ToString();
		}
		else if(bot.name == "Reto2")
		{
			reto2Obj.SetActive(true);
			// Reto2 plays bailar once without looping; the estropeado and regresoSonido timers
			// then switch to another clip and back to looped music.
			audios[0].loop = false;
       		playSound("bailar", audios[0]);
       		Invoke ("estropeado", 1.9f);
		}
		else if(bot.name == "Reto3")
		{
			reto3Obj.SetActive(true);
			playSound("Tropical_Jazz_Paradise", audios[0]);
		}
		else if(bot.name == "Reto4")
		{
			reto4Obj.SetActive(true);
			playSound("Tropical_Jazz_Paradise", audios[0]);
		}
		else if(bot.name == "RetoFinal")
		{
			retoFinalObj.SetActive(true);
			// The final level raises music to full volume before starting its own background clip.
			audios[0].volume = 1f;
       		playSound("Fondoevaluacion", audios[0]);
			// The ids come from PlayerPrefs as integers and are kept as text; the start time and
			// date come from the local clock.
			idMiembro =  PlayerPrefs.GetInt("IdMiembro").ToString();
			idOda =  PlayerPrefs.GetInt("IdOda").ToString();
			tiempoInicio = System.DateTime.Now.ToString("HH:mm");
			fecha = System.DateTime.Now.ToString("dd-MM-yyyy");
			print(tiempoInicio + " " + fecha);
		}
	}
    /// <summary>
    /// Runs 1.9 s after bailar starts. It plays fallo on the music source, and 0.5 s later
    /// regresoSonido restores looping music at volume 0.4.
    /// </summary>
    void estropeado()
	{
		playSound("fallo", audios[0]);
		Invoke ("regresoSonido", 0.5f);
	}
	void regresoSonido()
	{
		audios[0].loop = true;
		audios[0].volume = 0.4f;
		playSound("Tropical_Jazz_Paradise", audios[0]);
	}

    /// <summary>
    /// First balloon, on pantalla1. The first click starts a 4-second typed sentence and moves to
    /// pantalla2 after 6 s. A click while typing shows the whole sentence at once and moves on
    /// after 2 s. Once the full sentence is shown, later clicks return early, so the move is never
    /// scheduled twice.
    /// </summary>
    void globo1()
    {
    	// The first click also hides the hand object on pantalla1.
    	pantalla1.transform.Find("mano").gameObject.SetActive(false);
    	if(globoNiña.transform.GetChild(0).GetComponent<Text>().text == "Ese juego se ve interesante iré a ver de qué se trata. ¡Quizás pueda ganar fichas para un premio!")
			return;
    	label = globoNiña.transform.GetChild(0).GetComponent<Text>();
			if(label.text == string.Empty)
			{
				animateString(4, "Ese juego se ve interesante iré a ver de qué se trata. ¡Quizás pueda ganar fichas para un premio!");
				Invoke("popInicialR1", 6f);
			}
			else
			{
				// CancelInvoke with no arguments drops every pending Invoke on this component.
				// This removes the 6-second move set by the first click before the 2-second one is
				// scheduled.
				CancelInvoke();
				// Stopping the animation keeps Update from overwriting the full sentence with a
				// shorter prefix on the next frame.
				animationStarted = false;
				label.text = "Ese juego se ve interesante iré a ver de qué se trata. ¡Quizás pueda ganar fichas para un premio!";
				Invoke("popInicialR1", 2f);
			}
    }

    /// <summary>
    /// Replaces pantalla1 with pantalla2, plays the popup sound and shows the current token total
    /// there.
    /// </summary>
    void popInicialR1()
    {
    	pantalla1.SetActive(false);
    	// This is the same Text as fichasP2, found by the same path, so the counter shows the
    	// tokens loaded in niveles.
    	pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>().text = fichas.ToString();
    	playSound("openPop", audios[1]);
    	pantalla2.SetActive(true);
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so rand is 0 or 1 and exactly one
    /// layout container is shown. Update reads rand to parent copies under that same container.
    /// </summary>
    void cerrarPopP2()
    {
    	popIniR1.SetActive(false);
    	rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            pantalla2.transform.Find("version1").gameObject.SetActive(true);
        }
        else
        {
            pantalla2.transform.Find("version2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// After the tokens notice, the surprise popup takes its place.
    /// </summary>
    void cerrarPopFichas()
    {
    	popFichas.SetActive(false);
    	popSorpresa.SetActive(true);
    }

    /// <summary>
    /// Opens the surprise box: the closed and open images swap, a sound plays after 1.3 s and the
    /// balloon appears after 5 s.
    /// </summary>
    void abrirCajaSorpresa()
    {
    	popSorpresa.transform.Find("caja").gameObject.SetActive(false);
    	popSorpresa.transform.Find("cajaAbierta").gameObject.SetActive(true);
    	Invoke("globoCaja", 5f);
    	Invoke("SonidoPayaso", 1.3f);
    }

    void SonidoPayaso()
    {
    	playSound("Sound_crashAndBoing", audios[1]);
    }

    void globoCaja()
    {
    	popSorpresa.transform.Find("globo").gameObject.SetActive(true);
    }

    /// <summary>
    /// Same three-state pattern as globo1, with a 5-second sentence. The formula and accept button
    /// appear at 5.1 s, just after typing ends, or 1.1 s after a skip.
    /// </summary>
    void textoGlobo1()
    {
    	if(popSorpresa.transform.Find("globo").Find("texto").GetComponent<Text>().text == "Un rectángulo está compuesto por dos triángulos iguales por eso la fórmula del área del triángulo es:")
			return;

    	label = popSorpresa.transform.Find("globo").Find("texto").GetComponent<Text>();
			if(label.text == string.Empty)
			{
				animateString(5f, "Un rectángulo está compuesto por dos triángulos iguales por eso la fórmula del área del triángulo es:");
				Invoke("verFormula", 5.1f);
			}
			else
			{
				CancelInvoke();
				animationStarted = false;
				label.text = "Un rectángulo está compuesto por dos triángulos iguales por eso la fórmula del área del triángulo es:";
				Invoke("verFormula", 1.1f);
			}
    }

    /// <summary>
    /// Shows the formula image and the accept button that leads to pantalla3.
    /// </summary>
    void verFormula()
    {
    	popSorpresa.transform.Find("globo").Find("formula").gameObject.SetActive(true);
    	popSorpresa.transform.Find("btnAceptar").gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves the first puzzle for pantalla3. It is reached from the surprise popup and also from
    /// the No answer in the retry popup.
    /// </summary>
    void aceptarSorpresa()
   		{
   		pantalla2.SetActive(false);
   	   	pantalla3.SetActive(true);
   	   	fichasP3.text = fichas.ToString();
   		}

    /// <summary>
    /// Resets the first puzzle from the retry popup: it shows the hidden originals, re-enables
    /// their box colliders, removes the copies, and clears the counters and clonado. Positions were
    /// already restored when the popup opened.
    /// </summary>
    void reintentar()
    {
    	print("Reintentar " + rand);
        if (rand == 0)
        {
            // Children 1, 2 and 4 to 11 are reactivated by index, so the order of pieces under
            // each layout container in the scene must stay as it is.
            pantalla2.transform.Find("version1").GetChild(1).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(2).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(4).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(5).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(6).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(7).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(8).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(9).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(10).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(11).gameObject.SetActive(true);
			pantalla2.transform.Find("version1").GetChild(1).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(4).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(5).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(6).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(7).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(8).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(9).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(10).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version1").GetChild(11).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			// Copies added by SetParent go to the end of the container, here from index 13.
			// GetChild throws when an index is past the end, and the empty catch absorbs that when
			// fewer copies exist. Destroy is deferred to the end of the frame, so the indices do
			// not shift between these calls.
			try
			{
				Destroy(pantalla2.transform.Find("version1").GetChild(13).gameObject);
				Destroy(pantalla2.transform.Find("version1").GetChild(14).gameObject);
				Destroy(pantalla2.transform.Find("version1").GetChild(15).gameObject);
			}catch{}
		}
		else
		{
			
			pantalla2.transform.Find("version2").GetChild(1).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(2).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(4).gameObject.SetActive(true);
			print("Nombre "+ pantalla2.transform.Find("version2").GetChild(4).name);
			pantalla2.transform.Find("version2").GetChild(5).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(6).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(7).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(8).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(9).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(10).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(11).gameObject.SetActive(true);
			pantalla2.transform.Find("version2").GetChild(1).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(4).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			print("Nombre "+ pantalla2.transform.Find("version2").GetChild(4).name);
			pantalla2.transform.Find("version2").GetChild(5).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(6).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(7).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(8).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(9).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(10).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla2.transform.Find("version2").GetChild(11).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			try
			{
				Destroy(pantalla2.transform.Find("version2").GetChild(13).gameObject);
				Destroy(pantalla2.transform.Find("version2").GetChild(14).gameObject);
				Destroy(pantalla2.transform.Find("version2").GetChild(15).gameObject);
			}catch{}
		}
		intentosB=0;
		intentosM=0;
		// clonado is cleared so the first press after a retry makes a fresh copy.
		clonado = false;
		popReintentarP1.SetActive(false);
    }


    /// <summary>
    /// Balloon on pantalla3, following globo1's pattern: a 5-second typed sentence, then the second
    /// puzzle after 7 s, or after 2 s when skipped.
    /// </summary>
    void globoP3()
    {
    	if(pantalla3.transform.Find("globo").Find("Text").GetComponent<Text>().text == "¡Eso fue fácil! Ahora intentaré armar una pieza más difícil para ganar más fichas.")
			return;
    	label = pantalla3.transform.Find("globo").Find("Text").GetComponent<Text>();
			if(label.text == string.Empty)
			{
				animateString(5, "¡Eso fue fácil! Ahora intentaré armar una pieza más difícil para ganar más fichas.");
				Invoke("abrirPopP3", 7f);
			}
			else
			{
				CancelInvoke();
				animationStarted = false;
				label.text = "¡Eso fue fácil! Ahora intentaré armar una pieza más difícil para ganar más fichas.";
				Invoke("abrirPopP3", 2f);
			}
    }

    /// <summary>
    /// Switches Update to the second puzzle: parteReto becomes 2, and the counters and clonado are
    /// cleared before pantalla4 shows.
    /// </summary>
    void abrirPopP3()
    {
    	pantalla3.SetActive(false);
    	playSound("openPop", audios[1]);
    	parteReto = 2;
    	clonado = false;
    	intentosB = 0;
    	intentosM = 0;
    	pantalla4.SetActive(true);
    	fichasP4.text = fichas.ToString();
    }

    /// <summary>
    /// Closes the second puzzle's opening popup and reveals the layout matching the rand drawn for
    /// the first puzzle.
    /// </summary>
    void cerrarPopP3()
    {
    	pantalla4.transform.Find("popUp").gameObject.SetActive(false);
		if(rand == 0)
		{
			pantalla4.transform.Find("version1").gameObject.SetActive(true);
		}
		else
		{
			pantalla4.transform.Find("version2").gameObject.SetActive(true);
		}
    }

    void cerrarPopFichasP4()
    {
    	popFichasP4.SetActive(false);
    	popSorpresaP4.SetActive(true);
    }

    /// <summary>
    /// Same as abrirCajaSorpresa for the second puzzle's box, sharing the SonidoPayaso handler.
    /// </summary>
    void abrirCajaSorpresaP4()
    {
    	popSorpresaP4.transform.Find("caja").gameObject.SetActive(false);
    	popSorpresaP4.transform.Find("cajaAbierta").gameObject.SetActive(true);
    	Invoke("globoCajaP4", 5f);
    	Invoke("SonidoPayaso", 1.3f);
    }

    void globoCajaP4()
    {
    	popSorpresaP4.transform.Find("globo").gameObject.SetActive(true);
    }

    /// <summary>
    /// Same pattern as textoGlobo1 for the second surprise: the formula shows at 5.1 s after typing
    /// starts, or 1.1 s after a skip.
    /// </summary>
    void textoGlobo2()
    {
    	if(popSorpresaP4.transform.Find("globo").Find("texto").GetComponent<Text>().text == "La fórmula para calcular el área del trapecio es: ")
			return;
    	label = popSorpresaP4.transform.Find("globo").Find("texto").GetComponent<Text>();
			if(label.text == string.Empty)
			{
				animateString(5f, "La fórmula para calcular el área del trapecio es: ");
				Invoke("verFormulaP4", 5.1f);
			}
			else
			{
				CancelInvoke();
				animationStarted = false;
				label.text = "La fórmula para calcular el área del trapecio es: ";
				Invoke("verFormulaP4", 1.1f);
			}
    }

    void verFormulaP4()
    {
    	popSorpresaP4.transform.Find("globo").Find("formula").gameObject.SetActive(true);
    	popSorpresaP4.transform.Find("btnAceptar").gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves the second puzzle for pantalla5. It is also reached from the No answer of the second
    /// retry popup.
    /// </summary>
    void aceptarSorpresaP4()
   		{
   			pantalla4.SetActive(false);
    		fichasP5.text = fichas.ToString();
   		   	pantalla5.SetActive(true);
   		}

    /// <summary>
    /// Resets the second puzzle. In version1 it reactivates children 1 to 3 and 5 to 9, re-enables
    /// box colliders on 1, 2, 3, 5 and 6 and the polygon collider on 7, and removes copies from
    /// index 10 under the same catch as reintentar.
    /// </summary>
    void reintentarP4()
    {
    	print("Version Random " + rand);
        if (rand == 0)
        {
            pantalla4.transform.Find("version1").GetChild(1).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(2).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(3).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(5).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(6).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(7).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(8).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(9).gameObject.SetActive(true);
			pantalla4.transform.Find("version1").GetChild(1).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version1").GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version1").GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version1").GetChild(5).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version1").GetChild(6).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version1").GetChild(7).gameObject.GetComponent<PolygonCollider2D>().enabled = true;
			try
			{
				Destroy(pantalla4.transform.Find("version1").GetChild(10).gameObject);
				Destroy(pantalla4.transform.Find("version1").GetChild(11).gameObject);
				Destroy(pantalla4.transform.Find("version1").GetChild(12).gameObject);
				Destroy(pantalla4.transform.Find("version1").GetChild(13).gameObject);
			}catch{}
		}
		else
		{
			
			// In version2, children 1 to 9 are reactivated; children 2 and 4 carry polygon
			// colliders and the rest box colliders.
			pantalla4.transform.Find("version2").GetChild(1).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(2).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(3).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(4).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(5).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(6).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(7).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(8).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(9).gameObject.SetActive(true);
			pantalla4.transform.Find("version2").GetChild(1).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version2").GetChild(2).gameObject.GetComponent<PolygonCollider2D>().enabled = true;
			pantalla4.transform.Find("version2").GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version2").GetChild(4).gameObject.GetComponent<PolygonCollider2D>().enabled = true;
			pantalla4.transform.Find("version2").GetChild(5).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version2").GetChild(6).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			pantalla4.transform.Find("version2").GetChild(7).gameObject.GetComponent<BoxCollider2D>().enabled = true;
			try
			{
				Destroy(pantalla4.transform.Find("version2").GetChild(10).gameObject);
				Destroy(pantalla4.transform.Find("version2").GetChild(11).gameObject);
				Destroy(pantalla4.transform.Find("version2").GetChild(12).gameObject);
				Destroy(pantalla4.transform.Find("version2").GetChild(13).gameObject);
			}catch{}
		}
		intentosB=0;
		intentosM=0;
		clonado = false;
		popReintentarP4.SetActive(false);
    }

    /// <summary>
    /// Balloon on pantalla5, following globo1's pattern: a 5-second typed sentence, then the sign
    /// animation after 6 s, or after 2 s when skipped.
    /// </summary>
    void globoP4()
    {
    	if(pantalla5.transform.Find("globo").Find("Text").GetComponent<Text>().text == "¡Eso fue divertido! Ahora intentaré ganar fichas en el juego de allá.")
		return;
    	label = pantalla5.transform.Find("globo").Find("Text").GetComponent<Text>();
		if(label.text == string.Empty)
		{
			animateString(5f, "¡Eso fue divertido! Ahora intentaré ganar fichas en el juego de allá.");
			Invoke("brilloR", 6f);
		}
		else
		{
			CancelInvoke();
			animationStarted = false;
			label.text = "¡Eso fue divertido! Ahora intentaré ganar fichas en el juego de allá.";
			Invoke("brilloR", 2f);
		}
    }

    /// <summary>
    /// Plays the brilloRobots state on the sign's Animator; the sign is the button that opens the
    /// final popup.
    /// </summary>
    void brilloR()
    {
    	pantalla5.transform.Find("signo").GetComponent<Animator>().Play("brilloRobots");
    }

    void abrirPopP5()
    {
    	playSound("TerminarReto", audios[1]);
    	pantalla5.transform.Find("pop").gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends the first challenge. The token total is written to PlayerPrefs, then Reto2 opens with
    /// the same bailar and estropeado sequence as choosing it from the menu, but at full volume
    /// until regresoSonido sets 0.4.
    /// </summary>
    void avanzarReto()
    {
    	reto1Obj.SetActive(false);
    	PlayerPrefs.SetInt("estrellas_Oda9", fichas);
    	reto2Obj.SetActive(true);
    	audios[0].loop = false;
       	audios[0].volume = 1f;
       	playSound("bailar", audios[0]);
       	Invoke ("estropeado", 1.9f);
    }

    /// <summary>
    /// Hides the popup shown over the level menu.
    /// </summary>
    void cerrar_pop_portada ()
	{
		portada.transform.Find("pop").gameObject.SetActive(false);
	}

	/// <summary>
	/// Starts the typewriter in Update. Callers must set label first, because Update writes into
	/// whichever Text label points at; timeTotal keeps the starting duration so the fraction can be
	/// computed as time runs down.
	/// </summary>
	public void animateString(float time, string t)
	{
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}

	/// <summary>
	/// Returns a new list with the same items in random order, drawing a random index and moving
	/// that item on each pass; the input list is emptied in the process. For example, with [a, b,
	/// c], Range(0, 3) might pick 1 giving [b], then Range(0, 2) picks 0 giving [b, a], then [b, a,
	/// c]. An empty input returns an empty list.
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
    /// Every sound in this class goes through here, each call starting its own load coroutine.
    /// </summary>
    void playSound(string soundName, AudioSource audioSource)
	{
		StartCoroutine(pSound(soundName, audioSource));
	}

    /// <summary>
    /// Loads the named sound from disk and plays it on the given source. On the macOS editor it
    /// reads from StreamingAssets, elsewhere from the persistent data folder. Spaces in the name
    /// become underscores and .ogg is appended, so a name "Sound error" would load Sound_error.ogg.
    /// </summary>
    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        if (Application.platform == RuntimePlatform.OSXEditor)
            pathToDownload = Application.streamingAssetsPath;
        else
            pathToDownload = Application.persistentDataPath;

        string newName = soundName.Replace(" ", "_");

        //Using WWW
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // yield return on a WWW waits until the load finishes before the clip is read.
        yield return audio;

        // The clip is read as a 3D, fully loaded Ogg Vorbis clip and replaces whatever the source
        // held. When two loads on one source overlap, whichever finishes last is the one that
        // keeps playing.
        audioSource.clip = audio.GetAudioClip(threeD: true, stream: false, audioType: AudioType.OGGVORBIS);
        audioSource.Play();
    }


}
