/*
 * Backs a page that shows a web resource and lets the user share it. OnNavigatedTo fills Uri,
 * Article and FileType from the navigation parameters. The share command passes all three to the
 * platform's IShare implementation, which it resolves through DependencyService. Height is set
 * once, at construction, from the app's screen height and is reduced on iOS.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Constants;
using TORDALOR.Interfaces;
using TORDALOR.Models;
using TORDALOR.Resx;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using TORDALOR.Services.Interfaces;

namespace TORDALOR.ViewModels
{
    public class WebPageViewModel : BaseViewModel, INavigationAware
    {
        private readonly IDialogService _dialogService;
        private ICommand _shareClickedCommand;

        public WebPageViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;

            if (Device.OS == TargetPlatform.iOS)
            {
                Height = App.ScreenHeight - 70;
            }
            else
            {
                Height = App.ScreenHeight;
            }
        }

        public string Uri
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public double Height
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public Article Article
        {
            get => GetValue<Article>();
            set => SetValue(value);
        }

        public string FileType
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ICommand ShareClickedCommand => _shareClickedCommand ?? (_shareClickedCommand = new Command(async () => await ShareClicked()));

        /// <summary>
        /// A share failure, including a missing platform implementation that leaves the resolved
        /// service null, shows a general error instead of propagating.
        /// </summary>
        private async Task ShareClicked()
        {
            try
            {
                await DependencyService.Get<IShare>().ShareArticle(Article, Uri, FileType);
            }
            catch (Exception)
            {
                await _dialogService.ShowErrorDialogAsync(AppResources.ErrorMessage);
            }
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves its property as it was; a value of
        /// another type makes the cast throw.
        /// </summary>
        public void OnNavigatedTo(NavigationParameters parameters)
        {
            if (parameters.ContainsKey(ApplicationConstants.UriParameter))
            {
                Uri = (string)parameters[ApplicationConstants.UriParameter];
            }

            if (parameters.ContainsKey(ApplicationConstants.ArticleParameter))
            {
                Article = (Article)parameters[ApplicationConstants.ArticleParameter];
            }

            if (parameters.ContainsKey(ApplicationConstants.FileParameter))
            {
                FileType = (string)parameters[ApplicationConstants.FileParameter];
            }
        }
    }
}
