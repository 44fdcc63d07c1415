using TORDALOR.Constants;
using TORDALOR.Managers;

namespace TORDALOR.Models
{
    public class Promotion
    {
        public string Id { get; set; }

        /// <summary>
        /// The GTIN of the article the promotion is for.
        /// </summary>
        public string ArticleGtin { get; set; }

        public string ImageUrl { get; set; }
        public string BaseUrlPrefix { get; set; }

        public string Image => $"{ApplicationConstants.RootUri}{ApplicationConstants.PromotionImageRequest}{Id}{ApplicationConstants.ImageResolution}{DeviceManager.CurrentScreenResolution}";
    }
}
