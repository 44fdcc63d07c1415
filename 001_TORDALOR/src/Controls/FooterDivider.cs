namespace TORDALOR.Controls
{
    /// <summary>
    /// The same line as HeaderDivider.
    /// </summary>
    public class FooterDivider : HeaderDivider
    {
    }
}
