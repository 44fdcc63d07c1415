using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Commands;
using TORDALOR.Resx;
namespace TORDALOR.Views.Filter
{
	/// <summary>
	/// Page for the filter refinement screen, the filter refinement screen is where the user will choose and
	/// build the search query
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilterRefinementPage : ContentPage
	{
		/// <summary>
		/// Constructor for the filter refinment page, all it does is inital graphic elements
		/// </summary>
		public FilterRefinementPage ()
		{
			// Builds the controls from the compiled XAML; their bindings show nothing until a
			// BindingContext is assigned.
			InitializeComponent ();	
		}
	}
}
