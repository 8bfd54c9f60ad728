/*
 * A payment-method row that shows the NombreTipo of its JSON item, hands taps to its Licencias
 * owner through selectTipo, and shows the check mark while selected is true.
 */
using UnityEngine;
using SimpleJSON;

public class MetodoPago : MonoBehaviour {

	public GameObject check;
	public bool selected;
	Licencias lic;
	public JSONNode tipoSel;
	public tk2dTextMesh usuarios;


	void Start ()
	{
		// When inithWith is called in the same frame as instantiation, Start runs afterwards, so
		// the Licencias found by name replaces the one passed in.
		lic = GameObject.Find ("Licencias").GetComponent<Licencias>();
	}
	
	public void inithWith (JSONNode item, Licencias gen) {
		
		tipoSel = item;
		lic = gen;

		usuarios.text = item["NombreTipo"];
	}

	public void toogleSelected (tk2dUIItem boton) {
		lic.selectTipo (gameObject);
	}

	public void changeImage () {
		if (selected) {
			check.SetActive(true);
		}
		else {
			check.SetActive(false);
		}
	}
}
