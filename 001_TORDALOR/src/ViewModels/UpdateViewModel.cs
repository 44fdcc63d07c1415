/*
 * Offers one command that, on each run, resolves the platform's IReview implementation through
 * DependencyService and calls its ReviewApp method.
 */
using System.Windows.Input;
using TORDALOR.Interfaces;
using TORDALOR.ViewModels.Base;
using Xamarin.Forms;

namespace TORDALOR.ViewModels
{
    public class UpdateViewModel : BaseViewModel
    {
        private ICommand _updateAppCommand;

        public ICommand UpdateAppCommand => _updateAppCommand ?? (_updateAppCommand = new Command(UpdateApp));

        private void UpdateApp()
        {
            DependencyService.Get<IReview>().ReviewApp();
        }
    }
}
