/*
 * Runs a timed two-round choice activity in a Unity scene, then two speech-bubble screens, then
 * hands off to the next stage. Start looks up each button under the Reto2 canvas by fixed child
 * paths and wires it to one of a few handlers (aceptar, ayuda, revisar, revisar2, Si, No, Si2,
 * No2, IniciarGlobo). Those handlers move between screens by activating and deactivating
 * GameObjects. The fields rand, paused, time and huesos tie the flow together: rand picks variant
 * "1" or "2" of pantalla9 and pantalla11, paused lets Update run the countdown held in time, and
 * huesos is the score read from and written to PlayerPrefs. Update refreshes the active screen's
 * score label, ticks the countdown and drives a letter-by-letter text reveal. Delayed steps run
 * through Invoke by method name, and every sound is loaded from disk and played on audios[1].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Oda2_8_Reto2 : MonoBehaviour {

    /*
	 * definition of variable, object and components
	 * 
	 */
	
    private GameObject reto2, reto3;
	/// <summary>
	/// paused starts false, so the countdown stays idle until a round begins; while it is true,
	/// Update subtracts frame time from time. animationStarted switches on the text reveal in
	/// Update, and actividad makes the score load from PlayerPrefs happen only once.
	/// </summary>
	private bool paused = false, animationStarted =false, actividad=false;
    /// <summary>
    /// Countdown in seconds; 180 displays as 03:00. It is reset to 180 for each timed round or
    /// retry, and set to 0 when a round is answered correctly.
    /// </summary>
    private float time = 180;
    /// <summary>
    /// Either 0 or 1, drawn once when the pantalla8 popup is accepted. 0 selects child "1" and 1
    /// selects child "2" of both pantalla9 and pantalla11, so both rounds use the same variant, and
    /// every handler that reads rand depends on that draw having happened.
    /// </summary>
    private int rand;
    /// <summary>
    /// Score: loaded from PlayerPrefs when pantalla8 first shows, raised by 2 for each correct
    /// round, and written back in pantalla14.
    /// </summary>
    private int huesos;

    //*************************************************************************
    //definicion de botones

    private Button btnMal1V1, btnMal2V1, btnBienV1, btnMal1V2, btnMal2V2, btnBienV2, btnSiV1, btnNoV1, btnSiV2, btnNoV2,
                        btnSiV1P11, btnSiV2P11, btnNoV1P11, btnNoV2P11, btnAyuda1, btnAyuda2, btnAceptar1, btnAceptar2,
                        btnAceptar3, btnAceptar4, btnAceptar5, btnAceptar6, btnAceptar7, btnAceptar8, btnAceptar9, btnAceptar10,
                        btnAceptar11, btnAceptar12, btnAceptar13,btnAceptarAyuda1,btnAceptarAyuda2,
                        btnMal1V1P11, btnMal2V1P11, btnBienV1P11, btnMal1V2P11, btnMal2V2P11, btnBienV2P11, btnGlobo1, btnGlobo2;
 
    /*
     * audios[1] = SFX
     */
    [HideInInspector] public AudioSource[] audios;
	/// <summary>
	/// Text component that the reveal in Update writes into; IniciarGlobo sets it before each call
	/// to animateString.
	/// </summary>
	private Text label;
	private string text;
	/// <summary>
	/// timeAnimation counts down from timeTotal, and the elapsed share (timeTotal - timeAnimation)
	/// / timeTotal sets how much of text is shown.
	/// </summary>
	private float timeAnimation, timeTotal;

	/*
	 * method : Start
	 * params : none
	 * does   : inicialization of variables, search of gameObjects, start activity.
	 * return : none
	 */
    private void Start()
    {

        /*
		 * search of gameObjects.
		 * 
		 */
 
		reto2 = transform.Find("Reto2").gameObject;
        // Find returns null when no child has the given name, so a renamed object in the hierarchy
        // makes the .gameObject access throw here, and the rest of Start never runs.
        reto3 = transform.Find("Reto3").gameObject;
		// Every sound is played through audios[1], so this GameObject needs at least two
		// AudioSource components.
		audios=GetComponents<AudioSource>();
    
        //********************************************************************************
        //definicion de botones ok
        btnAceptar1 = reto2.transform.Find("Canvas").Find("pantalla8").Find("pop").Find("aceptar").GetComponent<Button>();
        // Each round screen has two variant children, "1" and "2", with the same inner layout: an
        // intro pop, a help popup, correcto and popNo panels, an Incorrecto panel with si/no
        // buttons, and the choice buttons under camas.
        btnAceptar2 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptar3 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptar4 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar5 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar6 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar7 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar8 = reto2.transform.Find("Canvas").Find("pantalla10").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptar9 = reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar10 = reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("correcto").Find("aceptar").GetComponent<Button>();
        btnAceptar12 = reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("popNo").Find("aceptar").GetComponent<Button>();
        btnAceptar13 = reto2.transform.Find("Canvas").Find("pantalla13").Find("pop").Find("aceptar").GetComponent<Button>();
        btnAceptarAyuda1= reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("popAyuda").Find("aceptar").GetComponent<Button>();
        btnAceptarAyuda2= reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("popAyuda").Find("aceptar").GetComponent<Button>();

        btnAyuda1 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("Ayuda").GetComponent<Button>();
        btnAyuda2 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("Ayuda").GetComponent<Button>();

        // In revisar, only the GameObject name of the clicked button decides the answer: "bien"
        // counts as correct, and any other name counts as wrong.
        btnBienV1 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("camas").Find("bien").GetComponent<Button>();
        btnMal1V1 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("camas").Find("mal1").GetComponent<Button>();
        btnMal2V1 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("camas").Find("mal2").GetComponent<Button>();

        btnSiV1 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNoV1 = reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("Incorrecto").Find("no").GetComponent<Button>();

        btnSiV2 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnNoV2 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("Incorrecto").Find("no").GetComponent<Button>();

        btnBienV2 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("camas").Find("bien").GetComponent<Button>();
        btnMal1V2 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("camas").Find("mal1").GetComponent<Button>();
        btnMal2V2 = reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("camas").Find("mal2").GetComponent<Button>();

        btnMal1V1P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("camas").Find("mal1").GetComponent<Button>();
        btnMal2V1P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("camas").Find("mal2").GetComponent<Button>();
        btnBienV1P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("camas").Find("bien").GetComponent<Button>();

        btnMal1V2P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("camas").Find("mal1").GetComponent<Button>();
        btnMal2V2P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("camas").Find("mal2").GetComponent<Button>();
        btnBienV2P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("camas").Find("bien").GetComponent<Button>();

        btnSiV1P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("Incorrecto").Find("si").GetComponent<Button>();
        btnSiV2P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("Incorrecto").Find("si").GetComponent<Button>();

        btnNoV1P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("Incorrecto").Find("no").GetComponent<Button>();
        btnNoV2P11 = reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("Incorrecto").Find("no").GetComponent<Button>();

        btnGlobo1 = reto2.transform.Find("Canvas").Find("pantalla12").Find("globo").GetComponent<Button>();
        // Both bubbles share one handler, which tells them apart by comparing the Button
        // reference.
        btnGlobo1.onClick.AddListener(delegate { IniciarGlobo(btnGlobo1); });

        btnGlobo2 = reto2.transform.Find("Canvas").Find("pantalla13").Find("globo").GetComponent<Button>();
        btnGlobo2.onClick.AddListener(delegate { IniciarGlobo(btnGlobo2); });
        //********************************************************************************
        //asignar que hace el boton ok
        btnAceptar1.onClick.AddListener(() => { aceptar(btnAceptar1); });
        // Every accept button goes through aceptar, which compares the sender against each field
        // in turn; a button that matches none of them does nothing.
        btnAceptar2.onClick.AddListener(() => { aceptar(btnAceptar2); });
        btnAceptar3.onClick.AddListener(() => { aceptar(btnAceptar3); });
        btnAceptar4.onClick.AddListener(() => { aceptar(btnAceptar4); });
        btnAceptar5.onClick.AddListener(() => { aceptar(btnAceptar5); });
        btnAceptar6.onClick.AddListener(() => { aceptar(btnAceptar6); });
        btnAceptar7.onClick.AddListener(() => { aceptar(btnAceptar7); });
        btnAceptar8.onClick.AddListener(() => { aceptar(btnAceptar8); });
        btnAceptar9.onClick.AddListener(() => { aceptar(btnAceptar9); });
        btnAceptar10.onClick.AddListener(() => { aceptar(btnAceptar10); });
        btnAceptar11.onClick.AddListener(() => { aceptar(btnAceptar11); });
        btnAceptar12.onClick.AddListener(() => { aceptar(btnAceptar12); });
        btnAceptar13.onClick.AddListener(() => { aceptar(btnAceptar13); });
        
        btnAyuda1.onClick.AddListener(() => { ayuda(btnAyuda1); });
        btnAyuda2.onClick.AddListener(() => { ayuda(btnAyuda2); });

        btnAceptarAyuda1.onClick.AddListener(() => { aceptar(btnAceptarAyuda1); });
        btnAceptarAyuda2.onClick.AddListener(() => { aceptar(btnAceptarAyuda2); });

        //********************************************************************************
        //escribir a los botones
        btnBienV1.onClick.AddListener(() => { revisar(btnBienV1,rand); });
        // The lambdas read the rand field at click time, not at registration, so the variant drawn
        // later in aceptar is the one passed in.
        btnMal1V1.onClick.AddListener(() => { revisar(btnMal1V1,rand); });
        btnMal2V1.onClick.AddListener(() => { revisar(btnMal2V1,rand); });

        btnBienV2.onClick.AddListener(() => { revisar(btnBienV2,rand); });
        btnMal1V2.onClick.AddListener(() => { revisar(btnMal1V2,rand); });
        btnMal2V2.onClick.AddListener(() => { revisar(btnMal2V2,rand); });

        // The pantalla11 choice buttons use revisar2, the same check aimed at the second round's
        // panels.
        btnMal1V1P11.onClick.AddListener(() => { revisar2(btnMal1V1P11, rand); });
        btnMal2V1P11.onClick.AddListener(() => { revisar2(btnMal2V1P11, rand); });
        btnBienV1P11.onClick.AddListener(() => { revisar2(btnBienV1P11, rand); });

        btnMal1V2P11.onClick.AddListener(() => { revisar2(btnMal1V1P11, rand); });
        btnMal2V2P11.onClick.AddListener(() => { revisar2(btnMal2V1P11, rand); });
        btnBienV2P11.onClick.AddListener(() => { revisar2(btnBienV1P11, rand); });

        // The si/no buttons of both variants share handlers, because Si, No, Si2 and No2 pick the
        // variant from rand themselves.
        btnSiV1.onClick.AddListener(() => { Si(); });
        btnSiV2.onClick.AddListener(() => { Si(); });
        btnNoV1.onClick.AddListener(() => { No(); });
        btnNoV2.onClick.AddListener(() => { No(); });

        btnSiV1P11.onClick.AddListener(() => { Si2(); });
        btnSiV2P11.onClick.AddListener(() => { Si2(); });
        btnNoV1P11.onClick.AddListener(() => { No2(); });
        btnNoV2P11.onClick.AddListener(() => { No2(); });
  
    }

    //********************************************************************************
    //definicion de funciones de los botones

    private void aceptar(Button boton)//funcion general en donde se verifica si con el boton bien estaba acertando y cambio de
    {
        // Accepting the pantalla8 popup starts round one. The integer overload of Range excludes
        // its upper bound, so only 0 or 1 can result, and the matching pantalla9 variant is then
        // shown.
        if (boton == btnAceptar1)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            rand = UnityEngine.Random.Range(0, 2);
            reto2.transform.Find("Canvas").Find("pantalla8").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla9").gameObject.SetActive(true);
            if (rand == 0)
            {
                reto2.transform.Find("Canvas").Find("pantalla9").Find("1").gameObject.SetActive(true);
            }
            else
            {
                reto2.transform.Find("Canvas").Find("pantalla9").Find("2").gameObject.SetActive(true);
            }

        }

        // Closing a round-one intro popup starts the countdown. time still holds 180 from its
        // initial value, because nothing changes it while paused is false.
        if (boton == btnAceptar2)
        {
            
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("pop").gameObject.SetActive(false);
             paused = true;
        }
        if (boton == btnAceptar3)
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("pop").gameObject.SetActive(false);
            paused = true;
        }

        // Accepting the correct panel awards 2 points, writes the label at once, moves to
        // pantalla10 and stops the countdown. revisar already set paused to false on the correct
        // pick, so this only repeats it; for example, huesos goes from 4 to 6.
        if (boton == btnAceptar4)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("correcto").gameObject.SetActive(false);
            huesos = huesos + 2;
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto2.transform.Find("Canvas").Find("pantalla9").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla10").gameObject.SetActive(true);
            paused = false;
            time = 0f;
        }

        // Accepting the popNo panel moves on to pantalla10 and awards no points.
        if (boton == btnAceptar5)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("popNo").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla10").gameObject.SetActive(true);
        }

        if (boton == btnAceptar6)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("correcto").gameObject.SetActive(false);
            huesos = huesos + 2;
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto2.transform.Find("Canvas").Find("pantalla9").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla10").gameObject.SetActive(true);
            paused = false;
            time = 0f;
        }
        if (boton == btnAceptar7)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("popNo").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla10").gameObject.SetActive(true);
        }
        // Leaving pantalla10 starts round two on the same variant as round one. The countdown
        // restarts from 180 at once, because pantalla11 has no intro popup to dismiss.
        if (boton == btnAceptar8)
        {
            reto2.transform.Find("Canvas").Find("pantalla10").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla11").gameObject.SetActive(true);
            paused = true;
            time = 180;
            if (rand == 0)
            {
                reto2.transform.Find("Canvas").Find("pantalla11").Find("1").gameObject.SetActive(true);
            }
            else
            {
                reto2.transform.Find("Canvas").Find("pantalla11").Find("2").gameObject.SetActive(true);
            }
            
        }
        // A correct second round awards 2 points and goes to pantalla12, whose bubble appears one
        // second later. Invoke finds globo1 by its name string, so renaming that method breaks the
        // call without any compile error.
        if (boton == btnAceptar9)
        {
            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("correcto").gameObject.SetActive(false);
            huesos = huesos + 2;
            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto2.transform.Find("Canvas").Find("pantalla11").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla12").gameObject.SetActive(true);
            paused = false;
            time =0f;
            Invoke("globo1", 1);

        }
        // After a failed second round, the flow skips pantalla12 and shows pantalla13 directly.
        if (boton == btnAceptar10)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("popNo").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla13").gameObject.SetActive(true);

        }

        if (boton == btnAceptar11)
        {
            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("correcto").gameObject.SetActive(false);
            huesos = huesos + 2;
            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
            reto2.transform.Find("Canvas").Find("pantalla12").gameObject.SetActive(true);
            reto2.transform.Find("Canvas").Find("pantalla11").gameObject.SetActive(false);
            paused = false;
            time = 0f;
            Invoke("globo1", 1);
        
        }

        if (boton == btnAceptar12)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("popNo").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla13").gameObject.SetActive(true);
        }

        // This popup is opened by terminar at the end of the pantalla13 bubble; accepting it saves
        // the score and leaves this stage.
        if (boton == btnAceptar13)
        {
           
            pantalla14();
           
        }
        

        // Help popups only close. They never touch paused, so the countdown keeps running while
        // help is open.
        if (boton == btnAceptarAyuda1)
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("popAyuda").gameObject.SetActive(false);
        }

        if (boton == btnAceptarAyuda2)
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("popAyuda").gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Opens the help popup of the variant that the clicked Ayuda button belongs to.
    /// </summary>
    private void ayuda(Button boton)
    {
        if (boton == btnAyuda1)
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("popAyuda").gameObject.SetActive(true);
        }
        if (boton == btnAyuda2)
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("popAyuda").gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Update calls this when the round-one countdown reaches zero. It opens the same Incorrecto
    /// panel as a wrong pick, so a timeout and a wrong answer both lead to the si/no choice.
    /// </summary>
    private void finish()
    {

        if (rand == 0)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("Incorrecto").gameObject.SetActive(true);
            
        }
        else
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("Incorrecto").gameObject.SetActive(true);
            
        }
        

    }
    /// <summary>
    /// Timeout handler for the pantalla11 round, working the same way as finish.
    /// </summary>
    private void finish2()
    {

        if (rand == 0)
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("Incorrecto").gameObject.SetActive(true);
        }
        else
        {
            audios[1].volume = 0.7f;
            playSound("Sound_OpenPopUp", audios[1]);
            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("Incorrecto").gameObject.SetActive(true);
        }
        

    }

    /// <summary>
    /// version is rand at the moment of the click. A correct pick stops the countdown and shows
    /// correcto. A wrong pick shows Incorrecto and leaves paused unchanged, so the countdown keeps
    /// running behind the panel.
    /// </summary>
    private void revisar(Button boton, int version)
    { 
        if (version == 0)
        {
            // The match is on the exact GameObject name, so renaming the bien object in the scene
            // would make every pick count as wrong.
            if (boton.name == "bien")
            {
                reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("correcto").gameObject.SetActive(true);
                paused = false;
                audios[1].volume = 0.7f;
                playSound("Sound_correcto", audios[1]);
            }
            else {
                reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound("Sound_error", audios[1]);
            }

        }
        else
        {

            if (boton.name == "bien")
            {
                reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("correcto").gameObject.SetActive(true);
                paused = false;
                audios[1].volume = 0.7f;
                playSound("Sound_correcto", audios[1]);
            }
            else
            {
                reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound("Sound_error", audios[1]);
            }

        }

        
    }

    /// <summary>
    /// Works like revisar but for pantalla11. btnAceptar9 and btnAceptar11 close its correcto
    /// panels, and Si2 and No2 close its Incorrecto panels.
    /// </summary>
    private void revisar2(Button boton, int version)
    {
        if (version == 0)
        {
            if (boton.name == "bien")
            {
                reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("correcto").gameObject.SetActive(true);
                paused = false;
                audios[1].volume = 0.7f;
                playSound("Sound_correcto", audios[1]);
            }
            else
            {
                reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound("Sound_error", audios[1]);
            }

        }
        else
        {

            if (boton.name == "bien")
            {
                reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("correcto").gameObject.SetActive(true);
                paused = false;
                audios[1].volume = 0.7f;
                playSound("Sound_correcto", audios[1]);
            }
            else
            {
                reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("Incorrecto").gameObject.SetActive(true);
                audios[1].volume = 0.7f;
                playSound("Sound_error", audios[1]);
            }

        }
    }
    

    /// <summary>
    /// Plays the bubble sound and reveals the pantalla12 bubble; only the Invoke after a correct
    /// second round starts it.
    /// </summary>
    private void globo1()
    { audios[1].volume = 0.7f;
    playSound("bubble",audios[1]);
        reto2.transform.Find("Canvas").Find("pantalla12").Find("globo").gameObject.SetActive(true);
    }

    /// <summary>
    /// Invoked by IniciarGlobo once the first bubble's text is complete. It swaps pantalla12 for
    /// pantalla13 and schedules that screen's bubble one second later.
    /// </summary>
    private void pantalla13()
    {
        reto2.transform.Find("Canvas").Find("pantalla12").gameObject.SetActive(false);
        reto2.transform.Find("Canvas").Find("pantalla13").gameObject.SetActive(true);
        Invoke("globo2", 1);
    }

    private void globo2()
    {
        audios[1].volume = 0.7f;
        playSound("bubble",audios[1]);
        reto2.transform.Find("Canvas").Find("pantalla13").Find("globo").gameObject.SetActive(true);
    }

    /// <summary>
    /// Each bubble has three states, read from its Text. Empty text starts a 6-second reveal,
    /// partial text means a reveal is running, and the full message means it is done, so further
    /// clicks are ignored. A click during the reveal jumps to the full text and shortens the wait
    /// for the next step.
    /// </summary>
    private void IniciarGlobo(Button boton)
    {
        if (boton == btnGlobo1)
        {
            if (reto2.transform.Find("Canvas").Find("pantalla12").Find("globo").GetChild(0).GetComponent<Text>().text == "Me costó trabajo escogerlas, ¡pero sin duda mi lindo cachorro estará feliz!")
            {

                return;
            }
            // The text must be empty in the scene for the first click to start the reveal. The
            // next screen is scheduled 9 seconds out, which is 3 seconds after the 6-second reveal
            // ends.
            if (reto2.transform.Find("Canvas").Find("pantalla12").Find("globo").GetChild(0).GetComponent<Text>().text == "")
            {
                label = reto2.transform.Find("Canvas").Find("pantalla12").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(6f, "Me costó trabajo escogerlas, ¡pero sin duda mi lindo cachorro estará feliz!");
                Invoke("pantalla13", 9);
               
            }
            else
            {
                // animationStarted is cleared before the full text is written; otherwise Update
                // would overwrite it with a partial substring on the next frame. The pending
                // pantalla13 call is cancelled and rescheduled, so it fires 3 seconds after the
                // skip instead of at the original time.
                animationStarted = false;
                reto2.transform.Find("Canvas").Find("pantalla12").Find("globo").GetChild(0).GetComponent<Text>().text = "Me costó trabajo escogerlas, ¡pero sin duda mi lindo cachorro estará feliz!";
                CancelInvoke("pantalla13");
                Invoke("pantalla13", 3);
            }
        }

        if (boton == btnGlobo2)
        {
            if (reto2.transform.Find("Canvas").Find("pantalla13").Find("globo").GetChild(0).GetComponent<Text>().text == "Amigo, no puedes salir de casa pero necesitas hacer ejercicio…")
            {

                return;
            }
            // Starts the second reveal. The bark is timed to the end of the 6-second reveal, and
            // the closing popup comes 2 seconds after the bark.
            if (reto2.transform.Find("Canvas").Find("pantalla13").Find("globo").GetChild(0).GetComponent<Text>().text == "")
            {
                label = reto2.transform.Find("Canvas").Find("pantalla13").Find("globo").GetChild(0).GetComponent<Text>();
                animateString(6f, "Amigo, no puedes salir de casa pero necesitas hacer ejercicio…");
                Invoke("ladrido", 6);
                Invoke("terminar", 8);
            }
            else
            {
                // Skipping keeps the same 2-second gap between the bark and the closing popup, now
                // counted from the click.
                animationStarted = false;
                reto2.transform.Find("Canvas").Find("pantalla13").Find("globo").GetChild(0).GetComponent<Text>().text = "Amigo, no puedes salir de casa pero necesitas hacer ejercicio…";
                CancelInvoke("ladrido");
                CancelInvoke("terminar");
                Invoke("ladrido", 3);
                Invoke("terminar", 5);
            }
        }


    }
    /// <summary>
    /// Plays the bark sound scheduled by IniciarGlobo.
    /// </summary>
    private void ladrido()
    {
        audios[1].volume = 0.7f;
        playSound("happy_puppy",audios[1]);
    }
    /// <summary>
    /// Plays the win sound and opens the pantalla13 popup, whose accept button (btnAceptar13) leads
    /// to pantalla14.
    /// </summary>
    private void terminar()
    {
        audios[1].volume = 0.7f;
        playSound("winning",audios[1]);
        reto2.transform.Find("Canvas").Find("pantalla13").Find("pop").gameObject.SetActive(true);
       
    }
    /// <summary>
    /// Saves the score under the same PlayerPrefs key that Update reads when pantalla8 first shows.
    /// It then deactivates this stage's root and activates Reto3 together with its pantalla14.
    /// </summary>
    private void pantalla14()
    {
        PlayerPrefs.SetInt("oda2_oda8_huesos", huesos);

        reto2.SetActive(false);
        // reto2 is already inactive at this point, so this only clears pantalla13's own active
        // flag.
        reto2.transform.Find("Canvas").Find("pantalla13").gameObject.SetActive(false);
        reto3.SetActive(true);
        reto3.transform.Find("Canvas").Find("pantalla14").gameObject.SetActive(true);
    }
   
    /// <summary>
    /// Retry after a wrong answer or a timeout: hides Incorrecto and restarts the round-one
    /// countdown from 180 seconds, leaving the choice buttons available for another pick.
    /// </summary>
    private void Si()
    {
        if (rand == 0)
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("Incorrecto").gameObject.SetActive(false);
            time = 180;
            paused = true;

        }
        else
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("Incorrecto").gameObject.SetActive(false);
            time = 180;
            paused = true;
        }
    }
    /// <summary>
    /// The same retry for the second round, on the pantalla11 panels.
    /// </summary>
    private void Si2()
    {
        if (rand == 0)
        {
            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("Incorrecto").gameObject.SetActive(false);
            time = 180;
            paused = true;

        }
        else
        {
            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("Incorrecto").gameObject.SetActive(false);
            time = 180;
            paused = true;
        }


    }

    /// <summary>
    /// Gives up round one. It leaves pantalla9 for pantalla10 with no points and sets paused to
    /// false, so the countdown stops.
    /// </summary>
    private void No()
    {

        if (rand == 0)
        {

            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("Incorrecto").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("popNo").gameObject.SetActive(true);
            reto2.transform.Find("Canvas").Find("pantalla9").gameObject.SetActive(false);
            paused = false;
            reto2.transform.Find("Canvas").Find("pantalla10").gameObject.SetActive(true);
           
        }
        else
        {
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("Incorrecto").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("popNo").gameObject.SetActive(true);
            reto2.transform.Find("Canvas").Find("pantalla9").gameObject.SetActive(false);
            paused = false;
            reto2.transform.Find("Canvas").Find("pantalla10").gameObject.SetActive(true);
            
        }
    }

    /// <summary>
    /// Gives up round two and jumps to pantalla13, skipping pantalla12; the pantalla13 bubble is
    /// scheduled one second later.
    /// </summary>
    private void No2()
    {
        if (rand == 0)
        {
            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("Incorrecto").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("popNo").gameObject.SetActive(true);
            reto2.transform.Find("Canvas").Find("pantalla11").gameObject.SetActive(false);
            paused = false;
            reto2.transform.Find("Canvas").Find("pantalla13").gameObject.SetActive(true);
            Invoke("globo2", 1);

        }
        else
        {
            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("Incorrecto").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("popNo").gameObject.SetActive(true);
            reto2.transform.Find("Canvas").Find("pantalla11").gameObject.SetActive(false);
            reto2.transform.Find("Canvas").Find("pantalla13").gameObject.SetActive(true);
            paused = false;
            Invoke("globo2", 1);
        }

    }

   

    //********************************************************************************
	 
	public void animateString (float time, string t){
		// Only stores the target text and the duration. Update does the reveal each frame and
		// writes into label, which callers set before calling this.
		text = t;
		// The parameter time hides the countdown field of the same name here, so starting a reveal
		// never changes the countdown.
		timeAnimation = time;
		timeTotal = timeAnimation;
		// Once set, animationStarted stays true after the reveal ends, so Update keeps writing the
		// full text each frame until a skip clears it.
		animationStarted = true;
	}
	
	/*
	 * method : update  
	 * params : none
	 * does   : update of variables in the scene in the period of time  
	 * return : none
	 */
	void Update() 
	{
        

        // Loads the score only once, on the first frame pantalla8 is active. PlayerPrefs.GetInt
        // returns 0 for a key that was never set, so a first run starts at 0.
        if (reto2.transform.Find("Canvas").Find("pantalla8").gameObject.activeInHierarchy==true && actividad==false)
        {
            huesos = PlayerPrefs.GetInt("oda2_oda8_huesos");
            actividad = true;
           
        }

        // Refreshes the score label every frame on whichever screen is active. The chain checks
        // pantalla8, pantalla9, pantalla10 and pantalla11 in that order and updates only the first
        // one that is active.
        if (reto2.transform.Find("Canvas").Find("pantalla8").gameObject.activeInHierarchy == true )
        {
        
          
            reto2.transform.Find("Canvas").Find("pantalla8").Find("huesos").GetChild(0).GetComponent<Text>().text="" + huesos;
        }
        else if(reto2.transform.Find("Canvas").Find("pantalla9").gameObject.activeInHierarchy == true)
            {
                //ASIGNAR TODAS LAS VARIABLES
                if (rand == 0)
                {
                    reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                }
                else
                {
                    reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                }
                
            }
                else if(reto2.transform.Find("Canvas").Find("pantalla10").gameObject.activeInHierarchy == true)
                {
                    //ASIGNAR TODAS LAS VARIABLES
                    reto2.transform.Find("Canvas").Find("pantalla10").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                }
                else if (reto2.transform.Find("Canvas").Find("pantalla11").gameObject.activeInHierarchy == true)
                {
                    //signar todas las variables
                    if (rand == 0)
                    {
                        reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                    }
                    else
                    {
                        reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("huesos").GetChild(0).GetComponent<Text>().text = "" + huesos;
                    }    

                }
       
		// The countdown runs only while paused is true. For example, time at 125.7 gives
		// (int)(125.7/60) = 2 and (int)(125.7%60) = 5, which displays as 02:05.
		if(paused){
			time -= Time.deltaTime;
		
			// On reaching zero, the countdown stops itself and the active round's timeout panel
			// opens. The return skips the text reveal for this one frame.
			if(time <= 0){
				paused=false;
                if (reto2.transform.Find("Canvas").Find("pantalla9").gameObject.activeInHierarchy == true)
                {
                    finish();
                }
                else if (reto2.transform.Find("Canvas").Find("pantalla11").gameObject.activeInHierarchy == true)
                {
                    finish2();
                }
				return;
			}else{
				
				if (reto2.transform.Find("Canvas").Find("pantalla9").gameObject.activeInHierarchy == true )
                  {
                    //ASIGNAR TODAS LAS VARIABLES
                     if (rand == 0)
                    {
                        // The label is rewritten only while time is above zero, so the last value
                        // shown before the timeout panel is 00:00 or just above it.
                        reto2.transform.Find("Canvas").Find("pantalla9").Find("1").Find("cronometro").GetChild(0).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", (int)(time / 60), (int)(time % 60));
                    }
                    else
                    {
                        reto2.transform.Find("Canvas").Find("pantalla9").Find("2").Find("cronometro").GetChild(0).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", (int)(time / 60), (int)(time % 60));
                    }
                }
                    else if (reto2.transform.Find("Canvas").Find("pantalla11").gameObject.activeInHierarchy == true )
                    {
                            //ASIGNAR TODAS LAS VARIABLES
                        if (rand == 0)
                        {
                            reto2.transform.Find("Canvas").Find("pantalla11").Find("1").Find("cronometro").GetChild(0).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", (int)(time / 60), (int)(time % 60));
                        }
                        else
                        {
                            reto2.transform.Find("Canvas").Find("pantalla11").Find("2").Find("cronometro").GetChild(0).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", (int)(time / 60), (int)(time % 60));
                        }
                    }
				
			}
		}
		
		if(animationStarted){
			// Example: a 6-second reveal of a 60-character text, 1.5 seconds in, has timeAnimation
			// at 4.5, so it shows (6 - 4.5) * 60 / 6 = 15 characters.
			timeAnimation -= Time.deltaTime;
			if(timeAnimation <= 0){
				// Clamping at zero makes the computed length equal text.Length at the end, so
				// Substring never asks for more characters than exist.
				timeAnimation = 0;
			}
			// Multiplying before dividing keeps the fraction in float. The cast truncates, so the
			// last character appears only once the clamp is reached.
			label.text = text.Substring( 0 , (int)(((timeTotal-timeAnimation) * text.Length) / timeTotal) );
		}
	}

	//audios

    private void playSound(string soundName, AudioSource audioSource){
        // Loading is asynchronous, so the sound starts a little after the call. Callers set the
        // volume first, and because they all use audios[1], a newly loaded clip replaces one that
        // is still playing.
        StartCoroutine(pSound(soundName,audioSource));
}
    private IEnumerator pSound(string soundName, AudioSource audioSource)
    {
        string pathToDownload = String.Empty;
		// In the macOS editor, sounds are read from StreamingAssets; on every other platform,
		// including other editors, they are read from persistentDataPath, where the .ogg files
		// must already exist.
		if (Application.platform == RuntimePlatform.OSXEditor)
		{
			pathToDownload = Application.streamingAssetsPath;
		}
		else 
		{
			pathToDownload = Application.persistentDataPath;
		}
		// Spaces become underscores and .ogg is appended, so "Sound_error" loads Sound_error.ogg.
		string newName = soundName.Replace (" ", "_");
		print ("path: " + pathToDownload);
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Yielding the WWW suspends the coroutine until the load finishes.
        yield return audio;
        // The arguments ask for a 3D clip that streams while it plays, decoded as Ogg Vorbis.
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);
        audioSource.Play();		
	}
}
