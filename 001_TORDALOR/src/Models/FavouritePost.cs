/*
 * Holds a favourite's article fields, with the GTIN as a number rather than text.
 */
namespace TORDALOR.Models
{
    public class FavouritePost
    {
        public long Gtin { get; set; }
        public string ArtNr { get; set; }
        public string ArtId { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
