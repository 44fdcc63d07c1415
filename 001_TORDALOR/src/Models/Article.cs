using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using SQLite;
using TORDALOR.Constants;
using TORDALOR.Managers;

namespace TORDALOR.Models
{
    /// <summary>
    /// An article as the web service sends it, and also a row of the local cart table: only the
    /// list properties are not stored.
    /// </summary>
    public class Article
    {
        [PrimaryKey, AutoIncrement]
        public int SqLiteArticleId { get; set; }

        /// <summary>
        /// 0 for a line of the shopping cart.
        /// </summary>
        public int Type { get; set; }

        public string ArticleNumber { get; set; }
        public string ParentArticleNumber { get; set; }
        public int ArticleType { get; set; }

        /// <summary>
        /// The service calls the name ArticleName, the name it sorts and projects on.
        /// </summary>
        [JsonProperty("ArticleName")]
        public string Name { get; set; }

        public string Description { get; set; }
        public string Ean { get; set; }
        public int OrderQty { get; set; }
        public int MaxPackagingUnit { get; set; }
        public bool Buyable { get; set; }
        public bool IsActive { get; set; }
        public string ContentUom { get; set; }

        /// <summary>
        /// A price as text with a decimal comma, e.g. "12,50".
        /// </summary>
        public string Price { get; set; }

        public double DealerPrice { get; set; }
        public double WholesalePrice { get; set; }

        /// <summary>
        /// Links to the technical and the safety data sheet (PDF).
        /// </summary>
        public string Technisch { get; set; }
        public string Veiligheid { get; set; }

        [Ignore]
        public List<SubArticle> SubArticles { get; set; }

        [Ignore]
        public List<string> Images { get; set; }

        // The chosen sub-article, set when the article goes into the cart.
        public string Color { get; set; }
        public string Contents { get; set; }
        public int Quantity { get; set; }
        public string SubArticleEan { get; set; }
        public string SubArticleNumber { get; set; }

        public string ContentsWithUom => $"{Contents} {ContentUom}";

        public double TotalPrice => Convert.ToDouble(Price.Replace(",", "."), CultureInfo.InvariantCulture) * Quantity;

        public string Image => $"{ApplicationConstants.RootUri}{ApplicationConstants.ArticleImageRequest}{ArticleNumber}{ApplicationConstants.ImageResolution}{DeviceManager.CurrentScreenResolution}";

        public string Thumbnail => Image;
    }
}
