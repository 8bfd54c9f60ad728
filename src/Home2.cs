/*
 * Drives a home screen's panels, station launch and logout. The button-up handlers restore the 0.1
 * scale that pressButton removed, then show or hide the help, config or detail panels, or load
 * another scene. openEstaciones and openDetalle take station JSON nodes and pass their data
 * through PlayerPrefs and the Descarga component found in Start. Logout runs as two coroutines:
 * iniLogout posts the request and shows a loading overlay. WaitForRequestLogOut then waits for the
 * reply, removes the overlay through the shared carga field and shows the outcome in an alert.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SimpleJSON;
using System.Text;
using UnityEngine.UI;
using System.IO;

public class Home2 : MonoBehaviour {
	public GameObject ayuda;
	public GameObject config;
	public GameObject detalle;
	public GameObject inicio;
	public SpriteRenderer cintillo;
	/// <summary>
	/// Descarga on the main camera, taken in Start. openEstaciones needs Start to have run before
	/// it uses this field.
	/// </summary>
	private Descarga des;
	private JSONNode au;
	/// <summary>
	/// Loading overlay created by iniLogout and destroyed by WaitForRequestLogOut on every outcome.
	/// </summary>
	private GameObject carga;

	// Use this for initialization
	void Start () {
		des = Camera.main.gameObject.GetComponent<Descarga> ();


	}

	public void upAbrirConf(tk2dUIItem bot){
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);
		config.SetActive (true);
	}

	public void upCerrarConfig(tk2dUIItem bot){
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);
		config.SetActive (false);
	}

	/// <summary>
	/// Shrinks the button while it is held. Each up handler adds the same 0.1 back, so a press
	/// without a matching up leaves the button smaller.
	/// </summary>
	public void pressButton (tk2dUIItem bot) {
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x - 0.1f, bot.gameObject.transform.localScale.y - 0.1f, bot.gameObject.transform.localScale.z);

	}

	public void upButton (tk2dUIItem bot) {
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);

	}

	public void upCerrarSesion(tk2dUIItem bot){
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);
		StartCoroutine (this.iniLogout ());

	}

	public void upAbrirAyuda(tk2dUIItem bot){
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);
		ayuda.SetActive (true);

	}

	public void upCerrarAyuda(tk2dUIItem bot){
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);

		ayuda.SetActive (false);
	}

	public void upCerrarDetalle(tk2dUIItem bot){
		detalle.SetActive(false);

	}

	public void upInicio(tk2dUIItem bot){
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Home");

	}

	public void openEstaciones(JSONNode esta){
		// The logged-in user id is copied into IdMiembro before the download starts.
		PlayerPrefs.SetInt("IdMiembro",PlayerPrefs.GetInt("IdUsuario"));
        // The ruta path is split in two. For "a/b/oda1.zip", nombreOda becomes "oda1" and ip
        // becomes "a/b", as returned by Path.GetDirectoryName.
        des.nombreOda = Path.GetFileNameWithoutExtension((string) esta["ruta"]);
        des.ip = Path.GetDirectoryName((string)esta["ruta"]);
        PlayerPrefs.SetInt ("IdOda", esta["idEstacion"].AsInt);
        des.descargar ();
		print ("Realizar oda");
	}

	public void openDetalle(JSONNode esta){
		// The retos node is stored as JSON text before the detail panel is shown and refreshRetos
		// is called.
		PlayerPrefs.SetString("Retos",esta["retos"].ToString());
		detalle.SetActive(true);
		inicio.GetComponent<Estaciones>().refreshRetos();

	}

	// Update is called once per frame
	void Update () {
	}

    IEnumerator WaitForRequestLogOut(WWW www)
    {
        // Suspends until the WWW request completes.
        yield return www;

        // check for errors
        if (www.error == null)
        {
            print("Json " + www.text);
            au = JSON.Parse(www.text);
            // A reply with a non-empty error field counts as failure. A missing or empty error
            // field falls through to the success branch.
            if (au["error"] != null && au["error"].Value.Length > 0)
            {
                Destroy(carga);
                GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
                // In the Estaciones scene, the alert takes the scale of this object's Descarga
                // view.
                if (SceneManager.GetActiveScene().name == "Estaciones")
                { alerta.transform.localScale = GetComponent<Descarga>().vista.transform.localScale; }
                alerta.GetComponent<Alerta>().message.text = (string)au["error"];
            }
            else
            {

                Destroy(carga);
                GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
                alerta.GetComponent<Alerta>().message.text = (string)au["mensaje"];
                // On success, the stored user id is removed and the alert is set to switch to the
                // Login scene.
                PlayerPrefs.DeleteKey("IdUsuario");
                alerta.GetComponent<Alerta>().changeScene = true;
                if (SceneManager.GetActiveScene().name == "Estaciones")
                {
                    alerta.transform.localScale = GetComponent<Descarga>().vista.transform.localScale;
                }
                alerta.GetComponent<Alerta>().sceneToGo = "Login";
            }
        }
        else
        {
            // Transport failures show the WWW error text instead of a server message.
            Debug.Log("WWW Error: " + www.error);
            print("Error " + www.text);

            Destroy(carga);

            GameObject osos = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
            if (SceneManager.GetActiveScene().name == "Estaciones")
            { osos.transform.localScale = GetComponent<Descarga>().vista.transform.localScale; }
            osos.GetComponent<Alerta>().message.text = www.error;
        }
    }

    IEnumerator iniLogout()
    {
        print("init ");
        WWWForm form = new WWWForm();
        // The form sends the stored user id and this device's unique identifier.
        form.AddField("usuario", PlayerPrefs.GetInt("IdUsuario").ToString());
        form.AddField("device", SystemInfo.deviceUniqueIdentifier);

        
        string url = PlayerPrefs.GetString("Server") + "user/logout";

        WWW www = new WWW(url, form);

        print("request ");

        // The overlay is scaled to this object's own Descarga view, which is not necessarily the
        // camera's Descarga held in des.
        carga = (GameObject)Instantiate(Resources.Load("Prefabs/Cargando"));
        carga.transform.localScale = GetComponent<Descarga>().vista.transform.localScale;
        carga.GetComponent<Alerta>().message.text = "Cerrando sesión, por favor espera.";

        // Waiting runs as a separate coroutine, so iniLogout ends right after yielding one frame.
        StartCoroutine(WaitForRequestLogOut(www));

        yield return null;
    }

}
