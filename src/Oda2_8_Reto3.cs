/*
 * Runs one timed quiz stage of an activity: a points intro (pantalla14), a one-answer question
 * (pantalla15), an intermediate pop-up (pantalla15.5), a pick-two question (pantalla16) and a
 * closing speech-bubble screen (pantalla17), then hands over to the Reto4 object. Start looks up
 * every button under Reto3/Canvas and routes its clicks to aceptar, revisar, revisar2, Si/No,
 * Si2/No2 or IniciarGlobo. These handlers move between screens by toggling GameObjects, and they
 * share three pieces of state: the field rand, the score huesos, and the countdown pair
 * time/paused. Update reads those fields every frame to redraw the score, the timer and the
 * typewriter text. The score is read from PlayerPrefs on entry and written back on exit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Oda2_8_Reto3 : MonoBehaviour {

	/// <summary>
	/// Roots of this stage and the next one. Every screen lookup in this class starts from reto3's
	/// Canvas child.
	/// </summary>
	private GameObject reto3;
	private GameObject reto4;
	/// <summary>
	/// Running score. It is loaded from PlayerPrefs when pantalla14 first shows, raised by 2 for a
	/// right pantalla15 answer and by 4 for a right pantalla16 pair, and saved by btnAceptar10.
	/// </summary>
	private int huesos;
	/// <summary>
	/// Variant picked once in aceptar(btnAceptar0), either 0 or 1. 0 selects child "1" and 1
	/// selects child "2" of both pantalla15 and pantalla16, so the two questions always use the
	/// same variant number.
	/// </summary>
	private int rand;

	/// <summary>
	/// Pick-two bookkeeping for revisar2: bien counts picks named "bien"/"bien2", mal counts the
	/// rest, and revision counts both. The pair is judged when revision reaches 2.
	/// </summary>
	private int bien;
	private int revision;
	private int mal;

    /// <summary>
    /// OK buttons of the pop-ups. aceptar tells them apart by reference, and each one drives one
    /// screen transition.
    /// </summary>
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
    private Button btnAceptar10;

    /// <summary>
    /// Answer buttons of the two pantalla15 variants. revisar decides right or wrong from the
    /// GameObject name "bien", not from which field holds the button.
    /// </summary>
    private Button btnBien;
    private Button btnMal1;
    private Button btnMal2;

    private Button btnBienV2;
    private Button btnMal1V2;
    private Button btnMal2V2;

    /// <summary>
    /// Answer buttons of the two pantalla16 variants. revisar2 accepts both "bien" and "bien2" as
    /// right picks.
    /// </summary>
    private Button btnBienP16;
    private Button btnBien2P16;
    private Button btnMal1P16;
    private Button btnMal2P16;

    private Button btnBienV2P16;
    private Button btnBien2V2P16;
    private Button btnMal1V2P16;
    private Button btnMal2V2P16;

    /// <summary>
    /// Retry and give-up buttons on the "Incorrecto" pop-ups: Si/No for pantalla15 and Si2/No2 for
    /// pantalla16, one pair per variant.
    /// </summary>
    private Button btnSi;
    private Button btnNo;

    private Button btnSiV2;
    private Button btnNoV2;

    private Button btnSi2;
    private Button btnNo2;

    private Button btnSi2V2;
    private Button btnNo2V2;

    /// <summary>
    /// Bubble on pantalla17. The first click starts the typewriter text, and a click during typing
    /// shows the whole text at once.
    /// </summary>
    private Button btnGlobo;
    

	/// <summary>
	/// Seconds left on the current question. The 180 start value shows as 03:00, and it is set back
	/// to 180 for pantalla16 and on each retry.
	/// </summary>
	private float time = 180f;
	/// <summary>
	/// True while the countdown runs. Update subtracts frame time only when this flag is set, so
	/// answering, timing out or closing a question sets it to false.
	/// </summary>
	private bool paused = false;

	/// <summary>
	/// Typewriter state shared by animateString and Update. Once the text finishes, the flag stays
	/// true, so Update keeps rewriting the full text each frame until IniciarGlobo clears it.
	/// </summary>
	bool animationStarted;
	/// <summary>
	/// Guards the one-time PlayerPrefs load in Update, so points earned later are not overwritten
	/// by the stored value while pantalla14 stays visible.
	/// </summary>
	bool actividad;
	/// <summary>
	/// Target Text component, set only in IniciarGlobo. Update uses it once animationStarted is
	/// true.
	/// </summary>
	Text label;
	string text;
	/// <summary>
	/// timeTotal keeps the full duration and timeAnimation counts down from it. Update turns the
	/// elapsed share into the number of characters to show.
	/// </summary>
	float timeAnimation, timeTotal;

	/// <summary>
	/// Replaced in Start by every AudioSource on this GameObject. All sounds play on index 1, so at
	/// least two sources must be attached.
	/// </summary>
	public AudioSource[] audios;

	/// <summary>
	/// Last answer picked on pantalla16. It is null when nothing is selected, after a deselect or
	/// after Si2.
	/// </summary>
	private Button btnAnterior;

	// Use this for initialization
	void Start () {
		// Transform.Find looks only at direct children and returns null when there is no match, so
		// a renamed child makes .gameObject throw and stops Start.
		reto3 = this.transform.Find ("Reto3").gameObject;
		reto4 = this.transform.Find ("Reto4").gameObject;

        // Each chained Find walks one level of the hierarchy. The names, including "pantalla15.5",
        // must match the scene exactly.
        btnAceptar0 = reto3.transform.Find("Canvas").Find("pantalla14").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptar1 = reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar2 = reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar3 = reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar4 = reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar5 = reto3.transform.Find("Canvas").Find("pantalla15.5").Find("pop").Find("aceptar").GetComponent<Button>();

        btnAceptar6 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar7 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar8 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar9 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar10 = reto3.transform.Find("Canvas").Find("pantalla17").Find("pop").Find("aceptar").GetComponent<Button>();

        // Filled before any listener can fire, because every handler that plays a sound indexes
        // audios[1].
        audios = gameObject.GetComponents<AudioSource>();

        btnSi = reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnSiV2 = reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNo = reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("Incorrecto").Find("no").GetComponent<Button>();
        btnNoV2 = reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("Incorrecto").Find("no").GetComponent<Button>();

        btnSi2 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnSi2V2 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNo2 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("Incorrecto").Find("no").GetComponent<Button>();
        btnNo2V2 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("Incorrecto").Find("no").GetComponent<Button>();

        btnBien = reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("respuestas").Find("bien").GetComponent<Button>();
        btnMal1 = reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2 = reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("respuestas").Find("mal2").GetComponent<Button>();

        btnBienV2 = reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("respuestas").Find("bien").GetComponent<Button>();
        btnMal1V2 = reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2V2 = reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("respuestas").Find("mal2").GetComponent<Button>();

        btnBienP16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("respuestas").Find("bien").GetComponent<Button>();
        btnBien2P16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("respuestas").Find("bien2").GetComponent<Button>();
        btnMal1P16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2P16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("respuestas").Find("mal2").GetComponent<Button>();

        btnBienV2P16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("respuestas").Find("bien").GetComponent<Button>();
        btnBien2V2P16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("respuestas").Find("bien2").GetComponent<Button>();
        btnMal1V2P16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("respuestas").Find("mal1").GetComponent<Button>();
        btnMal2V2P16 = reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("respuestas").Find("mal2").GetComponent<Button>();

        btnGlobo = reto3.transform.Find("Canvas").Find("pantalla17").Find("globo").GetComponent<Button>();

        // The anonymous delegates capture this instance. Fields such as rand are read when the
        // click happens, not when the listener is added.
        btnGlobo.onClick.AddListener(delegate
        {
            IniciarGlobo(btnGlobo);

        });

        // All eleven OK buttons share one handler, which uses reference equality to pick the
        // branch.
        btnAceptar0.onClick.AddListener(delegate
        {
            aceptar(btnAceptar0);

        });
        btnAceptar1.onClick.AddListener(delegate
        {
            aceptar(btnAceptar1);

        });
        btnAceptar2.onClick.AddListener(delegate
        {
            aceptar(btnAceptar2);

        });
        btnAceptar3.onClick.AddListener(delegate
        {
            aceptar(btnAceptar3);
        });
        btnAceptar4.onClick.AddListener(delegate
        {
            aceptar(btnAceptar4);

        });
        btnAceptar5.onClick.AddListener(delegate
        {
            aceptar(btnAceptar5);

        });
        btnAceptar6.onClick.AddListener(delegate
        {
            aceptar(btnAceptar6);

        });
        btnAceptar7.onClick.AddListener(delegate
        {
            aceptar(btnAceptar7);

        });
        btnAceptar8.onClick.AddListener(delegate
        {
            aceptar(btnAceptar8);

        });
        btnAceptar9.onClick.AddListener(delegate
        {
            aceptar(btnAceptar9);

        });
        btnAceptar10.onClick.AddListener(delegate
        {
            aceptar(btnAceptar10);

        });
        btnSi.onClick.AddListener(delegate
        {
            Si();
        });
        btnSiV2.onClick.AddListener(delegate
        {
            Si();
        });
        btnNo.onClick.AddListener(delegate
        {
            No();
        });
        btnNoV2.onClick.AddListener(delegate
        {
            No();
        });
        btnSi2.onClick.AddListener(delegate
        {
            Si2();
        });
        btnSi2V2.onClick.AddListener(delegate
        {
            Si2();
        });
        btnNo2.onClick.AddListener(delegate
        {
            No2();
        });
        btnNo2V2.onClick.AddListener(delegate
        {
            No2();
        });
        // rand is passed as the version, so the handler checks and shows the variant that
        // aceptar(btnAceptar0) actually displayed.
        btnBien.onClick.AddListener(delegate
        {
            revisar(btnBien, rand);

        });
        btnMal1.onClick.AddListener(delegate
        {
            revisar(btnMal1, rand);

        });
        btnMal2.onClick.AddListener(delegate
        {
            revisar(btnMal2, rand);

        });

        btnBienV2.onClick.AddListener(delegate
        {
            revisar(btnBienV2, rand);

        });
        btnMal1V2.onClick.AddListener(delegate
        {
            revisar(btnMal1V2, rand);

        });
        btnMal2V2.onClick.AddListener(delegate
        {
            revisar(btnMal2V2, rand);

        });
        // The pantalla16 buttons go to revisar2, which needs two different picks before it judges.
        btnBienP16.onClick.AddListener(delegate
        {
            revisar2(btnBienP16, rand);

        });
        btnBien2P16.onClick.AddListener(delegate
        {
            revisar2(btnBien2P16, rand);

        });
        btnMal1P16.onClick.AddListener(delegate
        {
            revisar2(btnMal1P16, rand);

        });
        btnMal2P16.onClick.AddListener(delegate
        {
            revisar2(btnMal2P16, rand);

        });

        btnBienV2P16.onClick.AddListener(delegate
        {
            revisar2(btnBienV2P16, rand);

        });
        btnBien2V2P16.onClick.AddListener(delegate
        {
            revisar2(btnBien2V2P16, rand);

        });
        btnMal1V2P16.onClick.AddListener(delegate
        {
            revisar2(btnMal1V2P16, rand);

        });
        btnMal2V2P16.onClick.AddListener(delegate
        {
            revisar2(btnMal2V2P16, rand);

        });
    }
	
	// Update is called once per frame
	void Update () {
        // Loads the stored score once, on the first frame pantalla14 is active. GetInt returns 0
        // when the key has never been saved.
        if (reto3.transform.Find("Canvas").Find("pantalla14").gameObject.activeInHierarchy && actividad == false)
        {
            huesos = PlayerPrefs.GetInt("oda2_oda8_huesos");
            actividad = true;
        }

		// Redraws the score on whichever screen is active, checked in order 14, 15, 15.5, 16, 17.
		// Under pantalla15 and pantalla16 the text goes only to the variant chosen by rand.
		if (reto3.transform.Find ("Canvas").Find ("pantalla14").gameObject.activeInHierarchy) {
			reto3.transform.Find ("Canvas").Find ("pantalla14").Find ("huesos").GetChild (0).GetComponent<Text> ().text = "" + huesos;
		} else if (reto3.transform.Find ("Canvas").Find ("pantalla15").gameObject.activeInHierarchy) {
			if (rand == 0) {
				reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("1").Find ("huesos").GetChild (0).GetComponent<Text> ().text = "" + huesos;
			} else {
				reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("2").Find ("huesos").GetChild (0).GetComponent<Text> ().text = "" + huesos;
			}
		} else if (reto3.transform.Find ("Canvas").Find ("pantalla15.5").gameObject.activeInHierarchy) {
			reto3.transform.Find ("Canvas").Find ("pantalla15.5").Find ("huesos").GetChild (0).GetComponent<Text> ().text = "" + huesos;
		} else if (reto3.transform.Find ("Canvas").Find ("pantalla16").gameObject.activeInHierarchy) {
			if (rand == 0) {
				reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("huesos").GetChild (0).GetComponent<Text> ().text = "" + huesos;
			} else {
				reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("huesos").GetChild (0).GetComponent<Text> ().text = "" + huesos;
			}
		} else if (reto3.transform.Find ("Canvas").Find ("pantalla17").gameObject.activeInHierarchy) {
			reto3.transform.Find ("Canvas").Find ("pantalla17").Find ("huesos").GetChild (0).GetComponent<Text> ().text = "" + huesos;
		}


		// Countdown, which runs only while paused is true.
		if (paused) {
				time -= Time.deltaTime;
				// On expiry, paused is cleared before finish so finish fires only once. The return
				// skips the timer redraw and the typewriter step for this frame.
				if (time <= 0f) {
					paused = false;
					finish ();
					return;
				}

				if (reto3.transform.Find ("Canvas").Find ("pantalla15").gameObject.activeInHierarchy) {
					if (rand == 0) {
						// Shows minutes and seconds from the truncated time. For example, 125.7
						// becomes 125, which is shown as 02:05.
						reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("1").Find ("cronometro").GetChild (0).GetComponent<Text> ().text = string.Format ("{0:00}:{1:00}", (int)time / 60, (int)time % 60);
					} else {
						reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("2").Find ("cronometro").GetChild (0).GetComponent<Text> ().text = string.Format ("{0:00}:{1:00}", (int)time / 60, (int)time % 60);
					}
				} else if (reto3.transform.Find ("Canvas").Find ("pantalla16").gameObject.activeInHierarchy) {
					if (rand == 0) {
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("cronometro").GetChild (0).GetComponent<Text> ().text = string.Format ("{0:00}:{1:00}", (int)time / 60, (int)time % 60);
					} else {
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("cronometro").GetChild (0).GetComponent<Text> ().text = string.Format ("{0:00}:{1:00}", (int)time / 60, (int)time % 60);
					}
				}
		}

		// Typewriter step, reached only after animateString has been called.
		if (animationStarted == false) return;
		timeAnimation -= Time.deltaTime;
		// The clamp keeps the elapsed share at or below 1, so the Substring length never goes past
		// the text.
		if (timeAnimation <= 0) {
			timeAnimation = 0;
		}
		// Characters shown equal elapsed time times text length divided by total time. With an 8 s
		// total, 2 s gone and 100 characters, that is 2*100/8 = 25.
		label.text = text.Substring (0, (int)(((timeTotal - timeAnimation) * text.Length) / timeTotal));
	}

	/// <summary>
	/// Screen-flow handler for every OK button. The branch taken depends on which button was
	/// passed, and each branch hides the current screen or pop-up, shows the next one, and sets the
	/// timer and score as needed.
	/// </summary>
	void aceptar(Button boton){
		if (boton == btnAceptar0) {
			reto3.transform.Find ("Canvas").Find ("pantalla14").gameObject.SetActive (false);
			// The integer overload excludes the upper bound, so rand is 0 or 1.
			rand = Random.Range (0, 2);
			reto3.transform.Find ("Canvas").Find ("pantalla15").gameObject.SetActive (true);
			if (rand == 0) {
				reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("1").gameObject.SetActive (true);
			} else {
				reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("2").gameObject.SetActive (true);
			}

			// Starts the pantalla15 countdown. time is not reset here, so it uses its current
			// value, which is 180 when the stage starts.
			paused = true;
		} else if (boton == btnAceptar1) {
            reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("correcto").gameObject.SetActive(false);
            // A right answer on pantalla15 adds 2 points. The label is updated right away, before
            // its screen is hidden.
            huesos += 2;
            reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto3.transform.Find("Canvas").Find("pantalla15").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla15.5").gameObject.SetActive(true);
            paused = false;
            // Zeroing time with paused false leaves the countdown idle until btnAceptar5 sets it
            // back to 180.
            time = 0f;
		}else if(boton == btnAceptar2){
            // Accepting after giving up ("popNo") moves on to pantalla15.5 with no points. The
            // timer is already stopped by No.
            reto3.transform.Find("Canvas").Find("pantalla15").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("popNo").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla15.5").gameObject.SetActive(true);
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            
        }else if(boton == btnAceptar3){
            reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("correcto").gameObject.SetActive(false);
            huesos += 2;
            reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto3.transform.Find("Canvas").Find("pantalla15").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla15.5").gameObject.SetActive(true);
            paused = false;
            time = 0f;
        }else if(boton == btnAceptar4){
            reto3.transform.Find("Canvas").Find("pantalla15").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("popNo").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla15.5").gameObject.SetActive(true);
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            
        }else if(boton == btnAceptar5){
            // Opens pantalla16 with the same variant number as pantalla15 and restarts a fresh
            // 180-second countdown.
            reto3.transform.Find("Canvas").Find("pantalla15.5").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla16").gameObject.SetActive(true);
            if(rand == 0){
                reto3.transform.Find("Canvas").Find("pantalla16").Find("1").gameObject.SetActive(true);
            }else{
                reto3.transform.Find("Canvas").Find("pantalla16").Find("2").gameObject.SetActive(true);
            }
            paused = true;
            time = 180f;
        }else if(boton == btnAceptar6){
            reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("correcto").gameObject.SetActive(false);
            // A right pair on pantalla16 adds 4 points.
            huesos += 4;
            reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto3.transform.Find("Canvas").Find("pantalla16").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla17").gameObject.SetActive(true);
            paused = false;
            time = 0f;
            // The bubble on pantalla17 shows one second after the screen opens, through globo1.
            Invoke("globo1", 1f);
        }else if(boton == btnAceptar7){
            // Accepting after giving up on pantalla16 goes to pantalla17 with no points. The
            // bubble still appears after one second.
            reto3.transform.Find("Canvas").Find("pantalla16").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla16").Find("1").Find("popNo").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla17").gameObject.SetActive(true);
            Invoke("globo1", 1f);

        }else if(boton == btnAceptar8){
            reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("correcto").gameObject.SetActive(false);
            huesos += 4;
            reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto3.transform.Find("Canvas").Find("pantalla16").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla17").gameObject.SetActive(true);
            paused = false;
            time = 0f;
            Invoke("globo1", 1f);

        }else if(boton == btnAceptar9){
            reto3.transform.Find("Canvas").Find("pantalla16").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla16").Find("2").Find("popNo").gameObject.SetActive(false);
            reto3.transform.Find("Canvas").Find("pantalla17").gameObject.SetActive(true);
            Invoke("globo1", 1f);

        }else if(boton == btnAceptar10){
            // Saves the score before handing over to Reto4, so the next stage can read the same
            // key.
            PlayerPrefs.SetInt("oda2_oda8_huesos", huesos);
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto3.transform.Find("Canvas").Find("pantalla17").gameObject.SetActive(false);
            reto3.SetActive(false);
            reto4.SetActive(true);
            reto4.transform.Find("Canvas").Find("pantalla18").gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// Judges a single pick on pantalla15, where version 0 or 1 selects the variant. A right pick
	/// shows "correcto" and a wrong pick shows "Incorrecto". Either way the countdown stops, and
	/// the follow-up happens through the pop-up's buttons.
	/// </summary>
	void revisar(Button boton, int version){
		if(version == 0){
			// Right or wrong is decided by the GameObject name, so renaming the button in the
			// scene changes the result.
			if(boton.name == "bien"){
				reto3.transform.Find("Canvas").Find("pantalla15").Find("1").Find("correcto").gameObject.SetActive(true);
                paused = false;
                audios[1].volume = .7f;
                playSound("Sound_correcto", audios[1]);
			}else{
				reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("1").Find ("Incorrecto").gameObject.SetActive (true);
                audios[1].volume = .7f;
                playSound("Sound_error", audios[1]);
                paused = false;
            }
		}else{
			if(boton.name == "bien"){
				reto3.transform.Find("Canvas").Find("pantalla15").Find("2").Find("correcto").gameObject.SetActive(true);
                paused = false;
                audios[1].volume = .7f;
                playSound("Sound_correcto", audios[1]);
			}else{
				reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("2").Find ("Incorrecto").gameObject.SetActive (true);
                audios[1].volume = .7f;
                playSound("Sound_error", audios[1]);
                paused = false;
            }
		}
	}

	/// <summary>
	/// Pick-two logic for pantalla16. Each new pick lights the button's first child, records the
	/// pick in btnAnterior and counts it as right or wrong. On the second distinct pick the pair is
	/// judged, and tapping the last pick again undoes the selection.
	/// </summary>
	void revisar2(Button boton, int version){
		if(version == 0){
			// With nothing selected, any button counts as a new pick.
			if(btnAnterior == null){
				revision++;
				boton.transform.GetChild (0).gameObject.SetActive (true);
				btnAnterior = boton;
				// "bien" and "bien2" both count toward bien, so the pair is right only when both
				// of them are chosen.
				if(boton.name == "bien" || boton.name == "bien2"){
					bien++;
				}else{
					mal++;
				}
				// Example: picking "bien" then "mal1" gives revision 2, bien 1 and mal 1, so the
				// error branch runs.
				if (revision == 2) {
					// On success the counters are not reset, and the countdown stops while
					// "correcto" waits for its OK button.
					if (bien == 2) {
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("correcto").gameObject.SetActive (true);
                        audios[1].volume = .7f;
                        playSound("Sound_correcto", audios[1]);
                        paused = false;
					} else {
                        audios[1].volume = .7f;
                        playSound("Sound_error", audios[1]);
                        reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("Incorrecto").gameObject.SetActive (true);
						// Clears the highlight on the first four children of "respuestas", so that
						// container must hold at least four answer buttons, each with a highlight
						// as child 0.
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (0).GetChild (0).gameObject.SetActive (false);
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (1).GetChild (0).gameObject.SetActive (false);
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (2).GetChild (0).gameObject.SetActive (false);
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (3).GetChild (0).gameObject.SetActive (false);
						paused = false;
						// Counters are reset here. btnAnterior is cleared later by Si2 if the
						// player retries.
						revision = 0;
						bien = 0;
						mal = 0;
					}
				}
			}else {
				// Only the most recent pick is compared. A different name counts as a second pick,
				// and the same name is treated as a deselect.
				if (boton.name != btnAnterior.name) {
					revision++;
					boton.transform.GetChild (0).gameObject.SetActive (true);
					btnAnterior = boton;
					if(boton.name == "bien" || boton.name == "bien2"){
						bien++;
					}else{
						mal++;
					}
					if (revision == 2) {
						if (bien == 2) {
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("correcto").gameObject.SetActive (true);
                            audios[1].volume = .7f;
                            playSound("Sound_correcto", audios[1]);
                            paused = false;
						} else {
                            audios[1].volume = .7f;
                            playSound("Sound_error", audios[1]);
                            reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("Incorrecto").gameObject.SetActive (true);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (0).GetChild (0).gameObject.SetActive (false);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (1).GetChild (0).gameObject.SetActive (false);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (2).GetChild (0).gameObject.SetActive (false);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("respuestas").GetChild (3).GetChild (0).gameObject.SetActive (false);
							paused = false;
							revision = 0;
							bien = 0;
							mal = 0;
						}
					}
				} else {
					// Deselecting resets all three counters. This is consistent because a deselect
					// can only happen while a single pick is counted.
					btnAnterior = null;
					boton.transform.GetChild (0).gameObject.SetActive (false);
					revision = 0;
					bien = 0;
					mal = 0;
				}
			}
		}else{
			// Mirrors the version 0 branch for variant "2" of pantalla16.
			if(btnAnterior == null){
				revision++;
				boton.transform.GetChild (0).gameObject.SetActive (true);
				btnAnterior = boton;
				if(boton.name == "bien" || boton.name == "bien2"){
					bien++;
				}else{
					mal++;
				}
				if (revision == 2) {
					if (bien == 2) {
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("correcto").gameObject.SetActive (true);
                        audios[1].volume = .7f;
                        playSound("Sound_correcto", audios[1]);
                        paused = false;
					} else {
                        audios[1].volume = .7f;
                        playSound("Sound_error", audios[1]);
                        reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("Incorrecto").gameObject.SetActive (true);
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (0).GetChild (0).gameObject.SetActive (false);
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (1).GetChild (0).gameObject.SetActive (false);
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (2).GetChild (0).gameObject.SetActive (false);
						reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (3).GetChild (0).gameObject.SetActive (false);
						paused = false;
						revision = 0;
						bien = 0;
						mal = 0;
					}
				}
			}else {
				// Same rule as variant "1": a different name adds a pick, and the same name undoes
				// it.
				if (boton.name != btnAnterior.name) {
					revision++;
					boton.transform.GetChild (0).gameObject.SetActive (true);
					btnAnterior = boton;
					if(boton.name == "bien" || boton.name == "bien2"){
						bien++;
					}else{
						mal++;
					}
					if (revision == 2) {
						if (bien == 2) {
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("correcto").gameObject.SetActive (true);
                            audios[1].volume = .7f;
                            playSound("Sound_correcto", audios[1]);
                            paused = false;
						} else {
                            audios[1].volume = .7f;
                            playSound("Sound_error", audios[1]);
                            reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("Incorrecto").gameObject.SetActive (true);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (0).GetChild (0).gameObject.SetActive (false);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (1).GetChild (0).gameObject.SetActive (false);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (2).GetChild (0).gameObject.SetActive (false);
							reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("respuestas").GetChild (3).GetChild (0).gameObject.SetActive (false);
							paused = false;
							revision = 0;
							bien = 0;
							mal = 0;
						}
					}
				} else {
					// Undoes the single pending pick of variant "2".
					btnAnterior = null;
					boton.transform.GetChild (0).gameObject.SetActive (false);
					revision = 0;
					bien = 0;
					mal = 0;
				}
			}
		}
	}

	/// <summary>
	/// Timeout handler called from Update. It opens the same "Incorrecto" pop-up as a wrong answer,
	/// so the player gets the usual retry or give-up choice.
	/// </summary>
	void finish(){
		// pantalla16 is checked first. If it is not active, the timeout is taken as belonging to
		// pantalla15.
		string pantalla = reto3.transform.Find ("Canvas").Find ("pantalla16").gameObject.activeInHierarchy ? "pantalla16" : "pantalla15";
		if (rand == 0) {
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            
            reto3.transform.Find ("Canvas").Find (pantalla).Find ("1").Find ("Incorrecto").gameObject.SetActive (true);
		} else {
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto3.transform.Find ("Canvas").Find (pantalla).Find ("2").Find ("Incorrecto").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Retry on pantalla15: hides the pop-up and restarts a full 180-second countdown for the same
	/// variant.
	/// </summary>
	void Si(){
		if (rand == 0) {
			reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("1").Find ("Incorrecto").gameObject.SetActive (false);
			time = 180f;
			paused = true;
		} else {
			reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("2").Find ("Incorrecto").gameObject.SetActive (false);
			time = 180f;
			paused = true;
		}
	}

	/// <summary>
	/// Give up on pantalla15: swaps the "Incorrecto" pop-up for "popNo", whose OK button moves on
	/// with no points.
	/// </summary>
	void No(){
		if (rand == 0) {
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("1").Find ("Incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("1").Find ("popNo").gameObject.SetActive (true);
            paused = false;
		} else {
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("2").Find ("Incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("Canvas").Find ("pantalla15").Find ("2").Find ("popNo").gameObject.SetActive (true);
            paused = false;
        }
	}

	/// <summary>
	/// Retry for the pick-two round; selection counters were already reset when the wrong pair was
	/// judged, and the last pick is forgotten here so the retry's first tap selects.
	/// </summary>
	void Si2(){
		btnAnterior = null;
		if (rand == 0) {
			reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("Incorrecto").gameObject.SetActive (false);
			// Each retry gets the full 180 seconds again, not the time that was left.
			time = 180f;
			paused = true;
		} else {
			reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("Incorrecto").gameObject.SetActive (false);
			time = 180f;
			paused = true;
		}
	}

	/// <summary>
	/// Give up on pantalla16. It mirrors No, and the OK button of "popNo" leads to pantalla17.
	/// </summary>
	void No2(){
		if (rand == 0) {
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("Incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("1").Find ("popNo").gameObject.SetActive (true);
            paused = false;
		} else {
            audios[1].volume = .7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("Incorrecto").gameObject.SetActive (false);
			reto3.transform.Find ("Canvas").Find ("pantalla16").Find ("2").Find ("popNo").gameObject.SetActive (true);
            paused = false;
        }
	}

    /// <summary>
    /// Called by Invoke one second after pantalla17 opens. It plays a sound and reveals the bubble
    /// button.
    /// </summary>
    void globo1()
    {
        audios[1].volume = .7f;
        playSound("bubble", audios[1]);
        reto3.transform.Find("Canvas").Find("pantalla17").Find("globo").gameObject.SetActive(true);
    }
    /// <summary>
    /// First click, when the text is empty: starts an 8-second typewriter and schedules the bark at
    /// 8 s and the pop-up at 12 s. A click during typing shows the full text and schedules the bark
    /// and pop-up again, at 4 s and 8 s. A click after the full text is shown does nothing.
    /// </summary>
    void IniciarGlobo(Button boton)
    {
        if (boton == btnGlobo) {
            // A full text means typing is over or was skipped, so the click is ignored.
            if (reto3.transform.Find("Canvas").Find("pantalla17").Find("globo").GetChild(0).GetComponent<Text>().text == "Por fin podremos ir al parque pero no puedes caminar más distancia de la que dijo el doctor.\n¿A dónde iremos?")
            {
                return;
            }
            // The bubble text must start out empty in the scene for the first click to start the
            // animation.
            if (reto3.transform.Find("Canvas").Find("pantalla17").Find("globo").GetChild(0).GetComponent<Text>().text == "")
            {
                label = reto3.transform.Find("Canvas").Find("pantalla17").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(8f, "Por fin podremos ir al parque pero no puedes caminar más distancia de la que dijo el doctor.\n¿A dónde iremos?");
                Invoke("ladrido", 8f);
                Invoke("popReto", 12f);
            }
            else
            {
                // Clearing the flag stops Update from overwriting the full text with a partial
                // substring.
                animationStarted = false;
                reto3.transform.Find("Canvas").Find("pantalla17").Find("globo").GetChild(0).GetComponent<Text>().text = "Por fin podremos ir al parque pero no puedes caminar más distancia de la que dijo el doctor.\n¿A dónde iremos?";
                // Cancels the earlier timers so the bark and the pop-up each fire only once.
                CancelInvoke("ladrido");
                CancelInvoke("popReto");
                Invoke("ladrido", 4f);
                Invoke("popReto", 8f);

            }
        }
    }
    void ladrido()
    {
        audios[1].volume = .7f;
        playSound("happy_puppy", audios[1]);
    }
    void popReto()
    {
        reto3.transform.Find("Canvas").Find("pantalla17").Find("pop").gameObject.SetActive(true);
        audios[1].volume = .7f;
        playSound("winning", audios[1]);
    }
    /// <summary>
    /// Starts the typewriter over the given seconds. Its parameter time hides the countdown field
    /// of the same name, so the countdown is not touched. Update then reveals characters in
    /// proportion to elapsed time.
    /// </summary>
    public void animateString(float time, string t)
    {
        text = t;
        timeAnimation = time;
        timeTotal = timeAnimation;
        animationStarted = true;
    }

    /// <summary>
    /// Loading is asynchronous, so a sound starts a frame or more after this call.
    /// </summary>
    private void playSound(string soundName, AudioSource audioSource)
    {
        StartCoroutine(pSound(soundName, audioSource));
    }

    /// <summary>
    /// Loads an Ogg Vorbis file from local storage and plays it. Each call reads the file again,
    /// and because every caller uses audios[1], a newer sound replaces the clip of one that is
    /// still playing.
    /// </summary>
    IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = string.Empty;

        // Only the macOS editor reads from StreamingAssets. Every other platform expects the files
        // under persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else{
            pathToDownload = Application.persistentDataPath;
        }

        // Spaces in the sound name become underscores, so "Sound OpenPopUp" and "Sound_OpenPopUp"
        // load the same file.
        string newName = soundName.Replace(" ", "_");

        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        yield return audio;

        // The first argument is the 3D flag and the second asks for streaming, so the clip is
        // loaded as 3D and streamed.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();


    }
}
