/*
 * Runs a cooking activity in which the pot, the matches, the milk and the chocolate are dragged
 * onto a stand in a required order. Inicio finds the objects under Canvas/6, opens the first popup
 * and wires the buttons. Tapping the background balloon types a line and reveals the activity.
 * Closing the popup sets actividad, so Update calls touchSelector each frame. Each accepted drop
 * awards stars through BNoda3Marcador. Adding the chocolate opens the success popup, whose button
 * advances the menu and saves the stars.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Noda3DPantalla6 : MonoBehaviour, Noda3Pantalla
{
	public bool dragging;
	public bool actividad;
	public bool ciclo;
	Transform tripie,fuego, globo, nivel, obj, cerillos, olla, leche, chocolate, pops;
    BNoda3Marcador marcador;
    Vector3 posInicial;
    public AudioSource[] audios;

    void Start()
    {
        
    }

    public void Inicio()
	{
        // Audio sources are collected here rather than in Start; reproducirSonido needs at least
        // two.
        audios = GetComponents<AudioSource>();
        marcador = this.GetComponent<BNoda3Marcador>();
        nivel = transform.Find("Canvas").Find("6");
		pops = nivel.Find ("Pops");
		tripie = nivel.Find ("Actividad").Find ("Tripie");
		olla = nivel.Find ("Actividad").Find ("Olla");
		leche = nivel.Find ("Actividad").Find ("Leche");
		chocolate = nivel.Find ("Actividad").Find ("Chocolate");
		cerillos = nivel.Find ("Actividad").Find ("Cerillos");
		fuego = nivel.Find ("Actividad").Find ("Fuego");
		globo = nivel.Find ("Fondo").Find ("Globo");
		pops.GetChild (0).gameObject.SetActive (true);

		agregarMetodos ();
	}
	
	void agregarMetodos(){
		globo.GetComponent<Button> ().onClick.AddListener (() => {
			reproducirSonido("MensajesGlobo");
			print ("asdas");
			// Removing the Button makes the balloon respond to a single tap only.
			Destroy(globo.GetComponent<Button>());
            StartCoroutine(mostrarTexto(0, 1.5f, "¡Hagamos un chocolate caliente!", globo.GetComponentInChildren<Text>()));
            nivel.Find("Actividad").gameObject.SetActive (true);
		});
        pops.GetChild(0)
            .GetComponentInChildren<Button>().onClick.AddListener(()=> {
            pops.GetChild(0).gameObject.SetActive(false);
            actividad = true;
        });
        pops.Find ("PopCorrecto").GetComponentInChildren<Button>().onClick.AddListener(() => {
            GetComponent<ANoda3Menu>().SiguienteNivel();
            GetComponent<ANoda3Menu>().marcador.GuardarEstrellas();
        });
	}
	
	// Update is called once per frame
	void Update () {
		if (actividad) {
			touchSelector ();
		}
	}

	/// <summary>
	/// Waits tiempoEmpezar seconds, then lets Noda3AnimateText type the text into the balloon over
	/// tiempo seconds.
	/// </summary>
	IEnumerator mostrarTexto(float tiempoEmpezar, float tiempo, string text, Text globo){
		yield return new WaitForSeconds (tiempoEmpezar);
		Noda3AnimateText textAnim = this.GetComponent<Noda3AnimateText>();
		textAnim.animateString(tiempo, text, globo);
	}

    void reproducirSonido(string sonido)
    {
        audios[1].volume = 0.7f;
        playSound(sonido, audios[1]);
    }

    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;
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

    IEnumerator SpawnObjects()
	{
		while (ciclo) {
			if (!nivel.Find ("Fondo").Find("mano").gameObject.activeInHierarchy) {
				nivel.Find ("Fondo").Find("mano").gameObject.SetActive (true);
			} else {
				nivel.Find ("Fondo").Find("mano").gameObject.SetActive (false);
			}
			yield return new WaitForSeconds (0.8f);
		}
	}
	
	
	void touchSelector()
	{
		if (actividad) {
			// Far-off sentinel point, so the raycast misses when neither touch nor mouse is
			// present.
			Vector3 mousePos2D = new Vector3 (-100000, -100000, 0);
			if (Input.touchCount > 0) {
				mousePos2D = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
			} else if (Input.mousePresent) {
				mousePos2D = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			}

			RaycastHit2D hit = Physics2D.Raycast (mousePos2D, Vector2.zero);
			
			if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) || Input.GetMouseButtonDown (0)) {
				try {
					// With nothing under the pointer, hit.collider is null, this access throws,
					// and the empty catch leaves dragging unchanged.
					obj = hit.collider.transform;
					print (obj.gameObject.name);
					posInicial = obj.position;
					dragging = true;
					
				} catch (System.Exception) {
				}
			}
			if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved) || Input.GetMouseButton (0)) {
				if (dragging) {
					obj.position = new Vector3 (mousePos2D.x, mousePos2D.y + ((Input.touchCount > 0) ? 0.5f : 0), 0);
				}
			}
			if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp (0)) {
				if (dragging) {
					dragging = false;
					print ("posicion:" + obj.position + " tripie" + tripie.position);
					// Only drops within 2.5 units of the stand are judged. Anything else snaps
					// back with the error sound.
					if (Vector2.Distance (obj.position, tripie.position) < 2.5f) {
						if (obj.name == "Olla") {
                            marcador.AgregarEstrellas ();
							obj.SetParent (tripie);
							// Once the pot is a child of the stand, the later olla.parent ==
							// tripie checks pass. The offset is in the stand's local units.
							obj.localPosition=new Vector3(0,40,0);
							Destroy(obj.GetComponent<BoxCollider2D>());
						} else if (obj.name == "Cerillos") {
                            marcador.AgregarEstrellas();
							// Lighting the fire satisfies the later fuego checks, and the matches
							// object is removed.
							fuego.gameObject.SetActive(true);
							Destroy(obj.gameObject);
						} else {
							// Milk or chocolate dropped while there is neither fire nor a pot on
							// the stand snaps back silently.
							if(!fuego.gameObject.activeInHierarchy && olla.parent != tripie ){
								obj.position = posInicial;
								return;
							}
							// Chocolate passes only after the milk object is destroyed, which
							// Unity's overloaded == then reports as null. For example, dropping
							// the chocolate first is rejected with the error sound.
							if (obj.name == "Leche" || leche==null) {
                                if (olla.parent == tripie && fuego.gameObject.activeInHierarchy) {
									marcador.AgregarEstrellas ();
									Destroy (obj.gameObject);		
									// obj can still be read after the Destroy call because
									// destruction happens at the end of the frame. Only the
									// chocolate finishes the activity.
									if (obj.name == "Chocolate") {
										pops.Find ("PopCorrecto").gameObject.SetActive (true);
										actividad=false;
									}
								}
								else
								{
									obj.position = posInicial;
                                    reproducirSonido("Error");
								}
							}
							else
							{
								obj.position = posInicial;
                                reproducirSonido("Error");
                            }
						}
                    }
					else
					{
						obj.position = posInicial;
						reproducirSonido("Error");
					}
				}
			}
		}
	}
}
