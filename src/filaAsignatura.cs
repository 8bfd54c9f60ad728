/*
 * A row that only displays the subject title it is given.
 */
using UnityEngine;
using SimpleJSON;

public class filaAsignatura : MonoBehaviour {
	public tk2dTextMesh title;



	public filaAsignatura () {
	}

	public void inithWith (string titulo) {
		title.text = titulo;
	}
}
