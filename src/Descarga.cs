using UnityEngine;
using System.Collections;
using System.IO;
using System.IO.Compression;
using UnityEngine.SceneManagement;

/// <summary>
/// Downloads a station's package (Server + ip + "/" + nombreOda + ".zip"), unpacks it into
/// persistentDataPath, where the ODAs read their sounds, and loads the ODA's scene, named nombreOda.
/// Must be on the main camera, beside Home2.
/// </summary>
public class Descarga : MonoBehaviour {
	public string nombreOda;
	public string ip;
	public GameObject vista;
	private GameObject carga;

	public void descargar(){
		StartCoroutine(iniDescarga());
	}

	IEnumerator iniDescarga(){
		string url = PlayerPrefs.GetString("Server") + ip + "/" + nombreOda + ".zip";
		WWW www = new WWW(url);

		carga = (GameObject)Instantiate(Resources.Load("Prefabs/Cargando"));
		carga.transform.localScale = vista.transform.localScale;
		carga.GetComponent<Alerta>().message.text = "Descargando, por favor espera.";

		yield return www;

		Destroy(carga);
		if (www.error == null)
		{
			using (ZipArchive zip = new ZipArchive(new MemoryStream(www.bytes)))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					entry.ExtractToFile(Path.Combine(Application.persistentDataPath, entry.FullName), true);
				}
			}
			SceneManager.LoadScene(nombreOda);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
			GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
			alerta.transform.localScale = vista.transform.localScale;
			alerta.GetComponent<Alerta>().message.text = "No se pudo descargar la estación: " + www.error;
		}
	}
}
