using System;
using System.Globalization;
using Xamarin.Forms;

namespace TORDALOR.Helpers.ShoppingCartConverters
{
    /// <summary>
    /// Shows the colour of a cart line, e.g. "Kleur: Wit".
    /// </summary>
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format("Kleur: {0}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
