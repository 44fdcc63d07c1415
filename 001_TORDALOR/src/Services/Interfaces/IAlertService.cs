using Xamarin.Forms;

namespace TORDALOR.Services.Interfaces
{
    public interface IAlertService
    {
        /// <summary>
        /// The banner that an AlertLayout shows at the top of a page.
        /// </summary>
        View GenerateAlertBox(string message, bool isError);
    }
}
