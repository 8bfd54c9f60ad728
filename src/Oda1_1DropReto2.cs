using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drop target that takes the dragged piece's sprite when its tag matches and the challenge script
/// accepts the answer.
/// </summary>
public class Oda1_1DropReto2 : MonoBehaviour, IDropHandler {
	private Oda1_1Reto2 retoScript;

	/// <summary>
	/// Must be called before any drop, otherwise retoScript is null when OnDrop validates.
	/// </summary>
	public void asignarValores(Oda1_1Reto2 script) {
		retoScript = script;
	}

	public void OnDrop(PointerEventData data) {
		//toda la siguiente validación es para evitar que arrastren las cositas de oda
		if(this.gameObject.name.Contains("Oda")) {
			return;
		}

		//si tienen la misma etiqueta y la respuesta es correcta, asigna el sprite
		if(transform.tag == data.pointerDrag.tag && retoScript.validarCorrecto(data.pointerDrag, transform.name)) {
			//sprite se toma del sprite de la pieza arrastrada
			Sprite dropSprite = GetDropSprite(data);
			if(dropSprite != null) {
				GetComponent<Image>().sprite = dropSprite;
				GetComponent<Image>().color = Color.white;
				// Hiding the dragged piece means a matched piece cannot be dropped a second time.
				data.pointerDrag.SetActive(false);
				//llama a la función que asigna el tamaño (el que tenía originalmente)
				if(transform.tag == "eslogan" || transform.tag == "titulo") {
					// Only slogan and title slots take the sprite's native size; other slots keep
					// their layout size.
					GetComponent<Image>().SetNativeSize();
				}
			}
		}
	}
	private Sprite GetDropSprite(PointerEventData data) {
		var originalObj = data.pointerDrag;
		if(originalObj == null) {
			return null;
		}
		var srcImage = originalObj.GetComponent<Image>();
		if(srcImage == null) {
			return null;
		}
		return srcImage.sprite;
	}
}
