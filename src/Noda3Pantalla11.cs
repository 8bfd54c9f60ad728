/*
 * Runs screen "11", a four-round quiz. Each round shows a habit of Mario and one of Sandra, and
 * the clicked button's name is compared with that round's letter, "S" or "M". The route sets which
 * text set, image group and answer key are used. Clicks are ignored until the Pop1 button sets
 * act. Each click shows the right or wrong pop-up, advances noPregunta and loads the next round's
 * texts and images. Closing a result pop-up after the fourth round opens PopFin, whose button
 * saves stars and advances the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




public class Noda3Pantalla11 : MonoBehaviour, Noda3Pantalla {
        private bool act;
        private int ruta,noPregunta;
        private Transform nivel,pops,actividad,imagenesMario,imagenesSandra; 
        /// <summary>
        /// Each set has four entries, read by noPregunta from 0 to 3, in the same order as the
        /// children of the image groups.
        /// </summary>
        private string[] textosSandra1 = {
                "Deja las luces prendidas de día.", 
                "Cuando compra dos botellas de agua, pide una bolsa.", 
                "Recicla: lleva el papel al centro de acopio.",
                "Se ducha muy rápido.",
            }, 
            textosMario1 = {
                "Apaga las luces de día.", 
                "Cuando pide dos botellas de agua se lleva una en cada mano.", 
                "Tira el papel a la basura junto con los demás desechos.", 
                "Toma duchas muy largas.",
            }, 
            textosSandra2 = {
                "Recupera el agua de la lluvia para regar el jardín. ", 
                "Su mamá seca la ropa en la secadora.", 
                "Cuando va a comprar fruta usa muchas bolsas de plástico para separarla. ", 
                "Apaga la tele cuando ya no la ve.",
            },
            textosMario2 = {
                "Usa agua de la llave para regar el jardín.", 
                "Su mamá seca la ropa en el sol. ", 
                "Cuando va a comprar fruta en el mercado la ponen toda en un cesto. ", 
                "Le gusta dejar la tele prendida todo el dia, porque no le gusta el silencio. ",
            };
        /// <summary>
        /// r0 and r1 are the answer keys for route 0 and the other route, with one letter per round
        /// matched against button names. For example, the third round of route 1 (index 2) expects
        /// the button named "S".
        /// </summary>
        private string[] textosMario,textosSandra,r0 = {"S","S","M","M"},r1 = {"M","S","S","M"},respuestas;
        private ANoda3Menu menu;
        private Text txtMario,txtSandra;
        public AudioSource[] audios;
        private List<string> selecciones = new List<string>();

void Start () {
            
}
public void Inicio()
    {
        // With integer arguments the upper bound is excluded, giving 0 or 1; the coroutine later
        // replaces this with the menu's route.
        ruta = Random.Range(0,2);
        nivel = transform.Find("Canvas").Find("11");
        nivel.gameObject.AddComponent<AudioSource>();
        this.pops = nivel.Find("Pops");
        this.menu = GetComponent<ANoda3Menu>();
        actividad = nivel.Find("Actividad");
        txtMario = actividad.Find("TextMario").GetComponent<Text>();
        txtSandra = actividad.Find("TextSandra").GetComponent<Text>();
        StartCoroutine(obtenerRuta());
        // The coroutine only waits on its first step, so audios is set before any listener that
        // plays a sound exists.
        audios = GetComponents<AudioSource>();
    }
    private IEnumerator obtenerRuta()
    {
        yield return new WaitWhile(() => menu.menu.ruta == -1);
        ruta = menu.ruta;
        if(ruta == 0){
            textosSandra = textosSandra1;
            textosMario = textosMario1;
            imagenesMario = actividad.Find("Imagenes").Find("MarioV1");
            imagenesSandra = actividad.Find("Imagenes").Find("SandraV1");
            respuestas = r0;
        }else{
            textosSandra = textosSandra2;
            textosMario = textosMario2;
            imagenesMario = actividad.Find("Imagenes").Find("MarioV2");
            imagenesSandra = actividad.Find("Imagenes").Find("SandraV2");
            respuestas = r1;
        }


        // Round 0 is shown as soon as the route is known, because noPregunta starts at 0.
        txtMario.text = textosMario[noPregunta];
        txtSandra.text = textosSandra[noPregunta];
        imagenesMario.GetChild(noPregunta).gameObject.SetActive(true);
        imagenesSandra.GetChild(noPregunta).gameObject.SetActive(true);
        // Listeners need the answer key and image groups chosen above, so they are added only now.
        agregarMetodos();
    }
    private void agregarMetodos()
    {
        // Only active buttons under Actividad are collected.
        foreach (Button item in actividad.GetComponentsInChildren<Button>() )
        {
            Button btn = item;
            btn.onClick.AddListener(()=>{
                // Answer clicks do nothing until Pop1 has been closed.
                if(!act) return;
                if(respuestas[noPregunta] ==  btn.name){
                    pops.Find("PopCorrecto").gameObject.SetActive(true);
                    menu.marcador.AgregarEstrellas();
                    // A right answer plays "Alarma" and a wrong one plays "Error", both through
                    // this screen's own sound loader.
                    ReproducirSonido("Alarma");
                }
                else{
                    pops.Find("PopIncorrecto").gameObject.SetActive(true);
                    ReproducirSonido("Error");
                }
                imagenesMario.GetChild(noPregunta).gameObject.SetActive(false);
                imagenesSandra.GetChild(noPregunta).gameObject.SetActive(false);
                // After the fourth answer there is no next entry; the lookup throws, the exception
                // is swallowed, and the last texts stay on screen with no images shown.
                noPregunta++;
                try
                {
                    imagenesMario.GetChild(noPregunta).gameObject.SetActive(true);
                    imagenesSandra.GetChild(noPregunta).gameObject.SetActive(true);
                    txtMario.text = textosMario[noPregunta];
                    txtSandra.text = textosSandra[noPregunta];
                }
                catch (System.Exception) { }
            });
        }
        foreach (Button item in pops.GetComponentsInChildren<Button>(true))
        {
            Button btn = item;
            btn.onClick.AddListener(()=>{
                btn.transform.parent.gameObject.SetActive(false);
                // Closing a result pop-up before the fourth round only hides it.
                if(btn.transform.parent.name == "PopFin"){
                    menu.SiguienteNivel();
                    menu.marcador.GuardarEstrellas();
                }else if(btn.transform.parent.name == "Pop1"){
                    act = true;
                }
                else if(noPregunta == 4)
                {
                    pops.Find("PopFin").gameObject.SetActive(true);
                    menu.ReproducirSonido("TerminarReto");
                    // Stars are saved here and again when PopFin is closed.
                    menu.marcador.GuardarEstrellas();
                }
            });
        }

    }
    public void ReproducirSonido(string sonido)
    {
        // Sound effects play at 0.7 volume on the second AudioSource of this GameObject.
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

        // In the macOS editor sounds are read from StreamingAssets; on every other platform they
        // come from persistentDataPath.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            pathToDownload = Application.streamingAssetsPath;
        }
        else
        {
            pathToDownload = Application.persistentDataPath;
        }
        string newName = soundName.Replace(" ", "_");
        print("file://" + pathToDownload + "/" + newName + ".ogg");
        WWW audio = new WWW("file://" + pathToDownload + "/" + newName + ".ogg");
        // Yielding the WWW resumes once the file is loaded; the clip is created as streamed 3D Ogg
        // Vorbis and played.
        yield return audio;
        audioSource.clip = audio.GetAudioClip(true, true, AudioType.OGGVORBIS);

        audioSource.Play();
    }


    // Update is called once per frame
    void Update () {
        
    }
}
