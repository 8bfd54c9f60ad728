/*
 * Sets up the user interface for this activity when the object starts. It finds the index screen,
 * the challenge menu, four challenge panels and the evaluation panel under the object's "Canvas"
 * child, and makes the canvas use the main camera. It starts the "Birds" sound on the first audio
 * source and attaches click handlers to the navigation buttons, the balloon button and 22
 * "aceptar" buttons. Finally it gives the text labels of the two "papeles" groups a fixed size and
 * strips stray whitespace from them. All lookups are by child name, so renaming a child in the
 * scene breaks setup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using System;
using UnityEngine.EventSystems;

public partial class Oda2_6Reto1 : MonoBehaviour {
	ArrayList papeles = new ArrayList ();
	ArrayList posiciones = new ArrayList ();

	GameObject elem;
	GameObject index;
	GameObject retos;
	GameObject reto1;
	GameObject reto2;
	GameObject reto3;
	GameObject reto4;
	GameObject evaluacion;
	Vector3 posIni;
	Quaternion rotIni;
	public GameObject Clon;
	public GameObject int2;
	public GameObject int3;
	public GameObject int1;
	Button btnEntrar;
	Button btnReto1;
	Button btnReto2;
	Button btnReto3;
	Button btnReto4;
	Button btnEvaluacion;
	Button btnAceptar0;
	Button btnAceptar1;
	Button btnAceptar2;
	Button btnAceptar3;
	Button btnAceptar4;
	Button btnAceptar5;
	Button btnAceptar6;
	Button btnAceptar7;
	Button btnAceptar8;
	Button btnAceptar9;
	Button btnAceptar10;
	Button btnAceptar11;
	Button btnAceptar12;
	Button btnAceptar13;
	Button btnAceptar14;
	Button btnAceptar15;
	Button btnAceptar16;
	Button btnAceptar17;
	Button btnAceptar18;
	Button btnAceptar19;
	Button btnAceptar20;
	Button btnAceptar21;
	Button btnGlobo;
	int indexP;
	int oportunidad;
	int cont2;
	int rand;
	int platanos;
	int hijos;
	Text label;
	float timeAnimation;
	float timeTotal;
	bool animationStarted;
	bool dragging;
	string text;
	/// <summary>
	/// Replaced in Start with every AudioSource on this same GameObject, in component order, so
	/// values assigned beforehand are lost. Index 0 carries the background sound, so at least one
	/// AudioSource must be present or Start throws.
	/// </summary>
	public AudioSource[] audios;
	bool ciclo = false;
	public string tiempoInicio;
	public string fecha;
	public string idOda;
	public string idMiembro;

	// Use this for initialization
	void Start () {
		// The canvas is given Camera.main as its world camera so it renders and handles events
		// against the scene's main camera. If no enabled camera is tagged MainCamera, this value
		// is null.
		transform.Find ("Canvas").GetComponent<Canvas> ().worldCamera = Camera.main;
		// Transform.Find only searches direct children by name. If a panel is missing, Find
		// returns null and .gameObject throws, which stops Start and leaves every later listener
		// unregistered.
		index = transform.Find ("Canvas").Find ("Index").gameObject;
		retos = transform.Find ("Canvas").Find ("Retos").gameObject;
		reto1 = transform.Find ("Canvas").Find ("Reto1").gameObject;
		reto2 = transform.Find ("Canvas").Find ("Reto2").gameObject;
		reto3 = transform.Find ("Canvas").Find ("Reto3").gameObject;
		reto4 = transform.Find ("Canvas").Find ("Reto4").gameObject;
		evaluacion = transform.Find ("Canvas").Find ("Evaluacion").gameObject;

		audios = GetComponents<AudioSource>();
		// The volume is lowered to 0.4 before playSound starts "Birds" on this same source, so the
		// clip begins at the reduced level.
		audios [0].volume = .4f;
		playSound ("Birds", audios[0]);

		// The balloon button sits on the third screen of the first challenge and triggers
		// IniciarGlobo.
		btnGlobo = reto1.transform.Find("pantalla3").Find ("globo").GetComponent<Button> ();
		btnGlobo.onClick.AddListener (delegate { IniciarGlobo(); });

		btnEntrar = index.transform.Find ("entrar").GetComponent<Button> ();
		btnEntrar.onClick.AddListener (delegate { Entrar(); });
		// Each challenge button is the first child of its named container in the menu. The
		// evaluation button comes from the container named "reto5".
		btnReto1 = retos.transform.Find ("reto1").GetChild(0).GetComponent<Button> ();
		btnReto1.onClick.AddListener (delegate { Reto1 (); });
		btnReto2 = retos.transform.Find ("reto2").GetChild(0).GetComponent<Button> ();
		btnReto2.onClick.AddListener (delegate { Reto2 (); });
		btnReto3 = retos.transform.Find ("reto3").GetChild(0).GetComponent<Button> ();
		btnReto3.onClick.AddListener (delegate { Reto3 (); });
		btnReto4 = retos.transform.Find ("reto4").GetChild(0).GetComponent<Button> ();
		btnReto4.onClick.AddListener (delegate { Reto4 (); });
		btnEvaluacion = retos.transform.Find ("reto5").GetChild (0).GetComponent<Button> ();
		btnEvaluacion.onClick.AddListener (delegate { Evaluacion(); });

		// Every accept button passes itself to aceptar, so one handler serves all 22 and tells
		// them apart by reference. A listener captures the field, not the value, but each field is
		// assigned before its listener is added and is not reassigned here.
		btnAceptar0 = reto1.transform.Find ("pantalla3").transform.Find("pop").Find("aceptar").GetComponent<Button> ();
		btnAceptar0.onClick.AddListener (delegate { aceptar(btnAceptar0); });
		// pantalla4 and pantalla5 each hold two sibling variants, "1" and "2", with matching
		// sub-panels. From btnAceptar1 to btnAceptar20, odd-numbered buttons belong to variant "1"
		// and even-numbered ones to variant "2". For example, btnAceptar13 is in
		// pantalla5/1/correcto and btnAceptar14 is in pantalla5/2/correcto.
		btnAceptar1 = reto1.transform.Find ("pantalla4").transform.Find("1").Find("pop").Find("aceptar").GetComponent<Button> ();
		btnAceptar1.onClick.AddListener (delegate { aceptar(btnAceptar1); });
		btnAceptar2 = reto1.transform.Find ("pantalla4").transform.Find("2").Find("pop").Find("aceptar").GetComponent<Button> ();
		btnAceptar2.onClick.AddListener (delegate { aceptar(btnAceptar2); });

		btnAceptar3 = reto1.transform.Find ("pantalla4").transform.Find("1").Find("aceptar").GetComponent<Button> ();
		btnAceptar3.onClick.AddListener (delegate { aceptar(btnAceptar3); });
		btnAceptar4 = reto1.transform.Find ("pantalla4").transform.Find("2").Find("aceptar").GetComponent<Button> ();
		btnAceptar4.onClick.AddListener (delegate { aceptar(btnAceptar4); });

		btnAceptar5 = reto1.transform.Find ("pantalla4").transform.Find("1").Find("correcto").Find("aceptar").GetComponent<Button> ();
		btnAceptar5.onClick.AddListener (delegate { aceptar(btnAceptar5); });
		btnAceptar6 = reto1.transform.Find ("pantalla4").transform.Find("2").Find("correcto").Find("aceptar").GetComponent<Button> ();
		btnAceptar6.onClick.AddListener (delegate { aceptar(btnAceptar6); });

		btnAceptar7 = reto1.transform.Find ("pantalla4").transform.Find("1").Find("intento").Find("aceptar").GetComponent<Button> ();
		btnAceptar7.onClick.AddListener (delegate { aceptar(btnAceptar7); });
		btnAceptar8 = reto1.transform.Find ("pantalla4").transform.Find("2").Find("intento").Find("aceptar").GetComponent<Button> ();
		btnAceptar8.onClick.AddListener (delegate { aceptar(btnAceptar8); });

		btnAceptar9 = reto1.transform.Find ("pantalla4").transform.Find("1").Find("incorrecto").Find("aceptar").GetComponent<Button> ();
		btnAceptar9.onClick.AddListener (delegate { aceptar(btnAceptar9); });
		btnAceptar10 = reto1.transform.Find ("pantalla4").transform.Find("2").Find("incorrecto").Find("aceptar").GetComponent<Button> ();
		btnAceptar10.onClick.AddListener (delegate { aceptar(btnAceptar10); });

		btnAceptar11 = reto1.transform.Find ("pantalla4").transform.Find("1").Find("terminar").Find("aceptar").GetComponent<Button> ();
		btnAceptar11.onClick.AddListener (delegate { aceptar(btnAceptar11); });
		btnAceptar12 = reto1.transform.Find ("pantalla4").transform.Find("2").Find("terminar").Find("aceptar").GetComponent<Button> ();
		btnAceptar12.onClick.AddListener (delegate { aceptar(btnAceptar12); });

		btnAceptar13 = reto1.transform.Find ("pantalla5").transform.Find("1").Find("correcto").Find("aceptar").GetComponent<Button> ();
		btnAceptar13.onClick.AddListener (delegate { aceptar(btnAceptar13); });
		btnAceptar14 = reto1.transform.Find ("pantalla5").transform.Find("2").Find("correcto").Find("aceptar").GetComponent<Button> ();
		btnAceptar14.onClick.AddListener (delegate { aceptar(btnAceptar14); });

		btnAceptar15 = reto1.transform.Find ("pantalla5").transform.Find("1").Find("incorrecto").Find("aceptar").GetComponent<Button> ();
		btnAceptar15.onClick.AddListener (delegate { aceptar(btnAceptar15); });
		btnAceptar16 = reto1.transform.Find ("pantalla5").transform.Find("2").Find("incorrecto").Find("aceptar").GetComponent<Button> ();
		btnAceptar16.onClick.AddListener (delegate { aceptar(btnAceptar16); });

		btnAceptar17 = reto1.transform.Find ("pantalla5").transform.Find("1").Find("terminar").Find("aceptar").GetComponent<Button> ();
		btnAceptar17.onClick.AddListener (delegate { aceptar(btnAceptar17); });
		btnAceptar18 = reto1.transform.Find ("pantalla5").transform.Find("2").Find("terminar").Find("aceptar").GetComponent<Button> ();
		btnAceptar18.onClick.AddListener (delegate { aceptar(btnAceptar18); });

		btnAceptar19 = reto1.transform.Find ("pantalla5").transform.Find("1").Find("pop").Find("aceptar").GetComponent<Button> ();
		btnAceptar19.onClick.AddListener (delegate { aceptar(btnAceptar19); });
		btnAceptar20 = reto1.transform.Find ("pantalla5").transform.Find("2").Find("pop").Find("aceptar").GetComponent<Button> ();
		btnAceptar20.onClick.AddListener (delegate { aceptar(btnAceptar20); });

		// This is the only accept button outside the first challenge: the pop-up on the challenge
		// menu itself.
		btnAceptar21 = retos.transform.Find("pop").Find("aceptar").GetComponent<Button> ();
		btnAceptar21.onClick.AddListener (delegate { aceptar(btnAceptar21); });

		// Passing true includes inactive children, so labels that are still hidden are normalised
		// too. Each label gets a fixed 200x43 rect. Trim removes leading and trailing whitespace,
		// and Replace then removes tabs left inside. For example, "\tPapel\t uno \n" becomes
		// "Papel\t uno" and then "Papel uno".
		foreach (var t in reto1.transform.Find ("pantalla4").Find ("1").Find ("papeles").GetComponentsInChildren<Text>(true)) {
			t.rectTransform.sizeDelta = new Vector2 (200, 43);
			t.text = t.text.Trim ();
			t.text = t.text.Replace ("\t", string.Empty);
		}
		// Applies the same normalisation to the second variant's "papeles" labels, so both
		// variants show identically sized, cleaned text.
		foreach (var t in reto1.transform.Find ("pantalla4").Find ("2").Find ("papeles").GetComponentsInChildren<Text>(true)) {
			t.rectTransform.sizeDelta = new Vector2 (200, 43);
			t.text = t.text.Trim ();
			t.text = t.text.Replace ("\t", string.Empty);
		}
	}
}
