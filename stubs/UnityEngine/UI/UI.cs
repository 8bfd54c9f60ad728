// Stand-in for the Unity engine (not Unity itself): the UI components. They keep the state that
// scripts set and read; a Button's onClick runs when the host presses it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The host's tap: runs onClick when the button is active, enabled and interactable.</summary>
        public bool Press()
        {
            if (!IsActive() || !interactable) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    public static class RectTransformUtility
    {
        // Screen and world coordinates coincide (see Camera).
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect == null ? 0 : rect.position.z);
            return true;
        }
    }
}
