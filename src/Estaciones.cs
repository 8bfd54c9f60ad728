/*
 * Builds two scrollable lists of row prefabs from JSON arrays stored in PlayerPrefs. refresh reads
 * "Estaciones" and stacks station rows downward by lowering posY, adding a subject header whenever
 * the subject changes. refreshRetos destroys the challenge rows tracked in conte, then rebuilds
 * them from "Retos". Both methods size their scroll area from the row counts.
 */
using SimpleJSON;
using UnityEngine;

public class Estaciones : MonoBehaviour {

   	JSONNode lineas;
	JSONNode item;
	JSONNode au;

	JSONNode lineasRetos;
	JSONNode itemReto;

	public tk2dUIScrollableArea area;
	public tk2dUIScrollableArea areaRetos;

	public GameObject container;
	public GameObject containerRetos;

	Home2 general;
	GameObject carga;

	bool sincronized=false;

    System.Collections.ArrayList conte = new System.Collections.ArrayList();

	void Start () {
		refresh();
	}

	public void refresh(){
		print ("refresh");
		lineas = JSON.Parse(PlayerPrefs.GetString("Estaciones"));
		print (lineas.ToString());
		general =Camera.main.gameObject.GetComponent<Home2>();
		float posY=-0.2387431f;
		string asig=string.Empty;
		int extras=0;
		for(int i=0; i<lineas.Count; i++){
			item = lineas[i];

			// A header is added only when the subject differs from the previous item's, so items
			// must be adjacent to share one header.
			if(string.Compare(asig,(string)item["asignatura"])!=0){
				// Headers after the first get an extra 0.25 gap above them.
				if(i!=0)
					posY -= 0.25f;
				
				GameObject fila = Instantiate(Resources.Load("filaAsignatura")) as GameObject;
				fila.transform.position= new Vector3(0.046f,posY,fila.transform.position.z);
				fila.transform.localScale = gameObject.transform.parent.parent.gameObject.transform.localScale;
				fila.transform.parent = container.transform;
				// Reparenting keeps the world position, so localPosition is set again to make posY
				// relative to container.
				fila.transform.localPosition = new Vector3(fila.transform.localPosition.x, posY,fila.transform.localPosition.z);
				fila.GetComponent<filaAsignatura>().inithWith("Estaciones didácticas de "+(string)item["asignatura"]);
				posY-=0.25f;
				extras++;
			}
			asig = (string)item["asignatura"];

			// Each station row takes 0.525 before and after it, 1.05 in all, which matches the
			// per-row factor below.
			posY-=0.525f;
			GameObject fila2 = Instantiate(Resources.Load("filaEstacion")) as GameObject;
			fila2.transform.position= new Vector3(0.046f,posY,fila2.transform.position.z);
			fila2.transform.localScale = gameObject.transform.parent.parent.gameObject.transform.localScale;
			fila2.transform.parent = container.transform;
			fila2.transform.localPosition = new Vector3(fila2.transform.localPosition.x, posY,fila2.transform.localPosition.z);
			fila2.GetComponent<filaEstacion>().inithWith(item,general,i);
			posY-=0.525f;

		}
		// For example, 3 stations in 2 subjects give 1.05*3 + 0.5*2 = 4.15.
		area.ContentLength = 1.05f*lineas.Count+0.5f*extras;
	}

	public void refreshRetos(){
		print ("refresh retos");
		// The loop runs backwards because each row is removed from conte while it is traversed.
		for(int i=conte.Count-1; i>=0; i--){
			GameObject caja =(GameObject) conte[i];
			conte.Remove(caja);
			Destroy(caja);
		}
		areaRetos.Value =0;
		lineasRetos = JSON.Parse(PlayerPrefs.GetString("Retos"));
		float posY=-0.2671878f;
		for(int i=0; i<lineasRetos.Count; i++){
			itemReto = lineasRetos[i];

			print ("vuelta retos "+i);
				GameObject fila3 = Instantiate(Resources.Load("filaReto")) as GameObject;
				fila3.transform.position= new Vector3(-3.9f,posY,fila3.transform.position.z);
			fila3.transform.localScale = gameObject.transform.parent.parent.gameObject.transform.localScale;
				fila3.transform.parent = containerRetos.transform;
				fila3.transform.localPosition = new Vector3(3.49f, posY,fila3.transform.localPosition.z);
				fila3.GetComponent<filaReto>().inithWith(itemReto,general,i);
		    conte.Add(fila3);
			posY-=0.51f;

		}
		// For example, 4 challenges at the 0.51 step give 2.04.
		areaRetos.ContentLength = 0.51f*lineasRetos.Count;
	}
}
