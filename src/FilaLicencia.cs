/*
 * A selectable license row: inithWith stores the JSON item and its Licencias owner and fills the
 * labels, a tap passes this row to the owner, and changeImage shows the check mark while selected
 * is true.
 */
using UnityEngine;
using SimpleJSON;


public class FilaLicencia : MonoBehaviour {

	public GameObject check;
	public bool selected;
	Licencias lic;
	public JSONNode licSel;
	public tk2dTextMesh usuarios;
	public tk2dTextMesh costo;


	void Start ()
	{
	}
	
	public void inithWith (JSONNode paq, JSONNode item, Licencias gen) {
		
		licSel = item;
		lic = gen;

		// A count of 1 yields "1 Usuario" and 3 yields "3 Usuarios"; the price is printed as a
		// whole number followed by ".00".
		usuarios.text = item["usuarios"].AsInt + (item["usuarios"].AsInt == 1 ? " Usuario" : " Usuarios");
		costo.text = "$" + item["costo"].AsInt + ".00";
	}

	public void toogleSelected (tk2dUIItem boton) {
		lic.selectRaw (gameObject);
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
