/*
 * Runs a sorting activity: cards are dragged onto two source panels, and the cards each panel
 * accepts depend on the route the menu reports. Inicio finds the objects under Canvas/5, wires the
 * buttons, shuffles the card positions and starts a coroutine. That coroutine waits for the route,
 * then fills two lists with the card names still expected. Closing the first popup sets actividad,
 * so Update runs touchSelector each frame. Each correct drop parks a card in a free slot and
 * removes its name from its list. When both lists are empty, or when Seguir is pressed, a popup
 * opens whose button moves the menu to the next level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Noda3CPantalla5 : MonoBehaviour, Noda3Pantalla
{
	public bool dragging;
	public bool actividad;
	Transform nivel, pops, fuente1, fuente2, obj, opciones;
    BNoda3Marcador marcador;
    ANoda3Menu menu;
	Vector3 posInicial;
	public int ruta;
    /// <summary>
    /// Names of cards still expected on each panel. A name is removed once its card is placed, and
    /// both lists being empty marks completion.
    /// </summary>
    List<string> fuente1Correctas = new List<string>(), fuente2Correctas = new List<string>();

    public AudioSource[] audios;

    void Start()
    {
        audios = GetComponents<AudioSource>();
    }

    public void Inicio()
	{
        marcador = this.GetComponent<BNoda3Marcador>();
        menu = this.GetComponent<ANoda3Menu>();
        nivel = transform.Find("Canvas").Find("5");
		fuente1 = nivel.Find ("Actividad").Find ("Fuente1");
		fuente2 = nivel.Find ("Actividad").Find ("Fuente2");
		pops = nivel.Find ("Pops");
		opciones = nivel.Find ("Actividad").Find ("Opciones");	
		agregarMetodos ();
		StartCoroutine (obtenerRuta ());
		// Swaps each card's position with that of a random card. Range's upper bound is exclusive,
		// so any index from 0 to Length-1 can be picked, and the layout changes on every start.
		Image[] imgs = opciones.GetComponentsInChildren<Image>();
		for(int i = 0; i<imgs.Length ; i++)
		{
			int rnd = UnityEngine.Random.Range(0, imgs.Length);
			Vector3 tempPosition = imgs[rnd].transform.position;
			imgs[rnd].transform.position = imgs[i].transform.position;
			imgs[i].transform.position = tempPosition;
		}
	}

	IEnumerator obtenerRuta(){
		// Polls every frame until the menu reports a route other than -1. The expected-name lists
		// stay empty until then.
		yield return new WaitWhile (() => menu.ruta == -1);	
		ruta = menu.ruta;
		SeleccionarFuente ();
	}

	void SeleccionarFuente(){
		// Route 1 shows Image1 on both panels and expects Electricidad on the second panel. Any
		// other route shows Image2 and expects Movimiento. The first panel's three names are the
		// same for every route.
		if (ruta == 1) {
			fuente1.Find ("Image1").gameObject.SetActive (true);
			fuente2.Find ("Image1").gameObject.SetActive (true);
            fuente1Correctas.Add("Calor");
            fuente1Correctas.Add("Luz");
            fuente1Correctas.Add("Reaccion");
            fuente2Correctas.Add("Electricidad");
		} else {
			fuente1.Find ("Image2").gameObject.SetActive (true);
			fuente2.Find ("Image2").gameObject.SetActive (true);

            fuente1Correctas.Add("Calor");
            fuente1Correctas.Add("Luz");
            fuente1Correctas.Add("Reaccion");
            fuente2Correctas.Add("Movimiento");
        }
	}


	void touchSelector(){
        print("touch pantalla 5");
        // Far-off sentinel point, so the raycast misses when neither touch nor mouse is present.
        Vector3 mousePos2D = new Vector3(-100000, -100000, 0);
        if (Input.touchCount > 0)
        {
            mousePos2D = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        else if (Input.mousePresent)
        {
            mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        RaycastHit2D hit = Physics2D.Raycast(mousePos2D, Vector2.zero);

        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            try
            {
                // With nothing under the pointer, hit.collider is null, this access throws, and
                // the empty catch leaves dragging unchanged.
                obj = hit.collider.transform;
                posInicial = obj.position;
                dragging = true;

            }
            catch (Exception)
            {
            }
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (dragging)
            {
                // Touch drags hold the card 0.5 units above the finger, while mouse drags keep it
                // under the cursor.
                obj.position = new Vector3(mousePos2D.x, mousePos2D.y + ((Input.touchCount > 0) ? 0.5f : 0), 0);
            }
        }
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (dragging)
            {
                dragging = false;
                // The first panel accepts a card only if its name is still expected and it is
                // dropped within 2 units of a point 3.5 units right of the panel's origin.
                if (fuente1Correctas.Contains(obj.name) && Vector2.Distance(obj.position, fuente1.position + new Vector3(3.5f, 0, 0)) < 2f)
                {
                    // Uses the first of the panel's first three children that holds no card yet.
                    // If all three are filled, the loop ends and the drop is rejected below it.
                    for (int k = 0; k < 3; k++)
                    {
                        if (fuente1.GetChild(k).childCount == 0)
                        {
                            Destroy(obj.GetComponent<BoxCollider2D>());
                            // Each correct drop awards stars twice: once now and once half a
                            // second later through Invoke on the scorer.
                            marcador.AgregarEstrellas();
                            marcador.Invoke("AgregarEstrellas", 0.5f);
                            obj.SetParent(fuente1.GetChild(k));
                            obj.localPosition = new Vector3(0, -5, 0);
                            // After removal, another card with the same name no longer passes the
                            // Contains check.
                            fuente1Correctas.Remove(obj.name);
                            if (fuente1Correctas.Count == 0 && fuente2Correctas.Count == 0)
                            {
                                // terminar plays a sound and shows the success popup after 1 s.
                                // The listener set below makes that popup's button advance and
                                // save the stars.
                                Invoke("terminar", 1f);
                                // Every finishing drop replaces the listeners on the same button.
                                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() => {
                                    menu.SiguienteNivel();
                                    actividad = false;
                                    menu.marcador.GuardarEstrellas();
                                });
                            }
                            // Returning here skips the rejection that follows the loop.
                            return;
                        }
                    }
                    reproducirSonido("Error");
                    obj.position = posInicial;
                }
                else if (fuente2Correctas.Contains(obj.name) && Vector2.Distance(obj.position, fuente2.position + new Vector3(3.5f, 0, 0)) < 2f)
                {
                    // The second panel has a single slot, its first child. A card that arrives
                    // while the slot is occupied is rejected.
                    if (fuente2.GetChild(0).childCount == 0)
                    {
                        marcador.AgregarEstrellas();
                        marcador.Invoke("AgregarEstrellas", 0.5f);
                        obj.SetParent(fuente2.GetChild(0));
                        obj.localPosition = new Vector3(0, -5, 0);
                        fuente2Correctas.Remove(obj.name);
                        if (fuente1Correctas.Count == 0 && fuente2Correctas.Count == 0)
                        {
                            // Unlike completion on the first panel, this listener also switches
                            // the background music.
                            Invoke("terminar", 1f);
                            pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                            pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() => {
                                menu.SiguienteNivel();
                                actividad = false;
                                menu.reproducirMusicaFondo("Sound_selva3");
                                menu.marcador.GuardarEstrellas();
                            });
                        }
                    }
                    else {
                        reproducirSonido("Error");
                        obj.position = posInicial;
                    }

                }
                else
                {
                    // Reached when a card is dropped away from its own panel, or is not expected
                    // on either panel.
                    reproducirSonido("Error");
                    obj.position = posInicial;
                }
            }
        }
    }

    void reproducirSonido(string sonido){
        // Effects always use the second AudioSource at volume 0.7, so at least two sources must
        // exist.
        audios[1].volume = 0.7f;
        playSound(sonido, audios[1]);
    }

    void terminar(){
        menu.ReproducirSonido ("TerminarReto");
        pops.Find ("PopCorrecto").gameObject.SetActive (true);
	}

	void agregarMetodos(){
        // Closing the first popup starts the activity.
        pops.GetChild (0).GetComponentInChildren<Button> ().onClick.AddListener (() => {
			print("asd");
			pops.GetChild (0).gameObject.SetActive (false);
			actividad = true;
		});
        // Seguir stops dragging at any time. If every card is placed, it opens the success popup;
        // otherwise it opens the popup named after the route, so ruta 2 opens PopRuta2, whose
        // button advances without saving stars.
        nivel.Find("Seguir").GetComponent<Button> ().onClick.AddListener (() => {
			actividad = false;
			if(fuente1Correctas.Count==0 && fuente2Correctas.Count ==0){
				pops.Find ("PopCorrecto").gameObject.SetActive (true);
                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                pops.Find("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() => {
                    menu.SiguienteNivel();
                    actividad = false;
                    menu.reproducirMusicaFondo("Sound_selva3");
                    menu.marcador.GuardarEstrellas();
                });
            }
			else{
				pops.Find ("PopRuta"+ruta).gameObject.SetActive (true);
				print ("PopRuta"+ruta);
                pops.Find("PopRuta" + ruta).GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                pops.Find("PopRuta" + ruta).GetComponentInChildren<Button>().onClick.AddListener(() => {
                    menu.SiguienteNivel();
                    actividad = false;
                    menu.reproducirMusicaFondo("Sound_selva3");
                });

            }
		});
	}

	// Update is called once per frame
	void Update () {
		if (actividad) {
					touchSelector ();
			}
	}

    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }	

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;
        // Sounds are read from StreamingAssets in the macOS editor and from persistentDataPath
        // elsewhere. For example, "Error" loads <path>/Error.ogg once the load finishes.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }
        string newName = soundName.Replace(" ", "_");
        print("path: " + pathToDownload);
        WWW audio = new WWW(("file://" + (pathToDownload + ("/" + (newName + ".ogg")))));
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();

    }
}
