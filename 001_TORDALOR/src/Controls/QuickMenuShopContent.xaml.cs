/*
 * Code-behind for a StackLayout whose children come from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TORDALOR.Controls
{
	[XamlCompilation (XamlCompilationOptions.Compile)]

	public partial class QuickMenuShopContent : StackLayout
	{
		public QuickMenuShopContent ()
		{
			// Builds the XAML-defined children, so they exist only after this call.
			InitializeComponent ();
		}
	}

}
