/// <summary>
/// Masks the flag bitwise, so other flags set alongside never hide it.
/// </summary>
public static class BonusTypeUtilities
{
    public static bool ContainsDestroyWholeRowColumn(this BonusType bt)
    {
        return (bt & BonusType.DestroyWholeRowColumn) == BonusType.DestroyWholeRowColumn;
    }
}
