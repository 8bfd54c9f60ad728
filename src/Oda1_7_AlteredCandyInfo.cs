using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tiles that moved in one collapse or refill, and the most rows any of them travels.
/// </summary>
public class Oda1_7_AlteredCandyInfo
{
    private List<GameObject> newCandy = new List<GameObject>();

    public int MaxDistance { get; set; }

    public IEnumerable<GameObject> AlteredCandy
    {
        get { return newCandy; }
    }

    public void AddCandy(GameObject go)
    {
        if (!newCandy.Contains(go))
        {
            newCandy.Add(go);
        }
    }
}
