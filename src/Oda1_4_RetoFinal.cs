using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Evaluación final: las preguntas son los hijos de RetoFinal/preguntas, cada una con los botones
/// "bien", "mal1" y "mal2"; cada respuesta buena suma una máscara en "mascarasODA1_ODA4", que
/// Oda1_4_Menu pone en 0 al abrirla. Al salir, la calificación se encola en "colasOda1_4", se sube
/// al servidor y se regresa al menú.
/// </summary>
public class Oda1_4_RetoFinal : MonoBehaviour {

	private Oda1_4_Menu menuScript;
	private Oda1_4_Inicio inicioScript;

	private GameObject retoFinal, resultados, cortina;
	private List<GameObject> preguntas = new List<GameObject>();
	private int preguntaActual;

	string[] cola = new string[7];
	string calificacion;
	string tiempoFin;
	private int indexOda1_4;

	void Start(){
		menuScript = transform.GetComponent<Oda1_4_Menu>();
		inicioScript = transform.GetComponent<Oda1_4_Inicio>();
	}

	public IEnumerator secuenciaEventos(string secuencia, float tiempoEspera){
		yield return new WaitForSeconds(tiempoEspera);
		switch (secuencia) {
		case "iniciarEvaluacion":
			iniciarEvaluacion();
			break;
		case "evaluar":
			mostrarResultados();
			break;
		}
	}

	private void iniciarEvaluacion(){
		retoFinal = menuScript.retos[3];
		resultados = retoFinal.transform.Find("resultados").gameObject;
		cortina = retoFinal.transform.Find("cortina").gameObject;
		resultados.SetActive(false);
		cortina.SetActive(false);

		preguntas = new List<GameObject>();
		foreach (Transform pregunta in retoFinal.transform.Find("preguntas")) {
			preguntas.Add(pregunta.gameObject);
			pregunta.gameObject.SetActive(false);
			foreach (string opcion in new string[] { "bien", "mal1", "mal2" }) {
				Button boton = pregunta.Find(opcion).GetComponent<Button>();
				boton.onClick.AddListener(() => { responder(boton); });
			}
		}
		resultados.transform.Find("btnSalir").GetComponent<Button>().onClick.AddListener(() => { btnInicioF(); });

		preguntaActual = 0;
		preguntas[0].SetActive(true);
	}

	private void responder(Button boton){
		if (boton.name == "bien") {
			PlayerPrefs.SetInt("mascarasODA1_ODA4", PlayerPrefs.GetInt("mascarasODA1_ODA4") + 1);
		}
		preguntas[preguntaActual].SetActive(false);
		preguntaActual++;
		if (preguntaActual < preguntas.Count) {
			preguntas[preguntaActual].SetActive(true);
		} else {
			StartCoroutine(secuenciaEventos("evaluar", 0.1f));
		}
	}

	private void mostrarResultados(){
		resultados.SetActive(true);
		// Cada máscara vale lo mismo y la calificación es sobre 10: 3 de 5 dan 6.
		calificacion = (PlayerPrefs.GetInt("mascarasODA1_ODA4") * 10 / preguntas.Count).ToString();
		resultados.transform.Find("txtCalificacion").GetComponent<Text>().text = calificacion + " / 10";
	}

	private void btnInicioF(){
		cortina.SetActive(true);
		tiempoFin = DateTime.Now.ToString("HH:mm");

		if (!PlayerPrefs.HasKey("indexOda1_4")) {
			PlayerPrefs.SetInt("indexOda1_4", -1);
		}
		PlayerPrefs.SetInt("indexOda1_4", PlayerPrefs.GetInt("indexOda1_4") + 1);
		indexOda1_4 = PlayerPrefs.GetInt("indexOda1_4");

		// Orden de los campos: index, inicio, fin, miembro, ODA, calificación, fecha. Los datos de
		// inicio los anota Oda1_4_Menu al abrir la evaluación.
		cola[0] = indexOda1_4.ToString();
		cola[1] = inicioScript.tiempoInicio;
		cola[2] = tiempoFin;
		cola[3] = inicioScript.idMiembro;
		cola[4] = inicioScript.idOda;
		cola[5] = calificacion;
		cola[6] = inicioScript.fecha;
		string linea = string.Join(",", cola);

		if (PlayerPrefs.GetString("colasOda1_4").Length > 0) {
			PlayerPrefs.SetString("colasOda1_4", PlayerPrefs.GetString("colasOda1_4") + "," + linea);
		} else {
			PlayerPrefs.SetString("colasOda1_4", linea);
		}
		StartCoroutine(subirColas());
	}

	/// <summary>
	/// Sube cada registro de la cola, del más nuevo al más viejo; uno sale de la cola sólo si el
	/// servidor responde con su index. Los demás se quedan para la próxima vez.
	/// </summary>
	IEnumerator subirColas(){
		string[] arreglo = PlayerPrefs.GetString("colasOda1_4").Split(',');
		List<string[]> registros = new List<string[]>();
		for (int i = 0; i + cola.Length <= arreglo.Length; i += cola.Length) {
			string[] registro = new string[cola.Length];
			Array.Copy(arreglo, i, registro, 0, cola.Length);
			registros.Add(registro);
		}

		for (int i = registros.Count - 1; i >= 0; i--) {
			WWW www = new WWW(PlayerPrefs.GetString("Server") + "user/saveReto", formulario(registros[i]));
			yield return www;
			if (www.error == null && www.text == registros[i][0]) {
				registros.RemoveAt(i);
			}
		}

		string[] pendientes = new string[registros.Count];
		for (int i = 0; i < registros.Count; i++) {
			pendientes[i] = string.Join(",", registros[i]);
		}
		PlayerPrefs.SetString("colasOda1_4", string.Join(",", pendientes));

		cortina.SetActive(false);
		menuScript.abrirMenu();
	}

	WWWForm formulario(string[] registro){
		WWWForm form = new WWWForm();
		form.AddField("idCola", registro[0]);
		form.AddField("horaI", registro[1]);
		form.AddField("horaF", registro[2]);
		form.AddField("usuario", registro[3]);
		form.AddField("idOda", registro[4]);
		form.AddField("calificacion", registro[5]);
		form.AddField("fecha", registro[6]);
		return form;
	}
}
