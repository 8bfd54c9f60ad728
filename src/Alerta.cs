using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Alert popup (prefabs Prefabs/Alerta and Prefabs/Cargando): shows message; its OK button closes it
/// and, when changeScene is set, loads sceneToGo.
/// </summary>
public class Alerta : MonoBehaviour {
	public tk2dTextMesh message;
	public bool changeScene = false;
	public string sceneToGo;

	public void upAceptar(tk2dUIItem bot){
		Destroy(gameObject);
		if(changeScene){
			SceneManager.LoadScene(sceneToGo);
		}
	}
}
