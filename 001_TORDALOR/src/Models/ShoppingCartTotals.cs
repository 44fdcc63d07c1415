/*
 * The money totals of an order as numbers: allowance, discount, VAT, amounts with and without VAT,
 * and the amount due.
 */
namespace TORDALOR.Models
{
    public class ShoppingCartTotals
    {
        public double Allowance { get; set; }
        public double AmountDue { get; set; }
        public double Discount { get; set; }
        public double Vat { get; set; }
        public double VatExclusive { get; set; }
        public double VatInclusive { get; set; }
    }
}
