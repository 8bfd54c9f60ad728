using UnityEngine;

/// <summary>
/// A tile of the Reto 1 board: its type (the candy prefab's name, which a bonus shares with its
/// candy), its cell and its bonus.
/// </summary>
public class Oda1_7_Shape : MonoBehaviour
{
    public BonusType Bonus { get; set; }
    public int Column { get; set; }
    public int Row { get; set; }
    public string Type { get; set; }

    public bool IsSameType(Oda1_7_Shape otherShape)
    {
        return Type == otherShape.Type;
    }

    public void Assign(string type, int row, int column)
    {
        Type = type;
        Row = row;
        Column = column;
    }
}
