/*
 * Code-behind for a reusable content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TORDALOR.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShopCell : ContentView
	{
		public ShopCell()
		{
			InitializeComponent();
		}
	}
}
