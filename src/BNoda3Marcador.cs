/*
 * Keeps the star count, shows it in the interface score and on screen 13, saves and loads it
 * through PlayerPrefs, and plays a win or loss sound with each change. Setting Estrellas starts a
 * coroutine that waits for Start to find the score text before it writes both labels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BNoda3Marcador : MonoBehaviour {
    private int estrellas;
    public Text marcador;
    public Text texto;
    public AudioSource[] audios;

	// Use this for initialization
	void Start () {
        marcador = transform.Find("Canvas").Find("Interfaz").Find("Marcador").GetComponentInChildren<Text>();
        texto = transform.Find("Canvas").Find("13").Find("Fondo").Find("Text").GetComponent<Text>();
        audios = GetComponents<AudioSource>();
    }

    IEnumerator actualizarMarcador()
    {
        // Estrellas can be set before Start runs, so this waits frame by frame until the label
        // exists.
        while (marcador == null)
        {
            yield return null;
        }
        marcador.text = estrellas.ToString();
        texto.text = string.Format("Tienes {0} estrellas.", estrellas.ToString());
    }

    public int Estrellas
    {
        get
        {
            return estrellas;
        }
        set
        {
            estrellas = value;
            StartCoroutine(actualizarMarcador());
            // Writes the text right away as well once marcador is found; before that only the
            // coroutine updates it.
            if (marcador != null)
                marcador.text = estrellas.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Adds a fixed 2 stars, so a count of 4 becomes 6.
    /// </summary>
    public void AgregarEstrellas()
    {

        Estrellas += 2;
        reproducirSonido("GanarEstrella");
    }
    public void AgregarEstrellas(int numero)
    {

        Estrellas += numero;
        reproducirSonido("GanarEstrella");
    }

    public void GuardarEstrellas(){
		PlayerPrefs.SetInt("od2_od3_estrellas",Estrellas);
	}
	/// <summary>
	/// Gives 0 when nothing was saved, because GetInt defaults to 0.
	/// </summary>
	public void CargarEstrella(){
		Estrellas=PlayerPrefs.GetInt("od2_od3_estrellas");
	}

    /// <summary>
    /// No lower bound applies: losing 3 stars from 1 leaves -1.
    /// </summary>
    public void PerderEstrella(int estrellas)
    {
        Estrellas-=estrellas;
        reproducirSonido("PerderEstrella");
    }

    private void reproducirSonido(string sonido)
    {
        audios[1].volume = 0.7f;
        playSound(sonido, audios[1]);
    }

    private void playSound(string soundName,AudioSource audioSource){
		StartCoroutine(pSound(soundName,audioSource));
	}
	/// <summary>
	/// Same loader as in ANoda3Menu: an .ogg file from StreamingAssets in the macOS editor and from
	/// persistent data elsewhere, with spaces turned into underscores.
	/// </summary>
	private IEnumerator pSound(string soundName,AudioSource audioSource){
		string pathToDownload=string.Empty;
		if (Application.platform == RuntimePlatform.OSXEditor) {
			pathToDownload = Application.streamingAssetsPath;
		} else {
			pathToDownload = Application.persistentDataPath;
		}
		string newName = soundName.Replace(" ", "_");
		print("path: "+pathToDownload);
		WWW audio = new WWW ("file://" + pathToDownload +"/"+ newName+".ogg");		
		yield return audio;
		audioSource.clip=audio.GetAudioClip(true,true,AudioType.OGGVORBIS);
		audioSource.Play ();
	}
}
