/*
 * Sets up the start screen: it stores default member and activity ids in PlayerPrefs when they are
 * missing, starts the background music, points both canvases at the main camera, and wires the
 * enter button to swap the start panel for the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Oda1_4_Inicio : MonoBehaviour {

	private Button btnEntrar;
	private GameObject inicio, menu;

	private Oda1_1ASoundManager soundManager;

	/// <summary>
	/// Only Oda1_4_Menu.abrirReto fills these four fields, when the final challenge opens.
	/// </summary>
	public string tiempoInicio;
	public string fecha;
	public string idOda;
	public string idMiembro;

	void Start () {
		if(!PlayerPrefs.HasKey("IdMiembro")){
			PlayerPrefs.SetInt ("IdMiembro", 0);
		}
		if(!PlayerPrefs.HasKey("IdOda")){
			PlayerPrefs.SetInt ("IdOda", 15);
		}

		soundManager = gameObject.transform.GetComponent<Oda1_1ASoundManager>();
		soundManager.playSound ("Fondo_piano", 0);
		inicio = gameObject.transform.Find ("Inicio").gameObject;
		inicio.GetComponent<Canvas> ().worldCamera = Camera.main;

		menu = gameObject.transform.Find ("Menu").gameObject;
		menu.GetComponent<Canvas> ().worldCamera = Camera.main;

		btnEntrar = inicio.transform.Find ("btnGoMenu").GetComponent<Button>();
		btnEntrar.onClick.AddListener (() => {
			abrirMenu();
		});
	}

	private void abrirMenu(){
		inicio.SetActive (false);
		menu.SetActive (true);
	}
}
