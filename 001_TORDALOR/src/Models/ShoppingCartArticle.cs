/*
 * One order line: article by GTIN and name, amount and line amount as text, gross price as a
 * number.
 */
namespace TORDALOR.Models
{
    public class ShoppingCartArticle
    {
        public string Amount { get; set; }
        public string Gtin { get; set; }
        public string ArticleName { get; set; }
        public double GrossPrice { get; set; }
        public string LineAmount { get; set; }
    }
}
