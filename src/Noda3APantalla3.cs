/*
 * Runs screen 3, where the player finds energy sources: ANoda3Menu calls Inicio when the screen is
 * reached, and Inicio wires the help, source and pop-up close buttons. noInstruccion tracks the
 * step: 1 while the first instruction is shown, 2 while searching, and 3 once every source is
 * found, when closing the last pop-up advances the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Noda3APantalla3 : MonoBehaviour, Noda3Pantalla
{
	
	Coroutine animAyuda;
	Transform canvas;
	Transform pops;
	Transform fuentesEnergia;
	Transform ayuda;
	Transform nivel;
	ANoda3Menu menu;
	int noInstruccion;
	int fuentesEncontradas;
	// Use this for initialization
	void Start ()
	{
	}
	public void Inicio()
	{
		canvas=this.transform.Find("Canvas");
		menu=this.GetComponent<ANoda3Menu>();
		nivel=canvas.Find("3");
		ayuda=nivel.Find("Ayuda");
		fuentesEnergia=nivel.Find("Fuentes");
		pops=nivel.Find("Pops");
		agregarCerrar();
		agregarSeleccionFuentes();
		agregarMetodos();
		noInstruccion=1;
	}
	void ayudaBuscar()
	{
		// Only the first remaining source blinks, because the break ends the loop after it, and a
		// blink that is already running is not restarted.
		foreach(Button b in fuentesEnergia.GetComponentsInChildren<Button>())
		{
			if(animAyuda==null)
			{
				GameObject gameObject=b.transform.GetChild(0).gameObject;
				animAyuda=StartCoroutine(parpadear(gameObject));
			}
				break;
		}
	}
	IEnumerator parpadear(GameObject obj)
	{
		while(true)
		{
			yield return new WaitForSeconds(0.8f);
			obj.SetActive(!obj.activeInHierarchy);
		}
	}
	void agregarMetodos()
	{
		ayuda.GetComponent<Button>().onClick.AddListener(()=>
			{
				ayudaBuscar();
			});
	}
	void agregarCerrar()
	{
		foreach(Button b in pops.GetComponentsInChildren<Button>(true))
		{
			print("entro");	
			GameObject pop=b.transform.parent.gameObject;
			b.onClick.AddListener(()=>
				{
					print("boton");
					pop.SetActive(false);
					// Closing the first pop-up opens pop 1 and moves to step 2; closing any pop-up
					// at step 3 moves on to the next screen.
					if(noInstruccion==1)
					{
						pops.GetChild(1).gameObject.SetActive(true);
						noInstruccion++;
					}
					if(noInstruccion==3)
					{
						menu.SiguienteNivel();
					}
				});
		}
	}
	private void agregarSeleccionFuentes()
	{
		fuentesEncontradas=0;
		foreach(Button b in fuentesEnergia.GetComponentsInChildren<Button>())
		{
			Transform fuente=b.transform;
			b.onClick.AddListener(()=>
				{
					// Each find adds 2 stars, stops the help blink and hides that source's
					// blinking child.
					menu.marcador.AgregarEstrellas();
					if(animAyuda!=null)
					{
						StopCoroutine(animAyuda);
						animAyuda=null;
					}
					fuente.GetChild(0).gameObject.SetActive(false);
					Destroy(fuente.GetComponent<Button>());
					// Destroy is deferred to the end of the frame, so the clicked button is still
					// counted: with three sources, the third click sees Length 1 and shows the
					// final pop-up.
					if(fuentesEnergia.GetComponentsInChildren<Button>().Length==1)
					{
						noInstruccion=3;
						pops.GetChild(3).gameObject.SetActive(true);
					}
					else
					{
						pops.GetChild(2).gameObject.SetActive(true);
					}
				});
		}
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
