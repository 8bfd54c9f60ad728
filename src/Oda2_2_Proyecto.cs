using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps through the project with indice: 0 = materials, 1 = teams and drawing, 2 = gallery, 3 =
/// finish.
/// </summary>
public class Oda2_2_Proyecto : MonoBehaviour
{
    /*
                 
        Se usa en los canvas de la escena

        Este script le la explicacion de el proyecto que se hara junto con los innumerables pasos que se debe hacer



                 */

    GameObject canvas;
    GameObject ProyectoObj;
    GameObject popInicio;//la explicacion inicial

    Button btnAcepIni;//boton de la explicacion de inicio
    Button btnSiguiente;//boton que siguiente
    Button btnAtras;//boton que atras

    Text texto;
    Image img;
    Image img1;
    Image img2;
    Image img3;

    /// <summary>
    /// Starts at 0, matching the materials screen that the scene must show initially, since Start
    /// sets no text or image.
    /// </summary>
    int indice = 0;



    void Start()
    {
        canvas = transform.GetChild(0).gameObject;//objetso de la escena
        ProyectoObj = canvas.transform.Find("Proyecto").gameObject;//objeto donde se ubica el proyecto en si
        popInicio = ProyectoObj.transform.Find("popInicio").gameObject;//objeto donde se ubica la explicacion inicial


        texto = ProyectoObj.transform.Find("pop").Find("Text").GetComponent<Text>();//donde se explica el paso en el que va
        img = ProyectoObj.transform.Find("pop").Find("img").GetComponent<Image>();//donde se muestra la imagen del tuto en el que va
        img1 = ProyectoObj.transform.Find("pop").Find("img1").GetComponent<Image>();//1er imagen del tuto
        img2 = ProyectoObj.transform.Find("pop").Find("img2").GetComponent<Image>();//2da imagen del tuto
        img3 = ProyectoObj.transform.Find("pop").Find("img3").GetComponent<Image>();//3er imagen del tuto


        btnAcepIni = popInicio.transform.Find("btnAceptar").GetComponent<Button>();//boton de aceptar
        btnAcepIni.onClick.AddListener(() =>
        {
            cerrarPopIni();
        });

        btnAtras = ProyectoObj.transform.Find("pop").Find("btnAtras").GetComponent<Button>();//boton de regresar
        btnAtras.onClick.AddListener(() =>
        {
            atras();
        });
        btnSiguiente = ProyectoObj.transform.Find("pop").Find("btnSiguiente").GetComponent<Button>();//boton de siguiente
        btnSiguiente.onClick.AddListener(() =>
        {
            siguiente();
        });

    }

    
    void Update()
    {
        
    }

    void cerrarPopIni()//se cierra la explicacion de las indicaciones iniciales y se abre la explicacion del ejercicio
    {
        popInicio.SetActive(false);
        ProyectoObj.transform.Find("pop").gameObject.SetActive(true);
    }

    void siguiente()
    {
        // White marks btnAtras as usable; atras greys it again only on returning to step 0.
        ProyectoObj.transform.Find("pop").Find("btnAtras").GetComponent<Image>().color = new Color(1, 1, 1, 1);//activación de botón atras


        // Incremented before the checks, so the first press from 0 shows step 1.
        indice++;
        if(indice == 1)
        {
            texto.text = "-Dividir el grupo en varios equipos.\n"+
                        "-Cada equipo escoge un planeta diferente.\n" +
                        "-Tomando en cuenta sus características (investigar características en caso de ser necesario) cada equipo dibuja y pinta el planeta que escogió.";
            img.sprite = ProyectoObj.transform.Find("pop").Find("img2").GetComponent<Image>().sprite;

        } 
        else if (indice == 2)
        {
            texto.text = "-Escribir en la parte inferior de 3 a 5 características propias del planeta seleccionado.\n" +
                        "-Ubicar los planetas dibujados por cada equipo en una pared del salón de clases formando una “Galería de arte”. \n" +
                        "-Admirar el trabajo de los demás grupos.\n";
            img.sprite = ProyectoObj.transform.Find("pop").Find("img3").GetComponent<Image>().sprite;

            // The last content step relabels the button; atras restores "Siguiente" whenever it
            // moves back.
            btnSiguiente.gameObject.transform.Find("Text").GetComponent<Text>().text = "Terminar";

           
        }
        else if (indice == 3)
        {
            // Step 3 hands control back through Oda2_2_Reto1's Clon and removes this object, so
            // indice never goes past 3 here.
            GetComponent<Oda2_2_Reto1>().Clon.SetActive(true);
            Destroy(this.gameObject);
        }

        
   
    }

    void atras()
    {
        // Already at step 0 nothing happens and the button stays grey.
        if (indice <= 0){ return; }
        btnSiguiente.gameObject.transform.Find("Text").GetComponent<Text>().text = "Siguiente";
        indice = indice - 1;

        // From step 2 the result is 1 and from 1 it is 0; atras is only reachable at 1 or 2, since
        // step 3 destroys this object.
        if (indice == 0)
        {
            texto.text = "Material:\n\n" +
                         "-Cartulina o cartón\n" +
                         "-Pinturas de colores\n" +
                         "-Pinceles\n";
            // 135/255 gives about 0.53, a grey tint marking the back button as having no earlier
            // step.
            ProyectoObj.transform.Find("pop").Find("btnAtras").GetComponent<Image>().color = new Color(135f/255f, 135f/255f, 135f/255f, 1);


            img.sprite = ProyectoObj.transform.Find("pop").Find("img1").GetComponent<Image>().sprite;
        } 
        else if (indice == 1)
        {
            texto.text = "-Dividir el grupo en varios equipos.\n"+
                        "-Cada equipo escoge un planeta diferente.\n" +
                        "-Tomando en cuenta sus características (investigar características en caso de ser necesario) cada equipo dibuja y pinta el planeta que escogió.";
            img.sprite = ProyectoObj.transform.Find("pop").Find("img2").GetComponent<Image>().sprite;

        }

    }

}
