namespace TORDALOR.Enums
{
    /// <summary>
    /// The kinds of element on the paint calculator: walls add their surface, the others take
    /// theirs off.
    /// </summary>
    public enum InteriorTypes
    {
        Wall,
        Door,
        Window,
        Opening
    }
}
