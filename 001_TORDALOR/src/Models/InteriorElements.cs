using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TORDALOR.Enums;

namespace TORDALOR.Models
{
    /// <summary>
    /// The walls, doors, windows and openings of the paint calculator with the number of coats.
    /// Total is the surface to paint: walls less the rest, times the coats (1 until chosen). It
    /// follows every change of a row, a size or the coats.
    /// </summary>
    public class InteriorElements : INotifyPropertyChanged
    {
        private string _layers;

        public InteriorElements()
        {
            InteriorElementCollection = new ObservableCollection<InteriorElement>();
            InteriorElementCollection.CollectionChanged += InteriorElementCollection_CollectionChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<InteriorElement> InteriorElementCollection { get; }

        public string Layers
        {
            get => _layers;
            set
            {
                _layers = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Total));
            }
        }

        public double Total
        {
            get
            {
                var surface = 0.0;
                foreach (var element in InteriorElementCollection)
                {
                    surface += element.Type == InteriorTypes.Wall ? element.Dimensions.Total : -element.Dimensions.Total;
                }
                int layers;
                return System.Math.Round(surface * (int.TryParse(Layers, out layers) ? layers : 1), 2);
            }
        }

        private void InteriorElementCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (InteriorElement element in e.NewItems)
                {
                    element.Dimensions.PropertyChanged += (s, args) => OnPropertyChanged(nameof(Total));
                }
            }
            OnPropertyChanged(nameof(Total));
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
