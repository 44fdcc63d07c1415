using System;
using System.Globalization;
using Xamarin.Forms;

namespace TORDALOR.Helpers.ShoppingCartConverters
{
    /// <summary>
    /// Shows the contents of a cart line, e.g. "Inhoud: 2,5 L".
    /// </summary>
    public class ContentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format("Inhoud: {0}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
