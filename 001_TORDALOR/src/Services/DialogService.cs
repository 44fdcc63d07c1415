using System;
using System.Threading.Tasks;
using TORDALOR.Resx;
using TORDALOR.Services.Interfaces;
using Xamarin.Forms;

namespace TORDALOR.Services
{
    /// <summary>
    /// Alerts with one button, shown on the current main page.
    /// </summary>
    public class DialogService : IDialogService
    {
        public async Task ShowDialogAsync(string message, string title)
        {
            await Application.Current.MainPage.DisplayAlert(title, message, AppResources.OK);
        }

        /// <summary>
        /// A subtitle, when given, is shown on a line under the message.
        /// </summary>
        public async Task ShowErrorDialogAsync(string message, string subtitle = null)
        {
            var text = string.IsNullOrEmpty(subtitle) ? message : $"{message}{Environment.NewLine}{subtitle}";
            await Application.Current.MainPage.DisplayAlert(AppResources.ErrorTitle, text, AppResources.OK);
        }

        public async Task ShowWarningDialogAsync(string message, string okText = null)
        {
            await Application.Current.MainPage.DisplayAlert(null, message, okText ?? AppResources.OK);
        }
    }
}
