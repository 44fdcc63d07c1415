/*
 * Describes one element of the paint calculator by kind, name and size. Dimensions keeps width and
 * height as typed text and works out their area when read. Each setter also raises a change for
 * Total, so bound views recompute, and so does InteriorElements, which listens on these events.
 */
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using TORDALOR.Enums;

namespace TORDALOR.Models
{
    public class InteriorElement
    {
        public InteriorTypes Type { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Read-only and created with the element, so a handler attached to it stays valid for the
        /// element's whole life.
        /// </summary>
        public Dimensions Dimensions { get; } = new Dimensions();
    }

    /// <summary>
    /// Width and height in metres as typed (a comma counts as a decimal point), and their product.
    /// </summary>
    public class Dimensions : INotifyPropertyChanged
    {
        private string _width;
        private string _height;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Width
        {
            get => _width;
            set
            {
                _width = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Total));
            }
        }

        public string Height
        {
            get => _height;
            set
            {
                _height = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Total));
            }
        }

        /// <summary>
        /// Rounded to two places; e.g. "2,5" by "4" gives 10, and text that fails to parse counts
        /// as 0.
        /// </summary>
        public double Total => System.Math.Round(ToDouble(Width) * ToDouble(Height), 2);

        private static double ToDouble(string text)
        {
            double value;
            // Only a decimal point is allowed: a sign, spaces or thousands separators make parsing
            // fail, and failure or null text leaves 0.
            double.TryParse(text?.Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
            return value;
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
