/*
 * Pairs a phrase object with its message object and a flag marking whether it counts as garbage;
 * the flag starts true and can be changed with SetBasura.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Oda1_1PreguntaReto3 {
	private GameObject _frase;
	private GameObject _mensaje;
	private bool _basura;

	public Oda1_1PreguntaReto3(GameObject frase, GameObject mensaje) {
		_frase = frase;
		_mensaje = mensaje;
		_basura = true;
	}
	public GameObject GetFrase() {
		return _frase;
	}
	public GameObject GetMensaje() {
		return _mensaje;
	}
	public bool GetBasura() {
		return _basura;
	}
	public void SetBasura(bool value) {
		_basura = value;
	}
}
