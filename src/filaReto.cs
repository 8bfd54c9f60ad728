/*
 * A row for one attempt: inithWith fills the attempt number, date, start and end times and score
 * from short JSON keys and alternates the background sprite, while the button handlers give press
 * feedback by scaling.
 */
using UnityEngine;
using SimpleJSON;

public class filaReto : MonoBehaviour {

	public tk2dTextMesh intento;
	public tk2dTextMesh fecha;
	public tk2dTextMesh inicio;
	public tk2dTextMesh termino;
	public tk2dTextMesh calif;
	public SpriteRenderer fondo;
	private Home2 general;
	private JSONNode reto;

	void Start () {}

	void Update () {}

	public void inithWith (JSONNode ret, Home2 gen, int index) {
		reto =  ret;
		// The index is zero-based, so the first row shows attempt 1.
		intento.text = (index + 1) + "";
		fecha.text = reto["f"];
		// ToString keeps the JSON quotes, so Substring(1, 5) skips the opening quote and keeps
		// five characters: "09:30:00" becomes 09:30, and shorter values throw.
		inicio.text = reto["i"].ToString().Substring (1, 5);
		termino.text = reto["t"].ToString().Substring (1, 5);
		calif.text = reto["c"] + "/10";
		general = gen;
		// Even indexes get fila-07 and odd indexes get fila-08, which stripes the list.
		if ((index % 2) == 0) {
			fondo.sprite = (Sprite)Resources.Load ("actividad/fila-07", typeof(Sprite));
		}
		else {
			fondo.sprite = (Sprite)Resources.Load ("actividad/fila-08", typeof(Sprite));
		}


	}

	/// <summary>
	/// Shrinks x and y by 0.1; upButton undoes this, so the two calls must come in pairs or the
	/// scale drifts.
	/// </summary>
	public void pressButton (tk2dUIItem bot) {
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x - 0.1f, bot.gameObject.transform.localScale.y - 0.1f, bot.gameObject.transform.localScale.z);
	}

	public void upButton (tk2dUIItem bot) {
		bot.gameObject.transform.localScale = new Vector3 (bot.gameObject.transform.localScale.x + 0.1f, bot.gameObject.transform.localScale.y + 0.1f, bot.gameObject.transform.localScale.z);
	}
}
