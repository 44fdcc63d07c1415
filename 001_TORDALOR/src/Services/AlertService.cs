using TORDALOR.Constants;
using TORDALOR.Services.Interfaces;
using Xamarin.Forms;

namespace TORDALOR.Services
{
    public class AlertService : IAlertService
    {
        /// <summary>
        /// A green bar, red for an error, with the message in white. It starts transparent, since
        /// AlertLayout fades it in.
        /// </summary>
        public View GenerateAlertBox(string message, bool isError)
        {
            return new ContentView
            {
                Opacity = 0,
                Padding = new Thickness(10, 0),
                BackgroundColor = isError ? Color.Red : Color.FromHex(ThemeConstants.PrimaryColor),
                Content = new Label
                {
                    Text = message,
                    TextColor = Color.FromHex(ThemeConstants.TextColor),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                }
            };
        }
    }
}
