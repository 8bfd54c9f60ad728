using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the phrase challenge: five random phrases are shown, unhealthy ones (basura) are dropped
/// into the vortex, two wrong drops restart the round.
/// </summary>
public class Oda1_1Reto3 : MonoBehaviour {
	public Oda1_1GenericUI genericUIScript; //script con elementos de uso común
	private Oda1_1TMenu menuScript; //script del controlador del menú de retos
	private Oda1_1Reto3 reto3Script;

	public GameObject retoActivo; //referencía al objeto que contiene este reito
	private int errores;
	private bool retoTerminado;

	private List<Oda1_1PreguntaReto3> frases = new List<Oda1_1PreguntaReto3>();
	private List<Oda1_1PreguntaReto3> frasesSeleccionadas = new List<Oda1_1PreguntaReto3>();

	private void Start () {
		//inicializa los scripts correspondientes a los objetos que contienen la logica
		genericUIScript = this.transform.GetComponent<Oda1_1GenericUI>();
		menuScript = this.transform.GetComponent<Oda1_1TMenu>();
		reto3Script = this.transform.GetComponent<Oda1_1Reto3>();
	}

	private void Update () {
		//si hay un reto activo, valida si terminó
		if(retoActivo != null && !retoTerminado) {
			// Once true it stops polling, so the win popup is requested only once per round.
			retoTerminado = validarRetoTerminado();
		}
	}
	/// <summary>
	/// inicia el reto seleccionado (se puso en un método para saber quién fue el que lo seleccionó).
	/// </summary>
	/// <param name="reto">El gameObject en el que está el reto.</param>
	public void inicarReto(GameObject reto) {
		retoActivo = reto; //guarda la referencía al reto que se va a iniciar
		genericUIScript.soundManager.stopSound(0); //detiene la música

		StartCoroutine(sonidosAnimacion());

		// generarFrases must run before seleccionarFrases, because selection draws from the
		// freshly rebuilt frases list.
		generarFrases();
		seleccionarFrases();

		errores = 0;
		retoTerminado = false;

		//Desactiva la Escena2 y activa la Escena1
		retoActivo.transform.Find("Escena1").gameObject.SetActive(true);
		retoActivo.transform.Find("Escena2").gameObject.SetActive(false);

		// The 1.833 s wait lets the intro sounds from sonidosAnimacion play before the popup
		// opens.
		StartCoroutine(secuenciaEventos("openPopUp_introduccion", 1.833f));

	}
	/// <summary>
	/// secuenciaEventos orquesta más facil la llegada de Oda al lugar y su interacción con el reto
	/// </summary>
	/// <param name="secuencia">Siempre iniciar con el tipo de función que ejecuta, seguido de "_" y el evento a ejecutar (es para identificar cual popup abrir, o cual popup identifica el cierre de cual</param>
	/// <param name="tiempoEspera">Tiempo de espera desde que se llama la corutina hasta que se ejecuta (Todas las corutinas van en cascada con este tiempo).</param>
	/// <returns></returns>
	public IEnumerator secuenciaEventos(string secuencia, float tiempoEspera) {
		yield return new WaitForSeconds(tiempoEspera);
		//separa el string en partes (split, recibe como parametro como quieren separarlo)
		string[] instrucciones = secuencia.Split('_');
		switch (instrucciones[0]) {
			//si sólo me mostrará mensajes, entonces la única instrucción que me envía es openPopUp
			case "openPopUp":
				openPopUp(instrucciones[1]);
				break;
			//a veces le exijo acciones a antes de que se cierre el popup, con esto lo detecto
			case "closePopUp":
				closePopUp(instrucciones[1]);
				break;
			case "reiniciarReto":
				break;
		}
	}
	public void openPopUp(string popUpName) {
		//desactiva la UI que se ve de forma permanente
		genericUIScript.gameUI.SetActive(false);

		switch (popUpName) {
			case "introduccion":
				retoActivo.transform.Find("Escena1").gameObject.SetActive(false);
				retoActivo.transform.Find("Escena2").gameObject.SetActive(true);
				genericUIScript.soundManager.playSound("Sound_Corazon", 0);
				genericUIScript.mostrarInfoPopUp("¡Estás en la quinta dimensión! Analiza las frases sugestivas presionando sobre ellas para escanearlas y arrastra hacia el agujero negro las que no son saludables.", "closePopUp_introduccion", 3, 1f);
				break;
			case "reiniciarReto":
				genericUIScript.mostrarInfoPopUp("Analiza cuidadosamente las frases para saber cuáles no mandan un mensaje saludable. ", "closePopUp_reiniciarReto", 3, 1f);
				break;
			case "ganarReto":
				genericUIScript.soundManager.playSound("TerminarReto", 1);
				genericUIScript.mostrarInfoPopUp("Ahora sabes cómo analizar una frase sugestiva para tomar mejores decisiones. ¿Podrás ayudar  al pueblo de Ítaca? ¡Sigamos con el cuarto reto!", "closePopUp_ganarReto", 3, 0f);
				break;
		}
	}
	private void closePopUp(string popUpName) {
		switch (popUpName) {
			case "introduccion":
				activarVortex();
				break;
			case "ganarReto":
				// Clearing retoActivo and retoTerminado stops Update from checking a destroyed
				// challenge before the next one opens.
				Destroy(retoActivo);
				retoTerminado = false;
				retoActivo = null;
				menuScript.abrirReto(3);
				break;
		}
	}
	IEnumerator sonidosAnimacion() {
		yield return new WaitForSeconds(.4f);
		genericUIScript.soundManager.playSound("Sound_breaking", 1);
		yield return new WaitForSeconds(.5f);
		genericUIScript.soundManager.playSound("Sound_ScreamLv03", 1);
	}
	private void activarVortex() {
		GameObject vortex = retoActivo.transform.Find("Escena2").Find("vortex").gameObject;
		vortex.SetActive(true);
		vortex.AddComponent<Oda1_1DropReto3>();
		// Passes this script so the vortex can report drops back to validarFraseCorrecta.
		vortex.GetComponent<Oda1_1DropReto3>().asignarValores(reto3Script);
	}
	public void desactivarFrasesEscaner() {
		Transform misFrasesEscaner = retoActivo.transform.Find("Escena2").Find("escaner");
		foreach (Transform T_FrasesEscaner in misFrasesEscaner) {
			T_FrasesEscaner.gameObject.SetActive(false);
		}
		retoActivo.transform.Find("Escena2").Find("fondos").Find("fondo2").gameObject.SetActive(false);
	}
	public void activarFrasesEscaner(string nombreFrase) {
		retoActivo.transform.Find("Escena2").Find("escaner").Find(nombreFrase).gameObject.SetActive(true);
		retoActivo.transform.Find("Escena2").Find("fondos").Find("fondo2").gameObject.SetActive(true);
	}
	private void desactivarFrases() {
		Transform misFrasesSugestivas = retoActivo.transform.Find("Escena2").Find("frases");
		foreach (Transform T_FrasesSugestivas in misFrasesSugestivas) {
			T_FrasesSugestivas.gameObject.SetActive(false);
		}
	}
	private void seleccionarFrases() {
		try {
			// Picking without replacement: each chosen phrase is removed from frases, so the five
			// are distinct. Fewer than five phrases throws, and the catch leaves a partial
			// selection.
			frasesSeleccionadas = new List<Oda1_1PreguntaReto3>();
			//selecciona 5 frases al azar, de todo el conjunto
			for (int i = 0; i < 5; i++) {
				int aleatorio = Random.Range(0, frases.Count);
				// The last pick is redrawn until unhealthy when none has been chosen yet, so the round
				// is never won at once.
				while (i == 4 && !frases[aleatorio].GetBasura() && !frasesSeleccionadas.Exists(f => f.GetBasura()) && frases.Exists(f => f.GetBasura())) {
					aleatorio = Random.Range(0, frases.Count);
				}
				frasesSeleccionadas.Add(frases[aleatorio]);
				frases[aleatorio].GetFrase().SetActive(true);
				frases.RemoveAt(aleatorio);
			}
		} catch { Debug.Log("Error seleccionando pregunta"); }
	}
	private void generarFrases() {
		try {
			desactivarFrases();
			print("desactivo");
			frases = new List<Oda1_1PreguntaReto3>();
			//variables que me permiten acceder a los conjuntos de objetos (frases y sus mensajes)
			Transform frasesSugestivas = retoActivo.transform.Find("Escena2").Find("frases");
			Transform mensajeFrasesSugestivas = retoActivo.transform.Find("Escena2").Find("escaner");
			//separa los objetos en frases y mensajes de frases
			for (int i = 0; i < frasesSugestivas.childCount; i++) {
				Transform frase = frasesSugestivas.GetChild(i);
				Transform mensaje = mensajeFrasesSugestivas.GetChild(i);
				frases.Add(new Oda1_1PreguntaReto3(frase.gameObject, mensaje.gameObject));
			}
			print("for");
			asignarRespuestas();
			print("asigno");
		} catch { Debug.Log("Error obteniendo frases"); }
	}
	private void asignarRespuestas() {
		// Answers are bound by child index, so at least eleven phrases are needed and reordering
		// children changes which are unhealthy.
		frases[0].SetBasura(false);
		frases[1].SetBasura(false);
		frases[2].SetBasura(true);
		frases[3].SetBasura(true);
		frases[4].SetBasura(false);
		frases[5].SetBasura(false);
		frases[6].SetBasura(false);
		frases[7].SetBasura(true);
		frases[8].SetBasura(false);
		frases[9].SetBasura(true);
		frases[10].SetBasura(true);

		foreach(Oda1_1PreguntaReto3 aux in frases) {
			//Aprovecho dar el drag y drop a la frase
			if (aux.GetFrase().GetComponent<Oda1_1DragReto3>() == null) {
				aux.GetFrase().AddComponent<Oda1_1DragReto3>();
				aux.GetFrase().GetComponent<Oda1_1DragReto3>().asignarValores(reto3Script, aux.GetBasura(),retoActivo.transform.Find("Escena2").Find("apuntador").gameObject);
			}
		}
	}

	public void validarFraseCorrecta(PointerEventData data) {
		GameObject objeto = data.pointerDrag;
		// Ends the drag manually first, so the phrase returns to its place before it is judged.
		objeto.GetComponent<Oda1_1DragReto3>().OnEndDrag(data);
		bool basura = data.pointerDrag.GetComponent<Oda1_1DragReto3>().GetBasura();
		if (!basura) {
			errores += 1;
			genericUIScript.soundManager.playSound("Sound_incorrecto_19", 1);
		} else {
			genericUIScript.soundManager.playSound("Sound_Cracking", 1);
			for(int i = 0; i < frasesSeleccionadas.Count; i++) {
				if(frasesSeleccionadas[i].GetFrase().name == objeto.name) {
					frasesSeleccionadas.Remove(frasesSeleccionadas[i]);
					break;
				}
			}
			objeto.SetActive(false);
		}

		//validación de errores
		if (errores >= 2) {
			StartCoroutine(secuenciaEventos("openPopUp_reiniciarReto", .5f));
			generarFrases();
			seleccionarFrases();
			errores = 0;
		}
	}
	private bool validarRetoTerminado() {
		// Winning means no phrase marked basura is left in the selection; correct drops remove
		// entries from this list.
		foreach(Oda1_1PreguntaReto3 aux in frasesSeleccionadas){
			if (aux.GetBasura()) {
				return false;
			}
		}
		
		StartCoroutine(secuenciaEventos("openPopUp_ganarReto", .75f));
		return true;
	}
}
