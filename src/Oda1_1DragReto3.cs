/*
 * Makes a phrase image drift, rotate and bounce inside a ±300 local-unit box until the player
 * drags it, and while it is dragged keeps a pointer object and the scanner phrases of the
 * Oda1_1Reto3 script in step with it. That script must call asignarValores first, since it
 * supplies the owner script, the basura flag and the pointer object that the drag handlers use.
 * The dragging flag set by OnBeginDrag and cleared by OnEndDrag stops the drift while the phrase
 * follows the cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Oda1_1DragReto3 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Oda1_1Reto3 retoScript;
    private bool basura;
    private GameObject apuntador;

    /// <summary>
    /// Set on begin drag and cleared on end drag; while true, Update skips the automatic movement.
    /// </summary>
    private bool dragging = false;

    //Variables para mover la frase
    private int ejeX = 1;
    private int ejeY = 1;
    private int ejeZ = 1;
    
    // Update is called once per frame
    void Update ()
    {
        // Only active objects whose name is shorter than 10 characters drift.
        if (!dragging && gameObject.activeInHierarchy && transform.name.Length < 10)
        {
            moverFrase ();
        }
    }

    private void moverFrase()
    {
        //Movimiento frases
        if (transform.eulerAngles.z > 50f)
        {
            if (transform.eulerAngles.z < 349)
            {
                if(ejeZ == 1){
                    ejeZ = -1;
                }
            }
        }
        if (transform.eulerAngles.z > 51)
        {
            if (transform.eulerAngles.z < 350f)
            {
                if(ejeZ == -1){
                    ejeZ = 1;
                }
            }
        }
        // When the phrase passes ±300 on an axis, the sign is set so the next Translate moves it
        // back inside; at x = 320, ejeX becomes 1, and Vector3.left * 1 moves it toward the
        // centre.
        if (transform.localPosition.x > 300)
        {
            ejeX = 1;
        }
        if (transform.localPosition.x < -300)
        {
            ejeX = -1;
        }
        if (transform.localPosition.y > 300)
        {
            ejeY = 1;
        }
        if (transform.localPosition.y < -300)
        {
            ejeY = -1;
        }
        //Rotar
        Vector3 auxRotacion = transform.localEulerAngles;
        // Rotates at 10 degrees per second in the direction of ejeZ.
        auxRotacion.z += ejeZ * 10 * Time.deltaTime;
        transform.localEulerAngles = auxRotacion;
        // Trasladar
        transform.Translate(Vector3.left * ejeX * Time.deltaTime);
        transform.Translate(Vector3.down * ejeY * Time.deltaTime);
    }

    //Metodo de scripAnterior que ayuda a asignar valores de este script
    public void asignarValores(Oda1_1Reto3 script, bool valor, GameObject objeto)
    {
        retoScript = script;
        basura = valor;
        apuntador = objeto;
        // The direction comes from the last character of the name, which must be a digit or
        // int.Parse throws; for "frase4", 4 is even, so every axis gets 1.
        string valorFrase = name.Substring(name.Length - 1);
        int numeroFrase = int.Parse(valorFrase);
        if (numeroFrase % 2 == 0)
        {
            ejeX = 1;
            ejeY = 1;
            ejeZ = 1;
        }
        else
        {
            ejeX = -1;
            ejeY = -1;
            ejeZ = -1;
        }
    }
    //Metodo para obtener valores para evaluar
    public bool GetBasura()
    {
        return basura;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Objects whose name contains "Oda" cannot be dragged; the same check guards the other
        // handlers.
        if (gameObject.name.Contains("Oda"))
        {
            return;
        }
        if (gameObject.GetComponent<CanvasGroup>() == null)
        {
            gameObject.AddComponent<CanvasGroup>();
        }
        // Turning off raycast blocking lets the drop target under the phrase receive OnDrop.
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
        retoScript.genericUIScript.soundManager.playSound("Sound_Scaner",1);
		retoScript.desactivarFrasesEscaner();
        apuntador.SetActive(true);
        dragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (gameObject.name.Contains("Oda"))
        {
            return;
        }
        Vector3 globalMousePos = new Vector3();
        if (eventData != null)
        {
            // Converts the screen position to a world point on the rect under the pointer, or on
            // this object when nothing is under it.
            RectTransformUtility.ScreenPointToWorldPointInRectangle((eventData.pointerEnter != null ? eventData.pointerEnter.transform : transform) as RectTransform, eventData.position,
            eventData.pressEventCamera, out globalMousePos);
        
        }
        transform.position = globalMousePos;
        apuntador.transform.position = globalMousePos;
        retoScript.activarFrasesEscaner(name);
        // The pointer object stays visible only while the dragged object is active.
        apuntador.SetActive(eventData.pointerDrag.activeSelf);
        
    }

    

    public void OnEndDrag(PointerEventData eventData)
    {
        if (gameObject.name.Contains("Oda"))
        {
            return;
        }
        apuntador.SetActive(false);
        dragging = false;
        retoScript.desactivarFrasesEscaner();
        // Relies on the CanvasGroup that OnBeginDrag added.
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
