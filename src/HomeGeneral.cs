/*
 * Lists the user's packages and links a paid invoice, each by a form post that carries PlayerPrefs
 * IdUsuario to the server address in PlayerPrefs Server. Start runs the package listing once. Each
 * row gets this back, so a tap on it can call openShop, which hands the package to the Licencias
 * scene through PlayerPrefs. ligarCompraPaypal starts the linking; its coroutine shows a loading
 * popup, then one result alert. Both coroutines write their parsed reply into the shared au field.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using SimpleJSON;

/// <summary>
/// The shop's side of Home, on the main camera: lists the packages the server offers the user
/// (Server + "user/paquetes") as filaPaquete rows, opens a package's shop (scene "Licencias", the
/// package in PlayerPrefs "Paquete") and links a paid invoice (Server + "user/ligarCompra").
/// </summary>
public class HomeGeneral : MonoBehaviour {
	public tk2dUIScrollableArea areaPaquetes;
	public GameObject containerPaquetes;
	private JSONNode au;
	private GameObject carga;

	void Start () {
		StartCoroutine (iniPaquetes ());
	}

	IEnumerator iniPaquetes()
	{
		WWWForm form = new WWWForm();
		form.AddField("usuario", PlayerPrefs.GetInt("IdUsuario").ToString());
		WWW www = new WWW(PlayerPrefs.GetString("Server") + "user/paquetes", form);

		yield return www;

		if (www.error == null)
		{
			au = JSON.Parse(www.text);
			// A reply that carries an error key is shown as an alert, and no rows are built.
			if (au["error"] != null)
			{
				GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
				alerta.GetComponent<Alerta>().message.text = (string)au["error"];
			}
			else
			{
				JSONNode lineas = au["paquetes"];
				// Rows stack downward 1.05 apart from this start, so row i=2 sits at -0.2387431 -
				// 2.1 = -2.3387431.
				float posY = -0.2387431f;
				for (int i = 0; i < lineas.Count; i++)
				{
					GameObject fila = Instantiate(Resources.Load("filaPaquete")) as GameObject;
					fila.transform.parent = containerPaquetes.transform;
					fila.transform.localPosition = new Vector3(0.046f, posY, fila.transform.localPosition.z);
					fila.GetComponent<FilaPaquete>().inithWith(lineas[i], this, i);
					posY -= 1.05f;
				}
				// The scroll length matches the rows' spacing, so three packages give 3.15 and
				// none give 0.
				areaPaquetes.ContentLength = 1.05f * lineas.Count;
			}
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
			GameObject osos = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
			osos.GetComponent<Alerta>().message.text = www.error;
		}
	}

	public void openShop(JSONNode paquete){
		// Licencias.Start parses this text back into the package.
		PlayerPrefs.SetString("Paquete", paquete.ToString());
		SceneManager.LoadScene("Licencias");
	}

	public void ligarCompraPaypal(int idFactura){
		StartCoroutine (iniLigar (idFactura));
	}

	IEnumerator iniLigar(int idFactura)
	{
		WWWForm form = new WWWForm();
		form.AddField("usuario", PlayerPrefs.GetInt("IdUsuario").ToString());
		form.AddField("idFactura", idFactura.ToString());
		WWW www = new WWW(PlayerPrefs.GetString("Server") + "user/ligarCompra", form);

		carga = (GameObject)Instantiate(Resources.Load("Prefabs/Cargando"));
		carga.GetComponent<Alerta>().message.text = "Registrando la compra, por favor espera.";

		yield return www;

		Destroy(carga);
		// The alert is made before the branch, so every outcome, failure included, ends with
		// exactly one alert.
		GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
		if (www.error == null)
		{
			au = JSON.Parse(www.text);
			if (au["error"] != null)
			{
				alerta.GetComponent<Alerta>().message.text = (string)au["error"];
			}
			else
			{
				// The purchase is linked: the alert goes back Home.
				alerta.GetComponent<Alerta>().message.text = (string)au["mensaje"];
				alerta.GetComponent<Alerta>().changeScene = true;
				alerta.GetComponent<Alerta>().sceneToGo = "Home";
			}
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
			alerta.GetComponent<Alerta>().message.text = www.error;
		}
	}
}
