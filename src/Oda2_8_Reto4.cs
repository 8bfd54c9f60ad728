/*
 * Runs the fourth challenge of a Unity activity across four screens under the "Reto4" child: an
 * intro (pantalla18), a timed question shown in one of two random variants (pantalla19), a shop
 * where earned huesos buy accessories (pantalla20), and a closing screen with a speech bubble
 * (pantalla21), after which control passes to the "Evaluacion" object. Start wires each button to
 * a small set of dispatchers (aceptar, revisar, accesorios, Si, No, IniciarGlobo), and these move
 * between screens by toggling child GameObjects found by name. Update refreshes the huesos
 * counter, runs the three-minute countdown and types out the bubble text. The huesos balance is
 * read from PlayerPrefs when the intro first appears and is cleared there on exit. Audio sources
 * and session fields live on the Oda2_8_Reto1 component of the same GameObject, and sound effects
 * are loaded from .ogg files each time they play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oda2_8_Reto4 : MonoBehaviour {
	
	/// <summary>
	/// Root of this challenge's screens; every Find path in this class starts at its "Canvas"
	/// child.
	/// </summary>
	private GameObject reto4;
	private GameObject evaluacion;
	/// <summary>
	/// Bone balance shown on every screen; a correct answer adds 2 and shop purchases subtract the
	/// accessory price.
	/// </summary>
	private int huesos;
	/// <summary>
	/// Question variant, 0 or 1, selecting child "1" or "2" of pantalla19; redrawn on exit to pick
	/// the evaluation variant.
	/// </summary>
	public int rand;
	private Button btnAceptar0;
	private Button btnAceptar1;
	private Button btnAceptar2;
	private Button btnAceptar3;
	private Button btnAceptar4;
	private Button btnAceptar5;
	private Button btnAceptar6;
	private Button btnAceptar7;
	private Button btnAceptar8;
	private Button btnAceptar9;
	private Button btnAc1;
	private Button btnAc2;
	private Button btnAc3;
	private Button btnAc4;
	private Button btnGlobo;
	private Button btnError;
	/// <summary>
	/// Accessory button whose purchase popup is open; read by the confirm (btnAceptar5) and cancel
	/// (btnAceptar9) branches of aceptar.
	/// </summary>
	private Button btnAccesorio;
	private Button btnSi;
	private Button btnNo;
	private Button btnSiV2;
	private Button btnNoV2;
	private Button btnBien;
	private Button btnMal1;
	private Button btnMal2;
	private Button btnBienV2;
	private Button btnMal1V2;
	private Button btnMal2V2;
	/// <summary>
	/// True while the countdown runs; Update only decrements time when this is set.
	/// </summary>
	private bool paused;
	/// <summary>
	/// Countdown in seconds; 180 displays as 03:00.
	/// </summary>
	private float time = 180;
	/// <summary>
	/// Purchase flags for the four accessories; they gate canBuySomething and decide which
	/// accessories pantalla21 shows.
	/// </summary>
	private bool ac1;
	private bool ac2;
    private bool ac3;
    private bool ac4;
    /// <summary>
    /// Typing-animation state for the bubble: label receives a growing prefix of text as
    /// timeAnimation counts down from timeTotal.
    /// </summary>
    private bool animationStarted;
    /// <summary>
    /// One-shot guard so huesos is loaded from PlayerPrefs only on the first frame pantalla18 is
    /// visible and later changes are not overwritten.
    /// </summary>
    private bool actividad;
    private Text label;
    private string text;
    private float timeAnimation;
    private float timeTotal;

	/// <summary>
	/// Index 0 plays background music and index 1 plays sound effects.
	/// </summary>
	private AudioSource[] audios;
    /// <summary>
    /// Count of wrong answers; once it reaches 2, the next answer ends the question. It is only
    /// incremented in this class.
    /// </summary>
    private int oportunidades;

	/// <summary>
	/// Children are resolved by fixed hierarchy paths, so renaming any node makes Find return null
	/// and the chained call throw. The audios array reference is copied once here, so Oda2_8_Reto1
	/// must already hold it.
	/// </summary>
	private void Start () {
		reto4 = transform.Find ("Reto4").gameObject;
		audios = GetComponent<Oda2_8_Reto1> ().audios;
		evaluacion = transform.Find ("Evaluacion").gameObject;
		btnAceptar0 = reto4.transform.Find ("Canvas").Find ("pantalla18").Find("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar1 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("1").Find("correcto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar2 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("1").Find("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar3 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("2").Find("correcto").Find ("aceptar").GetComponent<Button> ();
		btnAceptar4 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("2").Find("pop").Find ("aceptar").GetComponent<Button> ();
		btnAceptar5 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").Find ("aceptar").GetComponent<Button> ();
		btnAceptar9 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").Find ("cancelar").GetComponent<Button> ();
		btnAceptar6 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").Find ("accesorios").GetComponent<Button> ();
		btnAceptar7 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").Find ("finalizar").GetComponent<Button> ();
		btnAceptar8 = reto4.transform.Find ("Canvas").Find ("pantalla21").Find("continuar").Find ("aceptar").GetComponent<Button> ();
		btnError = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("incorrecto").Find ("aceptar").GetComponent<Button> ();
		btnBien = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("1").Find("respuestas").Find ("bien").GetComponent<Button> ();
		btnMal1 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("1").Find ("respuestas").Find ("mal1").GetComponent<Button> ();
		btnMal2 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("1").Find ("respuestas").Find ("mal2").GetComponent<Button> ();
		btnBienV2 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("2").Find("respuestas").Find ("bien").GetComponent<Button> ();
		btnMal1V2 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("2").Find ("respuestas").Find ("mal1").GetComponent<Button> ();
		btnMal2V2 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find("2").Find ("respuestas").Find ("mal2").GetComponent<Button> ();
		btnAc1 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("premios").Find ("1").GetComponent<Button> ();
		btnAc2 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("premios").Find ("2").GetComponent<Button> ();
		btnAc3 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("premios").Find ("3").GetComponent<Button> ();
		btnAc4 = reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("premios").Find ("4").GetComponent<Button> ();
		btnSi = reto4.transform.Find ("Canvas").Find("pantalla19").Find("1").Find("Incorrecto").Find("si").GetComponent<Button> ();
		btnNo = reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").Find("Incorrecto").Find("no").GetComponent<Button> ();
		btnSiV2 = reto4.transform.Find ("Canvas").Find("pantalla19").Find("2").Find("Incorrecto").Find("si").GetComponent<Button> ();
		btnNoV2 = reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("2").Find("Incorrecto").Find("no").GetComponent<Button> ();
		btnGlobo = reto4.transform.Find("Canvas").Find("pantalla21").Find("globo").GetComponent<Button>();
		// Each button gets its own delegate, and the shared handler branches on which button it
		// receives.
		btnGlobo.onClick.AddListener (delegate {
			IniciarGlobo(btnGlobo);
		});
		btnError.onClick.AddListener (delegate {
			aceptar(btnError);
		});
		btnAceptar0.onClick.AddListener (delegate {
			aceptar (btnAceptar0);		
		});
		btnAceptar1.onClick.AddListener (delegate {
			aceptar (btnAceptar1);		
		});
		btnAceptar2.onClick.AddListener (delegate {
			aceptar (btnAceptar2);		
		});
		btnAceptar3.onClick.AddListener (delegate {
			aceptar (btnAceptar3);		
		});
		btnAceptar4.onClick.AddListener (delegate {
			aceptar (btnAceptar4);		
		});
		btnAceptar5.onClick.AddListener (delegate {
			aceptar (btnAceptar5);		
		});
		btnAceptar9.onClick.AddListener (delegate {
			aceptar (btnAceptar9);		
		});
		btnAceptar6.onClick.AddListener (delegate {
			aceptar (btnAceptar6);		
		});
		btnAceptar7.onClick.AddListener (delegate {
			aceptar (btnAceptar7);		
		});
		btnAceptar8.onClick.AddListener (delegate {
			aceptar (btnAceptar8);		
		});
		btnBien.onClick.AddListener (delegate {
			// The delegate reads the rand field at click time, not at registration, so it sees the
			// variant drawn later in aceptar.
			revisar(btnBien, rand);		
		});
		btnMal1.onClick.AddListener (delegate {
			revisar(btnMal1, rand);
		});
		btnMal2.onClick.AddListener (delegate {
			revisar(btnMal2, rand);
		});
		btnBienV2.onClick.AddListener (delegate {
			revisar(btnBienV2, rand);		
		});
		btnMal1V2.onClick.AddListener (delegate {
			revisar(btnMal1V2, rand);
		});
		btnMal2V2.onClick.AddListener (delegate {
			revisar(btnMal2V2, rand);
		});
		btnAc1.onClick.AddListener (delegate {
			accesorios(btnAc1);
		});
		btnAc2.onClick.AddListener (delegate {
			accesorios(btnAc2);		
		});
		btnAc3.onClick.AddListener (delegate {
			accesorios(btnAc3);		
		});
		btnAc4.onClick.AddListener (delegate {
			accesorios(btnAc4);		
		});
		// Both variants' Si/No buttons share handlers; Si and No choose the variant from rand.
		btnSiV2.onClick.AddListener (delegate {
			Si();		
		});
		btnNoV2.onClick.AddListener (delegate {
			No();		
		});
		btnSi.onClick.AddListener (delegate {
			Si();		
		});
		btnNo.onClick.AddListener (delegate {
			No();		
		});
	}

	/// <summary>
	/// Looks up screens by path every frame; the first screen found active, checked in order 18,
	/// 19, 20, 21, gets its counter refreshed.
	/// </summary>
	private void Update () {
		// Loads the saved balance once, when the intro screen first shows.
		if(reto4.transform.Find("Canvas").Find("pantalla18").gameObject.activeInHierarchy && !actividad){
			huesos = PlayerPrefs.GetInt("oda2_oda8_huesos");
            actividad = true;
		}
		if(reto4.transform.Find("Canvas").Find("pantalla18").gameObject.activeInHierarchy){
			reto4.transform.Find("Canvas").Find("pantalla18").Find("huesos").GetChild(0).GetComponent<Text>().text = ""+huesos;
        }else if(reto4.transform.Find("Canvas").Find("pantalla19").gameObject.activeInHierarchy){
			if(rand == 0){
				reto4.transform.Find("Canvas").Find("pantalla19").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = ""+huesos;
			}else{
				reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = ""+huesos;
			}
		}else if(reto4.transform.Find("Canvas").Find("pantalla20").gameObject.activeInHierarchy){
			reto4.transform.Find("Canvas").Find("pantalla20").Find("huesos").GetChild(0).GetComponent<Text>().text = ""+huesos;
		}else if(reto4.transform.Find("Canvas").Find("pantalla21").gameObject.activeInHierarchy){
			reto4.transform.Find("Canvas").Find("pantalla21").Find("huesos").GetChild(0).GetComponent<Text>().text = ""+huesos;
		}
		// Countdown step for the question screen.
		if(paused){
			time -= Time.deltaTime;
			// On expiry the timer stops and finish opens the retry popup; the return skips the
			// typing step for this frame.
			if(time <= 0){
				paused = false;
				finish ();
				return;
			}else if(reto4.transform.Find("Canvas").Find("pantalla19").gameObject.activeInHierarchy){
				if(rand == 0){
					// Formats minutes and seconds: time 125.7 gives (int)(125.7/60)=2 and
					// (int)(125.7%60)=5, shown as "02:05".
					reto4.transform.Find("Canvas").Find("pantalla19").Find("1").Find("cronometro").GetChild(0).GetComponent<Text>().text = string.Format ("{0:00}:{1:00}", (int) (time / 60), (int) (time % 60));
				}else{
					reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("cronometro").GetChild(0).GetComponent<Text>().text = string.Format ("{0:00}:{1:00}", (int) (time / 60), (int) (time % 60));
				}
			}
		}
        if(animationStarted)
        {
            timeAnimation -= Time.deltaTime;
            if (timeAnimation <= 0)
            {
                timeAnimation = 0;
            }
            // Prefix length grows with elapsed time: with timeTotal 6 and an 80-character text,
            // after 3 s (int)(3*80/6)=40 characters show. At 0 the full text shows, and it is
            // reassigned every frame while animationStarted stays true.
            label.text = text.Substring(0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal));
        }
    }

	/// <summary>
	/// Dispatches on button identity; each branch moves the flow between screens or settles a
	/// purchase.
	/// </summary>
	private void aceptar(Button boton){
		if(boton == btnAceptar0){
			reto4.transform.Find ("Canvas").Find ("pantalla18").gameObject.SetActive (false);
			// The int overload of Random.Range excludes the upper bound, so rand is 0 or 1.
			rand = UnityEngine.Random.Range (0, 2);
			reto4.transform.Find ("Canvas").Find ("pantalla19").gameObject.SetActive (true);
            if (rand == 0){
				reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").gameObject.SetActive (true);
			}else{
				reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("2").gameObject.SetActive (true);
			}
			// Starts the countdown.
			paused = true;
		}else if(boton == btnAceptar1){
			// Confirms a correct answer: awards 2 huesos, shows the pop message and stops the
			// countdown.
			huesos = huesos + 2;
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").Find ("huesos").GetChild(0).GetComponent<Text>().text = ""+huesos;
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").Find ("correcto").gameObject.SetActive (false);
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").Find ("pop").gameObject.SetActive (true);
			paused = false;
			time = 0;
        }else if(boton == btnAceptar2){
			// Leaves the question for the shop screen.
			reto4.transform.Find ("Canvas").Find ("pantalla19").gameObject.SetActive (false);
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").Find ("pop").gameObject.SetActive (false);
			reto4.transform.Find ("Canvas").Find ("pantalla20").gameObject.SetActive (true);
		}else if(boton == btnAceptar3){
			huesos = huesos + 2;
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("2").Find ("huesos").GetChild(0).GetComponent<Text>().text = ""+huesos;
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("2").Find ("correcto").gameObject.SetActive (false);
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("2").Find ("pop").gameObject.SetActive (true);
			paused = false;
			time = 0;
        }else if(boton == btnAceptar4){
			reto4.transform.Find ("Canvas").Find ("pantalla19").gameObject.SetActive (false);
			reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("2").Find ("pop").gameObject.SetActive (false);
			reto4.transform.Find ("Canvas").Find ("pantalla20").gameObject.SetActive (true);
		}else if(boton == btnAceptar5){
			// Marks the accessory whose purchase is being confirmed as owned.
			if(btnAccesorio == btnAc1){
				ac1 = true;
			}else if(btnAccesorio == btnAc2){
				ac2 = true;
			}else if(btnAccesorio == btnAc3){
				ac3 = true;
			}else if(btnAccesorio == btnAc4){
				ac4 = true;
			}
			// The price is read back from the popup text written by accesorios, so these strings
			// must match those exactly; with 14 huesos and the "4" text, 10 remain.
			if(reto4.transform.Find("Canvas").Find("pantalla20").Find("compra").Find("Text").GetComponent<Text>().text == "Se usarán 6 de tus huesitos."){
				huesos = huesos - 6;
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (false);
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
            }else if(reto4.transform.Find("Canvas").Find("pantalla20").Find("compra").Find("Text").GetComponent<Text>().text == "Se usarán 4 de tus huesitos."){
				huesos = huesos - 4;
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (false);
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
            }
			else if(reto4.transform.Find("Canvas").Find("pantalla20").Find("compra").Find("Text").GetComponent<Text>().text == "Se usarán 12 de tus huesitos."){
				huesos = huesos - 12;
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (false);
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
            }
			else if(reto4.transform.Find("Canvas").Find("pantalla20").Find("compra").Find("Text").GetComponent<Text>().text == "Se usarán 14 de tus huesitos."){
				huesos = huesos - 14;
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (false);
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
            }
			// Ends shopping as soon as no unowned accessory is affordable.
			if(!canBuySomething()){
				terminarCompras();
			}
		}else if(boton == btnAceptar6){
			reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").gameObject.SetActive (false);
			// 4 is the lowest price, so below it nothing can be bought; this check ignores which
			// accessories are already owned.
			if(huesos < 4){
				terminarCompras();
			}
		}else if(boton == btnAceptar7){
			terminarCompras();
		}else if(boton == btnAceptar8){
			// Exit: clears the saved balance and stores a fresh variant under the random key for
			// the evaluation.
			PlayerPrefs.SetInt ("oda2_oda8_huesos", 0);
			rand = UnityEngine.Random.Range (0, 2);
			if (PlayerPrefs.HasKey("oda2_oda8_random")) {
				PlayerPrefs.SetInt ("oda2_oda8_random", rand);
			}else{
				PlayerPrefs.SetInt ("oda2_oda8_random", rand);
			}
			huesos = 0;
			reto4.SetActive (false);
			evaluacion.SetActive (true);
			if(rand == 0){
				evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find("1").gameObject.SetActive (true);
			}else{
				evaluacion.transform.Find ("Canvas").Find ("pantalla24").Find("2").gameObject.SetActive (true);
			}
			// Records member, activity, start time and date on Oda2_8_Reto1 as the evaluation
			// begins.
			GetComponent<Oda2_8_Reto1>().idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
			GetComponent<Oda2_8_Reto1> ().idOda = PlayerPrefs.GetInt ("IdOda").ToString();
			GetComponent<Oda2_8_Reto1> ().tiempoInicio = DateTime.Now.ToString("HH:mm");
			GetComponent<Oda2_8_Reto1> ().fecha = DateTime.Now.ToString("dd-MM-yyyy");
			// Replaces the background music with the evaluation track.
			audios[0].Stop ();
			audios [0].volume = 1;
			playSound("Fondo_evaluacion", audios[0]);
		}else if(boton == btnAceptar9){
			// Cancel: closes the popup and re-enables the accessory button that was disabled when
			// the popup opened.
			reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (false);
			if(btnAccesorio == btnAc1){
				btnAc1.enabled = true;
			}else if(btnAccesorio == btnAc2){
				btnAc2.enabled = true;
			}else if(btnAccesorio == btnAc3){
				btnAc3.enabled = true;
			}else if(btnAccesorio == btnAc4){
				btnAc4.enabled = true;
			}
        }else if(btnError == boton){
            // Closes the not-enough-huesos popup.
            reto4.transform.Find("Canvas").Find("pantalla20").Find("incorrecto").gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// The thresholds equal the prices, written as strict comparisons: &gt;11 means at least 12,
	/// &gt;13 means 14, &gt;3 means 4, &gt;5 means 6. With 5 huesos and only accessory 3 owned,
	/// every test fails and false is returned.
	/// </summary>
	private bool canBuySomething(){
		if(!ac1 && huesos > 11){
			return true;
		}
		if(!ac2 && huesos > 13){
			return true;
		}
		if(!ac3 && huesos > 3){
			return true;
		}
		if(!ac4 && huesos > 5){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows pantalla21 with each owned accessory. Invoke looks up globo1 by name, so renaming that
	/// method silently stops the bubble from appearing after 3 s.
	/// </summary>
	private void terminarCompras(){
		reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("continuar").gameObject.SetActive (false);
		reto4.transform.Find ("Canvas").Find ("pantalla20").gameObject.SetActive (false);
		reto4.transform.Find ("Canvas").Find ("pantalla21").gameObject.SetActive (true);
		if(ac1){
			reto4.transform.Find ("Canvas").Find ("pantalla21").Find ("accesorios").Find ("1").gameObject.SetActive (true);
		}
		if(ac2){
			reto4.transform.Find ("Canvas").Find ("pantalla21").Find ("accesorios").Find ("2").gameObject.SetActive (true);
		}
		if(ac3){
			reto4.transform.Find ("Canvas").Find ("pantalla21").Find ("accesorios").Find ("3").gameObject.SetActive (true);
		}
		if(ac4){
			reto4.transform.Find ("Canvas").Find ("pantalla21").Find ("accesorios").Find ("4").gameObject.SetActive (true);
		}
		Invoke("globo1",3);
    }
    
	/// <summary>
	/// version selects child "1" or "2"; an answer counts as correct only when the clicked button's
	/// GameObject is named "bien".
	/// </summary>
	private void revisar(Button boton, int version){
        if (version == 0)
        {
            // After two misses, any answer goes straight to the pop message through No, without
            // the +2 award; the sound only signals right or wrong.
            if (oportunidades == 2)
            {
                No();
                if (boton.name == "bien")
                {
                    playSound("Sound_correcto", audios[1]);
                }
                else
                {
                    playSound("Sound_error", audios[1]);
                }
                return;
            }
            if (boton.name == "bien") {
				audios[1].volume = 0.7f;
				playSound("Sound_correcto", audios[1]);
				reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").Find ("correcto").gameObject.SetActive (true);
				// Stops the countdown while the correct popup waits for its aceptar button.
				paused = false;
            }else {
				reto4.transform.Find ("Canvas").Find ("pantalla19").Find ("1").Find ("Incorrecto").gameObject.SetActive (true);
                audios[1].volume = 0.7f;
                playSound("Sound_error", audios[1]);
                // The Incorrecto popup offers Si (retry with a fresh 180 s) or No (give up).
                oportunidades++;
            }
        } else
        {
            if (oportunidades == 2)
            {
                No();
                if (boton.name == "bien")
                {
                    playSound("Sound_correcto", audios[1]);
                }
                else
                {
                    playSound("Sound_error", audios[1]);
                }
                return;
            }
            if (boton.name == "bien")
            {
                audios[1].volume = 0.7f;
                playSound("Sound_correcto", audios[1]);
                reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("correcto").gameObject.SetActive(true);
                paused = false;
            }
            else
            {
                reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound("Sound_error", audios[1]);
                oportunidades++;
            }
        }
    }

	/// <summary>
	/// Invoked 3 s after shopping ends; reveals the bubble button with a sound.
	/// </summary>
	private void globo1(){
        audios[1].volume = 0.7f;
        playSound("bubble", audios[1]);
        reto4.transform.Find ("Canvas").Find ("pantalla21").Find ("globo").gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Three states keyed on the bubble's current text: full text means ignore the click, empty
	/// starts a 6 s typing animation with popFin at 9 s, and anything else is mid-typing, so the
	/// full text is shown at once and popFin is rescheduled to 3 s.
	/// </summary>
	private void IniciarGlobo(Button boton){
		if(boton == btnGlobo){
			if(reto4.transform.Find("Canvas").Find("pantalla21").Find("globo").GetChild(0).GetComponent<Text>().text == "¡Vaya! \n¡Sí que me haces usar las matemáticas! \nCreo que te llamaré Cubo…"){
                //para no empezar a txt
                return;
            }else if(reto4.transform.Find("Canvas").Find("pantalla21").Find("globo").GetChild(0).GetComponent<Text>().text == ""){
                //comienza a escribirse el texto
                label = reto4.transform.Find("Canvas").Find("pantalla21").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(6, "¡Vaya! \n¡Sí que me haces usar las matemáticas! \nCreo que te llamaré Cubo…");
                Invoke("popFin", 9);
            }else{
                //en proceso, se muestra todo el texto
                animationStarted = false;
                reto4.transform.Find("Canvas").Find("pantalla21").Find("globo").GetChild(0).GetComponent<Text>().text = "¡Vaya! \n¡Sí que me haces usar las matemáticas! \nCreo que te llamaré Cubo…";
                // Cancels the pending 9 s call so popFin does not run twice.
                CancelInvoke("popFin");
                Invoke("popFin", 3);
            }
		}
	}
	
	/// <summary>
	/// Reveals pantalla21's continue panel, whose button is btnAceptar8.
	/// </summary>
	private void popFin(){
        audios[1].volume = 0.7f;
        playSound("winning", audios[1]);
        reto4.transform.Find ("Canvas").Find ("pantalla21").Find ("continuar").gameObject.SetActive (true);
	}
	
	/// <summary>
	/// Prices are 12, 14, 4 and 6. With enough huesos the confirm popup opens; with at least 4 but
	/// too few, only the error sound plays; below 4 the incorrecto popup shows. Accessory 3 costs
	/// 4, so it has no middle case.
	/// </summary>
	private void accesorios(Button boton){		
		if(boton == btnAc1){
			if(huesos >= 12){
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").Find ("Text").GetComponent<Text>().text = "Se usarán 12 de tus huesitos.";
				// A disabled Button ignores clicks; cancelling re-enables it, while a confirmed
				// purchase leaves it disabled.
				btnAc1.enabled = false;
				btnAccesorio = btnAc1;
            }else if(huesos >= 4){
                playSound("Sound_error", audios[1]);
            }else{
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("incorrecto").gameObject.SetActive (true);
			}
		}else if(boton == btnAc2){
			if(huesos >= 14){
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").Find ("Text").GetComponent<Text>().text = "Se usarán 14 de tus huesitos.";
				btnAc2.enabled = false;
				btnAccesorio = btnAc2;
            }else if(huesos >= 4){
                playSound("Sound_error", audios[1]);
            }
            else{
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("incorrecto").gameObject.SetActive (true);
			}
		}else if(boton == btnAc3){
			if(huesos >= 4){
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").Find ("Text").GetComponent<Text>().text = "Se usarán 4 de tus huesitos.";
				btnAc3.enabled = false;
				btnAccesorio = btnAc3;
            }
			else{
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("incorrecto").gameObject.SetActive (true);
			}
		}else if(boton == btnAc4){
			if(huesos >= 6){
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").gameObject.SetActive (true);
				reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("compra").Find ("Text").GetComponent<Text>().text = "Se usarán 6 de tus huesitos.";
				btnAc4.enabled = false;
				btnAccesorio = btnAc4;
            }else if(huesos >= 4){
                playSound("Sound_error", audios[1]);
            }else{
                audios[1].volume = 0.7f;
                playSound("Sound_OpenPopUp", audios[1]);
                reto4.transform.Find ("Canvas").Find ("pantalla20").Find ("incorrecto").gameObject.SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Retry after a wrong answer or timeout: closes the popup and restarts the full three-minute
	/// countdown. Earlier misses still count.
	/// </summary>
	private void Si(){
		if(rand == 0){
			reto4.transform.Find("Canvas").Find("pantalla19").Find("1").Find("Incorrecto").gameObject.SetActive (false);
			time = 180;
			paused = true;
		}else{
			reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("Incorrecto").gameObject.SetActive (false);
			time = 180;
			paused = true;
		}
	}
	
	/// <summary>
	/// Gives up on the question: shows the pop message, whose aceptar leads to the shop, and stops
	/// the countdown.
	/// </summary>
	private void No(){
		if(rand == 0){
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto4.transform.Find("Canvas").Find("pantalla19").Find("1").Find("Incorrecto").gameObject.SetActive (false);
			reto4.transform.Find("Canvas").Find("pantalla19").Find("1").Find("pop").gameObject.SetActive (true);
			paused = false;
		}else{
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("Incorrecto").gameObject.SetActive (false);
			reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("pop").gameObject.SetActive (true);
			paused = false;
		}
	}
	
	/// <summary>
	/// Timeout: opens the same Incorrecto popup as a wrong answer, without counting a miss, and
	/// records the time, date and ids on Oda2_8_Reto1.
	/// </summary>
	private void finish(){
		if(rand == 0){
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto4.transform.Find("Canvas").Find("pantalla19").Find("1").Find("Incorrecto").gameObject.SetActive (true);
        }else{
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto4.transform.Find("Canvas").Find("pantalla19").Find("2").Find("Incorrecto").gameObject.SetActive (true);
        }
		GetComponent<Oda2_8_Reto1>().tiempoInicio = DateTime.Now.ToString("HH:mm");
		GetComponent<Oda2_8_Reto1>().fecha = DateTime.Now.ToString("dd-MM-yyyy");
		GetComponent<Oda2_8_Reto1>().idMiembro =  PlayerPrefs.GetInt("IdMiembro").ToString();
		GetComponent<Oda2_8_Reto1> ().idOda = PlayerPrefs.GetInt ("IdOda").ToString();
	}
	
	/// <summary>
	/// The time parameter shadows the countdown field, so the countdown is untouched. label must be
	/// assigned before the call because Update writes to it.
	/// </summary>
	public void animateString(float time, string t){
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
	}
	
	/// <summary>
	/// Loading is asynchronous, so the sound starts a few frames after the call.
	/// </summary>
	private void playSound(string soundName, AudioSource audioSource){
		StartCoroutine (pSound (soundName, audioSource));
	}

	IEnumerator pSound (string soundName, AudioSource audioSource){
		string pathToDownload = "";
		// In the macOS editor files come from StreamingAssets; on every other platform they come
		// from the persistent data folder.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		string newName = soundName.Replace (" ", "_");
		// Spaces in the name become underscores, so "Sound error" loads Sound_error.ogg.
		WWW audio = new WWW ("file://" +pathToDownload + "/" +newName+".ogg");
		yield return audio;
		// Loads the clip as 3D and not streamed. Sounds share one source, so a later sound
		// replaces the clip of an earlier one.
		audioSource.clip = audio.GetAudioClip (true,false, AudioType.OGGVORBIS);

		audioSource.Play ();
	}
}
