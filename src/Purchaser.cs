/*
 * Start reads the package from PlayerPrefs and starts store initialization, then a coroutine waits
 * until the listener is ready or has failed and builds one row for each store product whose id is
 * the package's "producto" followed by an integer. The rows are kept in licencias, which
 * selectTipo marks and upComprar searches for the chosen one. A purchase first posts the user,
 * package and user count to the server, showing a loading prefab until the answer arrives. The
 * store purchase starts only when that answer carries no "error"; request and answer errors show
 * an alert instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using SimpleJSON;

/// <summary>
/// The store's side of the shop, on the GameObject "Licencias": starts a UnityIAPStoreListener,
/// lists the store's products of the package (PlayerPrefs "Paquete", product id = its "producto" +
/// number of users) as licenciasIAP rows, and buys the chosen one: first the invoice from
/// Server + "user/factura", then the store's purchase, which links it on success.
/// </summary>
public class Purchaser : MonoBehaviour {
	public GameObject containerIAP;
	private UnityIAPStoreListener m_StoreListener;
	private JSONNode paquete;
	private JSONNode au;
	private GameObject carga;
	private List<LicenciasIAP> licencias = new List<LicenciasIAP>();

	void Start () {
		paquete = JSON.Parse(PlayerPrefs.GetString("Paquete"));
		m_StoreListener = new UnityIAPStoreListener();
		m_StoreListener.InitializePurchasing();
		StartCoroutine (iniProductos ());
	}

	IEnumerator iniProductos()
	{
		// WaitUntil checks both flags every frame; after a failed initialization no rows are
		// built, so licencias stays empty and upComprar can only show the "Elige una licencia."
		// alert.
		yield return new WaitUntil(() => m_StoreListener.IsInitialized() || m_StoreListener.failedInitialization);
		if (m_StoreListener.failedInitialization)
			yield break;

		string producto = (string)paquete["producto"];
		foreach (Product item in m_StoreListener.m_Controller.products.all)
		{
			int cantidad;
			string id = item.definition.id;
			// The suffix must parse as an integer: with producto "paqA", the id "paqA10" gives
			// cantidad 10, while "paqA", "paqAx" or another package's id are skipped.
			if (!id.StartsWith(producto) || !int.TryParse(id.Substring(producto.Length), out cantidad))
				continue;
			GameObject fila = Instantiate(Resources.Load("licenciasIAP")) as GameObject;
			fila.transform.parent = containerIAP.transform;
			// Each row sits 0.5 below the previous one, since licencias.Count is read before the
			// Add: the third row is placed at y = -1.0.
			fila.transform.localPosition = new Vector3(0f, -0.5f * licencias.Count, 0f);
			LicenciasIAP lic = fila.GetComponent<LicenciasIAP>();
			lic.cantUsuarios = cantidad;
			lic.inithWith(id, this, item.metadata.localizedPriceString);
			lic.changeImage();
			licencias.Add(lic);
		}
	}

	public void selectTipo(GameObject row){
		foreach (LicenciasIAP lic in licencias) {
			// Every row is compared with the clicked one, so the row passed in is the only one
			// left selected.
			lic.selected = lic.gameObject == row;
			lic.changeImage();
		}
	}

	public void upComprar(tk2dUIItem bot){
		// Find returns the first selected row, or null when nothing has been chosen yet.
		LicenciasIAP sel = licencias.Find(l => l.selected);
		if (sel == null) {
			GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
			alerta.GetComponent<Alerta>().message.text = "Elige una licencia.";
			return;
		}
		StartCoroutine (iniCompra (sel));
	}

	IEnumerator iniCompra(LicenciasIAP sel)
	{
		WWWForm form = new WWWForm();
		form.AddField("usuario", PlayerPrefs.GetInt("IdUsuario").ToString());
		form.AddField("idPaquete", paquete["idPaquete"].AsInt.ToString());
		form.AddField("usuarios", sel.cantUsuarios.ToString());
		WWW www = new WWW(PlayerPrefs.GetString("Server") + "user/factura", form);

		carga = (GameObject)Instantiate(Resources.Load("Prefabs/Cargando"));
		carga.GetComponent<Alerta>().message.text = "Conectando con la tienda, por favor espera.";

		yield return www;

		Destroy(carga);
		if (www.error == null)
		{
			au = JSON.Parse(www.text);
			// A missing "error" key compares equal to null, so any answer without that key goes on
			// to the purchase.
			if (au["error"] != null)
			{
				GameObject alerta = (GameObject)Instantiate(Resources.Load("Prefabs/Alerta"));
				alerta.GetComponent<Alerta>().message.text = (string)au["error"];
			}
			else
			{
				// The store answers through the listener: ProcessPurchase links this invoice.
				m_StoreListener.idFactura = au["idFactura"].AsInt;
				m_StoreListener.BuyProductID(sel.identifier);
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
