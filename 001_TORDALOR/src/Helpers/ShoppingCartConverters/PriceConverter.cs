/*
 * Formats a cart line's price with a euro sign, and only one way.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TORDALOR.Helpers.ShoppingCartConverters
{
    /// <summary>
    /// Shows the price of a cart line, e.g. "€ 12,50".
    /// </summary>
    public class PriceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is shown as it comes, with no fixed decimals, unlike TotalConverter. A
            // string such as "12,50" appears exactly as given.
            return string.Format("€ {0}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws, so this converter only supports bindings that go from source to view.
            throw new NotImplementedException();
        }
    }
}
