using System;
using System.Windows.Input;
using TORDALOR.Constants;
using TORDALOR.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    /// <summary>
    /// Opens the registration page of the Colorclicker app, or its page in the store.
    /// </summary>
    public class ColorClickerViewModel : BaseViewModel
    {
        /// <summary>
        /// The store id of the Colorclicker app. The code names none; this is a placeholder.
        /// </summary>
        private const string ColorClickerPackageName = "com.example.colorclicker";

        private ICommand _registerCommand;
        private ICommand _reviewCommand;

        public ICommand RegisterCommand => _registerCommand ?? (_registerCommand = new Command(Register));
        public ICommand ReviewCommand => _reviewCommand ?? (_reviewCommand = new Command(Review));

        private void Register()
        {
            Device.OpenUri(new Uri(ApplicationConstants.RegisterUrl));
        }

        private void Review()
        {
            DependencyService.Get<IReview>().ReviewApp(ColorClickerPackageName);
        }
    }
}
