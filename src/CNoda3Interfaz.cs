/*
 * Runs the interface's slide-out button panel and its pop-ups. The Menu and Area buttons and the
 * named panel buttons flip abierto, and Update slides the panel toward the Menu button while it is
 * open and back to its starting position while it is closed. Panel buttons open information
 * pop-ups, return to the challenge screen or reload the scene, and every button inside Pops closes
 * its own parent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CNoda3Interfaz : MonoBehaviour
{
	private bool abierto;
	private Transform canvas;
	private Transform btnMenu;
	private Transform botonesMenu;
	private Transform pops;
	private Transform area;
	private Animator anim;
	private ANoda3Menu menu;
	private BNoda3Marcador marcador;
	private Vector3 posInicial;
	/// <summary>
	/// Slide speed in units per second along the panel's own x axis, because Translate uses local
	/// space by default.
	/// </summary>
	private float velocidad=10;
	// Use this for initialization
	void Start ()
	{
		canvas=transform.Find("Canvas");
		menu=this.GetComponent<ANoda3Menu>();
		marcador=this.GetComponent<BNoda3Marcador>();
		btnMenu=canvas.Find("Interfaz").Find("Menu");
		botonesMenu=canvas.Find("Interfaz").Find("Botones");
		pops=canvas.Find("Interfaz").Find("Pops");
		anim=botonesMenu.GetComponent<Animator>();
		area=canvas.Find("Interfaz").Find("Area");
		posInicial=botonesMenu.transform.localPosition;
		agregarMetodos();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(abierto)
		{
			// Opening compares world x against the Menu button, while closing compares local x
			// against the starting position; once past the target the panel snaps to it, so
			// deltaTime steps cannot overshoot.
			if(botonesMenu.position.x<btnMenu.position.x)
			{
				botonesMenu.Translate(Vector3.right*Time.deltaTime*velocidad);
			}
			else
			{
				botonesMenu.position=new Vector3(btnMenu.position.x,botonesMenu.position.y,botonesMenu.position.z);
			}
		}
		else
		{
			if(botonesMenu.localPosition.x>posInicial.x)
			{
				botonesMenu.Translate(Vector3.left*Time.deltaTime*velocidad);
			}
			else
			{
				botonesMenu.localPosition=posInicial;
			}
		}
	}
	void agregarMetodos()
	{
		btnMenu.GetComponent<Button>().onClick.AddListener(()=>
			{
				abrirMenu();
			});
		area.GetComponent<Button>().onClick.AddListener(()=>
			{
				abrirMenu();
			});
		foreach(Button b in botonesMenu.GetComponentsInChildren<Button>())
		{
			switch(b.name)
			{
			case "Ficha":
			{
				b.onClick.AddListener(()=>
					{
						abrirMenu();
						pops.Find("PopFicha").gameObject.SetActive(true);
					});
				break;
			}
			case "Glosario":
			{
				b.onClick.AddListener(()=>
					{
						abrirMenu();
						pops.Find("PopGlosario").gameObject.SetActive(true);
					});
				break;	
			}
			case "Creditos":
			{
				b.onClick.AddListener(()=>
					{
						abrirMenu();
						pops.Find("PopCreditos").gameObject.SetActive(true);
					});
				break;
			}
		case "Inicio":
			{
				b.onClick.AddListener(()=>
					{
							abrirMenu();
							// Setting nivelActual to 2 first makes SiguienteNivel hide and show
							// screen 2 again, and then this object is replaced by its stored copy;
							// the stars are saved from the old marcador, which still exists until
							// the frame ends.
							menu.nivelActual=2;
							menu.SiguienteNivel(2);
							marcador.GuardarEstrellas();
					});
				break;
			}
		case "Salir":
			{
				b.onClick.AddListener(()=>
					{
						abrirMenu();
						SceneManager.LoadScene(SceneManager.GetActiveScene().name);
					});
				break;
			}
			default:
			{
				

				break;
			}
			}
		}
		foreach(Button b in pops.GetComponentsInChildren<Button>(true))
		{
			Button btn=b;
			b.onClick.AddListener(()=>
				{
					btn.transform.parent.gameObject.SetActive(false);
				});
		}
	}
	/// <summary>
	/// Each call toggles the open state; the Area button is shown only while the panel is open, so
	/// tapping it closes the panel.
	/// </summary>
	void abrirMenu()
	{
		abierto=!abierto;
		area.gameObject.SetActive(abierto);
	}
}
