/*
 * Fills a slot with the sprite of an image dropped on it, but only when their tags match and the
 * image name fits the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Oda1_1DropReto4 : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData data)
    {
        if (gameObject.name.Contains("Oda"))
        {
            return;
        }
        if (transform.tag == data.pointerDrag.tag)
        {
            Sprite draggedImage = GetDropSprite(data);
            // Drops the last character of the dragged name; "titulo1" gives "titulo".
            string nombreImagen = data.pointerDrag.name.Substring(0, data.pointerDrag.name.Length - 1);
            if (draggedImage != null)
            {
                // The "titulo" slot only takes titulo images, and the "anuncio" slot only takes
                // imagen images; any other pair leaves the slot as it is.
                if (transform.name == "titulo" && nombreImagen == "titulo")
                {
                    GetComponent<Image>().sprite = draggedImage;
                    // White leaves the new sprite untinted.
                    GetComponent<Image>().color = Color.white;
                }
                else if (transform.name == "anuncio" && nombreImagen == "imagen")
                {
                    GetComponent<Image>().sprite = draggedImage;
                    GetComponent<Image>().color = Color.white;
                }
            }
        }
    }
    /// <summary>
    /// Returns null when there is no dragged object or it has no Image, and the caller then changes
    /// nothing.
    /// </summary>
    private Sprite GetDropSprite(PointerEventData data)
    {
        GameObject originalObj = data.pointerDrag;
        if (originalObj == null)
            return null;

        Image componente = originalObj.GetComponent<Image>();
        if (componente == null)
            return null;

        return componente.sprite;
    }
}
