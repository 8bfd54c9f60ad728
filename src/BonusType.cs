using System;

/// <summary>
/// Bonuses a tile can carry. A bonus tile that takes part in a line takes its whole row (for a
/// horizontal line) or column (for a vertical one) with it.
/// </summary>
[Flags]
public enum BonusType
{
    None = 0,
    DestroyWholeRowColumn = 1
}
