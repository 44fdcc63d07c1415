/*
 * Formats a cart line's quantity for display, and only one way.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TORDALOR.Helpers.ShoppingCartConverters
{
    /// <summary>
    /// Shows the quantity of a cart line, e.g. "Aantal: 3".
    /// </summary>
    public class AmountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value is formatted with string.Format, so null gives "Aantal: " and the culture
            // argument is not used.
            return string.Format("Aantal: {0}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws, so bindings with this converter must be one-way.
            throw new NotImplementedException();
        }
    }
}
