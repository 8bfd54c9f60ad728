using System;
using UnityEngine;

/// <summary>
/// Debug help for Reto 1: a premade board read from the text asset Resources/level, one line a
/// row from the bottom up, cells split by '|': "Type" for a candy, "Type_B" for its bonus.
/// </summary>
public static class Oda1_7_DebugUtilities
{
    public static string[,] FillShapesArrayFromResourcesData()
    {
        string[,] shapes = new string[Oda1_7_Constants.Rows, Oda1_7_Constants.Columns];

        TextAsset txt = Resources.Load<TextAsset>("level");
        string[] lines = txt.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        for (int row = 0; row < Oda1_7_Constants.Rows; row++)
        {
            string[] items = lines[row].Split('|');
            for (int column = 0; column < Oda1_7_Constants.Columns; column++)
            {
                shapes[row, column] = items[column];
            }
        }

        return shapes;
    }
}
