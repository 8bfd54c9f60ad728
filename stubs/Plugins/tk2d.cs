// Stand-in for 2D Toolkit (not the asset itself): the UI item whose Inspector wiring calls
// handler methods by name (the host calls them, passing the item), a text mesh that keeps its
// text, and a scrollable area that keeps its length and position.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
    public float Value;
}
