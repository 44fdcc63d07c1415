/*
 * Content page hosting a web view whose source is reset to an empty URL each time the page
 * disappears.
 */
using Newtonsoft.Json;

using Xamarin.Forms;

namespace TORDALOR.Views
{
	public partial class WebPage : ContentPage
	{
		public WebPage()
		{
			InitializeComponent();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			WebView.Source = "";
		}
	}
}
