namespace TORDALOR.Models
{
    /// <summary>
    /// One released version of the app, e.g. "1.0.1.20".
    /// </summary>
    public class AppVersion
    {
        public string Version { get; set; }
    }
}
