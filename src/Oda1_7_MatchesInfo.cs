using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tiles of the lines found through one tile, and the bonuses among them.
/// </summary>
public class Oda1_7_MatchesInfo
{
    private List<GameObject> matchedCandies = new List<GameObject>();

    public BonusType BonusesContained { get; set; }

    public IEnumerable<GameObject> MatchedCandy
    {
        get { return matchedCandies; }
    }

    public void AddObjectRange(IEnumerable<GameObject> gos)
    {
        foreach (var go in gos)
        {
            if (!matchedCandies.Contains(go))
            {
                matchedCandies.Add(go);
            }
        }
    }

    public void AddBonus(BonusType bonus)
    {
        BonusesContained |= bonus;
    }
}
