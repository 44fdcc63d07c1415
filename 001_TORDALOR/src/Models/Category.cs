using TORDALOR.Constants;
using TORDALOR.Managers;

namespace TORDALOR.Models
{
    public class Category
    {
        public string Id { get; set; }

        /// <summary>
        /// The article group the category stands for; filter results are scoped by it.
        /// </summary>
        public string AppId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 1 for a top category, which holds subcategories.
        /// </summary>
        public int Depth { get; set; }

        public string Image => $"{ApplicationConstants.RootUri}{ApplicationConstants.CategoryImageRequest}{Id}{ApplicationConstants.ImageResolution}{DeviceManager.CurrentScreenResolution}";
    }
}
