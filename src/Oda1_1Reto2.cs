using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reto 2: cada pieza (hijos de "piezas", con Oda1_1DragReto2) va en el espacio (hijos de
/// "espacios") de su misma etiqueta cuyo nombre es su respuesta. Con todos los espacios llenos se
/// ganan las herramientas del reto (los hijos de "herramientas") y se sigue con el reto 3.
/// </summary>
public class Oda1_1Reto2 : MonoBehaviour {
	public Oda1_1GenericUI genericUIScript; //script con elementos de uso común
	private Oda1_1TMenu menuScript; //script del controlador del menú de retos

	public GameObject retoActivo; //referencia al objeto que contiene este reto
	private int espaciosPorLlenar;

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

		espaciosPorLlenar = 0;
		foreach (Transform espacio in retoActivo.transform.Find("espacios")) {
			espacio.gameObject.AddComponent<Oda1_1DropReto2>();
			espacio.GetComponent<Oda1_1DropReto2>().asignarValores(this);
			espaciosPorLlenar++;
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
				genericUIScript.mostrarInfoPopUp(texto(instrucciones[1]), "closePopUp_" + instrucciones[1], 2, 0f);
				break;
			case "closePopUp":
				if (instrucciones[1] == "ganarReto") {
					Destroy(retoActivo);
					retoActivo = null;
					menuScript.abrirReto(2);
				}
				break;
		}
	}

	/// <summary>
	/// Oda1_1DropReto2 la llama cuando la etiqueta de la pieza y la del espacio son iguales: la
	/// pieza es correcta si su respuesta es el nombre del espacio.
	/// </summary>
	public bool validarCorrecto(GameObject pieza, string nombreSlot) {
		if (pieza.GetComponent<Oda1_1DragReto2>().respuesta.ToString() != nombreSlot) {
			genericUIScript.soundManager.playSound("Sound_incorrecto_19", 1);
			return false;
		}
		espaciosPorLlenar--;
		if (espaciosPorLlenar == 0) {
			foreach (Transform herramienta in retoActivo.transform.Find("herramientas")) {
				genericUIScript.ganarHerramienta((Oda1_1GenericUI.Herramientas)Enum.Parse(typeof(Oda1_1GenericUI.Herramientas), herramienta.name));
			}
			genericUIScript.parpadearMochila();
			// Espera a que la animación de las herramientas (2.2 s) cierre la pantalla de bloqueo.
			StartCoroutine(secuenciaEventos("openPopUp_ganarReto", 2.5f));
		}
		return true;
	}

	/// <summary>
	/// Los textos de los popUps los lleva la escena del reto, en "textos".
	/// </summary>
	private string texto(string nombre) {
		return retoActivo.transform.Find("textos").Find(nombre).GetComponent<Text>().text;
	}
}
