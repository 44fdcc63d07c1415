namespace TORDALOR.Models
{
    public class Shop
    {
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// The number the detail page shows and calls.
        /// </summary>
        public string Destination => TelephoneNumber;

        /// <summary>
        /// The trades of the shop as text, e.g. "Schilder, Stukadoor".
        /// </summary>
        public string Category { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
