/*
 * Fills one list row from a JSON package node and forwards clicks on it. inithWith copies the
 * access flag, title and description into the row, sets a fixed image, and keeps the node and the
 * HomeGeneral owner. click later passes that same node to openShop, so inithWith must run first.
 * pressButton and upButton shrink the button and then restore it by 0.1 per axis.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;

public class FilaPaquete : MonoBehaviour {

	public tk2dTextMesh title;
	public tk2dTextMesh description;
	public SpriteRenderer img;
	public SpriteRenderer fondo;

	private bool hasAccess;
	private HomeGeneral general;
	private int idPaquete;
	private JSONNode paquete;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void inithWith(JSONNode paq, HomeGeneral gen, int index) {
		paquete = paq;
		hasAccess = paquete ["access"].AsInt == 1;
		title.text = (string) paquete ["titulo"];
		description.text = (string) paquete ["descripcion"];
		general = gen;
		img.sprite = Resources.Load<Sprite> ("Menu/Botones/Compar");

		// Even indexes get fila_1 and odd indexes get fila_2, so rows 0 and 2 share one background
		// and row 1 has the other.
		if (index % 2 == 0) {
			fondo.sprite = Resources.Load<Sprite> ("Menu/fila_1");
		} else {
			fondo.sprite = Resources.Load<Sprite> ("Menu/fila_2");
		}
	}

	public void pressButton (tk2dUIItem bot) {
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x - 0.1f, bot.gameObject.transform.localScale.y - 0.1f, bot.gameObject.transform.localScale.z);

	}

	public void upButton (tk2dUIItem bot) {
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);

	}

	public void click (tk2dUIItem bot) {
		general.openShop (paquete);

	}
}
