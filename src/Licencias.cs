/*
 * Builds the shop for the package that HomeGeneral.openShop saved, then tracks the user's choice
 * in it. Start parses that package, shows its title and posts its idPaquete with the user id. The
 * reply fills both lists, and each row is set up with this so a tap on it can reach selectRaw or
 * selectTipo. Those two walk their whole list, so selecting one row clears every other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// The shop of one package (PlayerPrefs "Paquete"), on the GameObject "Licencias": lists its licence
/// options (filaLicencia rows) and payment types (metodoPago rows) from Server + "user/licencias",
/// and keeps one row of each list selected.
/// </summary>
public class Licencias : MonoBehaviour {
	public tk2dTextMesh titulo;
	public GameObject containerLicencias;
	public GameObject containerTipos;
	private JSONNode paquete;
	private JSONNode au;
	private List<FilaLicencia> licencias = new List<FilaLicencia>();
	private List<MetodoPago> tipos = new List<MetodoPago>();

	void Start () {
		paquete = JSON.Parse(PlayerPrefs.GetString("Paquete"));
		titulo.text = (string)paquete["titulo"];
		StartCoroutine (iniLicencias ());
	}

	IEnumerator iniLicencias()
	{
		WWWForm form = new WWWForm();
		form.AddField("usuario", PlayerPrefs.GetInt("IdUsuario").ToString());
		form.AddField("idPaquete", paquete["idPaquete"].AsInt.ToString());
		WWW www = new WWW(PlayerPrefs.GetString("Server") + "user/licencias", form);

		yield return www;

		if (www.error == null)
		{
			// An error key in the reply means neither list is built.
			au = JSON.Parse(www.text);
			if (au["error"] != null)
			{
				GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
				alerta.GetComponent<Alerta>().message.text = (string)au["error"];
			}
			else
			{
				for (int i = 0; i < au["licencias"].Count; i++)
				{
					GameObject fila = Instantiate(Resources.Load("filaLicencia")) as GameObject;
					fila.transform.parent = containerLicencias.transform;
					// Rows stack 0.5 apart downward, so the fourth (i=3) sits at y -1.5.
					fila.transform.localPosition = new Vector3(0f, -0.5f * i, 0f);
					FilaLicencia lic = fila.GetComponent<FilaLicencia>();
					lic.inithWith(paquete, au["licencias"][i], this);
					// The row is drawn at once, so it shows its starting selection state.
					lic.changeImage();
					licencias.Add(lic);
				}
				for (int i = 0; i < au["tipos"].Count; i++)
				{
					GameObject fila = Instantiate(Resources.Load("metodoPago")) as GameObject;
					fila.transform.parent = containerTipos.transform;
					fila.transform.localPosition = new Vector3(0f, -0.5f * i, 0f);
					MetodoPago tipo = fila.GetComponent<MetodoPago>();
					tipo.inithWith(au["tipos"][i], this);
					tipo.changeImage();
					tipos.Add(tipo);
				}
			}
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
			GameObject osos = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
			osos.GetComponent<Alerta>().message.text = www.error;
		}
	}

	public void selectRaw(GameObject row){
		foreach (FilaLicencia lic in licencias) {
			// Rows are matched by GameObject, so a row from neither list leaves every licence
			// unselected.
			lic.selected = lic.gameObject == row;
			lic.changeImage();
		}
	}

	public void selectTipo(GameObject row){
		foreach (MetodoPago tipo in tipos) {
			// Same rule as selectRaw, applied to the payment types.
			tipo.selected = tipo.gameObject == row;
			tipo.changeImage();
		}
	}
}
