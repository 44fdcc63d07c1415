/*
 * Fetches the delivery times text through the settings service as soon as the view model is built
 * and exposes it for binding, with IsBusy set while the request runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using TORDALOR.DataServices.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    /// <summary>
    /// Loads the delivery times text from the web service when created.
    /// </summary>
    public class DeliveryTimeViewModel : BaseViewModel
    {
        private readonly ISettingsService _settingsService;
        private ICommand _loadViewModelCommand;

        public DeliveryTimeViewModel(ISettingsService settingsService)
        {
            _settingsService = settingsService;
            // The command's async work is not awaited, so the constructor returns before the text
            // arrives; the page updates when DeliveryTimes is set.
            LoadViewModelCommand.Execute(null);
        }

        public string DeliveryTimes
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ICommand LoadViewModelCommand => _loadViewModelCommand ?? (_loadViewModelCommand = new Command(async () => await LoadViewModel()));

        private async Task LoadViewModel()
        {
            IsBusy = true;

            try
            {
                // Any error is swallowed, so a failed request leaves DeliveryTimes as it was.
                DeliveryTimes = await _settingsService.GetDeliveryTimesInfo();
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
