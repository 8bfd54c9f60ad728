/*
 * Holds one quiz question: its GameObject, its three answer buttons, an optional extra GameObject
 * shown with it and the index of the correct button, which callers set after construction.
 */
using UnityEngine;
using UnityEngine.UI;


public class Oda1_1PreguntaRetoFinal{

	private GameObject _preguntaGO;
	private Button[] _respuestasGO;
	private GameObject _extraGO;
	private int _respuestaCorrecta;
 
	public Oda1_1PreguntaRetoFinal(GameObject preguntaGO, Button[] respuestasGO){
		_preguntaGO = preguntaGO;
		_respuestasGO = respuestasGO;
		_extraGO = null;
		// Until the setters run, the correct answer is button 0 and no extra object is shown.
		_respuestaCorrecta = 0;
	}

	/*----- GETTER -----*/ 
	public GameObject GetPreguntaGO(){
		return _preguntaGO;
	}

	public Button[] GetRespuestasGO(){
		return _respuestasGO;
	}

	public GameObject GetExtraGO(){
		return _extraGO;
	}

	public int GetRespuestaCorrecta(){
		return _respuestaCorrecta;
	}

	/*----- SETTER -----*/
	public void SetExtraGO(GameObject valor){
		_extraGO = valor;
	}

	public void SetRespuestaCorrecta(int valor){
		_respuestaCorrecta = valor;
	}

}
