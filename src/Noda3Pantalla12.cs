/*
 * Runs a drag-and-drop puzzle screen. Inicio finds the level objects and wires the popup buttons.
 * Closing "Pop1" turns on the activity flag, and from then on Update polls touch or mouse input
 * every frame. A piece picked by a 2D raycast follows the pointer. When it is released within 1
 * unit of its parent, it snaps onto the parent and loses its BoxCollider2D; otherwise it returns
 * to where it was grabbed. Placing the last piece shows "PopFinal", and closing that popup
 * advances the level and adds 10 stars.
 */
using UnityEngine;

public class Noda3Pantalla12 : MonoBehaviour, Noda3Pantalla
{

    void Start()
    {

    }
	bool dragging,actividad;
	Transform obj,nivel,pops,piezas;
	Vector3 posInicial,posTouch;
	ANoda3Menu menu;
	public void Inicio(){
		nivel = this.transform.Find("Canvas").Find("12");
		pops = nivel.Find("Pops");
		menu = GetComponent<ANoda3Menu>();
		piezas = nivel.Find("Actividad").Find("Rompecabezas");
		agregarMetodos();

	}

	void Update () {
		if(actividad)
			touchSelector ();
	}
	void agregarMetodos(){
		foreach(var btn in pops.GetComponentsInChildren<UnityEngine.UI.Button>(true)){
			btn.onClick.AddListener(delegate() { 
				btn.transform.parent.gameObject.SetActive(false);
				if(btn.transform.parent.name == "Pop1"){
					actividad = true;
				}
				if(btn.transform.parent.name == "PopFinal"){
					menu.SiguienteNivel();
					menu.marcador.AgregarEstrellas(10);
					menu.reproducirMusicaFondo("Sound_selva3");
				}
			});
		}
	}

	void touchSelector(){
		// This point is far off screen, so the raycast hits nothing when there is neither touch
		// nor mouse.
		Vector3 v3 = new Vector3 (-100000,-100000,0);
		if (Input.touchCount > 0){
			v3 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		} else if(Input.mousePresent){
			v3 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
		RaycastHit2D hit = Physics2D.Raycast( v3, Vector2.zero);
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)  || Input.GetMouseButtonDown(0)) {
			try{
				// With no collider under the pointer, hit.collider is null. The exception is
				// swallowed, and dragging is not set.
				obj = hit.collider.transform;
				posInicial = obj.position;
				dragging = true;
			}catch(System.Exception){}
		}
		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0)){
			if(dragging) {
				// On touch the piece sits 0.5 units above the finger; with a mouse it sits exactly
				// under the cursor.
				obj.position = new Vector3 (v3.x, v3.y + ((Input.touchCount > 0) ? 0.5f : 0f), 0);
			}
		}
		if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0)){
			if (dragging) {
				dragging = false;
			if(Vector2.Distance(obj.position,obj.parent.position) < 1f){
					obj.localPosition = Vector2.zero;
					Destroy(obj.GetComponent<BoxCollider2D>());
					// Destroy takes effect at frame end, so the collider just removed is still
					// counted here. A count of 1 therefore means the piece just placed was the
					// last one left.
					if(piezas.GetComponentsInChildren<BoxCollider2D>().Length == 1){
						pops.Find("PopFinal").gameObject.SetActive(true);
					}
				} else {

					obj.position = posInicial;

				}
			}
		}
	}
}
