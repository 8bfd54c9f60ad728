/*
 * Runs a drag-and-drop exercise inside reto2Obj and then hands control to reto3Obj. When reto2Obj
 * becomes active, Update picks one of two layouts ("version1" or "version2") at random, reads the
 * stored "estrellas_Oda9" count, and uses Invoke to run robotAbrir and then abrirPopP1. Closing
 * that pop shows the first set of draggable pieces. Update then moves pieces with mouse or touch
 * and checks each drop against a target for the current step. Correct drops add to fichas; wrong
 * drops count in intentos and can open a retry pop. cambioFigura steps through three sets of
 * pieces and then opens pantalla2, whose speech bubble and final pop save fichas and switch to
 * reto3Obj.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class Oda2_9_Reto2 : MonoBehaviour
{
	#region Variables
	/// <summary>
	/// Root of this exercise; Update only handles setup and input while it is active in the
	/// hierarchy.
	/// </summary>
	private GameObject reto2Obj;
	private GameObject reto3Obj;
	private GameObject pantalla1;
	/// <summary>
	/// The piece currently being dragged, set on press and read on release; it keeps the last value
	/// after the drag ends.
	/// </summary>
	private GameObject elem;
	private GameObject popFichas;
	private GameObject popReint;
	private GameObject pantalla2;

	private bool b;
	/// <summary>
	/// True from a press on one of the nine named pieces until the release or touch end is handled;
	/// also cleared every frame while popReint is shown.
	/// </summary>
	private bool dragging;
	private bool animationStarted;
	/// <summary>
	/// 0 selects the "version1" layout and targets, 1 selects "version2"; chosen once when the
	/// exercise starts.
	/// </summary>
	private int rand;
	/// <summary>
	/// Wrong drops on the current step: 1 opens the retry pop, 2 skips to the next step through
	/// cambioFigura, and a correct drop or a step change resets it to 0.
	/// </summary>
	private int intentos;
	/// <summary>
	/// Current step, from 1 to 3, choosing which target a drop is checked against and which set of
	/// pieces is visible; cambioFigura raises it, and 4 means pantalla2 is shown.
	/// </summary>
	private int indicePartes=1;
	/// <summary>
	/// Running count loaded from PlayerPrefs on entry, raised by 2 per correct drop, and written
	/// back in cerrarFinalR2.
	/// </summary>
	private int fichas;

	/// <summary>
	/// World position of the piece when the drag began, used to send it back after a miss or a
	/// wrong drop.
	/// </summary>
	private Vector3 posIni;

	private Button btnAceptarPopP1;
	private Button btnAceptarFichas;
	private Button btnNo;
	private Button btnSi;
	private Button globoF;
	private Button btnAceptarF;

	/// <summary>
	/// text, timeAnimation and timeTotal drive the typing effect in Update: animateString fills
	/// them and Update reveals text in proportion to the time elapsed.
	/// </summary>
	private string text;
	private float timeAnimation;
	private float timeTotal;
	private Text label;
	/// <summary>
	/// Every sound in this class plays on audios[1], so the GameObject needs at least two
	/// AudioSource components.
	/// </summary>
	private AudioSource[] audios;
	#endregion

	#region Unity's methods
	/// <summary>
	/// Looks up the scene objects by fixed child names under the first child, so renaming any of
	/// them in the hierarchy makes Find return null and the chained access throw here.
	/// </summary>
	private void Start()
	{
		//Calling public object
		reto2Obj = transform.GetChild(0).Find("Reto2").gameObject;
		reto3Obj = transform.GetChild(0).Find("Reto3").gameObject;

		pantalla1 = reto2Obj.transform.Find("pantalla1").gameObject;
		pantalla2 = reto2Obj.transform.Find("pantalla2").gameObject;

		popFichas = pantalla1.transform.Find("popFichas").gameObject;

		popReint = pantalla1.transform.Find("popReint").gameObject;

		//Calling buttons
		btnAceptarPopP1 = pantalla1.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();
		btnAceptarFichas = pantalla1.transform.Find("popFichas").Find("btnAceptar").GetComponent<Button>();
		btnNo = popReint.transform.Find("btnNo").GetComponent<Button>();
		btnSi = popReint.transform.Find("btnSi").GetComponent<Button>();

		globoF = pantalla2.transform.Find("globo").GetComponent<Button>();
		btnAceptarF = pantalla2.transform.Find("pop").Find("btnAceptar").GetComponent<Button>();

		//Calling AudioSources
		audios = GetComponents<AudioSource>();

		// Listeners are added once in Start; each lambda only forwards to a private method below.
		btnAceptarPopP1.onClick.AddListener(() => { cerrarPopP1(); });
		btnAceptarFichas.onClick.AddListener(() => { cerrarPopFichas(); });
		btnNo.onClick.AddListener(() => { botonNo(); });
		btnSi.onClick.AddListener(() => { botonSi(); });

		globoF.onClick.AddListener(() => { activarGloboF(); });
		btnAceptarF.onClick.AddListener(() => { cerrarFinalR2(); });
	}

	/// <summary>
	/// Each frame: one-time setup on entry, then mouse press, drag and release, then the same for
	/// the first touch, and finally the typing effect for the bubble label.
	/// </summary>
	private void Update()
	{
		//Control when a modal is active
		if(popReint.activeInHierarchy==true)
			dragging=false;

		// Runs on the first frame reto2Obj is active while b is false, and sets b so the setup is
		// not repeated on later frames.
		if(reto2Obj.activeInHierarchy==true && b==false)
		{
			// The integer overload excludes the upper bound, so rand is 0 or 1.
			rand=UnityEngine.Random.Range(0,2);
			// GetInt returns 0 when the key has never been saved, so a first run starts fichas at
			// 0.
			fichas=PlayerPrefs.GetInt("estrellas_Oda9");
			pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
			// robotAbrir shows the chosen layout after 0.1 s; abrirPopP1 follows at 3 s, leaving
			// time for the robot animation to play.
			Invoke("robotAbrir",0.1f);
			Invoke("abrirPopP1",3);
			b=true;
		}

		// A zero-direction 2D raycast returns the collider under the pointer, if any; only the
		// nine listed piece names can start a drag.
		if (Input.GetMouseButtonDown(0) && reto2Obj.activeInHierarchy==true)
		{
			Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D Hit = Physics2D.Raycast(mousePos2D, Vector2.zero);
			
			// When nothing is hit Hit.collider is null, the property access throws, and the empty
			// catch ignores the press.
			try
			{
				if(Hit.collider.gameObject.name=="bien1" || Hit.collider.gameObject.name=="mal11" || Hit.collider.gameObject.name=="mal12" || Hit.collider.gameObject.name=="mal21" || Hit.collider.gameObject.name=="mal22" || Hit.collider.gameObject.name=="mal31" || Hit.collider.gameObject.name=="mal32" || Hit.collider.gameObject.name=="bien2" || Hit.collider.gameObject.name=="bien3")
				{
					posIni=Hit.collider.transform.position;
					elem=Hit.collider.gameObject;
					dragging=true;
				}
			}
			catch{}
		}
		
		// Keeps the piece under the pointer each frame, taking z from "version1" so it stays on
		// the same depth as the layout.
		if(dragging==true && reto2Obj.activeInHierarchy==true)
		{
			Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			elem.transform.position=new Vector3(mousePos2D.x,mousePos2D.y,pantalla1.transform.Find("version1").transform.position.z);
		}
		
		// On release, the drop is judged by comparing the piece's localPosition with the target
		// for the current step in the chosen layout.
		if(Input.GetMouseButtonUp(0) && reto2Obj.activeInHierarchy==true)
		{
			if(dragging==true)
			{
				// In "version1", steps 1, 2 and 3 target cabezaMal, manoMal and pieMal.
				if(rand==0)
				{
					// A hit needs a local distance under 120 and the matching step; for example a
					// piece at local (100, 0) with the target at (0, 0) is 100 away and counts,
					// while one at (130, 0) does not and falls through to the final else.
					if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version1").Find("cabezaMal").transform.localPosition)<120 && indicePartes==1)
					{
						if(elem.gameObject.name.Contains("bien"))
						{
							intentos=0;
							// A correct piece is snapped to base1's local position in every step,
							// not to the step's target.
							elem.transform.localPosition=pantalla1.transform.Find("version1").Find("base1").transform.localPosition;
							// Adds 2 and shows popFichas; the step only advances when that pop's
							// button calls cerrarPopFichas.
							fichas+=2;
							pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
							popFichas.SetActive(true);
							playSound("GanarEstrella",audios[1]);
						}
						else
						{
							// A wrong piece on the target returns to where the drag began and
							// raises the miss count that the block below acts on.
							intentos++;
							playSound("Sound_error",audios[1]);
							elem.transform.position=posIni;
							dragging=false;
						}
					}
					else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version1").Find("manoMal").transform.localPosition)<120 && indicePartes==2)
					{
						if(elem.gameObject.name.Contains("bien"))
						{
							intentos=0;
							elem.transform.localPosition=pantalla1.transform.Find("version1").Find("base1").transform.localPosition;
							fichas+=2;
							pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
							popFichas.SetActive(true);
							playSound("GanarEstrella",audios[1]);
						}
						else
						{
							intentos++;
							playSound("Sound_error",audios[1]);
							elem.transform.position=posIni;
							dragging=false;
						}
					}
					else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version1").Find("pieMal").transform.localPosition)<120 && indicePartes==3)
					{
						if(elem.gameObject.name.Contains("bien"))
						{
							intentos=0;
							elem.transform.localPosition=pantalla1.transform.Find("version1").Find("base1").transform.localPosition;
							fichas+=2;
							pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
							popFichas.SetActive(true);
							playSound("GanarEstrella",audios[1]);
						}
						else
						{
							intentos++;
							playSound("Sound_error",audios[1]);
							elem.transform.position=posIni;
							dragging=false;
						}
					}
					else
					{
						// A drop away from the step's target only sends the piece back, with no
						// change to intentos.
						elem.transform.position=posIni;
					}
					
					// Runs after any release of a piece without "bien" in its name, whether or not
					// it reached the target, and acts on the current value of intentos.
					if(elem.gameObject.name.Contains("bien")==false)
					{
						// On the first miss the retry pop opens with only the formula image that
						// fits the current step; the larger "formula" rect is resized and placed
						// at (0, 43) to frame it.
						if(intentos==1)
						{
							dragging=false;
							playSound("Sound_error",audios[1]);
							popReint.SetActive(true);
							popReint.transform.Find("formula1").gameObject.SetActive(false);
							popReint.transform.Find("formula2").gameObject.SetActive(false);
							
							// In "version1", steps 1 and 3 use formula1 and step 2 uses formula2.
							if(indicePartes==1 || indicePartes==3)
							{
								popReint.transform.Find("formula1").gameObject.SetActive(true);
								popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula1").GetComponent<RectTransform>().sizeDelta;
								popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
								popReint.transform.Find("Text").GetComponent<Text>().text="¿Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del trapecio es:";
							}
							else if(indicePartes==2)
							{
								popReint.transform.Find("formula2").gameObject.SetActive(true);
								popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula2").GetComponent<RectTransform>().sizeDelta;
								popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
								popReint.transform.Find("Text").GetComponent<Text>().text="¿Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del triángulo es:";
							}
						}
						else if(intentos==2)
						{
							// The second miss moves straight to the next step without asking,
							// since cambioFigura resets intentos to 0.
							dragging=false;
							cambioFigura();
						}
					}
					
					// dragging is cleared on every release path so the next frame does not keep
					// moving elem.
					dragging=false;
				}
				else
				{
					// In "version2" the targets are manoMal, cuerpoMal and pieMal for steps 1, 2
					// and 3, checked with the same 120 distance rule.
					if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version2").Find("manoMal").transform.localPosition)<120 && indicePartes==1)
					{
						if(elem.gameObject.name.Contains("bien"))
						{
							intentos=0;
							elem.transform.localPosition=pantalla1.transform.Find("version2").Find("base1").transform.localPosition;
							fichas+=2;
							pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
							popFichas.SetActive(true);
							playSound("GanarEstrella",audios[1]);
						}
						else
						{
							intentos++;
							playSound("Sound_error",audios[1]);
							elem.transform.position=posIni;
							dragging=false;
						}
					}
					else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version2").Find("cuerpoMal").transform.localPosition)<120 && indicePartes==2)
					{
						if(elem.gameObject.name.Contains("bien"))
						{
							intentos=0;
							elem.transform.localPosition=pantalla1.transform.Find("version2").Find("base1").transform.localPosition;
							fichas+=2;
							pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
							popFichas.SetActive(true);
							playSound("GanarEstrella",audios[1]);
						}
						else
						{
							intentos++;
							playSound("Sound_error",audios[1]);
							elem.transform.position=posIni;
							dragging=false;
						}
					}
					else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version2").Find("pieMal").transform.localPosition)<120 && indicePartes==3)
					{
						if(elem.gameObject.name.Contains("bien"))
						{
							intentos=0;
							elem.transform.localPosition=pantalla1.transform.Find("version2").Find("base1").transform.localPosition;
							fichas+=2;
							pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
							popFichas.SetActive(true);
							playSound("GanarEstrella",audios[1]);
						}
						else
						{
							intentos++;
							playSound("Sound_error",audios[1]);
							elem.transform.position=posIni;
							dragging=false;
						}
					}
					else
					{
						elem.transform.position=posIni;
					}
					
					if(elem.gameObject.name.Contains("bien")==false)
					{
						if(intentos==1)
						{
							dragging=false;
							playSound("Sound_error",audios[1]);
							popReint.SetActive(true);
							popReint.transform.Find("formula1").gameObject.SetActive(false);
							popReint.transform.Find("formula2").gameObject.SetActive(false);
							
							// In "version2" the formula choice is reversed: steps 1 and 2 use
							// formula2 and step 3 uses formula1.
							if(indicePartes==1 || indicePartes==2)
							{
								popReint.transform.Find("formula2").gameObject.SetActive(true);
								popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula2").GetComponent<RectTransform>().sizeDelta;
								popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
								popReint.transform.Find("Text").GetComponent<Text>().text="Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del triángulo es:";
							}
							else if(indicePartes==3)
							{
								popReint.transform.Find("formula1").gameObject.SetActive(true);
								popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula1").GetComponent<RectTransform>().sizeDelta;
								popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
								popReint.transform.Find("Text").GetComponent<Text>().text="Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del trapecio es:";
							}
						}
						else if(intentos==2)
						{
							dragging=false;
							cambioFigura();
						}
					}
					
					dragging=false;
				}
			}
			
			// Clears dragging even when the release did not follow a drag, so a stray mouse-up
			// leaves no drag pending.
			dragging=false;
		}

		// Touch repeats the mouse logic using only the first touch: Began starts a drag, Moved
		// follows the finger, and Ended judges the drop.
		if (Input.touchCount>0 && reto2Obj.activeInHierarchy==true)
		{
			//Store the first touch detected
			Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			RaycastHit2D Hit = Physics2D.Raycast(mousePos2D, Vector2.zero);
			
			//Get the touches data on the first one
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				try
				{
					if(Hit.collider.gameObject.name=="bien1" || Hit.collider.gameObject.name=="mal11" || Hit.collider.gameObject.name=="mal12" || Hit.collider.gameObject.name=="mal21" || Hit.collider.gameObject.name=="mal22" || Hit.collider.gameObject.name=="mal31" || Hit.collider.gameObject.name=="mal32" || Hit.collider.gameObject.name=="bien2" || Hit.collider.gameObject.name=="bien3")
					{
						posIni=Hit.collider.transform.position;
						elem=Hit.collider.gameObject;
						dragging=true;
					}
				}
				catch{}
			}
			
			//Evaluate the finger moving
			if(Input.GetTouch(0).phase == TouchPhase.Moved && dragging==true)
			{
				// The piece is placed 0.5 world units above the finger, unlike the mouse path,
				// which places it exactly at the pointer.
				elem.transform.position=new Vector3(mousePos2D.x,mousePos2D.y+0.5f,pantalla1.transform.Find("version1").transform.position.z);
			}
			
			//Evaluate the finger ending
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// The drop checks below match the mouse-release branch for both layouts, step by
				// step.
				if(dragging==true)
				{
					if(rand==0)
					{
						if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version1").Find("cabezaMal").transform.localPosition)<120 && indicePartes==1)
						{
							if(elem.gameObject.name.Contains("bien"))
							{
								intentos=0;
								elem.transform.localPosition=pantalla1.transform.Find("version1").Find("base1").transform.localPosition;
								fichas+=2;
								pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
								popFichas.SetActive(true);
								playSound("GanarEstrella",audios[1]);
							}
							else
							{
								intentos++;
								playSound("Sound_error",audios[1]);
								elem.transform.position=posIni;
								dragging=false;
							}
						}
						else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version1").Find("manoMal").transform.localPosition)<120 && indicePartes==2)
						{
							if(elem.gameObject.name.Contains("bien"))
							{
								intentos=0;
								elem.transform.localPosition=pantalla1.transform.Find("version1").Find("base1").transform.localPosition;
								fichas+=2;
								pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
								popFichas.SetActive(true);
								playSound("GanarEstrella",audios[1]);
							}
							else
							{
								intentos++;
								playSound("Sound_error",audios[1]);
								elem.transform.position=posIni;
								dragging=false;
							}
						}
						else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version1").Find("pieMal").transform.localPosition)<120 && indicePartes==3)
						{
							if(elem.gameObject.name.Contains("bien"))
							{
								intentos=0;
								elem.transform.localPosition=pantalla1.transform.Find("version1").Find("base1").transform.localPosition;
								fichas+=2;
								pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
								popFichas.SetActive(true);
								playSound("GanarEstrella",audios[1]);
							}
							else
							{
								intentos++;
								playSound("Sound_error",audios[1]);
								elem.transform.position=posIni;
								dragging=false;
							}
						}
						else
						{
							elem.transform.position=posIni;
						}
						
						if(elem.gameObject.name.Contains("bien")==false)
						{
							if(intentos==1)
							{
								dragging=false;
								playSound("Sound_error",audios[1]);
								popReint.SetActive(true);
								popReint.transform.Find("formula1").gameObject.SetActive(false);
								popReint.transform.Find("formula2").gameObject.SetActive(false);
								
								if(indicePartes==1 || indicePartes==3)
								{
									popReint.transform.Find("formula1").gameObject.SetActive(true);
									popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula1").GetComponent<RectTransform>().sizeDelta;
									popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
									popReint.transform.Find("Text").GetComponent<Text>().text="Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del trapecio es:";
								}
								else if(indicePartes==2)
								{
									popReint.transform.Find("formula2").gameObject.SetActive(true);
									popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula2").GetComponent<RectTransform>().sizeDelta;
									popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
									popReint.transform.Find("Text").GetComponent<Text>().text="Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del triángulo es:";
								}
							}
							else if(intentos==2)
							{
								dragging=false;
								cambioFigura();
							}
						}
						
						dragging=false;
					}
					else
					{
						if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version2").Find("manoMal").transform.localPosition)<120 && indicePartes==1)
						{
							if(elem.gameObject.name.Contains("bien"))
							{
								intentos=0;
								elem.transform.localPosition=pantalla1.transform.Find("version2").Find("base1").transform.localPosition;
								fichas+=2;
								pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
								popFichas.SetActive(true);
								playSound("GanarEstrella",audios[1]);
							}
							else
							{
								intentos++;
								playSound("Sound_error",audios[1]);
								elem.transform.position=posIni;
								dragging=false;
							}
						}
						else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version2").Find("cuerpoMal").transform.localPosition)<120 && indicePartes==2)
						{
							if(elem.gameObject.name.Contains("bien"))
							{
								intentos=0;
								elem.transform.localPosition=pantalla1.transform.Find("version2").Find("base1").transform.localPosition;
								fichas+=2;
								pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
								popFichas.SetActive(true);
								playSound("GanarEstrella",audios[1]);
							}
							else
							{
								intentos++;
								playSound("Sound_error",audios[1]);
								elem.transform.position=posIni;
								dragging=false;
							}
						}
						else if(Vector3.Distance(elem.transform.localPosition,pantalla1.transform.Find("version2").Find("pieMal").transform.localPosition)<120 && indicePartes==3)
						{
							if(elem.gameObject.name.Contains("bien"))
							{
								intentos=0;
								elem.transform.localPosition=pantalla1.transform.Find("version2").Find("base1").transform.localPosition;
								fichas+=2;
								pantalla1.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
								popFichas.SetActive(true);
								playSound("GanarEstrella",audios[1]);
							}
							else
							{
								intentos++;
								playSound("Sound_error",audios[1]);
								elem.transform.position=posIni;
								dragging=false;
							}
						}
						else
						{
							elem.transform.position=posIni;
						}
						
						if(elem.gameObject.name.Contains("bien")==false)
						{
							if(intentos==1)
							{
								dragging=false;
								playSound("Sound_error",audios[1]);
								popReint.SetActive(true);
								popReint.transform.Find("formula1").gameObject.SetActive(false);
								popReint.transform.Find("formula2").gameObject.SetActive(false);
								
								if(indicePartes==1 || indicePartes==2)
								{
									popReint.transform.Find("formula2").gameObject.SetActive(true);
									popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula2").GetComponent<RectTransform>().sizeDelta;
									popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
									popReint.transform.Find("Text").GetComponent<Text>().text="Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del triángulo es:";
								}
								else if(indicePartes==3)
								{
									popReint.transform.Find("formula1").gameObject.SetActive(true);
									popReint.transform.Find("formula").GetComponent<RectTransform>().sizeDelta=popReint.transform.Find("formula1").GetComponent<RectTransform>().sizeDelta;
									popReint.transform.Find("formula").GetComponent<RectTransform>().localPosition=new Vector2(0,43);
									popReint.transform.Find("Text").GetComponent<Text>().text="Quieres volver a intentarlo?\nRecuerda que la fórmula para calcular el área del trapecio es:";
								}
							}
							else if(intentos==2)
							{
								dragging=false;
								cambioFigura();
							}
						}
						
						dragging=false;
					}
				}
				
				dragging=false;
			}
		}
		
		//Control typing
		if(!animationStarted) return;
		// Counts down to 0 and stays there, so the typing effect ends on the full string.
		timeAnimation-=Time.deltaTime;
		if(timeAnimation<=0) timeAnimation=0;
		// The number of characters shown is the elapsed fraction times the length: with timeTotal
		// 3, a 30-character text and 1.5 s left, (3 - 1.5) * 30 / 3 gives 15. At 0 left it shows
		// the full text, and it keeps rewriting it each frame until animationStarted is cleared.
		label.text=text.Substring(0,(int)((timeTotal-timeAnimation)*text.Length/timeTotal));
	}
	#endregion

	#region Methods
	/// <summary>
	/// Called through Invoke by name from Update; activates only the layout chosen by rand and
	/// starts its robot animation.
	/// </summary>
	private void robotAbrir()
	{
		if(rand==0)
		{
			pantalla1.transform.Find("version1").gameObject.SetActive(true);
			pantalla1.transform.Find("version1").Find("robot").GetComponent<Animator>().Play("baile1");
		}
		else
		{
			pantalla1.transform.Find("version2").gameObject.SetActive(true);
			pantalla1.transform.Find("version2").Find("robot").GetComponent<Animator>().Play("baile2");
		}
	}

	/// <summary>
	/// Plays the open sound and shows the intro pop, hides the animated robot in both layouts, and
	/// shows robotDes only in the active one.
	/// </summary>
	private void abrirPopP1()
	{
		playSound("openPop",audios[1]);
		pantalla1.transform.Find("pop").gameObject.SetActive(true);
		pantalla1.transform.Find("version1").Find("robot").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("robot").gameObject.SetActive(false);

		if(rand==0)
		{
			pantalla1.transform.Find("version1").Find("robotDes").gameObject.SetActive(true);
		}
		else
		{
			pantalla1.transform.Find("version2").Find("robotDes").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Closing the intro pop reveals the step 1 target, base, measures and its three pieces (mal11,
	/// mal12, bien1) for the chosen layout.
	/// </summary>
	private void cerrarPopP1()
	{
		pantalla1.transform.Find("pop").gameObject.SetActive(false);
		
		if(rand==0)
		{
			pantalla1.transform.Find("version1").Find("cabezaMal").gameObject.SetActive(true);
			pantalla1.transform.Find("version1").Find("base1").gameObject.SetActive(true);
			pantalla1.transform.Find("version1").Find("medida1").gameObject.SetActive(true);
			pantalla1.transform.Find("version1").Find("medidas1").gameObject.SetActive(true);
			pantalla1.transform.Find("version1").Find("mal11").gameObject.SetActive(true);
			pantalla1.transform.Find("version1").Find("mal12").gameObject.SetActive(true);
			pantalla1.transform.Find("version1").Find("bien1").gameObject.SetActive(true);
		}
		else
		{
			pantalla1.transform.Find("version2").Find("manoMal").gameObject.SetActive(true);
			pantalla1.transform.Find("version2").Find("base1").gameObject.SetActive(true);
			pantalla1.transform.Find("version2").Find("medida1").gameObject.SetActive(true);
			pantalla1.transform.Find("version2").Find("medidas1").gameObject.SetActive(true);
			pantalla1.transform.Find("version2").Find("mal11").gameObject.SetActive(true);
			pantalla1.transform.Find("version2").Find("mal12").gameObject.SetActive(true);
			pantalla1.transform.Find("version2").Find("bien1").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Advances one step: it hides every part of all three steps in both layouts, raises
	/// indicePartes, and shows only the new step's set, so it works whatever was visible before.
	/// </summary>
	private void cambioFigura()
	{
		// Each step starts with no misses, which the retry pop and the second-miss rule depend on.
		intentos=0;
		
		pantalla1.transform.Find("version1").Find("cabezaMal").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("base1").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("medida1").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("medidas1").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("mal11").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("mal12").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("bien1").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("manoMal").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("base1").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("medida1").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("medidas1").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("mal11").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("mal12").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("bien1").gameObject.SetActive(false);
		
		pantalla1.transform.Find("version1").Find("manoMal").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("base2").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("medida2").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("medidas2").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("mal21").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("mal22").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("bien2").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("cuerpoMal").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("base2").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("medida2").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("medidas2").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("mal21").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("mal22").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("bien2").gameObject.SetActive(false);
		
		pantalla1.transform.Find("version1").Find("pieMal").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("base3").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("medida3").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("medidas3").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("mal31").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("mal32").gameObject.SetActive(false);
		pantalla1.transform.Find("version1").Find("bien3").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("pieMal").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("base3").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("medida3").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("medidas3").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("mal31").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("mal32").gameObject.SetActive(false);
		pantalla1.transform.Find("version2").Find("bien3").gameObject.SetActive(false);
		
		// From 3 the step becomes 4, and pantalla2 opens; nothing in this class lowers
		// indicePartes again.
		indicePartes++;
		if(indicePartes==2)
		{
			if(rand==0)
			{
				pantalla1.transform.Find("version1").Find("manoMal").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("base2").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("medida2").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("medidas2").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("mal21").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("mal22").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("bien2").gameObject.SetActive(true);
			}
			else
			{
				pantalla1.transform.Find("version2").Find("cuerpoMal").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("base2").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("medida2").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("medidas2").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("mal21").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("mal22").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("bien2").gameObject.SetActive(true);
			}
		}
		else if(indicePartes==3)
		{
			if(rand==0)
			{
				pantalla1.transform.Find("version1").Find("pieMal").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("base3").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("medida3").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("medidas3").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("mal31").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("mal32").gameObject.SetActive(true);
				pantalla1.transform.Find("version1").Find("bien3").gameObject.SetActive(true);
			}
			else
			{
				pantalla1.transform.Find("version2").Find("pieMal").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("base3").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("medida3").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("medidas3").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("mal31").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("mal32").gameObject.SetActive(true);
				pantalla1.transform.Find("version2").Find("bien3").gameObject.SetActive(true);
			}
		}
		else if(indicePartes==4)
		{
			// pantalla2 shows the total fichas collected so far, which is saved only when its
			// final pop is closed.
			pantalla2.SetActive(true);
			pantalla2.transform.Find("fichas").GetChild(0).GetComponent<Text>().text=fichas.ToString();
		}
	}

	/// <summary>
	/// Called when the player accepts the pop shown after a correct drop, which then moves to the
	/// next step.
	/// </summary>
	private void cerrarPopFichas()
	{
		popFichas.SetActive(false);
		cambioFigura();
	}

	/// <summary>
	/// Declining the retry gives up the current step and moves on.
	/// </summary>
	private void botonNo()
	{
		popReint.SetActive(false);
		cambioFigura();
	}

	/// <summary>
	/// Accepting the retry only closes the pop; intentos stays at 1, so a second miss on the same
	/// step calls cambioFigura.
	/// </summary>
	private void botonSi()
	{
		popReint.SetActive(false);
	}

	/// <summary>
	/// The first tap starts typing the bubble text and schedules the final pop for 6 s; a tap while
	/// typing fills the text at once and reschedules it for 2 s; once the full text is shown,
	/// further taps do nothing.
	/// </summary>
	private void activarGloboF()
	{
		if(pantalla2.transform.Find("globo").GetChild(0).GetComponent<Text>().text=="¡Muy bien! ¡Estoy lista para el siguiente juego!")
			return;
		label=pantalla2.transform.Find("globo").GetChild(0).GetComponent<Text>();
		
		// An empty label means typing has not started yet.
		if(label.text==string.Empty)
		{
			animateString(3f,"¡Muy bien! ¡Estoy lista para el siguiente juego!");
			Invoke("popFinalR2",6);
		}
		else
		{
			// CancelInvoke with no name cancels every pending Invoke on this component, including
			// the 6 s popFinalR2 scheduled by the first tap, so it is scheduled again below.
			CancelInvoke();
			animationStarted=false;
			
			label.text="¡Muy bien! ¡Estoy lista para el siguiente juego!";
			Invoke("popFinalR2",2);
		}
	}
	
	/// <summary>
	/// Invoked after the bubble text is shown, and opens pantalla2's pop whose button calls
	/// cerrarFinalR2.
	/// </summary>
	private void popFinalR2()
	{
		playSound("TerminarReto",audios[1]);
		pantalla2.transform.Find("pop").gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides this exercise, stores fichas under the same key read in Update, and activates
	/// reto3Obj.
	/// </summary>
	private void cerrarFinalR2()
	{
		reto2Obj.SetActive(false);
		PlayerPrefs.SetInt("estrellas_Oda9",fichas);
		reto3Obj.SetActive(true);
	}

	//Function to animate string
	public void animateString(float time,string t)
	{
		// Only sets the state; Update does the revealing once animationStarted is true, and label
		// must already be assigned, which activarGloboF does before calling this.
		text=t;
		timeAnimation=time;
		timeTotal=timeAnimation;
		animationStarted=true;
	}

	//Function to shuffle elements
	private ArrayList ShuffleList (ArrayList inputList)
	{
		// Empties inputList while moving each element to a random position in the new list, so the
		// caller's list ends up with no elements.
		ArrayList randomList = new ArrayList();
		int randomIndex = 0;
		
		while (inputList.Count > 0)
		{
			// The integer Range excludes its maximum, so the index is always valid for the
			// shrinking list.
			randomIndex = UnityEngine.Random.Range( 0, inputList .Count);
			randomList.Add(inputList[randomIndex]);
			inputList.RemoveAt( randomIndex);
		}
		return randomList;
	}

	//Call corutine to play a sound
	private void playSound(string soundName, AudioSource audioSource)
	{
		// Loading the file takes time, so the work runs as a coroutine on this component and the
		// caller continues at once.
		StartCoroutine(pSound(soundName, audioSource));
	}
	
	//Search for a sound in the route to let it play it
	IEnumerator pSound(string soundName, AudioSource audioSource)
	{
		// Clips are read from loose .ogg files on disk: streamingAssetsPath in the macOS editor
		// and persistentDataPath everywhere else.
		string pathToDownload = string.Empty;
		
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			pathToDownload = Application.streamingAssetsPath;
		}
		else
		{
			pathToDownload = Application.persistentDataPath;
		}
		
		// Spaces in the name become underscores, so "Sound error" and "Sound_error" load the same
		// file.
		string newName = soundName.Replace(" ", "_");
		
		var audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
		// Yielding the WWW object resumes the coroutine after the load completes.
		yield return audio;
		
		// The clip is requested as 3D and not streamed, and it replaces whatever clip the source
		// held, so a newer sound on audios[1] cuts off an older one.
		audioSource.clip = audio.GetAudioClip(true, false, AudioType.OGGVORBIS);
		audioSource.Play();
	}
	#endregion
}
