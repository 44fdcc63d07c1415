using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.Views;
using Xamarin.Forms;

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

        /// <summary>
        /// A picked row holds only a few fields of its article, so the article is fetched whole by
        /// its number before its page opens; the row is unselected afterwards so it can be picked
        /// again. Picks arriving while the view model is busy are dropped.
        /// </summary>
        protected async Task OpenArticle(ListView listView, string articleNumber, ISearchService searchService, INavigationService navigationService)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                var result = await searchService.GetArticleByArticleNumber(articleNumber);
                var navigationParams = new NavigationParameters { { ApplicationConstants.ArticleParameter, result.Model.FirstOrDefault() } };
                await navigationService.NavigateAsync(nameof(ArticlePage), navigationParams);
            }
            finally
            {
                listView.SelectedItem = null;
                IsBusy = false;
            }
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
