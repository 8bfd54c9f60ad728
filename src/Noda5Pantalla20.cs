/*
 * Pages through an evaluation: a cover page hidden by its own button, then pages under Pops shown
 * one at a time, with Siguiente, Anterior and Terminar buttons whose visibility and position
 * follow the current page. Awake runs Inicio to find these objects so that Start can attach the
 * button listeners; Terminar returns to level 2.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// Evaluación
public class Noda5Pantalla20 : MonoBehaviour, Noda5Pantalla {

    /// <summary>
    /// noInstruccion is the index of the visible page under pops.
    /// </summary>
    private int noInstruccion = 0,
                temp=0;

    private Transform nivel,
        pops,
        btnSig,
        btnAnt,
        btnTerm, 
        portada;

    private Noda5RMenu menu;
    
    private Button
        btnSiguiente,
        btnAtras,
        btnTerminar;

    private bool s;
    
    void Awake() {
        Inicio();
    }

	// Use this for initialization
	void Start ()
    {
        btnSiguiente.onClick.AddListener(() =>
        {
            siguiente();
        });
        
        btnAtras.onClick.AddListener(() =>
        {
            atras();
        });

        btnTerminar.onClick.AddListener(() => {
            terminar();
        });

    }

    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("20");
        pops = nivel.Find("Pops");
        portada = nivel.Find("Portada");
        // agregarMetodos uses only portada, so it can run before the button fields are set.
        agregarMetodos();

        btnSig = pops.Find("Siguiente");
        btnAnt = pops.Find("Anterior");
        btnTerm = pops.Find("Terminar");
        menu = GetComponent<Noda5RMenu>();

        btnSiguiente = pops.Find("Siguiente").GetComponent<Button>();
        btnAtras = pops.Find("Anterior").GetComponent<Button>();
        btnTerminar = pops.Find("Terminar").GetComponent<Button>();
    }

    void agregarMetodos() {
        
        portada.GetComponentInChildren<Button>().onClick.AddListener(() =>
        {
            portada.gameObject.SetActive(false);
        });
    }

    private void siguiente()
    {
        pops.GetChild(noInstruccion).gameObject.SetActive(false);
        noInstruccion++;
        
        print("siguiente");
        
        btnAnt.gameObject.SetActive(true);
        Vector3 pos = btnSig.GetComponent<RectTransform>().anchoredPosition;
        // After leaving the first page, Siguiente moves to x 150 to sit beside the now visible
        // Anterior.
        btnSig.GetComponent<RectTransform>().anchoredPosition = new Vector3(150, pos.y, pos.z);

        // Reaching the last page shows Terminar and hides Siguiente. There are childCount minus
        // four pages, so the last page index is childCount minus four.
        if (noInstruccion == pops.childCount-4)
        {
            btnTerm.gameObject.SetActive(true);
            btnSig.gameObject.SetActive(false);
        }

        pops.GetChild(noInstruccion).gameObject.SetActive(true);
    }

    private void atras()
    {
        pops.GetChild(noInstruccion).gameObject.SetActive(false);
        noInstruccion--;
        
        // Any step back leaves the last page, so Siguiente returns and Terminar hides.
        btnSig.gameObject.SetActive(true);
        btnTerm.gameObject.SetActive(false);

        Vector3 pos = btnSig.GetComponent<RectTransform>().anchoredPosition;
        // Back on page 0, Siguiente returns to x 0 and Anterior is hidden.
        if (noInstruccion < 1)
        {
            btnSig.GetComponent<RectTransform>().anchoredPosition = new Vector3(- 0, pos.y, pos.z);
            btnAnt.gameObject.SetActive(false);
           
        }

        pops.GetChild(noInstruccion).gameObject.SetActive(true);
    }

    private void terminar()
    {
        menu.SiguienteNivel(2);
    }

    void Update ()
    {
		
	}
}
