using System;
using System.Globalization;
using Xamarin.Forms;

namespace TORDALOR.Helpers.ShoppingCartConverters
{
    /// <summary>
    /// Shows the cart total in euros with two decimals, e.g. "€ 37,50".
    /// </summary>
    public class TotalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format("€ {0:0.00}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
