using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rules of the Reto 1 board that read it without changing it: which tiles are neighbours, which
/// move would make a line (the hint and the "no moves left" check), and the hint's flash.
/// </summary>
public static class Oda1_7_Utilities
{
    // The flash fades the tiles to MinimumOpacity and back, one step every
    // OpacityAnimationFrameDelay seconds: under 1.5 s in all, so it ends before the next one
    // starts (every WaitBeforePotentialMatchesCheck seconds).
    const float OpacityAnimationFrameDelay = 0.05f;
    const float MinimumOpacity = 0.3f;
    const int OpacitySteps = 14;

    public static IEnumerator AnimatePotentialMatches(IEnumerable<GameObject> potentialMatches)
    {
        for (int step = 0; step <= 2 * OpacitySteps; step++)
        {
            // Down to MinimumOpacity in OpacitySteps steps, then back up to 1.
            float fade = Mathf.Abs(OpacitySteps - step) / (float)OpacitySteps;
            float alpha = MinimumOpacity + (1f - MinimumOpacity) * fade;
            foreach (var item in potentialMatches)
            {
                if (item == null)
                {
                    continue;
                }
                Color c = item.GetComponent<SpriteRenderer>().color;
                c.a = alpha;
                item.GetComponent<SpriteRenderer>().color = c;
            }
            yield return new WaitForSeconds(OpacityAnimationFrameDelay);
        }
    }

    /// <summary>
    /// True when the two tiles share a row and sit in next columns, or share a column and sit in
    /// next rows. A collider that is not a tile has no shape: false.
    /// </summary>
    public static bool AreVerticalOrHorizontalNeighbors(Oda1_7_Shape s1, Oda1_7_Shape s2)
    {
        if (s1 == null || s2 == null)
        {
            return false;
        }
        return (s1.Row == s2.Row && Mathf.Abs(s1.Column - s2.Column) == 1)
            || (s1.Column == s2.Column && Mathf.Abs(s1.Row - s2.Row) == 1);
    }

    /// <summary>
    /// The tiles of a line that one swap of neighbours would make: the tile to move first, then
    /// the ones it would join. Null when no swap makes a line.
    /// </summary>
    public static IEnumerable<GameObject> GetPotentialMatches(Oda1_7_ShapesArray shapes)
    {
        for (int row = 0; row < Oda1_7_Constants.Rows; row++)
        {
            for (int column = 0; column < Oda1_7_Constants.Columns; column++)
            {
                // Each tile is tried with its right and its upper neighbour, both ways.
                List<GameObject> matches = null;
                if (column + 1 < Oda1_7_Constants.Columns)
                {
                    matches = GetLineAfterSwap(shapes, row, column, row, column + 1)
                        ?? GetLineAfterSwap(shapes, row, column + 1, row, column);
                }
                if (matches == null && row + 1 < Oda1_7_Constants.Rows)
                {
                    matches = GetLineAfterSwap(shapes, row, column, row + 1, column)
                        ?? GetLineAfterSwap(shapes, row + 1, column, row, column);
                }
                if (matches != null)
                {
                    return matches;
                }
            }
        }
        return null;
    }

    // The line that the tile at (fromRow, fromColumn) would make once swapped into (toRow,
    // toColumn), or null. During the swap the tile's old cell holds the other tile.
    static List<GameObject> GetLineAfterSwap(Oda1_7_ShapesArray shapes, int fromRow, int fromColumn, int toRow, int toColumn)
    {
        GameObject moved = shapes[fromRow, fromColumn];
        GameObject other = shapes[toRow, toColumn];
        Oda1_7_Shape movedShape = moved.GetComponent<Oda1_7_Shape>();

        int[,] steps = { { 0, 1 }, { 1, 0 } };
        for (int s = 0; s < 2; s++)
        {
            List<GameObject> line = new List<GameObject>();
            line.Add(moved);
            for (int direction = -1; direction <= 1; direction += 2)
            {
                int row = toRow + direction * steps[s, 0];
                int column = toColumn + direction * steps[s, 1];
                while (row >= 0 && row < Oda1_7_Constants.Rows && column >= 0 && column < Oda1_7_Constants.Columns)
                {
                    GameObject go = (row == fromRow && column == fromColumn) ? other : shapes[row, column];
                    if (!go.GetComponent<Oda1_7_Shape>().IsSameType(movedShape))
                    {
                        break;
                    }
                    line.Add(go);
                    row += direction * steps[s, 0];
                    column += direction * steps[s, 1];
                }
            }
            if (line.Count >= Oda1_7_Constants.MinimumMatches)
            {
                return line;
            }
        }
        return null;
    }
}
