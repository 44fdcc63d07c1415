namespace TORDALOR.Models
{
    /// <summary>
    /// The delivery address of an order. The app sends it empty: the web service delivers to the
    /// address it holds for the user.
    /// </summary>
    public class ProcessAddress
    {
    }
}
