/*
 * Plays a dialogue between two characters, then runs a drag-and-drop activity under Canvas/4.
 * Inicio finds the scene objects, wires the buttons and starts a coroutine that blinks a hint
 * hand. Tapping Mario's balloon reveals Sandra's balloon. Tapping Sandra's balloon schedules a
 * popup, and closing that popup sets actividad, so Update calls touchSelector each frame. Each
 * correct drop awards stars and removes the object's collider. When none are left, the final
 * popup's button moves the menu to the next level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Noda3BPantalla4 : MonoBehaviour, Noda3Pantalla
{
	/// <summary>
	/// True from a press that hits a collider until the next release; drag movement and drop checks
	/// only act while it is set.
	/// </summary>
	bool dragging;
	bool actividad;
	bool ciclo;
	Transform nivel, globoSandra,globoMario,obj, opciones, pops;
	/// <summary>
	/// Position captured at press time, so a rejected drop can snap the object back.
	/// </summary>
	Vector3 posInicial;
	ANoda3Menu menu;
    AudioSource source;
    public AudioSource[] audios;

    /// <summary>
    /// Full balloon texts. The click handlers compare against them to tell a finished balloon from
    /// an empty or still-animating one.
    /// </summary>
    string dialogoMario = "¡En la naturaleza hay muchas fuentes de energía!", dialogoSandra = "¿Cómo podemos usar todas estas fuentes?";

    void Start()
    {
        audios = GetComponents<AudioSource>();
    }

    public void Inicio()
	{	
		menu = GetComponent<ANoda3Menu>();
        source = GetComponent<AudioSource>();
		nivel = transform.Find("Canvas").Find("4");
		pops = nivel.Find ("Pops");
		globoSandra = nivel.Find ("Sandra").Find ("Globo");
		globoMario = nivel.Find ("Mario").Find ("Globo");
		opciones = nivel.Find ("Opciones");
        agregarMetodos();
		ciclo = true;
		StartCoroutine (SpawnObjects ());	
	}

	/// <summary>
	/// Waits tiempoEmpezar seconds, shows the balloon's parent object, then hands the text to
	/// Noda3AnimateText, which types it over tiempo seconds.
	/// </summary>
	IEnumerator mostrarTexto(float tiempoEmpezar, float tiempo, string text, Text globo){
		yield return new WaitForSeconds (tiempoEmpezar);
		globo.transform.parent.gameObject.SetActive (true);
		Noda3AnimateText textAnim = this.GetComponent<Noda3AnimateText>();
		textAnim.animateString(tiempo, text, globo);
	}

	void agregarMetodos(){
        globoMario.gameObject.SetActive (true);
        menu.ReproducirSonido ("MensajesGlobo");
        // The balloon text picks the case: the complete dialogue does nothing, an empty text
        // starts the dialogue, and anything else is mid-animation and is finished at once.
        globoMario.GetComponent<Button> ().onClick.AddListener (() => {
            if (globoMario.GetComponentInChildren<Text>().text == dialogoMario)
                return;
            if (globoMario.GetComponentInChildren<Text>().text == "") {
                // Clearing ciclo ends the SpawnObjects loop on its next pass. The hand is hidden
                // here because the loop may have left it visible.
                ciclo = false;
                nivel.Find ("mano").gameObject.SetActive (false);
                StartCoroutine (mostrarTexto (0, 3f, dialogoMario, globoMario.GetComponentInChildren<Text> ()));
                globoSandra.gameObject.SetActive (true);
                menu.ReproducirSonido ("MensajesGlobo");
            } else {
                Noda3AnimateText textAnim = this.GetComponent<Noda3AnimateText>();
                textAnim.endAnimation();
            }
        });
        globoSandra.GetComponent<Button> ().onClick.AddListener (() => {
            if (globoSandra.GetComponentInChildren<Text>().text == dialogoSandra)
                return;
            if (globoSandra.GetComponentInChildren<Text>().text == "") {
                StartCoroutine (mostrarTexto (0, 3.5f, dialogoSandra, globoSandra.GetComponentInChildren<Text> ()));
                // The popup appears 6.5 s after the text starts, which is 3 s after the 3.5 s
                // animation ends.
                Invoke("mostrarPop", 6.5f);
            } else {
                Noda3AnimateText textAnim = this.GetComponent<Noda3AnimateText>();
                textAnim.endAnimation();
                // Skipping the animation cancels the pending popup and restarts the 6.5 s delay
                // from this tap.
                CancelInvoke("mostrarPop");
                Invoke ("mostrarPop",6.5f);
            }
        });
        pops.GetChild (1).GetComponentInChildren<Button> ().onClick.AddListener (() => {
            menu.SiguienteNivel();
            menu.reproducirMusicaFondo("Tropical_Jazz_Paradise");
            actividad = false;
		});
	}

	void mostrarPop(){
        pops.GetChild (0).gameObject.SetActive (true);
		// Closing hides both balloons and this popup, shows the draggable options and turns on
		// actividad, so Update starts polling input.
		pops.GetChild (0).Find ("Cerrar").GetComponent<Button> ().onClick.AddListener (() => {
			globoMario.gameObject.SetActive(false);
			globoSandra.gameObject.SetActive(false);
            pops.GetChild (0).gameObject.SetActive (false);
			opciones.gameObject.SetActive (true);
			actividad = true;
		});
	}

	// Update is called once per frame
	void Update () {
		if (actividad) {
			touchSelector ();
		}
	}

    
	void touchSelector(){
		print ("touch pantalla 4");
		// Far-off sentinel point, so the raycast finds nothing when neither touch nor mouse is
		// present.
		Vector3 mousePos2D = new Vector3(-100000, -100000, 0);
		if (Input.touchCount>0) {
			mousePos2D = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
		} else if (Input.mousePresent) {
			mousePos2D = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
		
		// A 2D raycast with zero direction works as a point test for the collider under the
		// pointer.
		RaycastHit2D hit = Physics2D.Raycast(mousePos2D, Vector2.zero);

			if((Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
			{
				try 
				{
					// With nothing under the pointer, hit.collider is null, this access throws,
					// and the empty catch leaves dragging unchanged.
					obj = hit.collider.transform;
					posInicial = obj.position;
					dragging = true;
                    
                }
				catch (Exception)
				{
				}
			}
			if((Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
			{
				if(dragging)
				{
					// Touch drags hold the object 0.5 units above the finger, while mouse drags
					// keep it under the cursor.
					obj.position = new Vector3(mousePos2D.x ,mousePos2D.y + ((Input.touchCount > 0)?0.5f:0), 0);
				}
			}
			if((Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
			{
				if(dragging)
				{
					dragging = false;
					// A drop is correct when it lands within 1.3 units of the object's parent,
					// which serves as its slot; otherwise the object returns to posInicial.
					if(Vector2.Distance(obj.position, obj.parent.position)<1.3f)
					{
						menu.marcador.AgregarEstrellas();
						obj.localPosition = new Vector3(0, -5, 0);
						Destroy(obj.GetComponent<Collider2D>());
						// Destroy takes effect after the frame, so the collider just removed is
						// still counted. A count of 1 means it was the last one under opciones.
						if (opciones.GetComponentsInChildren<BoxCollider2D> ().Length == 1) {
							actividad = false;
                            pops.GetChild (1).gameObject.SetActive (true);
							print ("fin");
						}
					}
					else
					{
						reproducirSonido("Error");
						obj.position = posInicial;
					}
				}
			}
		}
    void reproducirSonido(string sonido){
        // Effects always use the second AudioSource on this object at volume 0.7, so at least two
        // sources must exist.
        audios[1].volume = 0.7f;
        playSound(sonido, audios[1]);
    }

    void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }	

	IEnumerator SpawnObjects()
	{
		while (ciclo) {
			// Toggles the hint hand every 0.8 s while ciclo stays true.
			if (!nivel.Find ("mano").gameObject.activeInHierarchy) {
				nivel.Find ("mano").gameObject.SetActive (true);
			} else {
				nivel.Find ("mano").gameObject.SetActive (false);
			}
			yield return new WaitForSeconds (0.8f);
		}
	}

    IEnumerator pSound(string soundName, AudioSource audioSource){
        string pathToDownload = string.Empty;
        // Sounds are read from StreamingAssets in the macOS editor and from persistentDataPath
        // elsewhere. For example, "Error" loads <path>/Error.ogg.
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
        // Waits for the file load to finish before the clip is decoded as Ogg Vorbis and played.
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();

    }
}
