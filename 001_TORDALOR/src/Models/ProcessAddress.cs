namespace TORDALOR.Models
{
    /// <summary>
    /// The delivery address of an order; the app sends it empty.
    /// </summary>
    public class ProcessAddress
    {
    }
}
