using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The Reto 1 board: the tile in each cell ([row, column], row 0 at the bottom), the last swap,
/// and the board's rules: lines of MinimumMatches or more, columns collapsing into empty cells,
/// and the empty cells left on top for the refill.
/// </summary>
public class Oda1_7_ShapesArray
{
    private GameObject[,] shapes = new GameObject[Oda1_7_Constants.Rows, Oda1_7_Constants.Columns];

    // The last swapped pair, so that UndoSwap can put it back.
    private GameObject backupG1;
    private GameObject backupG2;

    public GameObject this[int row, int column]
    {
        get { return shapes[row, column]; }
        set { shapes[row, column] = value; }
    }

    /// <summary>
    /// Swaps the two tiles' cells and their Row/Column, and remembers the pair.
    /// </summary>
    public void Swap(GameObject g1, GameObject g2)
    {
        backupG1 = g1;
        backupG2 = g2;

        var g1Shape = g1.GetComponent<Oda1_7_Shape>();
        var g2Shape = g2.GetComponent<Oda1_7_Shape>();

        int g1Row = g1Shape.Row;
        int g1Column = g1Shape.Column;
        int g2Row = g2Shape.Row;
        int g2Column = g2Shape.Column;

        shapes[g1Row, g1Column] = g2;
        shapes[g2Row, g2Column] = g1;

        g1Shape.Row = g2Row;
        g1Shape.Column = g2Column;
        g2Shape.Row = g1Row;
        g2Shape.Column = g1Column;
    }

    public void UndoSwap()
    {
        Swap(backupG1, backupG2);
    }

    /// <summary>
    /// The tiles of the horizontal and the vertical line through go, each only when it holds
    /// MinimumMatches or more. A line holding a DestroyWholeRowColumn bonus takes its whole row
    /// (or column), and the bonus is reported in BonusesContained.
    /// </summary>
    public Oda1_7_MatchesInfo GetMatches(GameObject go)
    {
        var matchesInfo = new Oda1_7_MatchesInfo();
        var shape = go.GetComponent<Oda1_7_Shape>();

        var horizontalMatches = GetLine(go, shape, 0, 1);
        if (ContainsDestroyRowColumnBonus(horizontalMatches))
        {
            horizontalMatches = GetEntireRow(shape.Row);
            matchesInfo.AddBonus(BonusType.DestroyWholeRowColumn);
        }
        matchesInfo.AddObjectRange(horizontalMatches);

        var verticalMatches = GetLine(go, shape, 1, 0);
        if (ContainsDestroyRowColumnBonus(verticalMatches))
        {
            verticalMatches = GetEntireColumn(shape.Column);
            matchesInfo.AddBonus(BonusType.DestroyWholeRowColumn);
        }
        matchesInfo.AddObjectRange(verticalMatches);

        return matchesInfo;
    }

    /// <summary>
    /// The tiles matched through any of gos, each once.
    /// </summary>
    public IEnumerable<GameObject> GetMatches(IEnumerable<GameObject> gos)
    {
        List<GameObject> matches = new List<GameObject>();
        foreach (var go in gos)
        {
            matches.AddRange(GetMatches(go).MatchedCandy);
        }
        return matches.Distinct().ToList();
    }

    public void Remove(GameObject item)
    {
        var shape = item.GetComponent<Oda1_7_Shape>();
        shapes[shape.Row, shape.Column] = null;
    }

    /// <summary>
    /// In each column, from the bottom up, every empty cell takes the first tile above it. Returns
    /// the tiles moved and the most rows one of them moved.
    /// </summary>
    public Oda1_7_AlteredCandyInfo Collapse(IEnumerable<int> columns)
    {
        var collapseInfo = new Oda1_7_AlteredCandyInfo();

        foreach (var column in columns)
        {
            for (int row = 0; row < Oda1_7_Constants.Rows - 1; row++)
            {
                if (shapes[row, column] == null)
                {
                    for (int row2 = row + 1; row2 < Oda1_7_Constants.Rows; row2++)
                    {
                        if (shapes[row2, column] != null)
                        {
                            shapes[row, column] = shapes[row2, column];
                            shapes[row2, column] = null;

                            if (row2 - row > collapseInfo.MaxDistance)
                            {
                                collapseInfo.MaxDistance = row2 - row;
                            }

                            shapes[row, column].GetComponent<Oda1_7_Shape>().Row = row;
                            collapseInfo.AddCandy(shapes[row, column]);
                            break;
                        }
                    }
                }
            }
        }

        return collapseInfo;
    }

    /// <summary>
    /// The empty cells of a column (after Collapse, the ones on top).
    /// </summary>
    public IEnumerable<Oda1_7_ShapeInfo> GetEmptyItemsOnColumn(int column)
    {
        List<Oda1_7_ShapeInfo> emptyItems = new List<Oda1_7_ShapeInfo>();
        for (int row = 0; row < Oda1_7_Constants.Rows; row++)
        {
            if (shapes[row, column] == null)
            {
                emptyItems.Add(new Oda1_7_ShapeInfo() { Row = row, Column = column });
            }
        }
        return emptyItems;
    }

    // The run of tiles of go's type through its cell along (rowStep, columnStep), both ways;
    // empty when shorter than MinimumMatches.
    private List<GameObject> GetLine(GameObject go, Oda1_7_Shape shape, int rowStep, int columnStep)
    {
        List<GameObject> matches = new List<GameObject>();
        matches.Add(go);

        for (int direction = -1; direction <= 1; direction += 2)
        {
            int row = shape.Row + direction * rowStep;
            int column = shape.Column + direction * columnStep;
            while (row >= 0 && row < Oda1_7_Constants.Rows && column >= 0 && column < Oda1_7_Constants.Columns
                && shapes[row, column] != null && shapes[row, column].GetComponent<Oda1_7_Shape>().IsSameType(shape))
            {
                matches.Add(shapes[row, column]);
                row += direction * rowStep;
                column += direction * columnStep;
            }
        }

        if (matches.Count < Oda1_7_Constants.MinimumMatches)
        {
            matches.Clear();
        }
        return matches;
    }

    private bool ContainsDestroyRowColumnBonus(IEnumerable<GameObject> matches)
    {
        foreach (var go in matches)
        {
            if (go.GetComponent<Oda1_7_Shape>().Bonus.ContainsDestroyWholeRowColumn())
            {
                return true;
            }
        }
        return false;
    }

    private List<GameObject> GetEntireRow(int row)
    {
        List<GameObject> matches = new List<GameObject>();
        for (int column = 0; column < Oda1_7_Constants.Columns; column++)
        {
            if (shapes[row, column] != null)
            {
                matches.Add(shapes[row, column]);
            }
        }
        return matches;
    }

    private List<GameObject> GetEntireColumn(int column)
    {
        List<GameObject> matches = new List<GameObject>();
        for (int row = 0; row < Oda1_7_Constants.Rows; row++)
        {
            if (shapes[row, column] != null)
            {
                matches.Add(shapes[row, column]);
            }
        }
        return matches;
    }
}
