/*
 * A favourite article with its number, name and description; its picture URL joins the image
 * request, the article number and the current screen resolution.
 */
using TORDALOR.Constants;
using TORDALOR.Managers;

namespace TORDALOR.Models
{
    public class Favourite
    {
        public string Id { get; set; }
        public string ArtNr { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public string Image => $"{ApplicationConstants.RootUri}{ApplicationConstants.ArticleImageRequest}{ArtNr}{ApplicationConstants.ImageResolution}{DeviceManager.CurrentScreenResolution}";
    }
}
