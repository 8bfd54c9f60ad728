/*
 * Drives the screen flow of a canvas whose direct children are screens named by number. Start
 * indexes those screens and the screen components, wires the entry, pop-up and challenge buttons,
 * and starts the background music. SiguienteNivel hides the current screen and shows the next one
 * or a chosen one, calling Inicio on the matching screen component from screen 3 on. Choosing a
 * challenge first stores an inactive copy of the whole object, and jumping back to screen 2
 * activates that copy and destroys this one. Update works out the visibility of the shared
 * interface every frame from which screen is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class ANoda3Menu : MonoBehaviour
{
	public BNoda3Marcador marcador;
	public ANoda3Menu menu;
	public GameObject clon;

	private GameObject pantallaActual;
	private Transform canvas;
	private Transform retos;
	private Transform interfaz;
	private Transform pop;
	private Transform btnEntrar;
	private Noda3Pantalla pantallaScriptActual;
	public AudioSource[] audios;

	public string tiempoInicio;
	public string fecha;
	public string idOda;
	public string idMiembro;

	/// <summary>
	/// Set in Start to 0 or 1 at random, since the upper bound of the int Random.Range is
	/// exclusive.
	/// </summary>
	public int ruta=-1;
	/// <summary>
	/// Screens keyed by object name, e.g. the child named 3 under "3"; SiguienteNivel looks them up
	/// with nivelActual turned into a string.
	/// </summary>
	Dictionary<string,GameObject> pantallas=new Dictionary<string, GameObject>();
	public int nivelActual=1;
	/// <summary>
	/// Screen components in hierarchy order; screen n uses index n-3, so screen 3 takes the first
	/// one.
	/// </summary>
	List<Noda3Pantalla> pantallasScript=new List<Noda3Pantalla>();

	// Use this for initialization
	void Start ()
	{
		this.transform.GetChild(0).GetComponent<Canvas>().worldCamera=Camera.main.GetComponent<Camera>();
		foreach(Noda3Pantalla a in this.GetComponentsInChildren<Noda3Pantalla>())
		{
			pantallasScript.Add(a);
		}
		menu=this.GetComponent<ANoda3Menu>();
		ruta=UnityEngine.Random.Range(0,2);
		marcador=this.GetComponent<BNoda3Marcador>();
		canvas=this.transform.Find("Canvas");
		interfaz=canvas.Find("Interfaz");
		pop=transform.Find("Canvas").Find("2").Find("pop");
		btnEntrar=canvas.Find("1").Find("Entrar");
		retos=canvas.Find("2").Find("Retos");
		// Keeps only direct children of Canvas, inactive ones included; Dictionary.Add throws if
		// two children share a name.
		foreach(Transform t in canvas.GetComponentsInChildren<Transform>(true))
		{
			if(t.parent==canvas&&t.name!="Interfaz")
			{
				pantallas.Add(t.name,t.gameObject);
			}
		}
		agregarMetodos();
		// Index 0 carries background music and index 1 sound effects, so at least two AudioSources
		// are required.
		audios=GetComponents<AudioSource>();
		reproducirMusicaFondo("Sound_selva3");
		// These defaults are what RetoFinal reads back when no value was stored.
		if (!PlayerPrefs.HasKey("IdMiembro"))
		{
			PlayerPrefs.SetInt("IdMiembro", 0);
		}
		if (!PlayerPrefs.HasKey("IdOda"))
		{
			PlayerPrefs.SetInt("IdOda", 3);
		}
		 print("Testing");
	}
	//COROUTINE RUTA
	IEnumerator obtenerRuta()
	{
		yield return new WaitWhile(() => menu.ruta == 0);
		ruta = menu.ruta;
	}
	void agregarMetodos()
	{
		btnEntrar.GetComponent<Button>().onClick.AddListener(()=>
			{
				SiguienteNivel();
			});
		pop.GetComponentInChildren<Button>().onClick.AddListener(()=>
			{
				pop.gameObject.SetActive(false);
			});
		foreach(Button b in retos.GetComponentsInChildren<Button>())
		{
			switch(b.name)
			{
				case "Reto1":
				{
					{
						b.onClick.AddListener(()=>
							{
								// Copies the object in its current state before leaving the
								// challenge menu; the copy stays inactive until SiguienteNivel(2)
								// swaps it in, and the other challenge buttons do the same.
								clon=Instantiate(this.gameObject) as GameObject;
								clon.SetActive(false);
								SiguienteNivel(3);
							});
						break;
					}
				}
				case "Reto2":
				{
					b.onClick.AddListener(()=>
						{
							clon=Instantiate(this.gameObject) as GameObject;
							clon.SetActive(false);
							SiguienteNivel(6);
						});
					break;
				}
				case "Reto3":
				{
					b.onClick.AddListener(()=>
						{
							clon=Instantiate(this.gameObject) as GameObject;
							clon.SetActive(false);
							SiguienteNivel(11);
							menu.reproducirMusicaFondo("Tropical_Jazz_Paradise");
						});
					break;
				}
				case "Reto4":
				{
					b.onClick.AddListener(()=>
						{
							clon=Instantiate(this.gameObject) as GameObject;
							clon.SetActive(false);
							SiguienteNivel(12);
							menu.reproducirMusicaFondo("Tropical_Jazz_Paradise");
						});
					break;
				}
				case "Proyecto":
				{
					b.onClick.AddListener(()=>
						{
							clon=Instantiate(this.gameObject) as GameObject;
							clon.SetActive(false);
							SiguienteNivel(14);
							menu.reproducirMusicaFondo("Fondoevaluacion");
						});
					break;
				}
				case "RetoFinal":
				{
					b.onClick.AddListener(()=>
						{
							clon=Instantiate(this.gameObject) as GameObject;
							clon.SetActive(false);
							SiguienteNivel(15);
							menu.reproducirMusicaFondo("Fondoevaluacion");
							// Records who started the final challenge and when, as a 24-hour
							// hour:minute time and a day-month-year date.
							idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
							idOda = PlayerPrefs.GetInt("IdOda").ToString();
							tiempoInicio = DateTime.Now.ToString("HH:mm");
							fecha = DateTime.Now.ToString("dd-MM-yyyy");
						});
					break;
				}
				default:
				{
					print("notDefined");
					break;
				}
			}
		}
	}
	public void SiguienteNivel()
	{
		// If the named screen is missing, TryGetValue leaves pantallaActual null and SetActive
		// throws.
		pantallas.TryGetValue(nivelActual.ToString(),out pantallaActual);
		pantallaActual.SetActive(false);
		nivelActual++;
		pantallas.TryGetValue(nivelActual.ToString(),out pantallaActual);
		pantallaActual.SetActive(true);
		// Example: from screen 4, nivelActual becomes 5 and screen "5" is shown; 5 is not below 3,
		// so pantallasScript[2] is used.
		int n=int.Parse(nivelActual.ToString());
		if(n<3)
		{
			return;
		}
		Noda3Pantalla t=pantallasScript[n-3];
		// Gets the component of the same type on this object, which is the one whose Inicio runs.
		t=this.gameObject.GetComponent(t.GetType()) as Noda3Pantalla;
		t.Inicio();
		pantallaScriptActual=t;
		if(n>2)
		{
			interfaz.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Jumps to any screen; unlike the one-step version it also reloads the saved stars after
	/// starting a level screen.
	/// </summary>
	public void SiguienteNivel(int siguienteNivel)
	{
		pantallas.TryGetValue(nivelActual.ToString(),out pantallaActual);
		pantallaActual.SetActive(false);
		nivelActual=siguienteNivel;
		pantallas.TryGetValue(nivelActual.ToString(),out pantallaActual);
		pantallaActual.SetActive(true);
		int n=int.Parse(nivelActual.ToString());
		if(n<3)
		{
			// Going back to screen 2 swaps this object for the copy made when a challenge was
			// chosen; Destroy takes effect at the end of the frame, so code after this call still
			// runs on the old object.
			if(n==2)
			{
				clon.SetActive(true);
				Destroy(this.gameObject);
			}
			return;
		}
		Noda3Pantalla t=pantallasScript[n-3];
		t=this.gameObject.GetComponent(t.GetType()) as Noda3Pantalla;
		t.Inicio();
		pantallaScriptActual=t;
		if(n>2)
		{
			interfaz.gameObject.SetActive(true);
		}
		marcador.CargarEstrella();
	}
	public void ReproducirSonido(string sonido)
	{
		audios[1].volume=0.7f;
		playSound(sonido,audios[1]);
	}
	public void reproducirMusicaFondo(string sonido)
	{

		// Screen 15 plays music at full volume and others at 0.4; RetoFinal shows screen 15 before
		// calling this, so its music is loud.
		if (!canvas.Find("15").gameObject.activeInHierarchy) {
			audios[0].volume = 0.4f;
		} else {
			audios[0].volume = 1.0f;
		}
		playSound(sonido, audios[0]);
	}
	private void playSound(string soundName,AudioSource audioSource){
		StartCoroutine(pSound(soundName,audioSource));
	}
	/// <summary>
	/// Loads from StreamingAssets in the macOS editor and from the persistent data folder
	/// elsewhere; spaces become underscores, so "Sound selva" reads Sound_selva.ogg. The clip on
	/// the shared source is replaced, so when two loads overlap, the one that finishes last keeps
	/// playing.
	/// </summary>
	private IEnumerator pSound(string soundName,AudioSource audioSource){
		string pathToDownload=string.Empty;
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		string newName = soundName.Replace(" ", "_");
		print("path: "+pathToDownload);
		WWW audio = new WWW ("file://" + pathToDownload +"/"+ newName+".ogg");		
		yield return audio;
		audioSource.clip=audio.GetAudioClip(true,true,AudioType.OGGVORBIS);
		audioSource.Play ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// This runs every frame, so it overrides interfaz changes made elsewhere, such as in
		// SiguienteNivel.
		if(transform.Find("Canvas").Find("1").gameObject.activeInHierarchy)
		{
			interfaz.gameObject.SetActive(false);
		}
		else if (transform.Find("Canvas").Find("15").gameObject.activeInHierarchy) {
			interfaz.Find("Marcador").gameObject.SetActive(false);
			interfaz.gameObject.SetActive(false);
		}
		else
		{
			interfaz.gameObject.SetActive(true);
			interfaz.Find("Marcador").gameObject.SetActive(true);
		}
		// On screen 2, Salir takes the place of Inicio, and the score stays hidden even though the
		// branch above showed it.
		if(transform.Find("Canvas").Find("2").gameObject.activeInHierarchy)
		{
			interfaz.Find("Botones").Find("Inicio").GetComponent<Button>().enabled=false;
			interfaz.Find("Botones").Find("Inicio").GetComponent<Image>().enabled=false;
			interfaz.Find("Botones").Find("Inicio").GetChild(0).gameObject.SetActive(false);
			interfaz.Find("Marcador").gameObject.SetActive(false);
			interfaz.Find("Botones").Find("Salir").GetComponent<Button>().enabled=true;
			interfaz.Find("Botones").Find("Salir").GetComponent<Image>().enabled=true;
			interfaz.Find("Botones").Find("Salir").GetChild(0).gameObject.SetActive(true);
				
		}
		else
		{
			interfaz.Find("Botones").Find("Inicio").GetComponent<Button>().enabled=true;
			interfaz.Find("Botones").Find("Inicio").GetComponent<Image>().enabled=true;
			interfaz.Find("Botones").Find("Inicio").GetChild(0).gameObject.SetActive(true);
			interfaz.Find("Botones").Find("Salir").GetChild(0).gameObject.SetActive(false);
			interfaz.Find("Botones").Find("Salir").GetComponent<Button>().enabled=false;
			interfaz.Find("Botones").Find("Salir").GetComponent<Image>().enabled=false;
		}
	}
}
