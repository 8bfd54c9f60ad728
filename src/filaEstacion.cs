/*
 * Shows one row of a station list: inithWith stores the JSON node and Home2, then sets the row's
 * look. click and clickDetalle hand that node back to Home2, so inithWith must run first.
 */
using SimpleJSON;
using UnityEngine;

public class filaEstacion : MonoBehaviour
{
	public tk2dTextMesh title;
	public SpriteRenderer fondo;
	private Home2 general;
	private int idPaquete;
	private JSONNode estacion;
	
	public GameObject botonDetalle;
	
	void Start () 
    {
    }

	void Update ()
	{
	}
	
	public void inithWith(JSONNode esta, Home2 gen, int index)
	{
		estacion = esta;
		title.text = estacion["titulo"];
	
		general = gen;
		// Parity picks the stripe: index 4 loads fila_1, index 3 loads fila_2.
		if(index%2==0)
		{
			fondo.sprite = Resources.Load<Sprite>("Estaciones/fila_1");
		}
		else
		{
			fondo.sprite = Resources.Load<Sprite>("Estaciones/fila_2");
		}
		
		// The detail button is only switched on here, so rows with an empty retos list keep its
		// prefab state.
		if(estacion["retos"].Count>0)
		{
			botonDetalle.SetActive(true);	
		}
	}
	
	public void pressButton(tk2dUIItem bot)
	{
		// Shrinks x and y by 0.1 while pressed, and upButton adds the same amount back.
		bot.gameObject.transform.localScale= new Vector3(bot.gameObject.transform.localScale.x-0.1f,bot.gameObject.transform.localScale.y-0.1f,bot.gameObject.transform.localScale.z);
	}
	
	public void upButton(tk2dUIItem bot)
	{
		bot.gameObject.transform.localScale= new Vector3(bot.gameObject.transform.localScale.x+0.1f,bot.gameObject.transform.localScale.y+0.1f,bot.gameObject.transform.localScale.z);
	}
	
	public void click(tk2dUIItem bot)
	{
		general.openEstaciones(estacion);
	}
	
	public void clickDetalle(tk2dUIItem bot)
	{
		general.openDetalle(estacion);
	}
}
