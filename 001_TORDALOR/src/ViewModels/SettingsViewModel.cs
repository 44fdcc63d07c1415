/*
 * Backs the settings page. It shows the app version and offers one command per menu entry. Three
 * entries open pages through Prism navigation. Review and feedback are handed to platform services
 * resolved from DependencyService.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using TORDALOR.Controls;
using TORDALOR.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;
using TORDALOR.Constants;

namespace TORDALOR.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public SettingsViewModel(
            INavigationService navigationService)
        {
            _navigationService = navigationService;
            // Copied once when the view model is built; a later change to
            // ApplicationConstants.VersionNumber is not picked up.
            VersionNumber = ApplicationConstants.VersionNumber;
        }

        #region Properties

        public string VersionNumber
        {
            get => GetValue<String>();
            set => SetValue(value);
        }

        #endregion

        private ICommand _infoClickedCommand;
        public ICommand InfoClickedCommand => _infoClickedCommand ?? (_infoClickedCommand = new Command(async () => await InfoClicked()));

        private ICommand _feedbackClickedCommand;
        public ICommand FeedbackClickedCommand => _feedbackClickedCommand ?? (_feedbackClickedCommand = new Command(FeedbackClicked));

        private ICommand _reviewClickedCommand;
        public ICommand ReviewClickedCommand => _reviewClickedCommand ?? (_reviewClickedCommand = new Command(ReviewClicked));

        private ICommand _termsClickedCommand;
        public ICommand TermsClickedCommand => _termsClickedCommand ?? (_termsClickedCommand = new Command(async () => await TermsClicked()));

        private ICommand _deliveryClickedCommand;
        public ICommand DeliveryClickedCommand => _deliveryClickedCommand ?? (_deliveryClickedCommand = new Command(async () => await DeliveryClicked()));

        private async Task DeliveryClicked()
        {
            // Same call shape as the terms and info pages: no parameters, and false as the third
            // argument, which asks Prism for non-modal navigation.
            await _navigationService.NavigateAsync("DeliveryTimePage", null, false);
        }

        private async Task TermsClicked()
        {
            await _navigationService.NavigateAsync("DeliveryConditionsPage", null, false);
        }

        /// <summary>
        /// Resolves the review service at each tap rather than holding it in a field.
        /// </summary>
        private void ReviewClicked()
        {
            DependencyService.Get<IReview>().ReviewApp(null);
        }

        private void FeedbackClicked()
        {
            DependencyService.Get<IFeedback>().SendFeedback();
        }

        private async Task InfoClicked()
        {
            await _navigationService.NavigateAsync("AboutPage", null, false);
        }
    }
}
