/// <summary>
/// Fixed values of the Reto 1 board. The board is square (the container is sized square in
/// Oda1_7_Reto1.SetupSpawnPositions), 8 tiles of 1.1 units a side.
/// </summary>
public static class Oda1_7_Constants
{
    public static readonly int Rows = 8;
    public static readonly int Columns = 8;

    // Seconds a swap takes; a falling tile takes MoveAnimationMinDuration per row it falls.
    public static readonly float AnimationDuration = 0.2f;
    public static readonly float MoveAnimationMinDuration = 0.05f;

    // Seconds between a move and the check for a move left; also the period of the hint's flash.
    public static readonly float WaitBeforePotentialMatchesCheck = 2f;

    public static readonly int MinimumMatches = 3;
    public static readonly int MinimumMatchesForBonus = 4;

    // One point a tile: a line of 3 scores 3, of 4 scores 4, of 5 scores 5.
    public static readonly int Match3Score = 3;
    public static readonly int Match4Score = 4;
    public static readonly int Match5Score = 5;
}
