/*
 * Entry that reverts any edit that doesn't parse as an unsigned decimal, restoring the previous
 * text.
 */
using Xamarin.Forms;
using System.Globalization;

namespace TORDALOR.Controls
{
    public class DoubleEntry : Entry
    {
        public DoubleEntry()
        {
            TextChanged += DoubleEntry_TextChanged;
        }

        private void DoubleEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            double value;
            // Commas count as decimal points and no sign is allowed, so '1,5' stays, while '-1'
            // and '00' revert; an empty field is always accepted.
            if (!double.TryParse(e.NewTextValue.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value) ||
                e.NewTextValue == "00")
                Text = e.OldTextValue;
        }
    }
}
