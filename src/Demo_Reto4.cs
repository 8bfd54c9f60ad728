/*
 * Runs a three-screen challenge in Unity once the Reto4 child becomes active. On the first screen,
 * speech balloons type out their text and then an intro popup starts a countdown. During the
 * countdown the player drags eggs into a pen to earn stars. When time runs out, a feedback popup
 * leads to a second screen where the saved stars are spent one at a time on counter buttons. A
 * third screen then opens a gate, plays turtle animations and hands control to RetoFinalObj. All
 * UI is located in Start by fixed child indices, so reordering the hierarchy breaks it, and sounds
 * are loaded from disk on every play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Shares this GameObject with Demo_Reto1, whose fields are written at the end of the challenge and
/// whose Clon object is reopened from the menu.
/// </summary>
public class Demo_Reto4 : MonoBehaviour {

	//---------reto 4
	private GameObject popGrande,popChico,pantalla1,Reto4Obj,elem,corral,estrellasObj,crono,popIni,huevos,popRetro,
	pantalla2,titulo,popFinP2,pantalla3,tortuga1,tortuga2,tortuga3,RetoFinalObj,Menu;
	private Button btnPopIni,btnPopRetro,btn1,btn2,btn3,btn4,btn5,btn6,btn7,btn8,btn9,btn10,btnPop2,btnPuerta,btnFinal,btnMenu,btnFicha,btnGlosario,
	btnCreditos,zonaFicha,btnInicio,btnGlobo1,btnGlobo2,btnAcepPop2,btnG3;
	/// <summary>
	/// pops blocks egg input once the feedback popup is up, b makes the first balloon get scheduled
	/// only once, and m records whether the side menu is open.
	/// </summary>
	private bool animationStarted,dragging,reloj,pops = false,b,m=false;
	/// <summary>
	/// Countdown in seconds for the egg round, starting at 16.
	/// </summary>
	private float timeAnimation,timeTotal,cronometro = 16f;
	private string text,cronomet;
	private Text label;
	private int num,total;
	/// <summary>
	/// Pen slots in local coordinates, filled in the order they are added to miArr in Start.
	/// </summary>
	private Vector3 pos1 = new Vector3(136f,-166f,0f);
	private Vector3 pos2 = new Vector3(298f,-166f,0f);
	private Vector3 pos3 = new Vector3(400f,-166f,0f);
	private Vector3 pos4 = new Vector3(549f,-166f,0f);
	private Vector3 pos5 = new Vector3(130f,-309f,0f);
	private Vector3 pos6 = new Vector3(247f,-309f,0f);
	private Vector3 pos7 = new Vector3(415f,-309f,0f);
	private Vector3 pos8 = new Vector3(350f,-166f,0f);
	private Vector3 pos9 = new Vector3(290f,-309f,0f);
	private Vector3 pos10 = new Vector3(380f,-309f,0f);
	private Vector3 pos11 = new Vector3(480f,-309f,0f);
	/// <summary>
	/// Holds boxed Vector3 slots indexed by p, so each read needs the cast back to Vector3.
	/// </summary>
	private ArrayList miArr = new ArrayList();
	/// <summary>
	/// Eggs already placed, so dropping the same egg again neither moves it to a new slot nor pays
	/// stars.
	/// </summary>
	private List<GameObject> enCorral = new List<GameObject>();
	private Vector3 posIni;
	/// <summary>
	/// Index of the next free slot, which also equals the number of eggs collected shown in the
	/// feedback text.
	/// </summary>
	private int p;
	/// <summary>
	/// Loaded from PlayerPrefs in globo1, raised by 2 per egg, saved back when the feedback popup
	/// closes.
	/// </summary>
	private int estrellas;

	/// <summary>
	/// audios[0] carries the final music and audios[1] the effects, so at least two AudioSources
	/// must sit on this GameObject.
	/// </summary>
	private AudioSource[] audios;


	private void Start () {
		// Children 5 and 6 of this object are the challenge and the follow-up screen.
		Reto4Obj = transform.GetChild(5).gameObject;
		RetoFinalObj = transform.GetChild(6).gameObject;
		Menu = Reto4Obj.transform.GetChild(0).GetChild(3).gameObject;
		btnMenu = Menu.transform.GetChild(0).GetComponent<Button>();

		//---------reto 4
		pantalla1 = Reto4Obj.transform.GetChild(0).GetChild(0).gameObject;
		popGrande = pantalla1.transform.GetChild(1).GetChild(1).gameObject;
		popChico = pantalla1.transform.GetChild(1).GetChild(2).gameObject;
		btnGlobo1 = popChico.GetComponent<Button>();
		btnGlobo2 = popGrande.GetComponent<Button>();
		corral = pantalla1.transform.GetChild(2).GetChild(11).gameObject;
		estrellasObj = pantalla1.transform.GetChild(3).gameObject;
		crono = pantalla1.transform.GetChild(4).gameObject;
		popIni = pantalla1.transform.GetChild(6).gameObject;
		btnPopIni = popIni.transform.GetChild(3).GetComponent<Button>();
		huevos = pantalla1.transform.GetChild(2).gameObject;
		popRetro = pantalla1.transform.GetChild(7).gameObject;
		btnPopRetro = popRetro.transform.GetChild(3).GetComponent<Button>();
		pantalla2 = Reto4Obj.transform.GetChild(0).GetChild(1).gameObject;
		pantalla3 = Reto4Obj.transform.GetChild(0).GetChild(2).gameObject;
		titulo = pantalla2.transform.GetChild(2).GetChild(10).gameObject;
		popFinP2 = pantalla2.transform.GetChild(4).gameObject;
		btnPop2 = popFinP2.transform.GetChild(3).GetComponent<Button>();
		btn1 = pantalla2.transform.GetChild(2).GetChild(0).GetComponent<Button>();
		btn2 = pantalla2.transform.GetChild(2).GetChild(1).GetComponent<Button>();
		btn3 = pantalla2.transform.GetChild(2).GetChild(2).GetComponent<Button>();
		btn4 = pantalla2.transform.GetChild(2).GetChild(3).GetComponent<Button>();
		btn5 = pantalla2.transform.GetChild(2).GetChild(4).GetComponent<Button>();
		btn6 = pantalla2.transform.GetChild(2).GetChild(5).GetComponent<Button>();
		btn7 = pantalla2.transform.GetChild(2).GetChild(6).GetComponent<Button>();
		btn8 = pantalla2.transform.GetChild(2).GetChild(7).GetComponent<Button>();
		btn9 = pantalla2.transform.GetChild(2).GetChild(8).GetComponent<Button>();
		btn10 = pantalla2.transform.GetChild(2).GetChild(9).GetComponent<Button>();
		btnPuerta = pantalla3.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Button>();
		tortuga1 = pantalla3.transform.GetChild(1).GetChild(1).gameObject;
		tortuga2 = pantalla3.transform.GetChild(1).GetChild(2).gameObject;
		tortuga3 = pantalla3.transform.GetChild(1).GetChild(3).gameObject;
		btnFinal = pantalla3.transform.GetChild(4).GetChild(3).GetComponent<Button>();


		btnFicha = Menu.transform.GetChild(1).GetChild(0).GetComponent<Button>();
		btnGlosario = Menu.transform.GetChild(1).GetChild(1).GetComponent<Button>();
		btnCreditos = Menu.transform.GetChild(1).GetChild(2).GetComponent<Button>();
		zonaFicha = Menu.transform.GetChild(2).GetChild(4).GetComponent<Button>();
		btnInicio = Menu.transform.GetChild(1).GetChild(3).GetComponent<Button>();


		// Insertion order sets the fill order of the pen.
		miArr.Add(pos1);
		miArr.Add(pos2);
		miArr.Add(pos3);
		miArr.Add(pos4);
		miArr.Add(pos5);
		miArr.Add(pos6);
		miArr.Add(pos7);
		miArr.Add(pos8);
		miArr.Add(pos9);
		miArr.Add(pos10);
		miArr.Add(pos11);

		audios = GetComponents<AudioSource>();

		btnPopIni.onClick.AddListener(()=>{cerrarPopIni();});
		btnPopRetro.onClick.AddListener(()=>{cerrarPopRetro();});
		btn1.onClick.AddListener(()=>{rescatarAnimal(btn1);});
		btn2.onClick.AddListener(()=>{rescatarAnimal(btn2);});
		btn3.onClick.AddListener(()=>{rescatarAnimal(btn3);});
		btn4.onClick.AddListener(()=>{rescatarAnimal(btn4);});
		btn5.onClick.AddListener(()=>{rescatarAnimal(btn5);});
		btn6.onClick.AddListener(()=>{rescatarAnimal(btn6);});
		btn7.onClick.AddListener(()=>{rescatarAnimal(btn7);});
		btn8.onClick.AddListener(()=>{rescatarAnimal(btn8);});
		btn9.onClick.AddListener(()=>{rescatarAnimal(btn9);});
		btn10.onClick.AddListener(()=>{rescatarAnimal(btn10);});
		btnPop2.onClick.AddListener(()=>{avanzarDeCompras();});
		btnPuerta.onClick.AddListener(()=>{puerta(btnPuerta);});
		btnFinal.onClick.AddListener(()=>{cerrarPopFinal();});
		btnMenu.onClick.AddListener(()=>{AbrirMenu();});
		btnFicha.onClick.AddListener(()=>{abrirExtras(btnFicha);});
		btnGlosario.onClick.AddListener(()=>{abrirExtras(btnGlosario);});
		btnCreditos.onClick.AddListener(()=>{abrirExtras(btnCreditos);});
		zonaFicha.onClick.AddListener(()=>{cerrarExtras();});
		btnInicio.onClick.AddListener(()=>{abrirExtras(btnInicio);});
		btnGlobo1.onClick.AddListener(()=>{accionG1();});
		btnGlobo2.onClick.AddListener(()=>{accionG2();});
		// Found by name rather than index; a missing "pop2" or "btnAceptar" makes Find return null
		// and the GetComponent call throw.
		btnAcepPop2 = pantalla2.transform.Find("pop2").Find("btnAceptar").GetComponent<Button>();
		btnAcepPop2.onClick.AddListener(()=>{cerrarPop2();});
		btnG3 = pantalla3.transform.Find("Image").GetComponent<Button>();
		btnG3.onClick.AddListener(()=>{accionGlobo3();});
	}

	private void Update () {
		// b latches so that globo1 is scheduled a single time, 0.2 seconds after the challenge
		// becomes active.
		if(Reto4Obj.activeInHierarchy == true && b == false){
			b=true;
			Invoke("globo1",0.2f);
		}
		if(pops == false && Reto4Obj.activeInHierarchy == true){
			// A far-away default point, so that with no touch or mouse the raycast below finds no
			// collider.
			Vector3 m_worldPos = new Vector3 (-100000f, -100000f, 0f);
			if (Input.touchCount > 0)
			{
				m_worldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			}
			else if (Input.mousePresent)
			{
				m_worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
			// A zero-length ray returns whatever 2D collider lies under the pointer.
			RaycastHit2D hit = Physics2D.Raycast(m_worldPos, Vector2.zero);
			// && binds tighter than ||, so this reads as "touch began, or mouse pressed".
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {          
				// When nothing is hit, hit.collider is null and the exception is swallowed, so a
				// press on empty space does nothing.
				try{
					// Recorded for any collider under the press, not only eggs.
					posIni = hit.collider.gameObject.transform.localPosition;
					if(hit.collider.gameObject.name == "huevo"){
						elem = hit.collider.gameObject;
						dragging = true;
					}
				}catch(System.Exception){
				}
			}

			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetMouseButton(0)) {
				if(dragging){
					// On touch the egg is lifted 0.5 world units so it stays visible above the
					// finger.
					elem.transform.position = new Vector3(m_worldPos.x,m_worldPos.y + (Input.touchCount>0? 0.5f:0f),elem.transform.position.z);
				}
			}

			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0)) {
				if(dragging){
					// Compares local positions; an egg within 250 units of the pen that is not yet
					// placed counts as collected.
					if(!enCorral.Contains(elem) && Vector3.Distance(elem.transform.localPosition,corral.transform.localPosition) < 250){
						enCorral.Add(elem);
						elem.transform.localPosition = (Vector3)miArr[p];
						estrellas = estrellas+2;
						playSound("GanarEstrella",audios[1]);
						estrellasObj.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
						p=p+1;
						// After the eleventh egg, the timer is cut to 0.5 seconds so the feedback
						// popup appears almost at once.
						if(p == 11){
							cronometro = 0.5f;
						}
					}else{
						// A miss, or an egg already in the pen, returns to where the press started.
						elem.transform.localPosition = posIni;
					}
					dragging = false;
				}
			}
		}

		// Typing effect: characters shown = elapsed / total × length. With a 40-character text
		// over 4 s, after 1 s it shows (1×40)/4 = 10 characters. At 0 the full text keeps being
		// rewritten each frame.
		if(animationStarted){
			timeAnimation -= Time.deltaTime;
			if(timeAnimation <= 0){
				timeAnimation = 0;
			}
			label.text = text.Substring(0,(int)(((timeTotal-timeAnimation)*text.Length)/timeTotal));
		}

		//reloj
		if(reloj == true){
			cronometro -= Time.deltaTime;
			if(cronometro <= 0){
				cronometro = 0;
				// Opening the feedback popup also sets pops, which stops egg dragging.
				popRetro.SetActive(true);
				pops = true;
				popRetro.transform.GetChild(2).GetComponent<Text>().text = "Recolectaste "+p.ToString()+" huevos. Puedes usar las estrellas que fuiste ganando a lo largo de los retos para seguir protegiendo el ecosistema.";
				reloj = false;
				playSound("TimeOver",audios[1]);
			}
			if(reloj == true){
				// Shows the first two characters, so 15.73 displays as "15".
				cronomet = cronometro.ToString();
				crono.transform.GetChild(0).GetComponent<Text>().text = cronomet.Substring(0,2);
			}
		}
	}

	/// <summary>
	/// Restores the stars earned in earlier challenges and shows them on both the first- and
	/// second-screen counters.
	/// </summary>
	private void globo1(){
		playSound("openPop",audios[1]);
		popChico.SetActive(true);
		estrellas = PlayerPrefs.GetInt("demo_estrellas");
		estrellasObj.transform.GetChild(1).GetComponent<Text>().text = estrellas.ToString();
		titulo.transform.GetChild(0).GetComponent<Text>().text = estrellas.ToString();
	}

	/// <summary>
	/// Once the text is complete, taps are ignored. The first tap starts typing and schedules
	/// globo2 in 5 s. A tap mid-typing fills the text, and since CancelInvoke drops every pending
	/// Invoke on this behaviour, globo2 is rescheduled at 1.5 s.
	/// </summary>
	private void accionG1(){
		if(popChico.transform.GetChild(0).GetComponent<Text>().text != "Mamá, quiero hacer algo más para el ecosistema."){
			label = popChico.transform.GetChild(0).GetComponent<Text>();
			if(label.text == string.Empty){
				animateString(4,"Mamá, quiero hacer algo más para el ecosistema.");
				Invoke("globo2",5f);
			}else{
				CancelInvoke();
				animationStarted = false;
				label.text = "Mamá, quiero hacer algo más para el ecosistema.";
				Invoke("globo2",1.5f);
			}
		}
	}

	private void globo2(){
		playSound("openPop",audios[1]);
		popGrande.SetActive(true);
	}

	/// <summary>
	/// Same pattern as accionG1, ending in the intro popup after 7 s, or 2 s when the typing is
	/// skipped.
	/// </summary>
	private void accionG2(){
		if(popGrande.transform.GetChild(0).GetComponent<Text>().text != "¿Por qué no participamos al rescate de tortugas marinas que nacen en las playas?"){
			label = popGrande.transform.GetChild(0).GetComponent<Text>();
			if(label.text == string.Empty){
				animateString(5,"¿Por qué no participamos al rescate de tortugas marinas que nacen en las playas?");
				Invoke("verPopIni",7f);
			}else{
				CancelInvoke ();
				animationStarted = false;
				label.text = "¿Por qué no participamos al rescate de tortugas marinas que nacen en las playas?";
				Invoke("verPopIni",2f);
			}
		}
	}

	private void verPopIni(){
		popIni.SetActive(true);
	}

	/// <summary>
	/// Closing the intro starts the countdown and shows the eggs and the timer.
	/// </summary>
	private void cerrarPopIni(){
		popIni.SetActive(false);
		reloj = true;
		huevos.SetActive(true);
		popGrande.SetActive(false);
		popChico.SetActive(false);
		crono.SetActive(true);
	}

	/// <summary>
	/// Saves the stars before switching screens, since the second screen's labels read them back
	/// from PlayerPrefs. With no stars, the end-of-screen popup shows immediately.
	/// </summary>
	private void cerrarPopRetro(){
		pantalla1.SetActive(false);
		PlayerPrefs.SetInt("demo_estrellas",estrellas);
		pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("demo_estrellas").ToString();
		titulo.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("demo_estrellas").ToString();
		pantalla2.SetActive(true);
		if(estrellas == 0){
			popFinP2.SetActive(true);
		}
	}

	/// <summary>
	/// Counts live only in Text labels and are parsed on each tap; int.Parse throws on non-numeric
	/// text. Example: remaining 3, button 0 becomes remaining 2, button 1. At 0 remaining, a
	/// further tap opens pop2 instead.
	/// </summary>
	private void rescatarAnimal(Button bot){
		num = int.Parse(bot.transform.GetChild(1).GetComponent<Text>().text);
		total = int.Parse(titulo.transform.GetChild(0).GetComponent<Text>().text);
		if(total == 0){
			pantalla2.transform.Find("pop2").gameObject.SetActive(true);
		}else{
			total = total -1;
			num = num+1;	
			if(total == 0){
				popFinP2.SetActive(true);
			}
			bot.transform.GetChild(1).GetComponent<Text>().text = num.ToString();
			titulo.transform.GetChild(0).GetComponent<Text>().text = total.ToString();
			pantalla2.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = total.ToString();
		}
	}

	/// <summary>
	/// Child 7 of the third screen is the speech balloon handled by accionGlobo3.
	/// </summary>
	private void avanzarDeCompras(){
		pantalla2.SetActive(false);
		pantalla3.SetActive(true);
		pantalla3.transform.GetChild(7).gameObject.SetActive(true);
	}

	private void cerrarPop2(){
		pantalla2.transform.Find("pop2").gameObject.SetActive(false);
	}

	/// <summary>
	/// Same tap pattern as the first balloons. The door glow is scheduled 3.5 s after the first
	/// tap, or 1.5 s when the typing is skipped.
	/// </summary>
	private void accionGlobo3(){
		if(pantalla3.transform.GetChild(7).GetChild(0).GetComponent<Text>().text != "Ayúdame a abrir la puerta del corral."){
			label = pantalla3.transform.GetChild(7).GetChild(0).GetComponent<Text>();
			if(label.text == string.Empty){
				Invoke("brill",3.5f);
				animateString(3,"Ayúdame a abrir la puerta del corral.");
			}else{
				CancelInvoke();
				animationStarted = false;
				label.text = "Ayúdame a abrir la puerta del corral.";
				Invoke("brill",1.5f);
			}
		}
	}

	private void brill(){
		btnPuerta.GetComponent<Animator>().Play("brillo");
	}

	/// <summary>
	/// Hides the balloon and plays the gate and turtle animations. The closing popup, child 4,
	/// appears 2 s later.
	/// </summary>
	private void puerta(Button bot){
		bot.GetComponent<Animator>().Play("New State");
		bot.GetComponent<Animator>().Play("puerta");
		tortuga1.GetComponent<Animator>().Play("tortuga1");
		tortuga2.GetComponent<Animator>().Play("tortuga2");
		tortuga3.GetComponent<Animator>().Play("tortuga3");
		pantalla3.transform.GetChild(7).gameObject.SetActive(false);
		Invoke("mostrarPopT",2f);
		playSound("TerminarReto",audios[1]);
	}

	private void mostrarPopT(){
		pantalla3.transform.GetChild(4).gameObject.SetActive(true);
	}

	/// <summary>
	/// Resets the saved stars to 0 and stamps Demo_Reto1 with the start time ("HH:mm"), the date
	/// ("dd-MM-yyyy") and ids from PlayerPrefs, which read as 0 when the keys are absent.
	/// </summary>
	private void cerrarPopFinal(){
		Reto4Obj.SetActive(false);
		RetoFinalObj.SetActive(true);
		playSound("Tropical_Jazz_Paradise",audios[0]);
		PlayerPrefs.SetInt("demo_estrellas",0);
		GetComponent<Demo_Reto1>().tiempoInicio = System.DateTime.Now.ToString("HH:mm");
		GetComponent<Demo_Reto1>().fecha = System.DateTime.Now.ToString("dd-MM-yyyy");
		GetComponent<Demo_Reto1>().idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
		GetComponent<Demo_Reto1>().idOda = PlayerPrefs.GetInt("IdOda").ToString();
	}

	/// <summary>
	/// Only arms the typing effect; Update writes into whichever Text was last stored in label.
	/// </summary>
	public void animateString(float time,string t){
		text = t;
		timeAnimation = time;
		timeTotal = timeAnimation;
		animationStarted = true;
	}

	//menu
	private void AbrirMenu(){
		if(m == false){
			Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuAbrir");
			m = true;
		}else{
			Menu.transform.GetChild(1).GetComponent<Animator>().Play("menuCerrar");
			m = false;
		}
	}

	/// <summary>
	/// Buttons are told apart by GameObject name. "1" to "3" open a panel inside Menu child 2. "4"
	/// reopens Demo_Reto1.Clon and destroys this whole GameObject.
	/// </summary>
	private void abrirExtras(Button bot){
		if(bot.name == "1"){
			Menu.transform.GetChild(2).gameObject.SetActive(true);
			Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
		}else if(bot.name == "2"){
			Menu.transform.GetChild(2).gameObject.SetActive(true);
			Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
		}else if(bot.name == "3"){
			Menu.transform.GetChild(2).gameObject.SetActive(true);
			Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);	
		}else if(bot.name == "4"){
			GetComponent<Demo_Reto1>().Clon.SetActive(true);
			GameObject.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Hides the extras container and all three of its panels, whichever one was opened.
	/// </summary>
	private void cerrarExtras(){
		Menu.transform.GetChild(2).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
		Menu.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
	}

	///sonido
	private void playSound(string soundName, AudioSource audioSource) {
		StartCoroutine(pSound(soundName, audioSource));
	}

	/// <summary>
	/// Reads "&lt;soundName&gt;.ogg" from StreamingAssets in the macOS editor and from
	/// persistentDataPath elsewhere, with spaces in the name turned into underscores. It waits for
	/// the file to load, then plays it streamed as a 3D clip on the given source, replacing that
	/// source's current clip.
	/// </summary>
	IEnumerator pSound(string soundName, AudioSource audioSource) {
		string pathToDownload = string.Empty;

		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}

		string newName = soundName.Replace(" ","_");
		WWW audio = new WWW("file://" + pathToDownload + "/"+newName+".ogg");
		yield return audio;
		audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
		audioSource.Play();
	}
}
