/*
 * Switches between a menu and four challenge panels found as children of this object. Opening
 * challenge 1 to 4 first stores an inactive clone of the whole object. abrirMenu destroys the
 * current object and activates that clone, so going back to the menu gives a fresh copy. Choosing
 * the final challenge also resets a PlayerPrefs value, starts its evaluation coroutine, and
 * records the start time, date and ids on Oda1_4_Inicio.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Oda1_4_Menu : MonoBehaviour {

	private Button btnReto1, btnReto2, btnReto3, btnRetoFinal, btnAceptarInicio;
	[HideInInspector]
	public GameObject inicio, menu, Clon;
	[HideInInspector]
	public List<GameObject> retos = new List<GameObject>();

	/// <summary>
	/// The list is filled in a fixed order, so indexes 0 to 3 match challenges 1 to 4.
	/// </summary>
	void Awake () {
		inicio = gameObject.transform.Find ("Inicio").gameObject;
		menu = gameObject.transform.Find ("Menu").gameObject;
		retos.Add (gameObject.transform.Find ("Reto1").gameObject);
		retos.Add (gameObject.transform.Find ("Reto2").gameObject);
		retos.Add (gameObject.transform.Find ("Reto3").gameObject);
		retos.Add (gameObject.transform.Find ("RetoFinal").gameObject);
	}

	void Start () {

		for(int i = 0; i < retos.Count; i++){
			retos[i].GetComponent<Canvas> ().worldCamera = Camera.main;
		}
		btnReto1 = menu.transform.Find ("btnReto1").GetComponent<Button>();
		btnReto2 = menu.transform.Find ("btnReto2").GetComponent<Button>();
		btnReto3 = menu.transform.Find ("btnReto3").GetComponent<Button>();
		btnRetoFinal = menu.transform.Find ("btnRetoFinal").GetComponent<Button>();
		btnAceptarInicio = menu.transform.Find ("popInicio").Find("btnAceptar").GetComponent<Button>();

		btnReto1.onClick.AddListener (delegate {
			abrirReto(1);
		});

		btnReto2.onClick.AddListener (delegate {
			abrirReto(2);
		});

		btnReto3.onClick.AddListener (delegate {
			abrirReto(3);
		});

		btnRetoFinal.onClick.AddListener (delegate {
			abrirReto(4);
		});

		btnAceptarInicio.onClick.AddListener (delegate {
			menu.transform.Find ("popInicio").gameObject.SetActive(false);
		});

		if(!PlayerPrefs.HasKey("IdMiembro")){
			PlayerPrefs.SetInt ("IdMiembro", 0);
		}
		if(!PlayerPrefs.HasKey("IdOda")){
			PlayerPrefs.SetInt ("IdOda", 15);
		}
			
	}

	public void abrirReto(int reto){
		
		// For example, a reto of 6 takes the else branch and becomes 2, which opens Reto2 without
		// a new clone, so Clon keeps its earlier copy.
		if (reto < 5) {
			Clon = Instantiate (this.gameObject) as GameObject;
			Clon.SetActive (false);
		} else {
			reto = reto - 4;
		}
		menu.SetActive (false);
		desactivarRetos ();
		switch (reto) {
		case 1:
			retos [0].SetActive (true);
			break;
		case 2:
			retos [1].SetActive (true);
			break;
		case 3:
			retos [2].SetActive (true);
			break;
		case 4:
			retos [3].SetActive (true);
			PlayerPrefs.SetInt ("mascarasODA1_ODA4", 0);
			StartCoroutine (this.GetComponent<Oda1_4_RetoFinal> ().secuenciaEventos ("iniciarEvaluacion", 0f));
			GetComponent<Oda1_4_Inicio> ().tiempoInicio = System.DateTime.Now.ToString ("HH:mm");
			GetComponent<Oda1_4_Inicio> ().fecha = System.DateTime.Now.ToString ("dd-MM-yyyy");
			GetComponent<Oda1_4_Inicio> ().idMiembro = PlayerPrefs.GetInt ("IdMiembro").ToString ();
			GetComponent<Oda1_4_Inicio> ().idOda = PlayerPrefs.GetInt ("IdOda").ToString ();

			break;
		}
			
	}
		
	public void abrirMenu(){
		// Destroy only takes effect at the end of the frame, so the lines below still run on this
		// object's panels; abrirReto must have been called with 1 to 4 first so that Clon is set.
		Destroy (gameObject);
		Clon.name = "ODA4";
		Clon.SetActive (true);
		desactivarRetos ();
		menu.SetActive (true);
	}

	private void desactivarRetos (){
		for(int i = 0; i < retos.Count; i++){
			retos[i].SetActive(false);
		}
	}
}
