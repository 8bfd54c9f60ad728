/*
 * Lets a UI piece be dragged by the pointer and puts it back at its starting local position when
 * the drag ends. Objects whose name contains "Oda" ignore every drag event. While dragging, its
 * CanvasGroup stops blocking raycasts so the drop target underneath can be hit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Oda1_1DragReto2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
	private Vector3 posicionOriginal;
	public int respuesta;

	private void Start () {
	}

	public void OnBeginDrag(PointerEventData eventData) {

		//toda la siguiente validación es para evitar que arrastren las cositas de oda
		if(this.gameObject.name.Contains("Oda")) {
			return;
		}
		posicionOriginal = this.transform.localPosition;
		if(this.gameObject.GetComponent<CanvasGroup>() == null) {
			this.gameObject.AddComponent<CanvasGroup>();
		}
		this.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
	}
	public void OnDrag(PointerEventData eventData) {
		if(this.gameObject.name.Contains("Oda")) {
			return;
		}
		Vector3 vector;
		// Projects the pointer onto the rect under the pointer, or onto this piece's own rect when
		// nothing is under it.
		RectTransformUtility.ScreenPointToWorldPointInRectangle((eventData.pointerEnter != null ? eventData.pointerEnter.transform : transform) as RectTransform, eventData.position, eventData.pressEventCamera, out vector);
		this.transform.position = vector;
	}
	public void OnEndDrag(PointerEventData eventData) {
		if(this.gameObject.name.Contains("Oda")) {
			return;
		}
		this.transform.localPosition = posicionOriginal;
		this.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
	}
}
