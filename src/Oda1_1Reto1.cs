using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reto 1: las herramientas están escondidas en la escena del reto (los hijos de "herramientas",
/// cada uno con el nombre de su herramienta). Tocarlas las gana para la mochila; con todas
/// encontradas se puede avanzar al reto 2.
/// </summary>
public class Oda1_1Reto1 : MonoBehaviour {
	public Oda1_1GenericUI genericUIScript; //script con elementos de uso común
	private Oda1_1TMenu menuScript; //script del controlador del menú de retos

	public GameObject retoActivo; //referencia al objeto que contiene este reto
	public bool noAvanzar; //mientras sea true, btnAvanzar no avanza
	public Button btnAvanzar;
	private int herramientasPorEncontrar;

	private void Start () {
		genericUIScript = this.transform.GetComponent<Oda1_1GenericUI>();
		menuScript = this.transform.GetComponent<Oda1_1TMenu>();
	}

	/// <summary>
	/// inicia el reto seleccionado
	/// </summary>
	/// <param name="reto">El gameObject en el que está el reto.</param>
	public void inicarReto(GameObject reto) {
		retoActivo = reto;
		genericUIScript.gameUI.SetActive(true); //la mochila se ve durante el reto

		noAvanzar = true;
		btnAvanzar = retoActivo.transform.Find("btnAvanzar").GetComponent<Button>();
		btnAvanzar.gameObject.SetActive(false);
		btnAvanzar.onClick.AddListener(() => { avanzar(); });

		herramientasPorEncontrar = 0;
		foreach (Transform herramienta in retoActivo.transform.Find("herramientas")) {
			GameObject objeto = herramienta.gameObject;
			herramienta.GetComponent<Button>().onClick.AddListener(() => { encontrarHerramienta(objeto); });
			herramientasPorEncontrar++;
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
				openPopUp(instrucciones[1]);
				break;
		}
	}

	/// <summary>
	/// "closePopUp_introduccion" tiene 23 letras, así que cerrarlo no deja avanzar todavía;
	/// "closePopUp_herramientasEncontradas" es más largo, y al cerrarlo GenericUI pone noAvanzar en
	/// false y muestra btnAvanzar.
	/// </summary>
	public void openPopUp(string popUpName) {
		genericUIScript.mostrarInfoPopUp(texto(popUpName), "closePopUp_" + popUpName, 1, 0f);
	}

	private void encontrarHerramienta(GameObject herramienta) {
		herramienta.SetActive(false);
		genericUIScript.ganarHerramienta((Oda1_1GenericUI.Herramientas)Enum.Parse(typeof(Oda1_1GenericUI.Herramientas), herramienta.name));
		genericUIScript.parpadearMochila();
		herramientasPorEncontrar--;
		if (herramientasPorEncontrar == 0) {
			// Espera a que la animación de la herramienta (2.2 s) cierre la pantalla de bloqueo.
			StartCoroutine(secuenciaEventos("openPopUp_herramientasEncontradas", 2.5f));
		}
	}

	private void avanzar() {
		if (noAvanzar) {
			return;
		}
		Destroy(retoActivo);
		retoActivo = null;
		menuScript.abrirReto(1);
	}

	/// <summary>
	/// Los textos de los popUps los lleva la escena del reto, en "textos".
	/// </summary>
	private string texto(string nombre) {
		return retoActivo.transform.Find("textos").Find(nombre).GetComponent<Text>().text;
	}
}
