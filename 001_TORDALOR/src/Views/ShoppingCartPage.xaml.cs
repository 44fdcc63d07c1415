/*
 * Loads the shopping cart page's XAML and, only on iOS phones, gives Root a 60-unit top margin.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TORDALOR.Behavior;
using TORDALOR.Resx;
using TORDALOR.Controls;
using TORDALOR.Helpers.ShoppingCartConverters;

namespace TORDALOR.Views
{
	public partial class ShoppingCartPage : ContentPage
	{
		
		public ShoppingCartPage()
		{
			// This must run before the margin is set, because it is what assigns Root.
			InitializeComponent();

			if (Device.RuntimePlatform == Device.iOS)
			{
				if (Device.Idiom == TargetIdiom.Phone)
					Root.Margin = new Thickness(0, 60, 0, 0);
			}
		}

	}
}
