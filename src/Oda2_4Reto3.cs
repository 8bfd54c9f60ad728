/*
 * Runs one challenge screen of a Unity activity: it shows a speech balloon with a typewriter
 * sentence, then an intro popup, then four pairs of happy/sad droplet buttons that the player
 * answers against one of two randomly chosen tables, scoring stars. Start caches every child
 * object and button by hierarchy name or index and wires all click handlers. Update starts the
 * sequence the first time the Reto3 object becomes active, and it drives the text animation that
 * animateString sets up. Stars are loaded from PlayerPrefs when the balloon appears and saved only
 * when the final popup is closed, just before the Reto4 object is switched on. Sounds are loaded
 * from disk as OGG files each time they play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Oda2_4Reto3 : MonoBehaviour
{

		/// <summary>
		/// Fixed hierarchy references: pantalla1 is the first grandchild of Reto3, and Menu is
		/// Reto3's child 0, child 1.
		/// </summary>
		GameObject Reto3Obj, Reto4Obj, popInicial, globoNiña, pantalla1, objEstrellas, popFinal, Menu;
		/// <summary>
		/// b makes the Reto3 start run once; g1–g4 lock each droplet pair after its first answer; m
		/// tracks whether the side menu is open.
		/// </summary>
		bool b, animationStarted, g1, g2, g3, g4, m;
		Vector3 posIni;
		/// <summary>
		/// rand picks which answer table is in play (0 or 1); estrellas is the running star score.
		/// </summary>
		int rand, estrellas;
		/// <summary>
		/// timeTotal keeps the full duration so Update can compute the elapsed fraction from the
		/// counting-down timeAnimation.
		/// </summary>
		float timeAnimation, timeTotal;
		string text;
		Button btnAceptarInicial, gota1F, gota1T, gota2F, gota2T, gota3F, gota3T, gota4F, gota4T, btnPopFinal, btnMenu, btnFicha, btnGlosario, btnCreditos, zonaFicha, btnInicio;
		Button btnGlobo1;
		Text label;
		AudioSource[] audios;

		void Start ()
		{
				Reto3Obj = transform.Find ("Reto3").gameObject;
				Reto4Obj = transform.Find ("Reto4").gameObject;
				pantalla1 = Reto3Obj.transform.GetChild (0).GetChild (0).gameObject;
				globoNiña = pantalla1.transform.Find ("pop1").gameObject;
				popInicial = pantalla1.transform.Find ("pop").gameObject;
				objEstrellas = pantalla1.transform.Find ("estrellas").gameObject;
				popFinal = pantalla1.transform.Find ("popFinal").gameObject;
				btnPopFinal = popFinal.transform.GetChild (3).GetComponent<Button> ();

				btnAceptarInicial = popInicial.transform.GetChild (3).GetComponent<Button> ();
				gota1F = pantalla1.transform.Find ("gotaF1").GetComponent<Button> ();
				gota1T = pantalla1.transform.Find ("gotaT1").GetComponent<Button> ();
				gota2F = pantalla1.transform.Find ("gotaF2").GetComponent<Button> ();
				gota2T = pantalla1.transform.Find ("gotaT2").GetComponent<Button> ();
				gota3F = pantalla1.transform.Find ("gotaF3").GetComponent<Button> ();
				gota3T = pantalla1.transform.Find ("gotaT3").GetComponent<Button> ();
				gota4F = pantalla1.transform.Find ("gotaF4").GetComponent<Button> ();
				gota4T = pantalla1.transform.Find ("gotaT4").GetComponent<Button> ();
				Menu = Reto3Obj.transform.GetChild (0).GetChild (1).gameObject;
				btnMenu = Menu.transform.GetChild (0).GetComponent<Button> ();
				btnFicha = Menu.transform.GetChild (1).GetChild (0).GetComponent<Button> ();
				btnGlosario = Menu.transform.GetChild (1).GetChild (1).GetComponent<Button> ();
				btnCreditos = Menu.transform.GetChild (1).GetChild (2).GetComponent<Button> ();
				btnInicio = Menu.transform.GetChild (1).GetChild (3).GetComponent<Button> ();
				zonaFicha = Menu.transform.GetChild (2).GetChild (4).GetComponent<Button> ();
				// Index 0 is used for background music and index 1 for effects, so the object
				// needs at least two AudioSource components.
				audios = GetComponents<AudioSource> ();

				btnAceptarInicial.onClick.AddListener (() => {
						cerrarPopInicial ();
				});


				gota1F.onClick.AddListener (() => {
						validarGotas (gota1F);
				});
				gota1T.onClick.AddListener (() => {
						validarGotas (gota1T);
				});
				gota2F.onClick.AddListener (() => {
						validarGotas (gota2F);
				});
				gota2T.onClick.AddListener (() => {
						validarGotas (gota2T);
				});
				gota3F.onClick.AddListener (() => {
						validarGotas (gota3F);
				});
				gota3T.onClick.AddListener (() => {
						validarGotas (gota3T);
				});
				gota4F.onClick.AddListener (() => {
						validarGotas (gota4F);
				});
				gota4T.onClick.AddListener (() => {
						validarGotas (gota4T);
				});
				btnPopFinal.onClick.AddListener (() => {
						cerrarPopFinal ();
				});
				btnMenu.onClick.AddListener (() => {
						AbrirMenu ();
				});
				btnFicha.onClick.AddListener (() => {
						abrirExtras (btnFicha);
				});
				btnGlosario.onClick.AddListener (() => {
						abrirExtras (btnGlosario);
				});
				btnCreditos.onClick.AddListener (() => {
						abrirExtras (btnCreditos);
				});
				zonaFicha.onClick.AddListener (() => {
						cerrarExtras ();
				});
				btnInicio.onClick.AddListener (() => {
						abrirExtras (btnInicio);
				});

				btnGlobo1 = pantalla1.transform.Find ("pop1").GetComponent<Button> ();
				btnGlobo1.onClick.AddListener (() => {
						accionGlobo1 ();
				});


		}
	
		void Update ()
		{
				// Fires only on the first frame where Reto3 is active in the hierarchy; b stays
				// true afterwards, so globo1 is never scheduled again.
				if (Reto3Obj.activeInHierarchy && !b) {
						b = true;
						Invoke ("globo1", 0.2f);
				}

				if (!animationStarted)
						return;
				
				timeAnimation -= Time.deltaTime;
				
				// Clamping at zero makes the last substring exactly the whole text instead of
				// overrunning it.
				if (timeAnimation <= 0f)
						timeAnimation = 0f;
				
				// Shows a prefix sized by elapsed fraction: for a 5 s animation of a 70-character
				// string, after 2 s it shows (5−3)·70/5 = 28 characters.
				label.text = text.Substring (0, (int)((timeTotal - timeAnimation) * text.Length / timeTotal));
		}

		/// <summary>
		/// Begins a typewriter reveal of t over time seconds into the current label; label must be
		/// assigned before the next Update.
		/// </summary>
		public void animateString (float time, string t)
		{
				text = t;
				timeAnimation = time;
				timeTotal = timeAnimation;
				animationStarted = true;
		}

		void globo1 ()
		{
				// Returns 0 when the key has never been saved, so the first run starts from zero
				// stars.
				estrellas = PlayerPrefs.GetInt ("od2_od4_estrellas");
				objEstrellas.transform.GetChild (1).GetComponent<Text> ().text = estrellas.ToString ();
				// Integer Random.Range excludes the upper bound, so rand is 0 or 1.
				rand = Random.Range (0, 2);
				globoNiña.SetActive (true);
		}

		void accionGlobo1 ()
		{
				// Once the full sentence is shown, further balloon clicks do nothing.
				if (globoNiña.transform.GetChild (0).GetComponent<Text> ().text == "Bongo tiene sed, pero el agua del río parece estar muy contaminada.") {
						return;
				}
				label = globoNiña.transform.GetChild (0).GetComponent<Text> ();
				// First click starts a 5 s reveal and opens the popup half a second after it ends.
				if (label.text == string.Empty) {
						Invoke ("abrirPopInicial", 5.5f);
						animateString (5f, "Bongo tiene sed, pero el agua del río parece estar muy contaminada.");
				} else {
						// A click during the reveal skips it: every pending Invoke on this
						// component is cancelled (including the 5.5 s popup), the animation is
						// stopped, the full text is set and the popup is rescheduled for 4 s.
						CancelInvoke ();
						animationStarted = false;
						label.text = "Bongo tiene sed, pero el agua del río parece estar muy contaminada.";
						Invoke ("abrirPopInicial", 4f);
				}
		}

		void abrirPopInicial ()
		{
				popInicial.SetActive (true);
		}

		void cerrarPopInicial ()
		{
				pantalla1.transform.Find ("fondoNeutro").gameObject.SetActive (true);
				audios [0].volume = 0.4f;
				playSound ("Seeing_Is_Believing_master", audios [0]);
				// The table shown here must match the rand branch used in validarGotas.
				if (rand == 0) {
						pantalla1.transform.Find ("tabla1").gameObject.SetActive (true);
				} else {
						pantalla1.transform.Find ("tabla2").gameObject.SetActive (true);
				}
				//Habilitados botones gota Feliz
				pantalla1.transform.Find ("gotaF1").gameObject.SetActive (true);
				pantalla1.transform.Find ("gotaF2").gameObject.SetActive (true);
				pantalla1.transform.Find ("gotaF3").gameObject.SetActive (true);
				pantalla1.transform.Find ("gotaF4").gameObject.SetActive (true);
				//habilitados botones gota Triste
				pantalla1.transform.Find ("gotaT1").gameObject.SetActive (true);
				pantalla1.transform.Find ("gotaT2").gameObject.SetActive (true);
				pantalla1.transform.Find ("gotaT3").gameObject.SetActive (true);
				pantalla1.transform.Find ("gotaT4").gameObject.SetActive (true);
		}

		/// <summary>
		/// Each pair (F and T with the same number) accepts only one answer, and whichever button
		/// is pressed first sets its flag. The correct buttons are F1, T2, T3, F4 when rand is 0
		/// and T1, F2, T3, T4 when rand is 1. Each correct answer adds 2 stars, so a round adds 0
		/// to 8.
		/// </summary>
		void validarGotas (Button bot)
		{
				if (rand == 0) {
						if (bot.name == "gotaF1" && g1 == false) {			
								// The pressed button takes the marked sprite from the hidden
								// gotaFelizB/gotaTristeB images whether the answer is right or
								// wrong.
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								estrellas += 2;
								playSound ("GanarEstrella", audios [1]);
								g1 = true;
						} else if (bot.name == "gotaT1" && g1 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g1 = true;
						} else if (bot.name == "gotaF2" && g2 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g2 = true;
						} else if (bot.name == "gotaT2" && g2 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								estrellas += 2;
								playSound ("GanarEstrella", audios [1]);
								g2 = true;
						} else if (bot.name == "gotaF3" && g3 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g3 = true;
						} else if (bot.name == "gotaT3" && g3 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								estrellas += 2;
								g3 = true;
								playSound ("GanarEstrella", audios [1]);
						} else if (bot.name == "gotaF4" && g4 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								estrellas += 2;
								g4 = true;
								playSound ("GanarEstrella", audios [1]);
						} else if (bot.name == "gotaT4" && g4 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g4 = true;
						}

				} else if (rand == 1) {
						if (bot.name == "gotaF1" && g1 == false) {			
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g1 = true;
						} else if (bot.name == "gotaT1" && g1 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								estrellas += 2;
								playSound ("GanarEstrella", audios [1]);
								g1 = true;
						} else if (bot.name == "gotaF2" && g2 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								estrellas += 2;
								g2 = true;
								playSound ("GanarEstrella", audios [1]);
						} else if (bot.name == "gotaT2" && g2 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g2 = true;
						} else if (bot.name == "gotaF3" && g3 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g3 = true;
						} else if (bot.name == "gotaT3" && g3 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								estrellas += 2;
								playSound ("GanarEstrella", audios [1]);
								g3 = true;
						} else if (bot.name == "gotaF4" && g4 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaFelizB").GetComponent<Image> ().sprite;
								playSound ("Sound_error", audios [1]);
								g4 = true;
						} else if (bot.name == "gotaT4" && g4 == false) {
								bot.GetComponent<Image> ().sprite = pantalla1.transform.Find ("gotaTristeB").GetComponent<Image> ().sprite;
								estrellas += 2;
								playSound ("GanarEstrella", audios [1]);
								g4 = true;
						}
				} 
				// Refreshes the star counter after every click, including clicks on a pair that is
				// already locked.
				objEstrellas.transform.GetChild (1).GetComponent<Text> ().text = estrellas.ToString ();
				// Once all four pairs are answered, the final popup appears 2 s later.
				if (g1 == true && g2 == true && g3 == true && g4 == true) {
						Invoke ("sonidoFinal", 2);	
				}
		}

		void sonidoFinal ()
		{
				popFinal.SetActive (true);
				playSound ("TerminarReto", audios [1]);
		}

		void cerrarPopFinal ()
		{
				// The score is written to PlayerPrefs only here, so leaving before closing this
				// popup keeps the previous saved value.
				Reto3Obj.SetActive (false);
				PlayerPrefs.SetInt ("od2_od4_estrellas", estrellas);
				Reto4Obj.SetActive (true);
		}

		void AbrirMenu ()
		{
				// Plays the open or close animation on the menu panel depending on the stored
				// state, then flips it.
				if (m == false) {
						Menu.transform.GetChild (1).GetComponent<Animator> ().Play ("menuAbrir");
						m = true;
				} else {
						Menu.transform.GetChild (1).GetComponent<Animator> ().Play ("menuCerrar");
						m = false;
				}
		}

		/// <summary>
		/// Picks the action by the button's GameObject name: "1"–"3" show the extras panel with its
		/// child 1–3, and "4" reactivates the Clon object held by the Oda2_4Reto1 component on this
		/// object and destroys this whole GameObject.
		/// </summary>
		void abrirExtras (Button bot)
		{
				if (bot.name == "1") {
						Menu.transform.GetChild (2).gameObject.SetActive (true);
						Menu.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
				} else if (bot.name == "2") {
						Menu.transform.GetChild (2).gameObject.SetActive (true);
						Menu.transform.GetChild (2).GetChild (2).gameObject.SetActive (true);
				} else if (bot.name == "3") {
						Menu.transform.GetChild (2).gameObject.SetActive (true);
						Menu.transform.GetChild (2).GetChild (3).gameObject.SetActive (true);
				} else if (bot.name == "4") {
						GetComponent<Oda2_4Reto1> ().Clon.SetActive (true);
						Destroy (gameObject);
				}
		}

		/// <summary>
		/// Hides the panel and all three extras pages, so whichever one was opened is closed.
		/// </summary>
		void cerrarExtras ()
		{
				Menu.transform.GetChild (2).gameObject.SetActive (false);
				Menu.transform.GetChild (2).GetChild (3).gameObject.SetActive (false);
				Menu.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);
				Menu.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
		}

		/// <summary>
		/// Runs asynchronously, so the clip starts only after the file finishes loading, and a
		/// later call on the same source replaces the clip.
		/// </summary>
		void playSound (string soundName, AudioSource audioSource)
		{
				StartCoroutine (pSound (soundName, audioSource));	
		}
	
		IEnumerator pSound (string soundName, AudioSource audioSource)
		{
				string pathToDownload = string.Empty;

				// In the macOS editor files come from StreamingAssets; on every other platform
				// they come from the persistent data folder.
				if (Application.platform == RuntimePlatform.OSXEditor) {
						pathToDownload = Application.streamingAssetsPath;
				} else {
						pathToDownload = Application.persistentDataPath;
				}

				// Spaces become underscores, so "Sound error" would load "Sound_error.ogg".
				string newName = soundName.Replace (" ", "_");
				print ("path: " + pathToDownload);
				WWW audio = new WWW ("file://" + pathToDownload + "/" + newName + ".ogg"); 
				yield return audio;
				// Loads the file as a streamed OGG Vorbis clip with the 3D flag set, then plays it
				// on the given source.
				audioSource.clip = audio.GetAudioClip (true, true, AudioType.OGGVORBIS);
				audioSource.Play ();
		}
}
