/*
 * Code-behind for a reusable view whose layout is declared in XAML.
 */
using Xamarin.Forms;

namespace TORDALOR.Cells
{
	public partial class CategoryCell : ContentView
	{
		public CategoryCell()
		{
			// Builds the XAML-declared elements; named children exist only after this.
			InitializeComponent();
		}
	}
}
