/*
 * Runs a shop screen where stars buy plants. Inicio caches the level objects, wires the buttons
 * and shows the current star count. Each plant button compares its "Precio" text with the stars,
 * spends them, records the plant name in compra and removes its Button component. Once no
 * remaining plant is affordable, a "¡Gracias!" balloon and the character animations play. After 2
 * seconds the characters and every bought plant appear in the "Final" group, and after 5 seconds
 * "Pop2" opens. Closing "Pop2" stores the date, start time and ids on the menu, then calls
 * SiguienteNivel(15).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


public class Noda3Pantalla13 : MonoBehaviour, Noda3Pantalla
{
    Noda3AnimateText animText;
    ANoda3Menu menu;
    Transform nivel, pops, marcador, plantas,globo;
    Animator marionAnim,sandraAnim;
    int estrellas;

    List<string> compra = new List<string>();
    void Start()
    {
       
    }

    /// <summary>
    /// Despite the name, this only shows the value it is given. Callers pass the marcador's count
    /// after spending.
    /// </summary>
    void RestarEstrellas(int value)
    {
        estrellas = value;
        marcador.GetComponent<Text>().text = string.Format("Tienes {0} estrellas.", estrellas.ToString());
    }

    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("13");
        pops = nivel.Find("Pops");
        marcador = nivel.Find("Fondo").Find("Text");
        plantas = nivel.Find("Actividad").Find("Plantas");
        globo = nivel.Find("Fondo").Find("Globo");
        marionAnim = nivel.Find("Fondo").Find("Mario").GetComponent<Animator>();
        sandraAnim = nivel.Find("Fondo").Find("Sandra").GetComponentInChildren<Animator>();
        menu = GetComponent<ANoda3Menu>();
        animText = GetComponent<Noda3AnimateText>();
        agregarMetodos();
        RestarEstrellas(menu.marcador.Estrellas);
    }
    IEnumerator agregarEstrellas()
    {
        yield return new WaitWhile(() => menu.marcador == null);
        menu.marcador.Estrellas = 120;
    }

    void sonidoTerminar()
    {
        menu.ReproducirSonido("TerminarReto");
    }

    void agregarMetodos()
    {

        foreach (var btn in pops.GetComponentsInChildren<UnityEngine.UI.Button>(true))
        {
            btn.onClick.AddListener(delegate ()
            {
                btn.transform.parent.gameObject.SetActive(false);
                if (btn.transform.parent.name == "Pop2")
                {
                	// Noda3Pantalla15 reads these four values back when it builds its upload
                	// record. The date is dd-MM-yyyy and the time is HH:mm.
                	GetComponent<ANoda3Menu>().fecha = DateTime.Now.ToString("dd-MM-yyyy");		
					GetComponent<ANoda3Menu>().idOda = PlayerPrefs.GetInt("IdOda").ToString();
					GetComponent<ANoda3Menu>().tiempoInicio = DateTime.Now.ToString("HH:mm");
					GetComponent<ANoda3Menu>().idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();

                    menu.SiguienteNivel(15);
                    menu.reproducirMusicaFondo("Fondoevaluacion");
                }
            });
        }
        foreach (var btn in plantas.GetComponentsInChildren<Button>())
        {
            btn.onClick.AddListener(delegate ()
            {
                // The price is parsed from the "Precio" child text on each click, so that text
                // must be a whole number. For example, with 30 stars a plant priced 25 is bought,
                // leaving 5. A plant priced 40 plays "Error" instead.
                if (menu.marcador.Estrellas >= int.Parse(btn.transform.Find("Precio").GetComponent<Text>().text))
                {
                    menu.marcador.PerderEstrella(int.Parse(btn.transform.Find("Precio").GetComponent<Text>().text));
                    compra.Add(btn.name);
                    RestarEstrellas(menu.marcador.Estrellas);
                    // Only the Button component is destroyed, so the plant stays visible but can
                    // no longer be clicked. Until frame end it still shows up in
                    // GetComponentsInChildren, which is why canBuySomething also checks compra.
                    Destroy(btn);
                    if (!canBuySomething())
                    {
                        globo.gameObject.SetActive(true);
                        animText.animateString(0.4f, "¡Gracias!", globo.Find("Text").GetComponent<Text>());
                        // Invoke finds the method by this name string, so renaming mostarPop stops
                        // the call without a compile error.
                        Invoke("mostarPop", 5);
                        StartCoroutine(mostrarFinal());
                        marionAnim.Play("Bien");
                        sandraAnim.Play("Bien2");
                    }
                }
                else menu.ReproducirSonido("Error");
            });
        }
    }
	/// <summary>
	/// True when any plant not bought yet has a price at most the current stars; with no
	/// plants left it is false.
	/// </summary>
	bool canBuySomething(){
		bool canbuy = false;
		foreach(var btn in plantas.GetComponentsInChildren<Button>()){
			if(!compra.Contains(btn.name) && int.Parse(btn.transform.Find("Precio").GetComponent<Text>().text) <= menu.marcador.Estrellas){
				print ("Correcto");
				canbuy = true;
				break;
			}
		}
		return canbuy;
	}
	void mostarPop(){
		menu.ReproducirSonido("TerminarReto");
		pops.Find("Pop2").gameObject.SetActive(true);
        // Resets the star count stored under "od2_od3_estrellas" to 0 once the shop ends.
        PlayerPrefs.SetInt("od2_od3_estrellas", 0);

	}
	IEnumerator mostrarFinal(){
		yield return new WaitForSeconds(2f);


		// Mario and Sandra are moved into the "Final" group before that group is activated.
		nivel.Find("Fondo").Find("Mario").SetParent(nivel.Find("Final"));
		nivel.Find("Fondo").Find("Sandra").SetParent(nivel.Find("Final"));
		nivel.Find("Final").gameObject.SetActive(true);
		foreach(var plant in compra){
			// Each bought plant's name must match a child of "Final" with the same name; that
			// child is switched on.
			nivel.Find("Final").Find(plant).gameObject.SetActive(true);
		}
	}
	void Update () {
		
	}
}
