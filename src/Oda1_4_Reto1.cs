/*
 * Runs a five-door quiz inside the menu script's first challenge panel. Five distinct questions
 * are drawn at random from ten, one per door, and each correct answer adds a mask to a tally saved
 * in PlayerPrefs. Control flows from Start, which finds objects and wires buttons, to
 * abrirPuerta(1) on entry, then entrarPuerta when a door is pressed, then mostrarPregunta after
 * two seconds, then evaluarPregunta on each answer click, and finally siguientePuerta once a hit
 * or a second miss is accepted. The shared field banderaPuerta holds the current door number, 1 to
 * 5, and picks that door's slot in preguntasRandom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oda1_4_Reto1 : MonoBehaviour
{

	/// <summary>
	/// Current door number, 1 to 5. It is set to 1 by entrarPuerta(1) and advanced by
	/// siguientePuerta; mostrarPregunta uses it to pick the question.
	/// </summary>
	int banderaPuerta;

	Button btnAceptarAcierto, btnAceptarError1, btnAceptarError2, btnAceptarFinReto, btnEntrar, btnAceptarIndicacion, btnPuerta1, btnPuerta2, btnPuerta3, btnPuerta4, btnPuerta5, btnOpcionA, btnOpcionB, btnOpcionC;

	GameObject fondoPuerta1, fondoPuerta2, fondoPuerta3, fondoPuerta4, fondoPuerta5;

	
	GameObject mascaraFeliz;
	int mascarasReto, mascarasTotal;

	Text mascarasText;

	Oda1_4_Menu menuScript;
	GameObject popIndicacion, popAcierto, popError1, popError2, popFinReto;

	Oda1_1ASoundManager soundManager;
	GameObject puntuacion;
	/// <summary>
	/// Filled in Start in scene order, so preguntas[0] is Pregunta1 and puertas[0] is Puerta1.
	/// </summary>
	readonly List<GameObject> preguntas = new List<GameObject>(), puertas = new List<GameObject>();
	/// <summary>
	/// Holds five distinct question numbers from 1 to 10, one per door in door order.
	/// </summary>
	List<int> preguntasRandom = new List<int>();
	/// <summary>
	/// Correct option per question index: 1 is btnA, 2 is btnB, 3 is btnC. For example, Pregunta2
	/// is index 1, whose value 3 makes btnC correct.
	/// </summary>
	readonly int[] respuestas = { 1, 3, 2, 2, 1, 2, 3, 1, 3, 3 };

	void Start()
	{
		menuScript = transform.GetComponent<Oda1_4_Menu>();
		soundManager = transform.GetComponent<Oda1_1ASoundManager>();

		// Every lookup is by child name under retos[0], so renaming a scene object makes these
		// lines fail.
		puntuacion = menuScript.retos[0].transform.Find("puntuacion").gameObject;
		mascarasText = puntuacion.transform.Find("Text").GetComponent<Text>();
		mascaraFeliz = menuScript.retos[0].transform.Find("MascaraFeliz").gameObject;

		popIndicacion = menuScript.retos[0].transform.Find("popIndicacion").gameObject;
		popFinReto = menuScript.retos[0].transform.Find("popFinReto").gameObject;

		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta1").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta2").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta3").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta4").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta5").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta6").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta7").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta8").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta9").gameObject);
		preguntas.Add(menuScript.retos[0].transform.Find("Pregunta10").gameObject);

		puertas.Add(menuScript.retos[0].transform.Find("Puerta1").gameObject);
		puertas.Add(menuScript.retos[0].transform.Find("Puerta2").gameObject);
		puertas.Add(menuScript.retos[0].transform.Find("Puerta3").gameObject);
		puertas.Add(menuScript.retos[0].transform.Find("Puerta4").gameObject);
		puertas.Add(menuScript.retos[0].transform.Find("Puerta5").gameObject);

		fondoPuerta1 = puertas[0].transform.Find("fondo2").gameObject;
		fondoPuerta2 = puertas[1].transform.Find("fondo2").gameObject;
		fondoPuerta3 = puertas[2].transform.Find("fondo2").gameObject;
		fondoPuerta4 = puertas[3].transform.Find("fondo2").gameObject;
		fondoPuerta5 = puertas[4].transform.Find("fondo2").gameObject;

		btnEntrar = menuScript.retos[0].transform.Find("btnEntrar").GetComponent<Button>();
		btnAceptarIndicacion = popIndicacion.transform.Find("btnAceptar").GetComponent<Button>();
		btnAceptarFinReto = popFinReto.transform.Find("btnAceptar").GetComponent<Button>();

		btnPuerta1 = puertas[0].transform.Find("btnPuerta").GetComponent<Button>();
		btnPuerta2 = puertas[1].transform.Find("btnPuerta").GetComponent<Button>();
		btnPuerta3 = puertas[2].transform.Find("btnPuerta").GetComponent<Button>();
		btnPuerta4 = puertas[3].transform.Find("btnPuerta").GetComponent<Button>();
		btnPuerta5 = puertas[4].transform.Find("btnPuerta").GetComponent<Button>();

		preguntasRandom = new List<int>();

		btnEntrar.onClick.AddListener(() => { abrirPuerta(1); });
		btnAceptarIndicacion.onClick.AddListener(() => { cerrarPopUp("AceptarIndicacion"); });
		// Closes the end popup, then hands control to the menu's challenge 6.
		btnAceptarFinReto.onClick.AddListener(() => { cerrarPopUp("AceptarFinReto"); menuScript.abrirReto(6); });

		btnPuerta1.onClick.AddListener(() => { entrarPuerta(1); });
		btnPuerta2.onClick.AddListener(() => { entrarPuerta(2); });
		btnPuerta3.onClick.AddListener(() => { entrarPuerta(3); });
		btnPuerta4.onClick.AddListener(() => { entrarPuerta(4); });
		btnPuerta5.onClick.AddListener(() => { entrarPuerta(5); });
	}


	/// <summary>
	/// Hides every door before showing the requested one. Only door 1 starts a run: it draws the
	/// questions, reloads the saved tally and shows the instructions half a second later.
	/// </summary>
	public void abrirPuerta(int puerta)
	{
		desactivarPuertas();

		switch (puerta)
		{
			case 1:
				puertas[0].SetActive(true);

				seleccionaPreguntas();
				obtenerPlayerPrefs();
				Invoke("mostrarIndicacion", 0.5f);
				break;
			case 2:
				puertas[1].SetActive(true);
				break;
			case 3:
				puertas[2].SetActive(true);
				break;
			case 4:
				puertas[3].SetActive(true);
				break;
			case 5:
				puertas[4].SetActive(true);
				break;
		}
	}
    #region Preguntas

    void seleccionaPreguntas()
	{
		int rand = 0;

		for (int i = 0; i < 5; i++)
		{
			// With integer arguments the upper bound is exclusive, so values run from 1 to 10,
			// matching Pregunta1 to Pregunta10.
			rand = UnityEngine.Random.Range(1, 11);
			// A repeated draw undoes the increment, so the loop ends only after five distinct
			// numbers are stored.
			if (preguntasRandom.Contains(rand))
			{
				i--;
				continue;
			}
			else
			{
				preguntasRandom.Add(rand);
			}
		}
	}

	void desactivarPuertas()
	{
		for (int i = 0; i < puertas.Count; i++) puertas[i].SetActive(false);
	}

	void mostrarIndicacion()
	{
		soundManager.playSound("Sound_OpenPopUp_10", 1);
		popIndicacion.SetActive(true);
	}

	void cerrarPopUp(string popUp)
	{
		soundManager.playSound("Sound_Cerrar_3", 1);

		switch (popUp)
		{
			case "AceptarIndicacion":
				popIndicacion.SetActive(false);

				break;
			case "AceptarFinReto":
				popFinReto.SetActive(false);

				break;
		}
	}

	/// <summary>
	/// Shows the chosen door's fondo2 background and opens its question two seconds later.
	/// </summary>
	public void entrarPuerta(int puerta)
	{
		desactivarFondos();

		switch (puerta)
		{
			case 1:
				fondoPuerta1.SetActive(true);
				// Only door 1 sets the flag. For later doors, siguientePuerta has already advanced
				// it, so button n matches banderaPuerta n in the normal flow.
				banderaPuerta = 1;
				Invoke("mostrarPregunta", 2f);
				break;
			case 2:
				fondoPuerta2.SetActive(true);
				Invoke("mostrarPregunta", 2f);
				break;
			case 3:
				fondoPuerta3.SetActive(true);
				Invoke("mostrarPregunta", 2f);
				break;
			case 4:
				fondoPuerta4.SetActive(true);
				Invoke("mostrarPregunta", 2f);
				break;
			case 5:
				fondoPuerta5.SetActive(true);
				Invoke("mostrarPregunta", 2f);
				break;
		}
	}

	void mostrarPregunta()
	{
        // intentos is captured by the three answer closures below. It counts clicks on this
        // question only and restarts at 0 on each call.
        int index = 0, intentos = 0;

        desactivarPreguntas();

        // Example: with banderaPuerta 3 and preguntasRandom [7,2,9,4,1], the slot value is 9 and
        // index is 8, which shows Pregunta9.
        index = preguntasRandom[banderaPuerta-1] - 1;

        preguntas[index].SetActive(true);
		soundManager.playSound("Sound_OpenPopUp_10", 1);

		// The popups and buttons are looked up again for each question, because every question
		// object has its own copies.
		popAcierto = preguntas[index].transform.Find("popAcierto").gameObject;
		popError1 = preguntas[index].transform.Find("popError1").gameObject;
		popError2 = preguntas[index].transform.Find("popError2").gameObject;
		btnOpcionA = preguntas[index].transform.Find("btnA").GetComponent<Button>();
		btnOpcionB = preguntas[index].transform.Find("btnB").GetComponent<Button>();
		btnOpcionC = preguntas[index].transform.Find("btnC").GetComponent<Button>();
		btnAceptarAcierto = popAcierto.transform.Find("Button").GetComponent<Button>();
		btnAceptarError1 = popError1.transform.Find("Button").GetComponent<Button>();
		btnAceptarError2 = popError2.transform.Find("Button").GetComponent<Button>();

		puntuacion.SetActive(true);
		mascarasText.text = "" + mascarasTotal;

		// Clears old handlers before adding new ones; otherwise a question shown again would also
		// run closures holding an earlier index and count.
		btnOpcionA.onClick.RemoveAllListeners();
		btnOpcionB.onClick.RemoveAllListeners();
		btnOpcionC.onClick.RemoveAllListeners();
		btnAceptarAcierto.onClick.RemoveAllListeners();
		btnAceptarError1.onClick.RemoveAllListeners();
		btnAceptarError2.onClick.RemoveAllListeners();

        btnOpcionA.onClick.AddListener(() => { intentos++; evaluarPregunta(btnOpcionA, index, intentos); });
		btnOpcionB.onClick.AddListener(() => { intentos++; evaluarPregunta(btnOpcionB, index, intentos); });
		btnOpcionC.onClick.AddListener(() => { intentos++; evaluarPregunta(btnOpcionC, index, intentos); });

		// A hit closes the question, saves the raised tally and shows the happy mask before moving
		// on.
		btnAceptarAcierto.onClick.AddListener(() => {
			popAcierto.SetActive(false);
			preguntas[index].SetActive(false);
			
			soundManager.playSound("Sound_Cerrar_3", 1);

			mascarasTotal++;
			mascarasText.text = "" + mascarasTotal;
			PlayerPrefs.SetInt("mascarasODA1_ODA4", mascarasTotal);

			mascaraFeliz.SetActive(true);
			// The mask hides at 1.5 s and the next door opens at 1.8 s, so the mask is gone just
			// before the door appears.
			Invoke("ocultarMascara", 1.5f);
			Invoke("siguientePuerta", 1.8f);
		});
		// After a first miss, the player is only returned to the same question to try again.
		btnAceptarError1.onClick.AddListener(() => {
			popError1.SetActive(false);
			soundManager.playSound("Sound_Cerrar_3", 1);
		});
		// After a second miss, the game moves to the next door without adding to the tally.
		btnAceptarError2.onClick.AddListener(() => {
			popError2.SetActive(false);
			soundManager.playSound("Sound_Cerrar_3", 1);
			siguientePuerta();
		});
	}

	/// <summary>
	/// Compares the clicked button's name with respuestas[num] to decide between a hit and a miss.
	/// </summary>
	void evaluarPregunta(Button bot, int num, int intentos)
	{
		switch (bot.name)
		{
			case "btnA":
				if (respuestas[num] == 1)
				{
					popAcierto.SetActive(true);
					soundManager.playSound("Sound_correcto_10", 1);
				}
				else
				{
					// Example: a wrong A click gives intentos 1 and shows popError1; a following
					// wrong B click gives 2 and shows popError2, whose button advances.
					if(intentos == 2) 
					{
						popError2.SetActive(true);
						soundManager.playSound("Sound_incorrecto_19", 1);
					}
					else popError1.SetActive(true);
					soundManager.playSound("Sound_incorrecto_19", 1);
				}
				break;
			case "btnB":
				if (respuestas[num] == 2)
				{
					popAcierto.SetActive(true);
					soundManager.playSound("Sound_correcto_10", 1);
				}
				else
				{
					if(intentos == 2) 
					{
						popError2.SetActive(true);
						soundManager.playSound("Sound_incorrecto_19", 1);
					}
					else popError1.SetActive(true);
					soundManager.playSound("Sound_incorrecto_19", 1);
				}
				break;
			case "btnC":
				if (respuestas[num] == 3)
				{
					popAcierto.SetActive(true);
					soundManager.playSound("Sound_correcto_10", 1);
				}
				else
				{
					if(intentos == 2) 
					{
						popError2.SetActive(true);
						soundManager.playSound("Sound_incorrecto_19", 1);
					}
					else popError1.SetActive(true);
					soundManager.playSound("Sound_incorrecto_19", 1);
				}
				break;
		}
	}

	void desactivarPreguntas()
	{
		// Hides all ten questions; this assumes Start found all ten.
		for (int i = 0; i < 10; i++) preguntas[i].SetActive(false);
	}

	void desactivarFondos()
	{
		fondoPuerta1.SetActive(false);
		fondoPuerta2.SetActive(false);
		fondoPuerta3.SetActive(false);
		fondoPuerta4.SetActive(false);
		fondoPuerta5.SetActive(false);
	}

	/// <summary>
	/// Hides the score and questions, then advances the door counter.
	/// </summary>
	void siguientePuerta()
	{
		puntuacion.SetActive(false);
		desactivarPreguntas();
		banderaPuerta++;
		// Doors 2 to 5 open in turn; after door 5 the counter reaches 6 and the end popup is shown
		// instead.
		if (banderaPuerta < 6) abrirPuerta(banderaPuerta);
		else { popFinReto.SetActive(true); soundManager.playSound("Sound_OpenPopUp_10", 1); }
	}

	void obtenerPlayerPrefs()
	{
		// GetInt returns 0 when the key is absent, so a first run starts the tally at zero. Later
		// runs resume from the saved count.
		mascarasTotal = PlayerPrefs.GetInt("mascarasODA1_ODA4");
	}

	void ocultarMascara()
	{
		mascaraFeliz.SetActive(false);
	}

    #endregion Preguntas
}
