namespace TORDALOR.Models
{
    /// <summary>
    /// One colour and size of an article, e.g. white in 2,5 L.
    /// </summary>
    public class SubArticle
    {
        public string ArticleNumber { get; set; }
        public string Ean { get; set; }
        public string Color { get; set; }

        /// <summary>
        /// The size as text ("2,5"), with its unit ("2,5 L"), and as a number (2.5).
        /// </summary>
        public string Contents { get; set; }
        public string ContentsWithUom { get; set; }
        public double DoubleContents { get; set; }

        /// <summary>
        /// Use per m² in the article's unit, with a decimal point, e.g. "0.1".
        /// </summary>
        public string Efficiency { get; set; }

        public double DealerPrice { get; set; }
        public double WholesalePrice { get; set; }
    }
}
