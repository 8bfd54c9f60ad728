/// <summary>
/// A cell of the Reto 1 board, as the empty cells that a refill fills.
/// </summary>
public class Oda1_7_ShapeInfo
{
    public int Row { get; set; }
    public int Column { get; set; }
}
