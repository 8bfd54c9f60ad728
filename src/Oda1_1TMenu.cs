/*
 * Runs the challenge menu. Awake collects the menu panel and five challenge canvas templates by
 * child name. Start points each template's canvas at the main camera and wires the menu buttons.
 * abrirReto clones a template, parents it here and hands it to the matching challenge component.
 * abrirMenu shows the menu again and destroys the clone. abrirReto needs retos filled by Awake
 * and, for the fourth and fifth challenges, the components fetched with GetComponent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


//un reto es EL QUE VOY A CREAR EN LA ESCENA 

public class Oda1_1TMenu : MonoBehaviour{


	private Oda1_1GenericUI genericUIScript;
	[HideInInspector]
	public GameObject menu;		//el panelcito que tiene los botones de los retos

	[HideInInspector]
	public List<GameObject> retos;		//arreglo con los retos en si "los Canvas"
	[HideInInspector]
	public GameObject retoActivo;		//el canvas del reto actual

	[HideInInspector]
	public List<Button> botones;

	/*----- ANTES QUE NADA -----*/
	void Awake(){
		genericUIScript = transform.GetComponent<Oda1_1GenericUI> ();
		retos = new List<GameObject>();

		menu = transform.Find("Menu").gameObject;

		// The order of this list sets the indices used by abrirReto: 0 to 3 are reto1 to reto4,
		// and 4 is retoFinal.
		retos.Add(transform.Find("reto1").gameObject);
		retos.Add(transform.Find("reto2").gameObject);
		retos.Add(transform.Find("reto3").gameObject);
		retos.Add(transform.Find("reto4").gameObject);
		retos.Add(transform.Find("retoFinal").gameObject);
	}

	/*----- PARA QUE ANTES DE EMPEZAR ASIGNE LA CAMARA AL CANVAS -----*/
	void Start(){
		for(int i = 0; i < retos.Count; i++){
			// Set on the templates, so clones made later by Instantiate carry the same camera.
			retos[i].GetComponent<Canvas>().worldCamera = Camera.main;
		}

		botones = new List<Button> ();
		botones.Add(menu.transform.Find("btnReto1").GetComponent<Button>());
		botones.Add(menu.transform.Find("btnReto2").GetComponent<Button>());
		botones.Add(menu.transform.Find("btnReto3").GetComponent<Button>());
		botones.Add(menu.transform.Find("btnReto4").GetComponent<Button>());
		botones.Add(menu.transform.Find("btnRetoFinal").GetComponent<Button>());
		botones.Add(menu.transform.Find("popUpInicio").Find("btnAceptar").GetComponent<Button>());

		botones[0].onClick.AddListener(() => { abrirReto(0); });
		botones[1].onClick.AddListener(() => { abrirReto(1); });
		botones[2].onClick.AddListener(() => { abrirReto(2); });
		// Challenge 4 opens only when every element of arrayHerramientas has "act" in its
		// GameObject name. For example, 3 of 4 shows the popUpNoReto4 popup and its parent
		// instead.
		botones[3].onClick.AddListener(() => {
			int cont = 0;
			for(int i = 0; i < genericUIScript.arrayHerramientas.Length; i++){
				if (genericUIScript.arrayHerramientas[i].gameObject.name.Contains("act")) {
					cont +=1;
				}
			}
			print("Contador   "+ cont );
			if (cont == genericUIScript.arrayHerramientas.Length) {
				abrirReto(3);
			} else {
				genericUIScript.popUpNoReto4.transform.parent.gameObject.SetActive(true);
				genericUIScript.popUpNoReto4.SetActive(true);
				print("Sacar PopUp");
			}
			cont = 0;
		});
		botones[4].onClick.AddListener(() => { abrirReto(4); });
		// The accept button of the start popup only hides that popup.
		botones[5].onClick.AddListener(() => { menu.transform.Find("popUpInicio").gameObject.SetActive(false); });


	}

	/*----- ABRIR RETOS -----*/
	public void abrirReto(int reto){
		// Stops sound channel 0 and hides the menu, then clones the template and names it from
		// one: reto 4 gives "instanciaReto5", started by Oda1_1RetoFinal. Challenges 4 and 5 also
		// hide gameUI.
		genericUIScript.soundManager.stopSound(0);
		menu.SetActive(false);
		retoActivo = Instantiate(retos[reto]);
		retoActivo.name = "instanciaReto" + (1+reto);
		retoActivo.SetActive(true);
		retoActivo.transform.SetParent(transform);
		retoActivo.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

		switch(reto){
		case 0:
			GetComponent<Oda1_1Reto1>().inicarReto(retoActivo);
			break;
		case 1:
			GetComponent<Oda1_1Reto2>().inicarReto(retoActivo);
			break;
		case 2:
			GetComponent<Oda1_1Reto3>().inicarReto(retoActivo);
			break;
		case 3:
			genericUIScript.gameUI.SetActive(false);
			GetComponent<Oda1_1Reto4>().inicarReto(retoActivo);
			break;
		case 4:
			genericUIScript.gameUI.SetActive(false);
			GetComponent<Oda1_1RetoFinal>().inicarReto(retoActivo);
			break;
		}
	}

	/*----- ABRIR MENU DESPUES DE UN RETO -----*/
	public void abrirMenu(){
		// Shows the menu and genericUI, hides gameUI and destroys the current challenge clone.
		menu.SetActive(true);
		genericUIScript.genericUI.SetActive(true);
		genericUIScript.gameUI.SetActive(false);
		Destroy(retoActivo);
		retoActivo = null;
	}
}
