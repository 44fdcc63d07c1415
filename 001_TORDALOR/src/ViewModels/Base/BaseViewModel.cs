using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TORDALOR.ViewModels.Base
{
    /// <summary>
    /// Keeps property values in a bag by property name and tells bound views about each change.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsVisible
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string Title
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        protected T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            return _properties.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        protected void SetValue<T>(T value, [CallerMemberName] string propertyName = null)
        {
            // Setting the value it already has raises nothing.
            if (Equals(GetValue<T>(propertyName), value))
                return;

            _properties[propertyName] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
