using Newtonsoft.Json;

namespace TORDALOR.Models
{
    /// <summary>
    /// One entry of the contact information, e.g. "url" or "address" with its value.
    /// </summary>
    public class ContactInfo
    {
        [JsonProperty("Id")]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
