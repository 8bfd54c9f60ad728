using UnityEngine;

/// <summary>
/// A falling bubble of Reto 3: its fraction's value and the target's. A bubble that falls out
/// under the bubble area (it spawns at y 451 above the middle) is removed; when it held a right
/// fraction, the pupil missed it, and it counts as an error.
/// </summary>
public class Oda1_7_BubbleBehavior : MonoBehaviour
{
    public float value;
    public float referenceValue;
    public Oda1_7_Reto3 reto3Burbble;

    float bottom = -451;

    void Update()
    {
        if (transform.localPosition.y < bottom)
        {
            // Compared as text, as Reto 3 compares a tapped bubble with the target.
            if (value.ToString().Equals(referenceValue.ToString()))
            {
                reto3Burbble.ErrorMaded();
            }
            Destroy(gameObject);
        }
    }
}
