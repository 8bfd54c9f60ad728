/*
 * A selectable in-app purchase row that shows its license count and price, forwards taps to a
 * Purchaser through selectTipo, and shows the check mark while selected is true.
 */
using UnityEngine;

public class LicenciasIAP : MonoBehaviour {

	public GameObject check;
	public bool selected;
	Purchaser lic;
	public tk2dTextMesh precio;
	public tk2dTextMesh numLic;
	public string identifier;
	public int cantUsuarios;

	void Start ()
	{
		// If inithWith runs right after instantiation, this Start call comes later and replaces
		// the passed Purchaser with the one on the object named Licencias.
		lic = GameObject.Find("Licencias").GetComponent<Purchaser>();

	}
	
	public void inithWith (string id, Purchaser gen, string cost) {
		// cantUsuarios must already be set before this call, because the count comes from it and
		// not from id.
		numLic.text = cantUsuarios + (cantUsuarios == 1 ? " Licencia" : " Licencias");	

		identifier = id;
		lic = gen;
		precio.text = cost;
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
