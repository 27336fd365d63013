// This enum describes the possible results of a comparison
public enum ComparisonResult
{
    /// <summary>
    /// Values are 0, 1 and 2, not the -1, 0 and 1 of CompareTo.
    /// </summary>
    GreaterThan,
    EqualTo,
    LessThan,
}
