/*
 * Hands every drop on this object to the Oda1_1Reto3 script, which decides whether the phrase is
 * correct.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Oda1_1DropReto3 : MonoBehaviour, IDropHandler {
    private Oda1_1Reto3 retoScript;
	/// <summary>
	/// Must be called before any drop, or OnDrop has no script to call.
	/// </summary>
	public void asignarValores( Oda1_1Reto3 script){
 		retoScript = script;
 	}
	
    public void OnDrop(PointerEventData data)
    {
        if (gameObject.name.Contains("Oda"))
        {
            return ;
        }
        retoScript.validarFraseCorrecta(data);   
    }
}
