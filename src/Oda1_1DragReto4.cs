/*
 * Lets an image be dragged over the canvas and always snaps it back to where it started when the
 * drag ends, so a drop target can take its sprite without the source moving. OnBeginDrag stores
 * the start position and turns off raycast blocking, and OnEndDrag undoes both.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Oda1_1DragReto4 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    /// <summary>
    /// Local position saved at drag start and restored in OnEndDrag.
    /// </summary>
    private Vector3 posicionOriginal;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (gameObject.name.Contains("Oda"))
        {
            return;
        }
        posicionOriginal= transform.localPosition;
        if (gameObject.GetComponent<CanvasGroup>() == null)
        {
            gameObject.AddComponent<CanvasGroup>();
        }
        // Without this, the image under the cursor would hide the drop target from raycasts.
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (gameObject.name.Contains("Oda"))
        {
            return;
        }
        Vector3 globalMousePos; RectTransformUtility.ScreenPointToWorldPointInRectangle((eventData.pointerEnter != null ? eventData.pointerEnter.transform : transform) as RectTransform, eventData.position,
            eventData.pressEventCamera, out globalMousePos);

        transform.position = globalMousePos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (gameObject.name.Contains("Oda"))
        {
            return;
        }
        // The image always goes back to its start point, whatever was under it.
        transform.localPosition = posicionOriginal;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
