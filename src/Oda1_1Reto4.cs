using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reto 4: armar el anuncio. Las tarjetas (hijos de "tarjetas": "titulo1", "imagen1", ...) se
/// arrastran a los espacios "titulo" y "anuncio" (hijos de "espacios"), que toman su imagen
/// (Oda1_1DropReto4). Con todos los espacios llenos se gana el reto y se regresa al menú.
/// </summary>
public class Oda1_1Reto4 : MonoBehaviour {
	public Oda1_1GenericUI genericUIScript; //script con elementos de uso común
	private Oda1_1TMenu menuScript; //script del controlador del menú de retos

	public GameObject retoActivo; //referencia al objeto que contiene este reto
	private bool retoTerminado;

	private List<Image> espacios = new List<Image>();
	private List<Sprite> spritesOriginales = new List<Sprite>();

	private void Start () {
		genericUIScript = this.transform.GetComponent<Oda1_1GenericUI>();
		menuScript = this.transform.GetComponent<Oda1_1TMenu>();
	}

	private void Update () {
		//si hay un reto activo, valida si terminó
		if(retoActivo != null && !retoTerminado) {
			retoTerminado = validarRetoTerminado();
		}
	}

	/// <summary>
	/// inicia el reto seleccionado
	/// </summary>
	/// <param name="reto">El gameObject en el que está el reto.</param>
	public void inicarReto(GameObject reto) {
		retoActivo = reto;
		retoTerminado = false;

		foreach (Transform tarjeta in retoActivo.transform.Find("tarjetas")) {
			tarjeta.gameObject.AddComponent<Oda1_1DragReto4>();
		}
		espacios = new List<Image>();
		spritesOriginales = new List<Sprite>();
		foreach (Transform espacio in retoActivo.transform.Find("espacios")) {
			espacio.gameObject.AddComponent<Oda1_1DropReto4>();
			espacios.Add(espacio.GetComponent<Image>());
			spritesOriginales.Add(espacio.GetComponent<Image>().sprite);
		}

		StartCoroutine(secuenciaEventos("openPopUp_introduccion", 1f));
	}

	/// <summary>
	/// secuenciaEventos: "openPopUp_x" muestra el popUp x; GenericUI la llama con "closePopUp_x"
	/// al aceptarlo.
	/// </summary>
	public IEnumerator secuenciaEventos(string secuencia, float tiempoEspera) {
		yield return new WaitForSeconds(tiempoEspera);
		string[] instrucciones = secuencia.Split('_');
		switch (instrucciones[0]) {
			case "openPopUp":
				genericUIScript.mostrarInfoPopUp(texto(instrucciones[1]), "closePopUp_" + instrucciones[1], 4, 0f);
				break;
			case "closePopUp":
				if (instrucciones[1] == "ganarReto") {
					Destroy(retoActivo);
					retoTerminado = false;
					retoActivo = null;
					menuScript.abrirMenu();
				}
				break;
		}
	}

	/// <summary>
	/// Un espacio está lleno cuando ya no tiene su imagen original (Oda1_1DropReto4 le pone la de
	/// la tarjeta).
	/// </summary>
	private bool validarRetoTerminado() {
		for (int i = 0; i < espacios.Count; i++) {
			if (espacios[i].sprite == spritesOriginales[i]) {
				return false;
			}
		}
		StartCoroutine(secuenciaEventos("openPopUp_ganarReto", .75f));
		return true;
	}

	/// <summary>
	/// Los textos de los popUps los lleva la escena del reto, en "textos".
	/// </summary>
	private string texto(string nombre) {
		return retoActivo.transform.Find("textos").Find(nombre).GetComponent<Text>().text;
	}
}
