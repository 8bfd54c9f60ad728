using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using SimpleJSON;
using UnityEngine.UI;

/// <summary>
/// Sign-in screen (scene "Login"): posts usuario, password and device to Server + "user/login". On
/// success it stores IdUsuario and the stations the user sees, then loads Home; otherwise an alert
/// shows the server's error or the network error. The server's address is a setting of the scene.
/// </summary>
public class Login : MonoBehaviour {
	public InputField usuario;
	public InputField password;
	public string server;
	private JSONNode au;
	private GameObject carga;

	void Start () {
		PlayerPrefs.SetString("Server", server);
	}

	public void pressButton (tk2dUIItem bot) {
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x - 0.1f, bot.gameObject.transform.localScale.y - 0.1f, bot.gameObject.transform.localScale.z);
	}

	public void upEntrar(tk2dUIItem bot){
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);
		StartCoroutine (this.iniLogin ());
	}

	IEnumerator iniLogin()
	{
		WWWForm form = new WWWForm();
		form.AddField("usuario", usuario.text);
		form.AddField("password", password.text);
		form.AddField("device", SystemInfo.deviceUniqueIdentifier);

		WWW www = new WWW(PlayerPrefs.GetString("Server") + "user/login", form);

		carga = (GameObject)Instantiate(Resources.Load("Prefabs/Cargando"));
		carga.GetComponent<Alerta>().message.text = "Iniciando sesión, por favor espera.";

		yield return www;

		Destroy(carga);
		if (www.error == null)
		{
			au = JSON.Parse(www.text);
			if (au["error"] != null)
			{
				GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
				alerta.GetComponent<Alerta>().message.text = (string)au["error"];
			}
			else
			{
				PlayerPrefs.SetInt("IdUsuario", au["id"].AsInt);
				PlayerPrefs.SetString("Estaciones", au["estaciones"].ToString());
				SceneManager.LoadScene("Home");
			}
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
			GameObject osos = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
			osos.GetComponent<Alerta>().message.text = www.error;
		}
	}
}
