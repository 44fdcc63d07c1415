using System;
using System.Collections.Generic;

namespace TORDALOR.Models
{
    /// <summary>
    /// An order: the cart lines with their totals, as posted to the web service.
    /// </summary>
    public class PostShoppingCart
    {
        public DateTimeOffset CreationDate { get; set; }
        public string ProviderKey { get; set; }
        public string UserName { get; set; }
        public string BankId { get; set; }
        public string PaymentTerms { get; set; }
        public string PaymentMethodKey { get; set; }
        public string TransactionId { get; set; }
        public string DeviceOS { get; set; }
        public string Reference { get; set; }
        public ProcessAddress DeliveryAddress { get; set; }
        public List<ShoppingCartArticle> ShoppingCartArticles { get; set; }
        public ShoppingCartTotals ShoppingCartTotals { get; set; }
    }
}
