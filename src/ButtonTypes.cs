/// <summary>
/// Picks which way a navigation button moves, with NotDefined as default.
/// </summary>
public enum ButtonTypes
{
    NotDefined = 0,
    Previous,
    Next
};
